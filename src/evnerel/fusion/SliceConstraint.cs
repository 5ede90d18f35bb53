/*
 * Presents a rectangular, strided part of a ModelConstraint as a constraint of its own. The slice
 * keeps its own shape plus First and Strides, which map a key of the slice to a row of the origin:
 * row = First + the sum of key[j] * Strides[j]. Every operation translates slice indexes into
 * origin rows this way and then delegates to Origin, so the slice holds no solution data or bounds
 * of its own. Slicing a slice composes the maps by moving First and keeping Strides, and Slice_
 * lets subclasses keep their own type when they are sliced further.
 */
namespace evnerel.fusion
{
    using evnerel.fusion.Utils;

    using  System;
    /// <summary>Constraitn sliced</summary> 
    public class SliceConstraint : Constraint
    {
        /// <summary>
        /// Index strides
        /// </summary>
        protected internal long[] Strides;
        /// <summary>
        /// Index of the first sliced element
        /// </summary>
        protected internal long First;
    
        /// <summary>
        /// Sliced constraint
        /// </summary>
        protected internal ModelConstraint Origin;
        /// <summary>
        /// Subclassing constructor
        /// </summary>
        /// <param name="origin_">constraint origin</param>
        /// <param name="shape_">shape of the sliced constraint</param>
        /// <param name="first_">index of the first sliced element</param>
        /// <param name="strides_">index strides</param>
        protected internal SliceConstraint(ModelConstraint origin_, Set shape_, long first_, long[] strides_)
            : base(origin_.Model, shape_)
        {
            // The slice shares the origin's model and keeps a reference to the origin.
            Origin = origin_;
            First = first_;
            Strides = strides_;
        }
        /// <summary>
        /// Describes adding entries into the contraint body. This
        /// method is overriden in the subclassing constraints
        /// </summary>
        /// <param name="subi">index array</param>
        /// <param name="ptrb">start position array</param>
        /// <param name="subj">array of variable indexes</param>
        /// <param name="subk">array of variable dimension indexes</param>
        /// <param name="subl">array of variable dimension indexes</param>
        /// <param name="cof">nonzero values</param>
        /// <param name="bfix">constant terms</param>
        /// <param name="subibase">base index</param>
        /// <param name="srcoffset">entries offset in source arrays</param>
        /// <param name="num">number of entries to add</param>
        protected internal override void Add_l(long[] subi, long[] ptrb, int[] subj, int[] subk, int[] subl, double[] cof,
                             double[] bfix, long subibase, int srcoffset, int num)
        {
            // Origin rows of the entries, which are filled in below.
            long[] origindexes = new long[num];
            long[] nptrb = new long[num + 1];
            double[] nbfix;

            nbfix = bfix != null ? new double[num] : null;
            /* ptrb without the jump */
            {
                long lastptr = ptrb[srcoffset + num] - ptrb[srcoffset];
                // The pointer array is copied unchanged, num + 1 entries starting at srcoffset, so
                // its values still point into the caller's subj and cof arrays and the origin can
                // be called with a source offset of 0.
                for (int i = 0; i < num + 1; ++i)
                { nptrb[i] = ptrb[srcoffset + i]; }
            }
        

            // For a one-dimensional slice, the origin row is taken as the relative index plus
            // First; other shapes go through Origin_idx.
            if (this.Shape_p.Nd == 1) {
            {
                for (int i = 0; i < num; ++i)
                    origindexes[i] = subi[i + srcoffset] - subibase + First;
            }
        }
        else
        {
            for (int i = 0; i < num; ++i)
                origindexes[i] = Origin_idx(subi[srcoffset + i] - subibase);
        }

        // The constant terms are packed to start at 0, so they line up with the rebased index and
        // pointer arrays.
        if (bfix != null)
            evnerel.fusion.Utils.Tools.Arraycopy(bfix, srcoffset, nbfix, 0, num);


            // The indexes are already origin rows, so the base passed on is 0.
            Origin.Add_l(origindexes, nptrb, subj, subk, subl, cof, nbfix, 0, 0, num);
        }
        /// <summary>
        /// Describes adding fixed expression to the expression body.
        /// This method is overriden in the subsclassing
        /// expressions.
        /// </summary>
        /// <param name="subi">index array</param>
        /// <param name="bfix">array of constant expression terms</param>
        /// <param name="subibase">base index</param>
        /// <param name="srcoffset">entries offset in source arrays</param>
        /// <param name="num">number of entries to add</param>
        protected internal virtual void Add_fx(long[] subi, double[] bfix, long subibase, int srcoffset, int num)
        {
            var origindexes = new long[num];
            var nbfix = new double[num];

            // bfix is read from srcoffset onward, in step with the entries of subi.
            evnerel.fusion.Utils.Tools.Arraycopy(bfix, srcoffset, nbfix, 0, num);

            for (int i = 0; i < num; ++i)
            {
                // Each slice element is converted to its key and then to an origin row; with First
                // 5, Strides {10,1} and key (1,2), the row is 17.
                int[] indexes_ = this.Shape_p.Idxtokey(subi[srcoffset + i]);
                long outidx = First;
                for (int j = 0; j < indexes_.Length; ++j)
                { outidx += indexes_[j] * Strides[j]; }
                origindexes[i] = outidx;
            }
            // Both the indexes and the constants are packed at 0, so the origin receives base 0
            // and offset 0.
            Origin.Add_fx(origindexes, nbfix, 0, 0, num);
        }



