namespace evnerel.fusion
{

    /// <summary>
    /// Interface for a defining a bound. Since all
    /// ModelConstraints are either lower or upper bounded,
    /// this class provides access to the bounds.
    /// </summary>
    public class BoundInterfaceConstraint : SliceConstraint
    {
        /// <summary>
        /// View of one bound side of a ranged constraint; Islower chooses whether lower or upper
        /// duals are read.
        /// </summary>
        private RangedConstraint Origincon;
        private bool Islower;
        protected internal BoundInterfaceConstraint(RangedConstraint origin_, Set shape_, long first_, long[] strides_, bool islower_)
            : base(origin_, shape_, first_, strides_)
        {
            Origincon = origin_; Islower = islower_;
        }

        /// <summary>
        /// Sub-slices keep the same origin and bound side, so slicing a bound view yields a bound
        /// view.
        /// </summary>
        protected internal override Constraint Slice_(Set shape_, long first_, long[] strides_)
        {
            return new BoundInterfaceConstraint(Origincon, shape_, first_, strides_, Islower);
        }





        ///  <summary>
        ///            * Represents dual values in a slice of full dimensionality.
        ///  </summary>
        protected internal override void Dual_values(long start, int[] nsize, long[] strides_, int offset, double[] target)
        {
            // The slice's start is translated into the origin's index space before the dual
            // lookup.
            long first = Origin_idx(start);

            if (Islower)
            {
                Origincon.Dual_l(first, nsize, Strides, offset, target);
            }
            else
            {
                Origincon.Dual_u(first, nsize, Strides, offset, target);
            }

        }



        ///  <summary>
        ///            * Represents dual values for a slice at integer indexes.
        ///  </summary>
        protected internal override void Dual_values(long[] idxs, int offset, double[] target)
        {
            // Each index is mapped into the origin, so target positions stay aligned with idxs.
            long[] originidxs = new long[idxs.Length];
            for (int i = 0; i < idxs.Length; ++i) originidxs[i] = Origin_idx(idxs[i]);
            if (Islower)
            {
                Origincon.Dual_l(originidxs, offset, target);
            }
            else
            {
                Origincon.Dual_u(originidxs, offset, target);
            }
        }

    }
}
