/*
 * Ties a block of model constraint rows to a quadratic or rotated quadratic cone through a
 * contiguous range of slack variables, and reads its results back from the model's solution
 * arrays. Construction records the slack range [First_slack, Last_slack) and the cone range
 * [First, Last). Every element index used by the readers is an offset added to First_slack. Dual
 * values come from the snx entries of the slacks, while level values add each slack's xx value to
 * the xc activity of its row. FlushNames pushes slack and cone names to the task once, and Clone
 * copies all of this bookkeeping into a constraint owned by another model.
 */
namespace evnerel.fusion
{

    using evnerel.fusion.Utils;

    ///     <summary>
	/// 
	///     * A conic constraint is used internally to impose slack variables on a quadratic cone.
	///     </summary>
	public class ConicConstraint : ModelConstraint
	{
        /// <summary>
        /// Set once FlushNames has written the names, so later calls do not rename the slacks and
        /// cones.
        /// </summary>
        private bool Names_flushed;
		private QConeDomain Dom;
		private int Conesize;
		/// <summary>
		/// Cone indexes form the half-open range [First, Last); the constructor sets Last to
		/// firstcone_ plus numcone_.
		/// </summary>
		private int Last, First;
		/// <summary>
		/// Slack variable indexes form the half-open range [First_slack, Last_slack); element i of
		/// the constraint uses slack First_slack + i.
		/// </summary>
		private int Last_slack,First_slack;
		private int Coneidx;


        /// <summary>
        /// Copy constructor used by Clone. It copies every cone and slack index and also the naming
        /// flag, so a clone of an already named constraint is not renamed.
        /// </summary>
        protected internal ConicConstraint(ConicConstraint c, Model m)
            : base(c, m)
        {
            this.First_slack = c.First_slack;
            this.Last_slack = c.Last_slack;
            this.First = c.First;
            this.Last = c.Last;
            this.Dom = c.Dom;
            this.Conesize = c.Conesize;
            this.Coneidx = c.Coneidx;
            this.Names_flushed = c.Names_flushed;
        }
        protected internal ConicConstraint(Model model_, string name_, QConeDomain dom_, Set shape_,
                            int[] nativeidxs_,
                            int first_slack_, int last_slack_,
                            int conesize_, int firstcone_, int numcone_,
                            long[] ptrb, int[] subj, double[] cof, double[] bfix,
                            int[] barsubi, int[] barsubj, int[] barmatidx)
            : base(model_, name_, shape_, nativeidxs_,
                   ptrb, subj, cof, bfix, barsubi, barsubj, barmatidx)
        {
            First_slack = first_slack_;
            Last_slack = last_slack_;
            First = firstcone_;
            // For example firstcone_ 4 and numcone_ 3 give cones 4, 5 and 6, with Last equal to 7.
            Last = firstcone_ + numcone_;
            Dom = dom_;
            Conesize = conesize_;
            Coneidx = firstcone_;
            this.Names_flushed = false;
        }

        protected internal override void FlushNames()
        {
            // The base names the rows first; this override only adds the slack and cone names.
            base.FlushNames();
            // Nothing is named when the constraint has no name, and in that case the flag stays
            // false.
            if (!this.Names_flushed && Name.Length > 0) {
                        // Each slack is named Name[label].coneslack, where the label is the
                        // shape's name for element i - First_slack.
                        for (int i = this.First_slack; i < this.Last_slack; ++i)
                   { this.Model.Task_var_name(i, Name.Length == 0 ? "" : new StringBuffer().A(Name).A("[").A(this.Shape_p.Getname(i - First_slack)).A("].coneslack").ToString()); }
                // Cones are numbered from zero within this constraint, so cone First + 2 becomes
                // Name[2].
                for (int i = this.First; i < this.Last; ++i)
                {this.Model.Task_cone_name(i, Name.Length == 0 ? "" : new StringBuffer().A(Name).A("[").A(i-First).A("]").ToString()); }
                
                this.Names_flushed = true;
            }
            
        }

        public override string ToString()
        {
            long ravsize = this.Shape_p.Size;
            string[] rows = new string[ravsize];

            // Builds one string per element, in flat order from 0 to size - 1, rendered by the
            // base class into rows.
            ToStringArray(evnerel.fusion.Utils.Tools.Range(ravsize), 0, rows);

            StringBuffer sb = new StringBuffer();
            sb.A("ConicConstraint( (").A(Shape_p.Dim(0));
            for (int i = 1; i < Shape_p.Nd; ++i)
            { sb.A(",").A(Shape_p.Dim(i)); }
            sb.A("),");

            // A domain key of 0 is printed as QuadCone, and any other key is printed as
            // RotatedQuadCone.
            if ((int)this.Dom.Key == 0)
            { sb.A(" QuadCone,").Lf(); }
            else
            { sb.A(" RotatedQuadCone,").Lf(); }

            sb.A("  ").A(rows[0]);
            for (int i = 1; i < rows.Length; ++i)
            { sb.A(",").Lf().A("  ").A(rows[i]); }

            sb.A(" )");


            return sb.ToString();
        }