        ///  <summary>
        ///            * Represents dual values in a slice of full dimensionality.
        ///  </summary>
        protected internal override void Dual_values(long start, int[] nsize, long[] strides_, int offset, double[] target)
        {

            // Fast path for a request that covers the whole slice as one flat run.
            if (start == 0 && nsize.Length == 1 && nsize[0] == this.Shape_p.Size && strides_[0] == 1)
            {
int pos = 0,firstdim = 0;
// dims holds every extent of the slice shape, so the origin walks the same box using the slice's
// own strides, starting at First.
int nd = this.Shape_p.Nd;int len = nd > firstdim ? nd - firstdim : 0;int[] dims = new int[len]; 
for (int d = firstdim; d < nd; ++d){dims[pos] = this.Shape_p.Dim(d);pos++;} 
                this.Origin.Dual_values(First,dims, Strides, offset, target);
            }
            else
            {
                int dense_str_nd = nsize.Length;
                // The request is dense when it has as many dimensions as the slice and its strides
                // equal the strides of the slice shape.
                bool dense = dense_str_nd == this.Shape_p.Nd;
                for (int i = 0; i < dense_str_nd && dense != false; ++i) dense = strides_[i] == this.Shape_p.Stride(i);

                if (dense)
                {
                    // start is split into key digits by dividing by each stride in turn, and the
                    // digits are mapped through Strides. With shape strides {3,1}, start 4 gives
                    // key (1,1) and the origin start First + Strides[0] + Strides[1].
                    long start2 = First;
                    long _start = start;
                    for (int i = 0; i < this.Shape_p.Nd; ++i)
                    {
                        long j_ = _start / strides_[i];
                        _start -= strides_[i] * j_;
                        start2 += Strides[i] * j_;
                    }
                    this.Origin.Dual_values(start2, nsize, Strides, offset, target);
                }
                else
                {
                    // Any other request is expanded into an explicit list of origin rows and
                    // answered through the index-list overload.
                    long allsize = 1;
                    for (int i = 0; i < nsize.Length; ++i)
                        allsize *= nsize[i];

                    long[] idxs = new long[allsize];
                    int[] cntrs_ = new int[nsize.Length];
                    long[] locoffsets = new long[nsize.Length];




                    for (int i = 0; i < nsize.Length; ++i)
                        locoffsets[i] = 0;

                    // Each pass converts one flat slice index into a key using the shape's strides
                    // and maps that key to an origin row. It then advances the per-dimension
                    // counters and offsets with carry, like an odometer.
                    for (long i = 0; i < allsize; i++)
                    {
                        long _idx = start + locoffsets[0];
                        long outidx = First;

                        for (int j = 0; j < this.Shape_p.Nd; ++j)
                        {
                            long j_ = _idx / this.Shape_p.Stride(j);
                            outidx += Strides[j] * j_;
                            _idx -= j_ * this.Shape_p.Stride(j);
                        }
                        idxs[(int)i] = outidx;

                        // cntrs_ and locoffsets count from the last dimension, so position 0
                        // tracks the innermost extent.
                        int k = 0;
                        cntrs_[0]++;
                        locoffsets[0] += strides_[dense_str_nd - 1];
                        for (; k < dense_str_nd - 1 && cntrs_[k] >= nsize[dense_str_nd - k - 1]; k++)
                        {
                            locoffsets[k + 1] += strides_[dense_str_nd - k - 2];
                            cntrs_[k] = 0;
                            cntrs_[k + 1]++;
                        }
                        // After a carry, the lower positions restart from the offset of the
                        // dimension that advanced.
                        for (int j = 0; j < k; ++j)
                            locoffsets[j] = locoffsets[k];
                    }

                    this.Origin.Dual_values(idxs, offset, target);
                }
            }

        }



        ///  <summary>
        ///            * Represents dual values for a slice at integer indexes.
        ///  </summary>
        protected internal override void Dual_values(long[] idxs, int offset, double[] target)
        {
            // Each slice element index is turned into its origin row before the origin is queried.
            long[] originidxs = new long[idxs.Length];
            for (int i = 0; i < idxs.Length; ++i)
                originidxs[i] = Origin_idx(idxs[i]);
            this.Origin.Dual_values(originidxs, offset, target);
        }

