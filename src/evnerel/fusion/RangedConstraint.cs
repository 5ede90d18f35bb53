/*
 * Models constraint rows whose expression must lie between a lower and an upper bound taken from a
 * RangeDomain, and reads primal and dual results for them from the model's solution arrays. Adding
 * a constant to the expression is turned into ranged bounds shifted by that constant and sent to
 * the task. The readers map each element index to a task row through Nativeindexes, or through
 * Idxmap when Nativeindexes is null. Dual_values reads y, Dual_l reads slc, Dual_u reads suc, and
 * Level_values reads xc plus the cached constant. UpperBoundCon and LowerBoundCon wrap the whole
 * constraint in a BoundInterfaceConstraint that forwards dual queries to Dual_u or Dual_l.
 */
namespace evnerel.fusion
{

    using evnerel.fusion.Utils;


    ///  <summary>
    ///        * This is a ModelConstraint which defines lower and upper bounds on an expression.
    ///  </summary>
    public class RangedConstraint : ModelConstraint
    {
        /// <summary>
        /// Element-to-row map that is consulted only when Nativeindexes is null; both constructors
        /// leave it null.
        /// </summary>
        private IntMap Idxmap;
        private RangeDomain Dom;

        /// <summary>
        /// Copy constructor used by Clone; it keeps the domain and resets the index map.
        /// </summary>
        protected internal RangedConstraint(RangedConstraint c, Model m)
        : base(c, m)
    {
        Dom = c.Dom;
        Idxmap = null;
    }

        protected internal RangedConstraint(Model model_, string name_, Set shape_, RangeDomain dom_,
                                        int[] nidxs_,
                                        long[] ptrb, int[] subj,
                                        double[] cof, double[] bfix,
                                        int[] barsubi, int[] barsubj, int[] barmatidx)
            : base(model_, name_, shape_, nidxs_,
                   ptrb, subj, cof, bfix, barsubi, barsubj, barmatidx)
        {
            Dom = dom_;
            Idxmap = null;
        }



        ///  <summary>
        ///            * A helper from ModelConstraint. Describes how to add a fixed expression
        ///            * to a constraint.
        ///  </summary>
        protected internal override void Add_fx(long[] subi, double[] bfix, long subibase, int srcoffset, int num)
        {
            // bvals receives the new lower bounds and oldvals the new upper bounds, one of each
            // per affected row.
            double[] bvals = new double[num];
            double[] oldvals = new double[num];
            int[] origidxs = new int[num];

            for (int i = 0; i < num; ++i)
            { origidxs[i] = this.Nativeindexes[(int)(subi[srcoffset + i] - subibase)]; }

            for (int i = 0; i < bvals.Length; ++i)
            {
                // Moving the constant to the bound side shifts both bounds by it, so lb 1, ub 5
                // and bfix 2 give the range [-1, 3].
                bvals[i] = Dom.Get_lb_item(subi[srcoffset + i] - subibase) - bfix[(int)(subi[srcoffset + i] - subibase)];
                oldvals[i] = Dom.Get_ub_item(subi[srcoffset + i] - subibase) - bfix[(int)(subi[srcoffset + i] - subibase)];
            }
            this.Model.Task_con_putboundlist_ra(origidxs, bvals, oldvals);
        }




        protected internal virtual void Dual_u(long start, int[] nsize, long[] strides, int offset, double[] target)
        {

            long allsize = 1;
            int nd = strides.Length;
            // The counter produces the flat element indexes of the strided block that begins at
            // start.
            IndexCounter counter = new IndexCounter(start, nsize, strides);
            double[] xx = Model.GetSolution_suc(SolutionType.Default);

            // allsize is the product of the block's extents; for example, nsize {2,3} gives 6
            // values.
            for (int i = 0; i < nd; ++i)
                allsize *= nsize[i];

            // With native rows, each element reads the upper-bound dual suc of its own row
            // directly.
            if (Nativeindexes != null)
            {
                for (long i = 0; i < allsize; i++)
                {
                    target[(int)(i + offset)] = xx[Nativeindexes[(int)counter.Get()]];
                    counter.Inc();
                }
            }
            else
            {
                for (long i = 0; i < allsize; i++)
                {
                    // Without native rows, a mapped element reads the dual of its mapped row plus
                    // its cached constant, and an unmapped element takes the domain's upper bound
                    // instead.
                    if (Idxmap.HasItem(counter.Get()))
                        target[(int)(i + offset)] = xx[Idxmap.GetItem(counter.Get())] + Cache.Bfix[(int)counter.Get()];
                    else
                        target[(int)(i + offset)] = Dom.Get_ub_item(counter.Get());
                    counter.Inc();
                }
            }
        }

