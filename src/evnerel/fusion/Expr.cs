/*
 * Represents linear expressions over model variables in a sparse row format: each row holds a list
 * of (variable element, coefficient) terms plus an optional constant. `ptrb` gives each row's
 * slice of `subj` and `cof_v`. Entries of `subj` index the concatenation of all variables in `X`,
 * and `varsb` maps them back to a variable and a local element. `inst`, when present, gives the
 * linear position in `shape_p` of each stored row. When `inst` is null, row i is position i.
 * Factory methods build constant, negated, reshaped and summed expressions. Most of them pass the
 * arrays they build straight to the unchecked constructor, and non-`Expr` inputs are first turned
 * into a `FlatExpr` through `Eval`.
 */
using System;

namespace evnerel.fusion
{
    public sealed partial class Expr : Expression
    {
        Model _model;

        /// <summary>
        /// Prefix sums of the element counts of the variables in X, with length X.Length + 1 and
        /// varsb[0] = 0, so variable k owns the global indices [varsb[k], varsb[k+1]).
        /// </summary>
        long[] varsb;

        /// <summary>
        /// Optional sparsity pattern: when non-null, stored row i stands for linear position
        /// inst[i] in shape_p, and positions not listed have no row.
        /// </summary>
        long[] inst = null;

        /// <summary>
        /// Coefficients, parallel to subj; entry k multiplies the variable element subj[k].
        /// </summary>
        double[] cof_v;

        /// <summary>
        /// Variables the expression refers to; their order fixes the global index space used by
        /// subj.
        /// </summary>
        Variable[] X;

        /// <summary>
        /// Global element indices, decoded through varsb into a variable of X and an offset inside
        /// it.
        /// </summary>
        long[] subj;

        /// <summary>
        /// Row pointers: the terms of row r are entries ptrb[r] to ptrb[r+1]-1 of subj and cof_v,
        /// so the row count is ptrb.Length - 1.
        /// </summary>
        long[] ptrb;
        /// <summary>
        /// Per-row constant term, or null when the expression has no constant part.
        /// </summary>
        double[] bfix;
        /// <summary>
        /// Logical shape; with a null inst its size is expected to match the row count.
        /// </summary>
        Set shape_p;

        /// <summary>
        /// These accessors hand out the internal arrays themselves, so writes through them change
        /// this expression.
        /// </summary>
        internal long[] Ptrb { get { return ptrb; } }
        internal long[] Subj { get { return subj; } }
        internal double[] Cof_v { get { return cof_v; } }
        internal double[] Bfix { get { return bfix; } }
        internal Set Shape_p { get { return shape_p; } }
        internal long[] Inst { get { return inst; } }

        /// <summary>
        /// Checked constructor: it runs ValidateData and then copies every input array, so the
        /// caller keeps its own arrays.
        /// </summary>
        public Expr(
          long[] ptrb_, Variable[] v,
          long[] subj_, double[] cof_,
          double[] bfix_, Set shp, long[] inst_)
        {
            _model = ExtractModel(v);
            this.shape_p = shp;
            this.X = v;
            // Example: variables of sizes 5 and 7 give varsb = {0, 5, 12}.
            varsb = new long[X.Length + 1];
            {
                for (int i = 0, len = X.Length; i < len; ++i)
                    varsb[i + 1] = varsb[i] + X[i].Shape().Size;
            }

            // The number of terms is taken from the last row pointer, and only that many entries
            // of subj_ and cof_ are copied, even if those arrays are longer.
            long nz = ptrb_[ptrb_.Length - 1];

            ValidateData(ptrb_, v, subj_, cof_, bfix_, shape_p, inst_);

            // inst is copied here and not shared.
            if (inst_ != null)
                this.inst = evnerel.fusion.Utils.Tools.Arraycopy(inst_);
            else
                this.inst = null;

            // Without an explicit shape the expression is one-dimensional with one position per
            // row.
            this.shape_p = (shp == null ? Set.Make((ptrb_.Length - 1)) : shp);

            this.subj = new long[nz];
            this.cof_v = new double[nz];
            this.ptrb = new long[ptrb_.Length];
            // A null bfix stays null, which means no constant term.
            this.bfix = (bfix_ == null) ? null : new double[bfix_.Length];

            evnerel.fusion.Utils.Tools.Arraycopy(ptrb_, 0, this.ptrb, 0, ptrb.Length);
            evnerel.fusion.Utils.Tools.Arraycopy(subj_, 0, this.subj, 0, nz);
            evnerel.fusion.Utils.Tools.Arraycopy(cof_, 0, this.cof_v, 0, nz);
            if (bfix != null)
                evnerel.fusion.Utils.Tools.Arraycopy(bfix_, 0, this.bfix, 0, bfix.Length);

        }

