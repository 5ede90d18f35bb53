/*
 * Holds one solution's primal and dual values, its statuses and its objective values, grouped into
 * variables, constraints, cones and semidefinite variables. Each group has a logical count (the
 * Sol_num* fields) and arrays that may be longer than that count. Resize uses this spare room to
 * grow in place, or reallocates with extra room, and zeroes only the newly exposed entries. The
 * copy constructor, which Clone calls, rebuilds each array that is non-null in the source.
 * IsPrimalAcceptable and IsDualAcceptable both map their stored status through one shared ladder
 * of acceptable levels.
 */
namespace evnerel.fusion
{
    using System;
    using evnerel.fusion.Utils;

    /// <summary>
    /// This class contains a solution, including primal and dual variables and other information about the solution.
    /// </summary>
    public class SolutionStruct
    {
        public double[] Snx;
        public double[] Sux;
        public double[] Slx;
        /// <summary>
        /// There is one row per semidefinite variable. The constructor allocates only the outer
        /// array, so each row stays null until something assigns it.
        /// </summary>
        public double[][] Bars;
        public double[][] Barx;
        public double[] Y;
        public double[] Suc;
        public double[] Slc;
        public double[] Xx;
        public double[] Xc;
        public double Dobj;
        public double Pobj;
        public ProblemStatus Probstatus;
        public SolutionStatus Dstatus;
        public SolutionStatus Pstatus;
        /// <summary>
        /// These are the logical sizes of each group. After Resize the matching arrays may be
        /// longer, and entries past these counts are spare capacity rather than live data.
        /// </summary>
        public int Sol_numbarvar;
        public int Sol_numcone;
        public int Sol_numvar;
        public int Sol_numcon;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="numvar">Number of variables.</param>
        /// <param name="numcon">Number of constraints.</param>
        /// <param name="numcone">Number of conic variables.</param>
        /// <param name="numbarvar">Number of semidefinite variables.</param>
        public SolutionStruct(int numvar, int numcon, int numcone, int numbarvar)
        {

            // A fresh solution starts with zero objectives and every status set to Unknown.
            Pobj = 0.0;
            Dobj = 0.0;
            Pstatus = SolutionStatus.Unknown;
            Dstatus = SolutionStatus.Unknown;
            Probstatus = ProblemStatus.Unknown;


            Sol_numvar = numvar;
            Sol_numcon = numcon;
            Sol_numcone = numcone;
            Sol_numbarvar = numbarvar;

            // An array stays null for any group whose count is zero or negative, because the
            // allocations below run only for positive counts.
            Slx = null;
            Sux = null;
            Xx = null;
            Slc = null;
            Suc = null;
            Y = null;
            Xc = null;
            Snx = null;
            Barx = null;
            Bars = null;

            if (numvar > 0)
            {
                Slx = new double[numvar];
                Sux = new double[numvar];
                Xx = new double[numvar];
            }
            // Only the outer arrays are created here, so every per-variable row starts as null.
            if (numbarvar > 0) { Barx = new double[numbarvar][]; Bars = new double[numbarvar][]; }
            if (numcon > 0)
            {
                Slc = new double[numcon];
                Suc = new double[numcon];
                Y = new double[numcon];
                Xc = new double[numcon];
            }
            if (numcone > 0) { Snx = new double[numvar]; }
        }

        /// <summary>
        /// Deep copy of a class instance.
        /// </summary>
        /// <param name="that">Object to copy from.</param>
        public SolutionStruct(SolutionStruct that)
        {
            // Counts, statuses and objectives are value fields, so they are assigned directly.
            Sol_numcon = that.Sol_numcon;
            Sol_numvar = that.Sol_numvar;
            Sol_numcone = that.Sol_numcone;
            Sol_numbarvar = that.Sol_numbarvar;

            Pstatus = that.Pstatus;
            Dstatus = that.Dstatus;
            Probstatus = that.Probstatus;

            Pobj = that.Pobj;
            Dobj = that.Dobj;

            // A null array in the source stays null in the copy.
            Xc = (that.Xc != null ? Tools.Arraycopy(that.Xc) : null);
            Xx = (that.Xx != null ? Tools.Arraycopy(that.Xx) : null);
            Slc = (that.Slc != null ? Tools.Arraycopy(that.Slc) : null);
            Suc = (that.Suc != null ? Tools.Arraycopy(that.Suc) : null);
            Y = (that.Y != null ? Tools.Arraycopy(that.Y) : null);

            // The outer array gets the same length as the source. Both offsets are zero, so the
            // loop walks indexes 0 to length-1 and writes each row back at the same position.
            if (that.Barx != null)
            {
                int length = that.Barx.Length;
                int xoffset = 0, yoffset = 0;
                double[][] array = new double[length > yoffset ? length - yoffset : 0][];
                for (int index = yoffset; index < length; ++index)
                    array[xoffset++] = Tools.Arraycopy(that.Barx[index]);
                Barx = array;
            }
            else
            {
                Barx = null;
            }

            if (that.Bars != null)
            {
                int length = that.Bars.Length;
                int xoffset = 0, yoffset = 0;
                double[][] array = new double[length > yoffset ? length - yoffset : 0][];
                for (int index = yoffset; index < length; ++index)
                    array[xoffset++] = Tools.Arraycopy(that.Bars[index]);
                Bars = array;
            }
            else
            {
                Bars = null;
            }

            Slx = (that.Slx != null ? Tools.Arraycopy(that.Slx) : null);
            Sux = (that.Sux != null ? Tools.Arraycopy(that.Sux) : null);
            Snx = (that.Snx != null ? Tools.Arraycopy(that.Snx) : null);
        }