        /// <summary>
        /// Index-list form of Dual_u: idxs[i] is an element index, and its result is written to
        /// target[offset + i].
        /// </summary>
        protected internal virtual void Dual_u(long[] idxs, int offset, double[] target)
        {
            double[] xx = Model.GetSolution_suc(SolutionType.Default);
            if (Nativeindexes != null)
            {
                for (int i = 0; i < idxs.Length; ++i)
                { target[offset + i] = xx[Nativeindexes[(int)idxs[i]]]; }
            }
            else
            {
                for (int i = 0; i < idxs.Length; ++i)
                {
                    if (Idxmap.HasItem(idxs[i]))
                        target[offset + i] = xx[(int)Idxmap.GetItem(idxs[i])] + Cache.Bfix[(int)idxs[i]];
                    else
                        target[offset + i] = Dom.Get_ub_item(idxs[i]);
                }
            }
        }

        /// <summary>
        /// Counterpart of Dual_u that reads slc; it walks the block in the same way.
        /// </summary>
        protected internal virtual void Dual_l(long start, int[] nsize, long[] strides, int offset, double[] target)
        {
            long allsize = 1;
            int nd = strides.Length;
            IndexCounter counter = new IndexCounter(start, nsize, strides);
            double[] xx = Model.GetSolution_slc(SolutionType.Default);

            for (int i = 0; i < nd; ++i)
                allsize *= nsize[i];

            if (Nativeindexes != null)
            {
                for (long i = 0; i < allsize; i++)
                {
                    target[(int)(i + offset)] = xx[Nativeindexes[(int)counter.Get()]];
                    counter.Inc();
                }
            }
            else
            {
                for (long i = 0; i < allsize; i++)
                {
                    if (Idxmap.HasItem(counter.Get()))
                        target[(int)(i + offset)] = xx[Idxmap.GetItem(counter.Get())] + Cache.Bfix[(int)counter.Get()];
                    else
                        target[(int)(i + offset)] = Dom.Get_ub_item(counter.Get());
                    counter.Inc();
                }
            }
        }

        /// <summary>
        /// Index-list form that reads slc for each element in idxs.
        /// </summary>
        protected internal virtual void Dual_l(long[] idxs, int offset, double[] target)
        {
            double[] xx = Model.GetSolution_slc(SolutionType.Default);
            if (Nativeindexes != null)
            {
                for (int i = 0; i < idxs.Length; ++i)
                { target[offset + i] = xx[Nativeindexes[(int)idxs[i]]]; }
            }
            else
            {
                for (int i = 0; i < idxs.Length; ++i)
                {
                    if (Idxmap.HasItem(idxs[i]))
                        target[offset + i] = xx[(int)Idxmap.GetItem(idxs[i])] + Cache.Bfix[(int)idxs[i]];
                    else
                        target[offset + i] = Dom.Get_ub_item(idxs[i]);
                }
            }
        }







        ///  <summary>
        ///            * Represents dual values in a slice of full dimensionality.
        ///  </summary>
        protected internal override void Dual_values(long start, int[] nsize, long[] strides, int offset, double[] target)
        {

            // Reads row duals from y for a strided block, with the same walk and mapping as
            // Dual_u.
            long allsize = 1;
            int nd = strides.Length;
            IndexCounter counter = new IndexCounter(start, nsize, strides);
            double[] xx = this.Model.GetSolution_y(SolutionType.Default);

            for (int i = 0; i < nd; ++i)
                allsize *= nsize[i];

            if (Nativeindexes != null)
            {
                for (long i = 0; i < allsize; i++)
                {
                    target[(int)(i + offset)] = xx[Nativeindexes[(int)counter.Get()]];
                    counter.Inc();
                }
            }
            else
            {
                for (long i = 0; i < allsize; i++)
                {
                    if (Idxmap.HasItem(counter.Get()))
                        target[(int)(i + offset)] = xx[Idxmap.GetItem(counter.Get())] + Cache.Bfix[(int)counter.Get()];
                    else
                        target[(int)(i + offset)] = Dom.Get_ub_item(counter.Get());
                    counter.Inc();
                }
            }
        }



        ///  <summary>
        ///            * Represents dual values for a slice at integer indexes.
        ///  </summary>
        protected internal override void Dual_values(long[] idxs, int offset, double[] target)
        {
            // Index-list form that reads y.
            double[] xx = Model.GetSolution_y(SolutionType.Default);
            if (Nativeindexes != null)
            {
                for (int i = 0; i < idxs.Length; ++i)
                { target[offset + i] = xx[Nativeindexes[(int)idxs[i]]]; }
            }
            else
            {
                for (int i = 0; i < idxs.Length; ++i)
                {
                    if (Idxmap.HasItem(idxs[i]))
                        target[offset + i] = xx[(int)Idxmap.GetItem(idxs[i])] + Cache.Bfix[(int)idxs[i]];
                    else
                        target[offset + i] = Dom.Get_ub_item(idxs[i]);
                }
            }
        }