        //
        // The caller gets the ownership to the vectors.
        //
        protected internal Expr(
            long[] ptrb_, Variable[] v, long[] subj_, double[] cof_, double[] bfix_, Set shp, long[] inst_, int unchecked_)
        {
            // Unchecked constructor: all arrays are stored by reference with no copying. The
            // unchecked_ argument is never read and only selects this overload.
            _model = ExtractModel(v);
            shape_p = shp;
            X = v;
            ptrb = ptrb_;
            subj = subj_;
            cof_v = cof_;

            // This is the only consistency check on this path; row pointers, indices and shape are
            // not validated.
            if (subj.Length != cof_v.Length)
                throw new SparseFormatError("Mismatching subj and cof");

            varsb = new long[X.Length + 1];
            int len = X.Length;
            for (int i = 0; i < len; ++i)
                varsb[i + 1] = varsb[i] + X[i].Shape().Size;

            bfix = bfix_;
            // Same default shape as the checked constructor: one dimension of length equal to the
            // row count.
            shape_p = (shp == null ? new IntSet(ptrb_.Length - 1) : shp);
            inst = inst_;
        }

        /// <summary>
        /// Wraps any Expression as an Expr.
        /// </summary>
        protected internal Expr(Expression e)
        {
            Expression e_ = e;

            // For an Expr source, every array is shared with the source, so the two objects alias
            // the same storage.
            if (e_ is Expr)
            {
                Expr e2 = (Expr)e;
                _model = e2._model;
                shape_p = e2.shape_p;
                ptrb = e2.ptrb;
                subj = e2.subj;
                X = e2.X;
                cof_v = e2.cof_v;
                bfix = e2.bfix;
                varsb = e2.varsb;
                inst = e2.inst;
                return;
            }

            Expression e4 = e_;
            // Other expressions are evaluated into a FlatExpr, whose arrays are then adopted
            // directly.
            FlatExpr fe = e4.Eval();

            _model = e.GetModel();
            shape_p = fe.Shape;
            ptrb = fe.Ptrb;
            subj = fe.Subj;
            X = fe.X;
            cof_v = fe.Cof;
            bfix = fe.Bfix;

            // varsb is rebuilt because FlatExpr provides only the variable list and not the
            // offsets.
            varsb = new long[X.Length + 1];
            {
                for (int i = 0, len = X.Length; i < len; ++i)
                    varsb[i + 1] = varsb[i] + X[i].Shape().Size;
            }
            inst = fe.Inst;
        }



        /// <summary>
        /// Prints the dimensions, then one line per stored row. With a sparsity pattern, each line
        /// is prefixed by the key that Idxtokey gives for that row's position.
        /// </summary>
        public override string ToString()
        {
            Utils.StringBuffer sb = new Utils.StringBuffer();
            sb.A("Expr(ndim=(").A(shape_p.Dim(0));
            {
                for (int j = 1, nd = shape_p.Nd; j < nd; ++j)
                    sb.A(",").A(shape_p.Dim(j));
            }
            sb.A("),\n     [ ");
            // With no rows, only the empty brackets are printed.
            if (ptrb.Length > 1)
            {
                if (inst == null)
                {
                    Tostr(sb, 0);
                    for (int i = 1, len = ptrb.Length - 1; i < len; ++i)
                    {
                        sb.A(",\n       ");
                        Tostr(sb, i);
                    }
                }
                else if (inst.Length > 0)
                {
                    // With a non-null but empty inst, this branch is skipped and nothing is
                    // printed between the brackets.
                    sb.A("(").A(shape_p.Idxtokey(inst[0])).A(") -> ");
                    Tostr(sb, 0);
                    for (int i = 1, len = ptrb.Length - 1; i < len; ++i)
                    {
                        sb.A(",\n       (").A(shape_p.Idxtokey(inst[i])).A(") -> ");
                        Tostr(sb, i);
                    }
                }
            }
            sb.A(" ])");

            return sb.ToString();
        }

        /// <summary>
        /// Appends the terms of one row as signed coefficient and element name pairs, followed by
        /// the signed constant.
        /// </summary>
        private void Tostr(Utils.StringBuffer sb, int row)
        {
            for (long i = ptrb[row], len = ptrb[row + 1]; i < len; ++i)
            {
                long j = subj[(int)i];
                double v = cof_v[(int)i];
                // The sign is printed as an operator and its magnitude separately, so a
                // coefficient of -2.5 shows as " - 2.5 ".
                if (v < 0.0)
                {
                    int vi = 0;
                    // Linear scan for the variable that owns global index j. Example: with varsb =
                    // {0, 5, 12} and j = 7, the scan stops at vi = 1, and the local index is 7 - 5
                    // = 2.
                    while (varsb[vi + 1] <= j)
                        ++vi;

                    // A coefficient of exactly -1 is printed without a number, as just the minus
                    // sign and the element name.
                    if (v < -1.0 || v > -1.0)
                        sb.A(" - ").A(-v).A(" ");
                    else
                        sb.A(" - ").A(" ");
                    // ElementName receives the offset inside variable vi, not the global index.
                    X[vi].ElementName((j - varsb[vi]), sb);
                }
                else
                {
                    int vi = 0;
                    while (varsb[vi + 1] <= j)
                        ++vi;

                    // Likewise, a coefficient of exactly +1 prints only the plus sign.
                    if (v < 1.0 || v > 1.0)
                        sb.A(" + ").A(v).A(" ");
                    else
                        sb.A(" + ").A(" ");
                    X[vi].ElementName((j - varsb[vi]), sb);
                }
            }

            // The constant is printed last, and only when bfix exists.
            if (bfix != null)
            {
                if (bfix[row] < 0.0)
                    sb.A(" - ").A(-bfix[row]);
                else
                    sb.A(" + ").A(bfix[row]);
            }
        }