        ///  <summary>
        ///            * Represents level values in a slice of full dimensionality.
        ///  </summary>
        protected internal override void Level_values(long start, int[] nsize, long[] strides_, int offset, double[] target)
        {

            // Uses the same three cases as Dual_values, here for level values: a whole-slice run,
            // a dense block, or an explicit index list.
            if (start == 0 && nsize.Length == 1 && nsize[0] == this.Shape_p.Size && strides_[0] == 1)
            {
int pos = 0,firstdim = 0;
int nd = this.Shape_p.Nd;int len = nd > firstdim ? nd - firstdim : 0;int[] dims = new int[len]; 
for (int d = firstdim; d < nd; ++d){dims[pos] = this.Shape_p.Dim(d);pos++;} 
                this.Origin.Level_values(First,dims, Strides, offset, target);
            }
            else
            {
                int dense_str_nd = nsize.Length;
                bool dense = dense_str_nd == this.Shape_p.Nd;
                for (int i = 0; i < dense_str_nd && dense != false; ++i) dense = strides_[i] == this.Shape_p.Stride(i);

                if (dense)
                {
                    long start2 = First;
                    long _start = start;
                    for (int i = 0; i < this.Shape_p.Nd; ++i)
                    {
                        long j_ = _start / strides_[i];
                        _start -= strides_[i] * j_;
                        start2 += Strides[i] * j_;
                    }
                    this.Origin.Level_values(start2, nsize, Strides, offset, target);
                }
                else
                {
                    long allsize = 1;
                    for (int i = 0; i < nsize.Length; ++i)
                        allsize *= nsize[i];

                    long[] idxs = new long[allsize];
                    int[] cntrs_ = new int[nsize.Length];
                    long[] locoffsets = new long[nsize.Length];




                    for (int i = 0; i < nsize.Length; ++i)
                        locoffsets[i] = 0;

                    for (long i = 0; i < allsize; i++)
                    {
                        long _idx = start + locoffsets[0];
                        long outidx = First;

                        for (int j = 0; j < this.Shape_p.Nd; ++j)
                        {
                            long j_ = _idx / this.Shape_p.Stride(j);
                            outidx += Strides[j] * j_;
                            _idx -= j_ * this.Shape_p.Stride(j);
                        }
                        idxs[(int)i] = outidx;

                        int k = 0;
                        cntrs_[0]++;
                        locoffsets[0] += strides_[dense_str_nd - 1];
                        for (; k < dense_str_nd - 1 && cntrs_[k] >= nsize[dense_str_nd - k - 1]; k++)
                        {
                            locoffsets[k + 1] += strides_[dense_str_nd - k - 2];
                            cntrs_[k] = 0;
                            cntrs_[k + 1]++;
                        }
                        for (int j = 0; j < k; ++j)
                            locoffsets[j] = locoffsets[k];
                    }

                    this.Origin.Level_values(idxs, offset, target);
                }
            }

        }



        ///  <summary>
        ///            * Represents level values for a slice at integer indexes.
        ///  </summary>
        protected internal override void Level_values(long[] idxs, int offset, double[] target)
        {
            long[] originidxs = new long[idxs.Length];
            for (int i = 0; i < idxs.Length; ++i)
                originidxs[i] = Origin_idx(idxs[i]);
            this.Origin.Level_values(originidxs, offset, target);
        }



        ///  <summary>
        ///            * Convert constraint to array of strings.
        ///  </summary>
        protected internal override void ToStringArray(long[] subi, long dstidx, string[] result)
        {
            // The origin renders the rows, so the text of a slice shows the origin's rows for its
            // elements.
            long[] a = new long[subi.Length];
            for (int i = 0; i < subi.Length; ++i)
                a[i] = Origin_idx(subi[i]);

            this.Origin.ToStringArray(a, dstidx, result);
        }

        ///  <summary>
        ///            * The origin's row of the slice's element idx.
        ///  </summary>
        protected internal long Origin_idx(long idx)
        {
            // Idxtokey gives the element's key in the slice shape, and the row is First plus the
            // key weighted by Strides.
            int[] indexes = this.Shape_p.Idxtokey(idx);
            long outidx = First;
            for (int j = 0; j < this.Shape_p.Nd; ++j)
            { outidx += indexes[j] * Strides[j]; }
            return outidx;
        }

        ///  <summary>
        ///            * Implementation of Expression.Size().
        ///  </summary>
        public  override long Size()
        {
            // Counts the elements of the slice shape, not those of the origin.
            return Shape_p.Size;
        }


        public override Constraint Slice(int[] firsta, int[] lasta)
        {
            // The new slice starts at firsta in every dimension, so First moves by firsta[j] *
            // Strides[j] and the strides stay the same. With First 5, Strides {10,1} and firsta
            // (1,2), the new First is 17.
            var nshape = Shape_p.Slice(firsta, lasta);
            var nfirst = First;
            for (int i = 0; i < firsta.Length; ++i) nfirst += firsta[i] * Strides[i];
            return Slice_(nshape, nfirst, Strides);

        }


        public override Constraint Slice(int first, int last)
        {
            var nshape = Shape_p.Slice(first, last);
            // One-dimensional form, in which the start moves by first * Strides[0].
            return Slice_(nshape, First + first * Strides[0], Strides);

        }




        /// <summary>
        /// 
        /// * A helper methid for slicing.
        /// </summary>
        protected internal virtual Constraint Slice_(Set shape_, long first_, long[] strides_)
        {
            // Subclasses override this to keep their own type, so a sliced
            // BoundInterfaceConstraint stays a BoundInterfaceConstraint.
            return new SliceConstraint(this.Origin, shape_, first_, strides_);
        }
    }
}