        /// <summary>
        /// Deep copy of a class instance.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        public virtual SolutionStruct Clone()
        {
            return new SolutionStruct(this);
        }

        /// <summary>
        /// Resize the solution object by resizing variables in each component.
        /// </summary>
        /// <param name="numvar">Number of variables.</param>
        /// <param name="numcon">Number of constraints.</param>
        /// <param name="numcone">Number of cones.</param>
        /// <param name="numbarvar">Number of semidefinite variables.</param>
        public virtual void Resize(int numvar, int numcon, int numcone, int numbarvar)
        {

            // Every group follows the same cases. A negative count leaves the group untouched. A
            // count at or below the current one only lowers the logical size and keeps the arrays
            // and their values. A larger count either reuses spare capacity or reallocates. The
            // groups are handled in this order: semidefinite variables, variables, constraints,
            // cones.
            if (numbarvar >= 0)
            {
                if (numbarvar <= Sol_numbarvar)
                {
                    Sol_numbarvar = numbarvar;
                }
                else
                {
                    // When spare capacity is enough, the newly exposed rows are reset to null, so
                    // a row left over from an earlier shrink does not reappear.
                    if (numbarvar <= Barx.Length)
                    {
                        for (int i = Sol_numbarvar, lim = numbarvar; i < lim; ++i)
                        {
                            Barx[i] = null;
                            Bars[i] = null;
                        }
                        Sol_numbarvar = numbarvar;
                    }
                    else
                    {
                        int newsz;
                        // The new capacity is the larger of twice the current count and the
                        // request plus 100. For example, with Sol_numbarvar 3 and numbarvar 10,
                        // the test 6 > 110 fails, so newsz is 110.
                        if (Sol_numbarvar * 2 > numbarvar + 100)
                        {
                            newsz = Sol_numbarvar * 2;
                        }
                        else
                        {
                            newsz = numbarvar + 100;
                        }
                        // Existing rows are carried over by reference, and slots past the old
                        // length start as null.
                        double[][] tmp1 = new double[newsz][];
                        for (int i = 0, lim = Barx.Length; i < lim; ++i)
                        {
                            tmp1[i] = Barx[i];
                        }
                        Barx = tmp1;
                        double[][] tmp2 = new double[newsz][];
                        for (int i = 0, lim = Bars.Length; i < lim; ++i)
                        {
                            tmp2[i] = Bars[i];
                        }
                        Bars = tmp2;

                        Sol_numbarvar = numbarvar;
                    }
                }
            }


            if (numvar >= 0)
            {
                if (numvar <= Sol_numvar)
                {
                    Sol_numvar = numvar;
                }
                else
                {
                    if (numvar <= Xx.Length)
                    {
                        // The reused slots may still hold values from before an earlier shrink, so
                        // they are zeroed before the count grows.
                        for (int i = Sol_numvar, lim = numvar; i < lim; ++i)
                        {
                            Slx[i] = 0.0;
                            Sux[i] = 0.0;
                            Xx[i] = 0.0;
                        }
                        Sol_numvar = numvar;
                    }
                    else
                    {
                        int newsz;
                        // With Sol_numvar 500, Xx.Length 500 and numvar 520, the test 1000 > 620
                        // holds, so newsz is 1000. With Sol_numvar 10 and numvar 200, the test 20
                        // > 300 fails, so newsz is 300.
                        if (Sol_numvar * 2 > numvar + 100)
                        {
                            newsz = Sol_numvar * 2;
                        }
                        else
                        {
                            newsz = numvar + 100;
                        }
                        double[] tmp1 = new double[newsz];
                        Tools.Arraycopy(Slx, 0, tmp1, 0, Slx.Length);
                        Slx = tmp1;

                        double[] tmp2 = new double[newsz];
                        Tools.Arraycopy(Sux, 0, tmp2, 0, Sux.Length);
                        Sux = tmp2;

                        double[] tmp3 = new double[newsz];

                        Tools.Arraycopy(Xx, 0, tmp3, 0, Xx.Length);
                        Xx = tmp3;

                        // The old arrays can be longer than Sol_numvar, and any stale values
                        // beyond the old count were copied across. This loop zeroes exactly the
                        // range from the old count to the new one; slots past the old arrays are
                        // already zero.
                        for (int i = Sol_numvar; i < numvar; ++i)
                        {
                            Slx[i] = 0.0;
                            Sux[i] = 0.0;
                            Xx[i] = 0.0;
                        }

                        Sol_numvar = numvar;
                    }
                }
            }


            if (numcon >= 0)
            {
                if (numcon <= Sol_numcon)
                {
                    Sol_numcon = numcon;

                }
                else
                {
                    // The length of Slc stands for the capacity of all four constraint arrays,
                    // which this class allocates and reallocates together with the same size.
                    if (numcon <= Slc.Length)
                    {
                        for (int i = Sol_numcon; i < numcon; ++i)
                        {
                            Slc[i] = 0.0;
                            Suc[i] = 0.0;
                            Xc[i] = 0.0;
                            Y[i] = 0.0;
                        }
                        Sol_numcon = numcon;
                    }
                    else
                    {
                        int newsz;
                        if (Sol_numcon * 2 > numcon + 100)
                        {
                            newsz = Sol_numcon * 2;
                        }
                        else
                        {
                            newsz = numcon + 100;
                        }
                        double[] tmp1 = new double[newsz];
                        Tools.Arraycopy(Slc, 0, tmp1, 0, Slc.Length);
                        Slc = tmp1;

                        double[] tmp2 = new double[newsz];
                        Tools.Arraycopy(Suc, 0, tmp2, 0, Suc.Length);
                        Suc = tmp2;

                        double[] tmp3 = new double[newsz];
                        Tools.Arraycopy(Xc, 0, tmp3, 0, Xc.Length);
                        Xc = tmp3;

                        double[] tmp4 = new double[newsz];
                        Tools.Arraycopy(Y, 0, tmp4, 0, Y.Length);
                        Y = tmp4;

                        for (int i = Sol_numcon; i < numcon; ++i)
                        {
                            Slc[i] = 0.0;
                            Suc[i] = 0.0;
                            Xc[i] = 0.0;
                            Y[i] = 0.0;
                        }

                        Sol_numcon = numcon;
                    }
                }
            }

            // A negative cone count ends Resize here. Cones are the last group, so nothing else is
            // skipped.
            if (numcone < 0)
            {
                return;
            }
            if (numcone <= Sol_numcone)
            {
                Sol_numcone = numcone;
            }
            else
            {
                // Unlike the other groups, Snx is checked for null here, and a null Snx falls
                // through to a fresh allocation.
                if (Snx != null && numcone <= Snx.Length)
                {
                    for (int i = Sol_numcone, lim = numcone; i < lim; ++i)
                    {
                        Snx[i] = 0.0;
                    }
                    Sol_numcone = numcone;
                }
                else
                {
                    int newsz;
                    if (Sol_numcone * 2 > numcone + 100)
                    {
                        newsz = Sol_numcone * 2;
                    }
                    else
                    {
                        newsz = numcone + 100;
                    }
                    double[] tmp1 = new double[newsz];
                    // Old values are copied only when an array already existed; otherwise tmp1
                    // starts all zero.
                    if (Snx != null)
                        Tools.Arraycopy(Snx, 0, tmp1, 0, Snx.Length);
                    Snx = tmp1;

                    for (int i = Sol_numcone; i < numcone; ++i)
                    {
                        Snx[i] = 0.0;
                    }

                    Sol_numcone = numcone;
                }
            }

        }