        /// <summary>
        /// Concatenates the arrays in vs, in order, into one array, using a growable buffer.
        /// </summary>
        private static Variable[] Varstack(Variable[][] vs)
        {

            int nvars = 0;

            Variable[] vars = new Variable[1024];

            for (int i = 0; i < vs.Length; ++i)
                for (int j = 0; j < vs[i].Length; ++j)
                {
                    // The buffer starts at 1024 entries and doubles whenever it is full.
                    if (nvars >= vars.Length)
                    {
                        Variable[] tmp = new Variable[2 * vars.Length];
                        Array.Copy(vars, 0, tmp, 0, vars.Length);
                        vars = tmp;
                    }
                    vars[nvars] = vs[i][j];
                    ++nvars;
                }
            // Trims the buffer to the exact count; with no variables at all the result is an empty
            // array.
            if (vars.Length > nvars)
            {
                Variable[] tmp = new Variable[nvars];
                Array.Copy(vars, 0, tmp, 0, nvars);
                vars = tmp;
            }
            return vars;
        }

        /// <summary>
        /// Concatenates v1 and v2 in that order.
        /// </summary>
        private static Variable[] Varstack(Variable[] v1, Variable[] v2)
        {
            // When one side is null, the other array is returned itself rather than a copy, and
            // the result is null if both are null.
            if (v1 == null)
                return v2;
            else if (v2 == null)
                return v1;

            Variable[] v = new Variable[(v1.Length + v2.Length)];
            for (int i = 0, len = v1.Length; i < len; ++i)
                v[i] = v1[i];
            for (int i = 0, len = v2.Length; i < len; ++i)
                v[i + v1.Length] = v2[i];

            return v;
        }

        /// <summary>
        /// Reshapes to a single dimension holding all elements.
        /// </summary>
        public static Expression Flatten(Expression e)
        {
            if (e == null)
                throw new ArgumentNullException("Arguments for flatten may not be null");
            // The long size is narrowed to int for the IntSet shape.
            return Reshape(e, (int)e.Shape().Size);
        }

        public static Expression Reshape(Expression e, int dimi, int dimj)
        {
            if (e == null)
                throw new ArgumentNullException("Arguments for reshape may not be null");
            return Reshape(e, new NDSet(dimi, dimj));
        }

        public static Expression Reshape(Expression e, int size)
        {
            if (e == null)
                throw new ArgumentNullException("Arguments for reshape may not be null");
            return Reshape(e, new IntSet(size));
        }
        /// <summary>
        /// Changes only the shape; rows, terms and the sparsity pattern keep their meaning as
        /// linear positions.
        /// </summary>
        public static Expression Reshape(Expression e, Set shp)
        {
            if (e == null || shp == null)
                throw new ArgumentNullException("Arguments for reshape may not be null");
            // The new shape must hold exactly as many elements as the old one; for example, (2,6)
            // may become (3,4) or 12.
            if (shp.Size != e.Shape().Size)
                throw new DimensionError("New shape has wrong number of elements");

            Expression e16 = e;

            // For an Expr the result shares all arrays with the input through the unchecked
            // constructor.
            if (e16 is Expr)
            {
                Expr ee = (Expr)e;

                return new Expr(ee.ptrb, ee.X, ee.subj, ee.cof_v, ee.bfix, shp, ee.inst, 1);
            }

            // Other expressions are evaluated first, and the result adopts the FlatExpr arrays.
            FlatExpr fe = e.Eval();
            return new Expr(fe.Ptrb, fe.X, fe.Subj, fe.Cof, fe.Bfix, shp, fe.Inst, 1);
        }

        /// <summary>
        /// Number of stored rows; with a sparsity pattern this can be smaller than the shape size.
        /// </summary>
        public long Size()
        {
            return ptrb.Length - 1;
        }

        /// <summary>
        /// Builds a FlatExpr from fresh copies of bfix, ptrb, subj and cof_v; X, shape_p and inst
        /// are passed as they are.
        /// </summary>
        public FlatExpr Eval()
        {
            double[] bf = (bfix == null ? null : evnerel.fusion.Utils.Tools.Arraycopy(bfix));
            if (inst != null) evnerel.fusion.Utils.Tools.Arraycopy(inst);
            return new FlatExpr(
                bf,
                evnerel.fusion.Utils.Tools.Arraycopy(ptrb),
                evnerel.fusion.Utils.Tools.Arraycopy(subj),
                X,
                evnerel.fusion.Utils.Tools.Arraycopy(cof_v), shape_p, inst
                );
        }