        ///  <summary>
        ///            * Represents level values in a slice of full dimensionality.
        ///  </summary>
        protected internal override void Level_values(long start, int[] nsize, long[] strides, int offset, double[] target)
        {
            long allsize = 1;
            int nd = strides.Length;
            IndexCounter counter = new IndexCounter(start, nsize, strides);
            double[] xx = Model.GetSolution_xc(SolutionType.Default);

            for (int i = 0; i < nd; ++i)
                allsize *= nsize[i];

            if (Nativeindexes != null)
            {
                for (long i = 0; i < allsize; i++)
                {
                    // The level of an element is its row activity xc plus the element's cached
                    // constant, matching Add_fx, which moves the constant out of the row and into
                    // its bounds.
                    target[(int)(i + offset)] = xx[Nativeindexes[(int)counter.Get()]] + Cache.Bfix[(int)counter.Get()];
                    counter.Inc();
                }
            }
            else
            {
                for (long i = 0; i < allsize; i++)
                {
                    if (Idxmap.HasItem(counter.Get()))
                        target[(int)(i + offset)] = xx[Idxmap.GetItem(counter.Get())] + Cache.Bfix[(int)counter.Get()];
                    else
                        target[(int)(i + offset)] = Dom.Get_ub_item(counter.Get());
                    counter.Inc();
                }
            }
        }



        ///  <summary>
        ///            * Represents level values for a slice at integer indexes.
        ///  </summary>
        protected internal override void Level_values(long[] idxs, int offset, double[] target)
        {
            // Index-list form of Level_values, which adds the cached constant to each row
            // activity.
            double[] xx = Model.GetSolution_xc(SolutionType.Default);
            if (Nativeindexes != null)
            {
                for (int i = 0; i < idxs.Length; ++i)
                { target[offset + i] = xx[Nativeindexes[(int)idxs[i]]] + Cache.Bfix[(int)idxs[i]]; }
            }
            else
            {
                for (int i = 0; i < idxs.Length; ++i)
                {
                    if (Idxmap.HasItem(idxs[i]))
                        target[offset + i] = xx[(int)Idxmap.GetItem(idxs[i])] + Cache.Bfix[(int)idxs[i]];
                    else
                        target[offset + i] = Dom.Get_ub_item(idxs[i]);
                }
            }
        }

        protected internal virtual void Add_l(long[] esubi, long[] eptrb, int[] esubj, int[] esubk,
                                     int[] esubl, double[] ecof, double[] ebfix,
                                     int subibase, int srcoffset, int num)
        {
            // The base adds the terms first, and the bounds are then recomputed from the cached
            // constant of each touched row.
            base.Add_l(esubi, eptrb, esubj, esubk, esubl, ecof, ebfix, subibase, srcoffset, num);
            if (ebfix != null)
            {
                double[] lbs = new double[num];
                double[] ubs = new double[num];
                int[] indexes = new int[num];

                for (int i = 0; i < num; i++)
                {
                    // Element index of the i-th touched row, relative to subibase.
                    int row = (int)(esubi[srcoffset + i] - subibase);
                    // The bounds are shifted by Cache.Bfix rather than by ebfix, so the value the
                    // cache holds for that row decides the shift.
                    lbs[i] = this.Dom.Get_lb_item(row) - this.Cache.Bfix[row];
                    ubs[i] = this.Dom.Get_ub_item(row) - this.Cache.Bfix[row];
                    indexes[i] = this.Nativeindexes[row];
                }
                this.Model.Task_con_putboundlist_ra(indexes, lbs, ubs);
            }

        }


        protected internal override void DomainToString(long i, StringBuffer sb)
        {
            Dom.DomainToString(i, sb);

        }


        public virtual Constraint UpperBoundCon()
        {
            // Row-major strides of the full shape; for dims (2,3,4) this gives {12,4,1}.
            long[] strides = new long[Shape_p.Nd];
            strides[Shape_p.Nd - 1] = 1;
            for (int i = Shape_p.Nd - 1; i > 0; i--)
                strides[i - 1] = strides[i] * Shape_p.Dim(i);

            // Starting at element 0 with the full shape and row-major strides, the view covers
            // every element, and false selects the upper-bound duals.
            return new BoundInterfaceConstraint(this, Shape_p, 0, strides, false);
        }
        public virtual Constraint LowerBoundCon()
        {
            long[] strides = new long[Shape_p.Nd];
            strides[Shape_p.Nd - 1] = 1;
            for (int i = Shape_p.Nd - 1; i > 0; i--)
                strides[i - 1] = strides[i] * Shape_p.Dim(i);

            // Gives the same full view as UpperBoundCon, but true makes dual queries read the
            // lower-bound duals.
            return new BoundInterfaceConstraint(this, Shape_p, 0, strides, true);
        }




        protected internal override ModelConstraint Clone(Model m)
        {
            return new RangedConstraint(this, m);
        }
    }
}