        /// <summary>
        /// Checks whether the dual status is sufficient for the given type of solution.
        /// </summary>
        /// <param name="acceptable_sol">the kind of acceptable solution.</param>
        public virtual bool IsDualAcceptable(AccSolutionStatus acceptable_sol)
        {
            return IsAcceptable(Dstatus, acceptable_sol);
        }

        /// <summary>
        /// Checks whether the primal status is sufficient for the given type of solution.
        /// </summary>
        /// <param name="acceptable_sol">the kind of acceptable solution.</param>
        public virtual bool IsPrimalAcceptable(AccSolutionStatus acceptable_sol)
        {
            return IsAcceptable(Pstatus, acceptable_sol);
        }

        /// <summary>
        /// Checks whether a status suffices for the given type of solution.
        /// </summary>
        /// <param name="stat">Status.</param>
        /// <param name="accstat">Type of acceptable solution.</param>
        private bool IsAcceptable(SolutionStatus stat, AccSolutionStatus accstat)
        {
            // The accepted levels are nested. Optimal accepts only Optimal, NearOptimal adds
            // NearOptimal, Feasible adds Feasible, and Anything accepts every status. Certificate
            // stands apart and matches only a Certificate status.
            if (accstat == AccSolutionStatus.Anything)
                return true;
            else if (accstat == AccSolutionStatus.Optimal)
                return stat == SolutionStatus.Optimal;
            else if (accstat == AccSolutionStatus.NearOptimal)
                return stat == SolutionStatus.Optimal
                   || stat == SolutionStatus.NearOptimal;
            else if (accstat == AccSolutionStatus.Feasible)
                return (stat == SolutionStatus.NearOptimal
                    || (stat == SolutionStatus.Optimal
                     || stat == SolutionStatus.Feasible));
            // This line is reached for Certificate and for any other AccSolutionStatus value, and
            // every value other than Certificate yields false.
            return accstat == AccSolutionStatus.Certificate && stat == SolutionStatus.Certificate;
        }
    }
}