        /// <summary>
        /// num rows, each with no variable terms and a zero constant.
        /// </summary>
        public static Expression Zeros(int num)
        {
            // All row pointers are zero, so every row is empty and the empty subj and cof arrays
            // are enough.
            long[] ptrb = evnerel.fusion.Utils.Tools.Makevector(0L, 1 + num);
            Variable[] x = new Variable[] { };
            long[] subj = new long[] { };
            double[] cof = new double[] { };
            double[] bfix = evnerel.fusion.Utils.Tools.Zeros(num);
            return new Expr(ptrb, x, subj, cof, bfix, null, null, 1);
        }

        /// <summary>
        /// Same layout as Zeros, with a constant of 1 in every row.
        /// </summary>
        public static Expression Ones(int num)
        {
            long[] ptrb = evnerel.fusion.Utils.Tools.Makevector(0L, 1 + num);
            long[] subj = new long[] { };
            double[] cof = new double[] { };
            double[] bfix = evnerel.fusion.Utils.Tools.Ones(num);
            return new Expr(ptrb, new Variable[0], subj, cof, bfix, null, null, 1);
        }




        /// <summary>
        /// Constant expression from a sparse array: one empty row per stored entry, with the entry
        /// value as its constant and its position taken from nda.Inst.
        /// </summary>
        public static Expression ConstTerm(NDSparseArray nda)
        {
            Set shape = Set.Make(nda.Dims);
            // One zero row pointer per stored entry plus one, so all rows have no terms.
            long[] ptrb = new long[nda.Inst.Length + 1];
            Variable[] x = new Variable[0];
            long[] subj = new long[0];
            double[] cof = new double[0];

            double[] bfix = evnerel.fusion.Utils.Tools.Arraycopy(nda.Cof);
            long[] inst = evnerel.fusion.Utils.Tools.Arraycopy(nda.Inst);

            return new Expr(ptrb, x, subj, cof, bfix, shape, inst);
        }


        /// <summary>
        /// Constant expression from a matrix, shaped rows by columns.
        /// </summary>
        public static Expression ConstTerm(Matrix m)
        {
            Set shape = Set.Make(m.NumRows(), m.NumColumns());
            // The row count is NumNonzeros(), since every row is an empty term list carrying only
            // a constant.
            long[] ptrb = new long[m.NumNonzeros() + 1];
            Variable[] x = new Variable[0];
            long[] subj = new long[0];
            double[] cof = new double[0];

            double[] bfix = null;
            long[] inst = null;

            // Sparse matrices become a sparsity pattern of row-major positions, with values as
            // constants.
            if (m.IsSparse())
            {
                int[] _i = new int[m.NumNonzeros()], _j = new int[m.NumNonzeros()];
                double[] _v = new double[m.NumNonzeros()];
                m.GetDataAsTriplets(_i, _j, _v);

                bfix = _v;
                long nnz = m.NumNonzeros();
                inst = new long[nnz > 0 ? nnz : 0];
                // Row-major linear position computed in long; for example, entry (2,3) of a
                // 4-column matrix gets 2*4 + 3 = 11.
                for (long k = 0; k < nnz; ++k)
                    inst[k] = (long)_i[(int)k] * (long)m.NumColumns() + _j[(int)k];

            }
            else
            {
                // Dense matrices supply all values directly, and inst stays null.
                bfix = m.GetDataAsArray();
            }

            return new Expr(ptrb, x, subj, cof, bfix, shape, inst);
        }

        /// <summary>
        /// Scalar constant: a single row with no terms.
        /// </summary>
        public static Expression ConstTerm(double val)
        {
            double[] cof, bfix;
            long[] subj;
            long[] ptrb;
            Variable[] x;

            ptrb = new long[] { 0, 0 };
            x = new Variable[] { };
            subj = new long[] { };
            cof = new double[] { };
            bfix = new double[] { val };

            return new Expr(ptrb, x, subj, cof, bfix, null, null, 1);
        }

        /// <summary>
        /// Every position of shp holds the same constant val.
        /// </summary>
        public static Expression ConstTerm(Set shp, double val)
        {
            double[] cof, bfix;
            long[] subj;
            long[] ptrb;
            Variable[] x;

            ptrb = evnerel.fusion.Utils.Tools.Makevector(0L, (int)shp.Size + 1);
            x = new Variable[] { };
            subj = new long[] { };
            cof = new double[] { };
            bfix = evnerel.fusion.Utils.Tools.Makevector(val, (int)shp.Size);

            return new Expr(ptrb, x, subj, cof, bfix, shp, null, 1);
        }