        ///  <summary>
        ///            * Represents dual values in a slice of full dimensionality.
        ///  </summary>
        protected internal override void Dual_values(long start, int[] nsize, long[] strides,
                                  int offset, double[] target)
        {
            long allsize = 1;
            int nd = strides.Length;
            // The counter walks the flat element indexes of the requested block. For nsize {2,3},
            // allsize is 6 and six values are written to target[offset] through target[offset +
            // 5].
            IndexCounter counter = new IndexCounter(start, nsize, strides);

            double[] xx = this.Model.GetSolution_snx(SolutionType.Default);
            for (int i = 0; i < nd; ++i)
                allsize *= nsize[i];

            for (long i = 0; i < allsize; i++)
            {
                // The dual of element k is the snx entry of its slack variable, not a row dual.
                target[(int)(i + offset)] = xx[this.First_slack + counter.Get()];
                counter.Inc();
            }
        }


        ///  <summary>
        ///            * Represents dual values for a slice at integer indexes.
        ///  </summary>
        protected internal override void Dual_values(long[] idxs, int offset, double[] target)
        {
            double[] xx = this.Model.GetSolution_snx(SolutionType.Default);
            for (int i = 0; i < idxs.Length; ++i)
            { target[offset + i] = xx[this.First_slack + idxs[i]]; }
        }

        ///  <summary>
        ///            * Represents level values in a slice of full dimensionality.
        ///  </summary>
        protected internal override void Level_values(long start, int[] nsize, long[] strides,
                                   int offset, double[] target)
        {
            long allsize = 1;
            int nd = strides.Length;
            IndexCounter counter = new IndexCounter(start, nsize, strides);

            double[] xx = this.Model.GetSolution_xx(SolutionType.Default);
            double[] xc = this.Model.GetSolution_xc(SolutionType.Default);

            for (int i = 0; i < nd; ++i)
                allsize *= nsize[i];

            for (long i = 0; i < allsize; i++)
            {
                // The level is the slack value plus the activity of the element's native row.
                target[(int)(i + offset)] = xx[this.First_slack + counter.Get()] + xc[this.Nativeindexes[(int)counter.Get()]];
                counter.Inc();
            }
        }

        ///  <summary>
        ///            * Represents level values for a slice at integer indexes.
        ///  </summary>
        protected internal override void Level_values(long[] idxs, int offset, double[] target)
        {
            double[] xx = this.Model.GetSolution_xx(SolutionType.Default);
            double[] xc = this.Model.GetSolution_xc(SolutionType.Default);

            for (int i = 0; i < idxs.Length; ++i)
            { target[offset + i] = xc[this.Nativeindexes[(int)idxs[i]]] + xx[this.First_slack + idxs[i]]; }
        }

        /// <summary>
        /// A helper from ModelConstraint. Describes how to add a fixed expression
        /// to a constraint.
        /// </summary>
        protected internal override void Add_fx(long[] subi, double[] bfix, long subibase, int srcoffset, int num)
        {
            // A num of zero or less yields empty arrays and an empty bound update.
            double[] bnds = new double[num > 0 ? num : 0];
            for (int i = 0; i < num; ++i)
            { bnds[i] = -bfix[(int)(subi[srcoffset + i] - subibase)]; }

            int[] nidxs = new int[num > 0 ? num : 0];
            for (int i = 0; i < num; ++i)
            { nidxs[i] = this.Nativeindexes[(int)(subi[srcoffset + i] - subibase)]; }

            this.Model.Task_con_putboundlist_fx(nidxs, bnds);
        }



        protected internal virtual void Dual(int[] idxs, int first_, int last_, int offset, double[] tgt)
        {
            // The target must have room for last_ - first_ values after offset.
            if (last_ - first_ > tgt.Length - offset) throw new SliceError("Wrong target array length");
            // first_ and last_ select a half-open range of entries in idxs, and each selected
            // entry is an element offset from First_slack.
            if (last_ < first_ || last_ > idxs.Length) throw new SliceError("Slice indexes out of bounds");

            double[] snx = this.Model.GetSolution_snx(SolutionType.Default);

            for (int i = 0; i < last_ - first_; i++) { tgt[i + offset] = snx[this.First_slack + idxs[first_ + i]]; }

        }

        protected internal virtual void Dual_values(int[] first__, int[] last__, int offset, double[] tgt)
        {
            // Only one-dimensional slices are accepted here.
            if (first__.Length != 1 || last__.Length != 1) throw new SliceError("Invalid slice dimensions");
            int first_ = first__[0]; int last_ = last__[0];

            if (last_ - first_ > tgt.Length - offset) throw new SliceError("Wrong target array length");
            // The range is checked against the number of slacks, so last_ may equal the slack
            // count but may not exceed it.
            if (last_ < first_ || last_ > this.Last_slack - this.First_slack) throw new SliceError("Slice indexes out of bounds");

            double[] xx = this.Model.GetSolution_snx(SolutionType.Default);

            for (int i = 0; i < last_ - first_; i++)
            { tgt[i + offset] = xx[first_ + i + this.First_slack]; }

        }

        protected internal override void DomainToString(long i, StringBuffer sb)
        {
            this.Dom.DomainToString(i, sb);
        }

        protected internal override ModelConstraint Clone(Model m)
        {
            return new ConicConstraint(this, m);
        }
    }

}
