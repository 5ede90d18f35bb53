/*
 * Links a linear constraint to its domain and moves data between the constraint's elements and the
 * model. Add_fx turns each element's right-hand side into a bound on the model's constraint rows.
 * The Dual_values and Level_values methods read the model's default solution back into a caller's
 * array, by strided block or by an explicit index list. Clone and the copy constructor give a new
 * constraint on another model that shares the same domain object.
 */
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    //**
    //* \ingroup InfModel
    //* 
    //* \brief Constraints of linear and second-order cone type.
    //* 
    //* Variables, expressions or constants may be used to define new linear and
    //* second-order cone constraints.
    //*
    //*/
    /// <summary>Constraints of linear and second-order cone type. 
    /// Variables, expressions or constants may be used to define new linear and
    /// second-order cone constraints.</summary>
    public class LinearConstraint : ModelConstraint
    {
        /// <summary>
        /// Its Key chooses the bound kind in Add_fx, and its right-hand sides set the bound values.
        /// </summary>
        private LinearDomain Dom;
        /// <summary>
        /// Maps element indexes to solution positions when Nativeindexes is null; both constructors
        /// here set it to null.
        /// </summary>
        private IntMap Idxmap;

        protected internal LinearConstraint(LinearConstraint c, Model m)
           : base(c, m)
        {
            // The reference is shared, not copied, so changes to the domain reach both
            // constraints.
            Dom = c.Dom;
            Idxmap = null;
        }

        protected internal LinearConstraint(Model model_,
                                     string name_,
                                     LinearDomain dom_,
                                     Set shape_,
                                     int[] nidxs_,
                                     long[] ptrb,
                                     int[] subj,
                                     double[] cof,
                                     double[] bfix,
                                     int[] barsubi,
                                     int[] barsubj,
                                     int[] barmatidx)
           : base(model_, name_, shape_, nidxs_, ptrb, subj, cof, bfix, barsubi, barsubj, barmatidx)
        {
            Dom = dom_;
            Idxmap = null;
        }

        protected internal override void Add_fx(long[] subi, double[] bfix, long subibase, int srcoffset, int num)
        {
            /* ignore free constraints */
            if (Dom.Key == RelationKey.IsFree) return;

            // One bound value per element, in the same order as the row indexes in ints.
            double[] floats = new double[num];

            {
                int[] ints = new int[num];
                for (int i = 0; i < num; ++i)
                    ints[i] = Nativeindexes[(int)(subi[srcoffset + i] - subibase)];
                for (int i = 0; i < num; ++i)
                {
                    long idx = subi[srcoffset + i] - subibase;
                    // Subtracts the element's fixed term from the right-hand side. For example, a
                    // rhs of 5 with bfix 2 gives a bound of 3.
                    floats[i] = Dom.Get_rhs_item(idx) - bfix[(int)idx];
                }
                // A key with no match here writes no bounds, although the arrays were still
                // filled.
                if (Dom.Key == RelationKey.EqualsTo)
                    Model.Task_con_putboundlist_fx(ints, floats);
                else if (Dom.Key == RelationKey.LessThan)
                    Model.Task_con_putboundlist_up(ints, floats);
                else if (Dom.Key == RelationKey.GreaterThan)
                    Model.Task_con_putboundlist_lo(ints, floats);
            }
        }

        //**
        // * Get the solution value
        // *
        // * @param start
        // * @param nsize
        // * @param strides
        // * @param offset
        // * @param target
        // */
        /// <summary>Get the solution value</summary>
        /// <param name="start">@param nsize 
        /// @param strides 
        /// @param offset 
        /// @param target</param>
        protected internal override void Dual_values(long start, int[] nsize, long[] strides, int offset, double[] target)
        {
            long size = 1;
            int nd = strides.Length;
            // Walks the strided block starting at start; Get returns the current linear element
            // index and Inc advances to the next one.
            IndexCounter ic = new IndexCounter(start, nsize, strides);
            double[] soly = Model.GetSolution_y(SolutionType.Default);

            // The element count is the product of the block sizes. For example, nsize {2,3} gives
            // 6 values, written to target[offset] through target[offset+5].
            for (int d = 0; d < nd; ++d)
                size *= nsize[d];

            if (Nativeindexes != null)
            {
                for (long i = 0; i < size; ++i)
                {
                    target[(int)(i + offset)] = soly[Nativeindexes[(int)(ic.Get())]];
                    ic.Inc();
                }
            }
            else
            {
                for (long i = 0; i < size; ++i)
                {
                    // Elements with no entry in Idxmap have no row and report 0.0.
                    if (Idxmap.HasItem(ic.Get()))
                        target[(int)(i + offset)] = soly[(int)Idxmap.GetItem(ic.Get())];
                    else
                        target[(int)(i + offset)] = 0.0;
                    // The counter advances once per element in both branches, which keeps it in
                    // step with i.
                    ic.Inc();
                }
            }
        } // Dual_values

        /// <summary>
        /// Unlike the strided overload, each idxs[i] is a linear element index, and its result goes
        /// to target[offset+i].
        /// </summary>
        protected internal override void Dual_values(long[] idxs, int offset, double[] target)
        {
            double[] soly = Model.GetSolution_y(SolutionType.Default);
            if (Nativeindexes != null)
            {
                for (int i = 0, n = idxs.Length; i < n; ++i)
                    target[offset + i] = soly[Nativeindexes[(int)(idxs[i])]];
            }
            else
            {
                for (int i = 0, n = idxs.Length; i < n; ++i)
                {
                    if (Idxmap.HasItem(idxs[i]))
                        target[offset + i] = soly[(int)Idxmap.GetItem(idxs[i])];
                    else
                        target[offset + i] = 0.0;
                }
            }
        } // Dual_values

        //**
        // * Get the solution value
        // *
        // * @param start
        // * @param nsize
        // * @param strides
        // * @param offset
        // * @param target
        // */
        /// <summary>Get the solution value</summary>
        /// <param name="start">@param nsize 
        /// @param strides 
        /// @param offset 
        /// @param target</param>
        protected internal override void Level_values(long start, int[] nsize, long[] strides, int offset, double[] target)
        {
            long size = 1;
            int nd = strides.Length;
            IndexCounter ic = new IndexCounter(start, nsize, strides);
            // Reads the constraint activity values (xc) instead of the duals (y). The traversal is
            // the same as in the strided Dual_values.
            double[] solx = Model.GetSolution_xc(SolutionType.Default);

            for (int d = 0; d < nd; ++d)
                size *= nsize[d];

            if (Nativeindexes != null)
            {
                for (long i = 0; i < size; ++i)
                {
                    target[(int)(i + offset)] = solx[Nativeindexes[(int)(ic.Get())]];
                    ic.Inc();
                }
            }
            else
            {
                for (long i = 0; i < size; ++i)
                {
                    if (Idxmap.HasItem(ic.Get()))
                        target[(int)(i + offset)] = solx[(int)Idxmap.GetItem(ic.Get())];
                    else
                        target[(int)(i + offset)] = 0.0;
                    // Elements with no entry in Idxmap report 0.0.
                    ic.Inc();
                }
            }
        } // Level_values

        /// <summary>
        /// Takes an explicit index list and mirrors the list-based Dual_values, but reads from xc.
        /// </summary>
        protected internal override void Level_values(long[] idxs, int offset, double[] target)
        {
            double[] solx = Model.GetSolution_xc(SolutionType.Default);
            if (Nativeindexes != null)
            {
                for (int i = 0, n = idxs.Length; i < n; ++i)
                    target[offset + i] = solx[Nativeindexes[(int)(idxs[i])]];
            }
            else
            {
                for (int i = 0, n = idxs.Length; i < n; ++i)
                {
                    if (Idxmap.HasItem(idxs[i]))
                        target[offset + i] = solx[(int)Idxmap.GetItem(idxs[i])];
                    else
                        target[offset + i] = 0.0;
                }
            }
        } //Level_values

        protected internal override void DomainToString(long i, StringBuffer sb)
        {
            // Delegates so that the text follows the domain's Key and right-hand side for element
            // i.
            Dom.DomainToString(i, sb);
        }

        protected internal override ModelConstraint Clone(Model m)
        {
            // The copy gets the new model, but its Idxmap starts out null.
            return new LinearConstraint(this, m);
        }
    } //class
} //namespace