        /// <summary>
        /// One-dimensional constant of length size with every entry equal to val.
        /// </summary>
        public static Expression ConstTerm(int size, double val)
        {
            double[] cof, bfix;
            long[] subj;
            long[] ptrb;
            Variable[] x;

            ptrb = evnerel.fusion.Utils.Tools.Makevector(0L, size + 1);
            x = new Variable[] { };
            subj = new long[] { };
            cof = new double[] { };
            bfix = evnerel.fusion.Utils.Tools.Makevector(val, size);

            return new Expr(ptrb, x, subj, cof, bfix, null, null, 1);
        }

        /// <summary>
        /// Constant expression shaped like the 2-D array.
        /// </summary>
        public static Expression ConstTerm(double[,] vals2)
        {
            if (vals2 == null)
                throw new ArgumentNullException("Arguments for constTerm may not be null");
            int d1 = vals2.GetLength(0), d2 = vals2.GetLength(1);
            int num = d1 * d2;
            long[] ptrb = evnerel.fusion.Utils.Tools.Makevector(0L, num + 1);
            Variable[] x = new Variable[0];
            long[] subj = new long[0];
            double[] cof = new double[0];
            double[] bfix = new double[num];
            int k;

            k = 0;

            // Values are flattened in row-major order; for example, {{1,2},{3,4}} gives bfix =
            // {1,2,3,4}.
            for (int i = 0, I = vals2.GetLength(0); i < I; ++i)
                for (int j = 0, J = vals2.GetLength(1); j < J; ++j)
                {
                    bfix[k] = vals2[i, j];
                    ++k;
                }

            return new Expr(ptrb, x, subj, cof, bfix, Set.Make(vals2.GetLength(0), vals2.GetLength(1)), null, 1);
        }

        /// <summary>
        /// One-dimensional constant holding a copy of vals1.
        /// </summary>
        public static Expression ConstTerm(double[] vals1)
        {
            if (vals1 == null)
                throw new ArgumentNullException("Arguments for constTerm may not be null");
            long[] ptrb = evnerel.fusion.Utils.Tools.Makevector(0L, vals1.Length + 1);
            Variable[] x = new Variable[0];
            long[] subj = new long[0];
            double[] cof = new double[0];
            double[] bfix = evnerel.fusion.Utils.Tools.Arraycopy(vals1);

            return new Expr(ptrb, x, subj, cof, bfix, null, null, 1);
        }

        /// <summary>
        /// Number of stored terms; for arrays built by the checked constructor this equals the last
        /// row pointer.
        /// </summary>
        public long NumNonzeros()
        {
            return cof_v.Length;
        }

        /// <summary>
        /// Sums the expression over the consecutive dimensions from dfirst up to but not including
        /// dlast, and removes them from the shape.
        /// </summary>
        private static Expression Sum_expr(Expression expr, int dfirst, int dlast)
        {
            // Requires 0 <= dfirst < dlast <= number of dimensions.
            if (dfirst < 0 || dlast <= dfirst || expr.Shape().Nd < dlast)
                throw new DimensionError("The sum-dimension is invalid or out of bounds");

            FlatExpr fe = expr.Eval();

            // With no elements, the result has no rows and only the shape is computed from the
            // kept dimensions.
            if (fe.Shape.Size == 0)
            {
                int[] dimsa = new int[fe.Shape.Nd - (dlast - dfirst)];

                long ns0 = 1, ns1 = 1, ns2 = 1;
                for (int i = 0; i < dfirst; ++i) { ns0 *= fe.Shape.Dim(i); dimsa[i] = fe.Shape.Dim(i); }
                for (int i = dfirst; i < dlast; ++i) { ns1 *= fe.Shape.Dim(i); }
                for (int i = dlast; i < fe.Shape.Nd; ++i) { ns2 *= fe.Shape.Dim(i); dimsa[dfirst + i - dlast] = fe.Shape.Dim(i); }

                // If a kept dimension is zero the pattern is left null; otherwise an empty pattern
                // marks a nonempty shape with no stored rows.
                if (ns0 == 0 || ns2 == 0)
                {
                    long[] ptrb__ = new long[1];
                    return new Expr(ptrb__, fe.X, new long[0], new double[0], new double[0], Set.Make(dimsa), null);
                }
                else
                {
                    long[] ptrb__ = new long[1];
                    return new Expr(ptrb__, fe.X, new long[0], new double[0], new double[0], Set.Make(dimsa), new long[0]);
                }
            }


            // Without a pattern, stored row i is taken to be position i.
            long[] inst = fe.Inst;

            if (inst == null)
            {
                inst = evnerel.fusion.Utils.Tools.Range(0L, (fe.Ptrb.Length - 1L));
            }

            long[] bas = new long[inst.Length];
            long[] pre = new long[inst.Length];

            long ns = 1, inn = 1, outs = 1;

            for (int i = 0; i < dfirst; ++i) ns *= fe.Shape.Dim(i);
            for (int i = dfirst; i < dlast; ++i) inn *= fe.Shape.Dim(i);
            for (int i = dlast; i < fe.Shape.Nd; ++i) outs *= fe.Shape.Dim(i);

            // Each position is split into prefix, summed block and suffix. bas is the result
            // position, and pre is the offset inside the summed block. Example: shape (2,3,4)
            // summed over dimension 1 gives ns=2, inn=3, outs=4, and i_ = 23 yields bas = 3 + 1*4
            // = 7 and pre = 5 % 3 = 2.
            for (int i = 0, len = inst.Length; i < len; ++i)
            {
                long i_ = inst[i];
                bas[i] = i_ % outs + ((i_ / (outs * inn)) * outs);
                pre[i] = (i_ / outs) % inn;
            }

            // perm starts as the identity. The counting and grouping below need ArgQsort to leave
            // it ordering rows by ascending bas, so that rows with the same result position are
            // adjacent.
            long[] perm = evnerel.fusion.Utils.Tools.Range(0L, (long)inst.Length);
            CommonTools.ArgQsort(perm, bas, pre, 0L, (long)inst.Length);

            // Each strict increase in bas starts a new result row, so nnz_new is the number of
            // distinct result positions.
            long nnz_new = inst.Length > 0 ? 1 : 0;
            for (int i = 1, len = bas.Length; i < len; ++i)
                if (bas[perm[i]] > bas[perm[i - 1]])
                    ++nnz_new;

            long[] ptrb_res = new long[nnz_new + 1];
            // Every input term is copied unchanged, so the result needs as many term slots as the
            // input; terms on the same variable element are not merged.
            long[] subj_res = new long[fe.Subj.Length];
            double[] cof_res = new double[fe.Cof.Length];

            // For each result row, i_out moves past the run of equal bas values, and the terms of
            // every input row in that run are appended.
            for (int i = 0, i_out = 0; i < nnz_new; ++i)
            {
                int from = i_out;
                long b = bas[perm[i_out]];
                for (; i_out < bas.Length && b == bas[perm[i_out]]; ++i_out) ;

                // The new row starts empty at the end of the previous one.
                ptrb_res[i + 1] = ptrb_res[i];
                for (int tt = from; tt < i_out; ++tt)
                {
                    // cnt is the term count of input row perm[tt], taken from its row pointers.
                    long cnt = fe.Ptrb[(int)(perm[tt] + 1)] - fe.Ptrb[(int)perm[tt]];
                    evnerel.fusion.Utils.Tools.Arraycopy(fe.Subj, fe.Ptrb[(int)perm[tt]], subj_res, ptrb_res[i + 1], cnt);
                    evnerel.fusion.Utils.Tools.Arraycopy(fe.Cof, fe.Ptrb[(int)perm[tt]], cof_res, ptrb_res[i + 1], cnt);
                    ptrb_res[i + 1] += cnt;
                }
            }


            // Constants of all input rows in a group are added together, using the same grouping
            // walk as above.
            double[] bfix_res = null;
            if (fe.Bfix != null)
            {
                bfix_res = new double[nnz_new];
                for (int i = 0, i_out = 0; i < nnz_new; ++i)
                {
                    int from = i_out;
                    long b = bas[perm[i_out]];
                    for (; i_out < bas.Length && b == bas[perm[i_out]]; ++i_out) ;

                    for (int tt = from; tt < i_out; ++tt)
                        bfix_res[i] += fe.Bfix[(int)perm[tt]];
                }
            }

            // The result shape keeps the dimensions before dfirst and from dlast on.
            int[] d_res = new int[(fe.Shape.Nd - (dlast - dfirst))];
            int i_r = 0;
            for (int i = 0; i < dfirst; ++i)
            {
                d_res[i_r] = fe.Shape.Dim(i); ++i_r;
            }
            for (int i = dlast; i < fe.Shape.Nd; ++i)
            {
                d_res[i_r] = fe.Shape.Dim(i); ++i_r;
            }

            // When every dimension is summed, the result is a scalar of shape (1).
            Set d = d_res.Length == 0 ? new IntSet(1) : new NDSet(d_res);

            long[] sinst = null;
            // A pattern is built only when some result positions have no row. Otherwise every
            // position appears once in ascending order, and inst can stay null.
            if (nnz_new < d.Size)
            {
                sinst = new long[nnz_new];
                if (nnz_new > 0) sinst[0] = bas[perm[0]];
                for (int i_out = 0, j_out = 1; j_out < nnz_new; ++j_out)
                {
                    // Advances to the next bas value larger than the last one recorded, which
                    // collects the distinct positions in ascending order.
                    for (++i_out; bas[perm[i_out]] <= sinst[j_out - 1]; ++i_out) ;
                    sinst[j_out] = bas[perm[i_out]];
                }
            }

            // The checked constructor validates and copies the assembled arrays.
            return new Expr(ptrb_res, fe.X, subj_res, cof_res, bfix_res, d, sinst);
        }

        /// <summary>
        /// Sums a variable over dimensions dfirst up to but not including dlast. It builds one row
        /// per remaining position, with coefficient 1 on every summed element.
        /// </summary>
        private static Expression Sum_var(Variable v, int dfirst, int dlast)
        {
            // Same range rule as Sum_expr: 0 <= dfirst < dlast <= number of dimensions.
            if (dfirst < 0 || dlast <= dfirst || dlast > v.Shape().Nd)
                throw new DimensionError("The sum-dimension is invalid or out of bounds");


            if (v.Shape().Size == 0)
            {
                int nd = (int)v.Shape().Nd - (dlast - dfirst);
                // Summing all dimensions leaves no dimension, so one is kept to hold a scalar.
                if (nd < 1) nd = 1;

                int[] dimsa = new int[nd];


                long ns0 = 1, ns1 = 1, ns2 = 1;
                for (int i = 0; i < dfirst; ++i)
                {
                    ns0 *= v.Shape().Dim(i);
                    dimsa[i] = v.Shape().Dim(i);
                }
                for (int i = dfirst; i < dlast; ++i) { ns1 *= v.Shape().Dim(i); }
                for (int i = dlast; i < v.Shape().Nd; ++i)
                {
                    ns2 *= v.Shape().Dim(i); dimsa[dfirst + i - dlast] = v.Shape().Dim(i);
                }

                // When every dimension is summed, the kept dimension is set to 1 so the result is
                // a scalar rather than an empty vector.
                if (dfirst == 0 && dlast == v.Shape().Nd && ns1 == 0)
                    dimsa[0] = 1;


                // A zero kept dimension gives no rows; otherwise a single row with no terms and no
                // constant is built.
                if (ns0 == 0 || ns2 == 0)
                {
                    long[] ptrb__ = new long[1];
                    return new Expr(ptrb__, new Variable[]{} , new long[0], new double[0], new double[0], Set.Make(dimsa), null);
                }
                else
                {
                    long[] ptrb__ = new long[2];
                    return new Expr(ptrb__, new Variable[] { }, new long[0], new double[0], null, Set.Make(dimsa), null);
                }
            }

            int outd = (int)v.Shape().Nd - (dlast - dfirst);
            Set d;

            // No kept dimension gives a scalar, one gives an IntSet, and more give an NDSet.
            if (outd == 0)
            {
                d = new IntSet(1);
            }
            else
            {
                int[] dimsa = new int[outd];
                int i_ = 0;
                for (int i = 0; i < dfirst; ++i)
                {
                    dimsa[i_] = v.Shape().Dim(i); ++i_;
                }
                for (int i = dlast; i < v.Shape().Nd; ++i)
                {
                    dimsa[i_] = v.Shape().Dim(i); ++i_;
                }

                if (outd > 1)
                    d = new NDSet(dimsa);
                else
                    d = new IntSet(dimsa[0]);
            }


            // np is the number of elements summed into each result row.
            long np = 1;
            for (int i = dfirst; i < dlast; ++i)
                np *= v.Shape().Dim(i);

            long[] ptrb;
            // Row pointers step by np; for example, shape (2,3,4) summed over dimension 1 has np =
            // 3, and size 24 gives ptrb = {0, 3, 6, ..., 24}, which is 8 rows.
            if (np > 0)
                ptrb = evnerel.fusion.Utils.Tools.Range(0L, v.Shape().Size + 1, np);
            else
                ptrb = new long[1];
            long[] subj;
            double[] cof;
            double[] bfix;

            // Every term has coefficient 1, one term per variable element.
            cof = evnerel.fusion.Utils.Tools.Ones((int)v.Shape().Size);
            bfix = null;

            long di1, di2, di3;

            // dwith variable :
            // First dimension in each multiindex in <0,di1)
            // Sumdim indexes in <0,di2)
            // Third multiindex dimension in <0,di3)
            //
            // Assuming range indexes, we have
            //    (ifirst,isum,ilast) -> v[ifirst*(di2*di3) + isum*(di3) + ilast] 


            di1 = 1; di2 = 1; di3 = 1;
            for (int i = 0; i < dfirst; ++i) di1 *= v.Shape().Dim(i);
            for (int i = dfirst; i < dlast; ++i) di2 *= v.Shape().Dim(i);
            for (int i = dlast; i < v.Shape().Nd; ++i) di3 *= v.Shape().Dim(i);

            int cnt = 0;
            long[] res = new long[1024];
            // isum is the innermost loop, so each row's np indices are consecutive, and rows come
            // in row-major order of (ifirst, ilast). For example, ifirst = 1 and ilast = 2 in
            // shape (2,3,4) give indices 14, 18 and 22.
            for (long ifirst = 0; ifirst < di1; ++ifirst)
                for (long ilast = 0; ilast < di3; ++ilast)
                    for (long isum = 0; isum < di2; ++isum)
                    {
                        if (cnt >= res.Length)
                        {
                            long[] tmp = new long[2 * res.Length];
                            Array.Copy(res, 0, tmp, 0, res.Length);
                            res = tmp;
                        }
                        res[cnt] = ifirst * di2 * di3 + isum * di3 + ilast; ++cnt;
                    }
            // The buffer grows by doubling from 1024 and is trimmed to exactly cnt entries, which
            // equals the variable size.
            if (res.Length > cnt)
            {
                long[] tmp = new long[cnt];
                Array.Copy(res, 0, tmp, 0, cnt);
                res = tmp;
            }

            subj = res;

            // The variable becomes the only entry of X, so subj indices are its own element
            // offsets.
            return new Expr(ptrb, new Variable[] { v }, subj, cof, bfix, d, null);
        }


        /// <summary>
        /// Summing an expression over a range of dimensions goes directly to Sum_expr, which checks
        /// the range.
        /// </summary>
        public static Expression Sum(Expression expr, int dfirst, int dlast)
        {
            return Sum_expr(expr, dfirst, dlast);
        }
        public static Expression Sum(Expression expr, int d)
        {
            // Checks that d is a valid dimension, then sums over the single dimension d.
            if (d < 0 || expr.Shape().Nd <= d)
                throw new DimensionError("The sum-dimension is invalid or out of bounds");
            return Sum_expr(expr, d, d + 1);
        }
        public static Expression Sum(Variable v, int dfirst, int dlast)
        {
            return Sum_var(v, dfirst, dlast);
        }
        public static Expression Sum(Variable v, int d)
        {
            if (v == null)
                throw new ArgumentNullException("Arguments for sum may not be null");
            return Sum_var(v, d, d + 1);
        }
        /// <summary>
        /// Sums over all dimensions, giving a scalar.
        /// </summary>
        public static Expression Sum(Variable v)
        {
            if (v == null)
                throw new ArgumentNullException("Arguments for sum may not be null");
            return Sum_var(v, 0, v.Shape().Nd);
        }
        /// <summary>
        /// Sums every element of the expression into a scalar.
        /// </summary>
        public static Expression Sum(Expression expr)
        {
            if (expr == null)
                throw new ArgumentNullException("Arguments for neg may not be null");

            FlatExpr fe = expr.Eval();
            // All terms of all rows go into one row, and the constants are added into one value.
            long[] ptrb__ = { 0, fe.Cof.Length };
            long[] subj_v = evnerel.fusion.Utils.Tools.Arraycopy(fe.Subj);
            double[] cof_v = evnerel.fusion.Utils.Tools.Arraycopy(fe.Cof);
            double[] bfix_v;
            if (fe.Bfix != null)
            {
                double s = 0;
                for (int i = 0; i < fe.Bfix.Length; ++i)
                    s += fe.Bfix[i];
                bfix_v = new double[] { s };
            }
            else
            {
                bfix_v = null;
            }

            return new Expr(ptrb__, fe.X, subj_v, cof_v, bfix_v, null, null, 1);
        }

        /// <summary>
        /// Builds -v elementwise: row i has the single term for element i with coefficient -1, and
        /// the result takes the variable's shape.
        /// </summary>
        public static Expression Neg(Variable v)
        {
            if (v == null)
                throw new ArgumentNullException("Arguments for neg may not be null");
            long[] ptrb = evnerel.fusion.Utils.Tools.Range(v.Shape().Size + 1);
            long[] subj = evnerel.fusion.Utils.Tools.Range(v.Shape().Size);
            long size = v.Shape().Size;
            double[] cof = new double[size > 0 ? size : 0];
            for (long i = 0; i < size; ++i)
                cof[i] = -1.0;
            return new Expr(ptrb, new Variable[] { v }, subj, cof, null, v.Shape(), null, 1);
        }

        /// <summary>
        /// Negates every coefficient and constant of the evaluated expression.
        /// </summary>
        public static Expression Neg(Expression e)
        {
            if (e == null)
                throw new ArgumentNullException("Arguments for neg may not be null");

            FlatExpr fe = e.Eval();

            double[] cof;
            double[] bfix;

            cof = new double[fe.Cof.Length - 0];
            for (int i = 0, len = fe.Cof.Length; i < len; ++i)
                cof[i - 0] = -fe.Cof[i];

            if (fe.Bfix == null)
            {
                bfix = null;
            }
            else
            {
                bfix = new double[fe.Bfix.Length - 0];
                for (int i = 0, len = fe.Bfix.Length; i < len; ++i)
                    bfix[i - 0] = -fe.Bfix[i];
            }

            // Only cof and bfix are new arrays; ptrb, subj, X, shape and inst are taken from the
            // FlatExpr without copying.
            return new Expr(fe.Ptrb, fe.X, fe.Subj, cof, bfix, fe.Shape, fe.Inst, 1);
        }
    } /* Expr */
} /* ns evnerel::fusion */
