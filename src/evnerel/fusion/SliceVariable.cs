/*
 * Presents a strided window of another variable. An element whose key in this shape is (k0..kn) is
 * origin element First + Σ k[j]*Strides[j], with Strides counted in the origin's linear index
 * space. Element lookups decode an own linear index into that key and forward it, and indexed
 * reads, writes and type changes translate each index the same way. The strided Set_values and
 * Values try to pass the whole request to the origin as one strided block before falling back to
 * index lists. Slicing a slice builds a new one on the same origin, and dual reads go through
 * overridable Dual_values hooks.
 */
using System;

namespace evnerel
{
    namespace fusion
    {

        public class SliceVariable : BaseVariable
        {
            /// <summary>
            /// These are per-dimension steps in Origin's linear index. A window of a 3x4 origin has
            /// Strides [4,1].
            /// </summary>
            private long[] Strides;
            /// <summary>
            /// First is the origin linear index of key (0,...,0).
            /// </summary>
            private long First;
            private Variable Origin;

            protected internal SliceVariable(Variable origin, Set shape, long first, long[] strides)
                : base(origin.GetModel(), shape)
            {

                this.Origin = origin;
                this.First = first;
                this.Strides = strides;
            }

            public override void Inst(long index, long offset,
                                      int[] nindex, int[] nsubi, int[] nsubj)
            {
                if (index < 0 || index >= Shape_p.Size)
                    throw new IndexError("Index out of bounds");

                long oidx = First;
                long iidx = index;

                // Each step peels off one key digit using this shape's own stride and adds it
                // scaled by Strides. For a 2x2 slice at First 6 of a 3x4 origin, index 3 decodes
                // to key (1,1) and maps to 6+4+1 = 11.
                for (int j = 0, Nd = Shape_p.Nd; j < Nd; ++j)
                {
                    long i = iidx / Shape_p.Stride(j);
                    iidx -= i * Shape_p.Stride(j);
                    oidx += Strides[j] * i;
                }
                this.Origin.Inst(oidx, offset, nindex, nsubi, nsubj);
            }

            public override void Set_values
                (long start, int[] nsize, long[] strides_, int offset, double[] val, bool primal)
            {
                // A flat request for every element in order covers the whole slice, so it goes to
                // the origin as one block with this shape's dims and Strides, starting at First.
                if (start == 0 &&
                    nsize.Length == 1 &&
                    nsize[0] == Shape_p.Size &&
                    strides_[0] == 1)
                {
                    int[] dims = new int[Shape_p.Nd];
                    for (int i = 0; i < dims.Length; ++i)
                        dims[i] = Shape_p.Dim(i);
                    this.Origin.Set_values(First,
                           dims,
                           Strides, offset,
                           val, primal);
                    return;
                }

                int N = nsize.Length;
                // If the request has this shape's rank and its strides equal this shape's own
                // strides, the box keeps its form in origin space.
                bool d = (N == Shape_p.Nd);

                for (int i = 0; i < N && d; ++i)
                    d = (strides_[i] == Shape_p.Stride(i));

                if (d)
                {
                    // we are lucky, a match with this shape.
                    // We can permute the strides
                    long oidx = First;
                    long j = start;
                    // start is decoded into a key and mapped to origin index oidx, and then the
                    // origin gets the same nsize with Strides.
                    for (int i = 0, Nd = Shape_p.Nd; i < Nd; ++i)
                    {
                        long tmp = j / strides_[i];
                        j -= strides_[i] * tmp;
                        oidx += Strides[i] * tmp;
                    }
                    this.Origin.Set_values(oidx, nsize, Strides, offset, val, primal);
                    return;
                }
                else
                {
                    // Otherwise the box is walked with an odometer. For each own index start +
                    // k[0], the origin index is the origin shape's Linearidx of its key plus
                    // First.
                    long L = 1;
                    for (int i = 0, n = nsize.Length; i < n; ++i) L *= nsize[i];

                    long[] idxs = new long[L];
                    int[] key = new int[nsize.Length];
                    long[] k = new long[nsize.Length];
                    for (long _p = 0; _p < L; _p++)
                    {
                        idxs[(int)_p] = Origin.GetShape().Linearidx(Shape_p.Idxtokey(start + k[0])) + First;

                        int j = 0;
                        key[0]++;
                        k[0] += strides_[N - 1];
                        // A level carries once its counter reaches its extent in nsize, and the
                        // faster levels then restart from the carried index.
                        while (j < N - 1 && key[j] >= nsize[N - j - 1])
                        {
                            k[j + 1] += strides_[N - j - 2];
                            key[j] = 0;
                            key[j + 1]++;
                            j += 1;
                        }
                        // update idxs by current position
                        for (int i = 0; i < j; ++i)
                            k[i] = k[j];
                    }

                    double[] vals;
                    // With a nonzero offset, the values are copied out of val from offset on, so
                    // they line up with idxs from position 0.
                    if (offset == 0)
                        vals = val;
                    else
                    {
                        vals = new double[L];
                        for (long _p = 0; _p < L; ++_p)
                            vals[_p] = val[(int)(_p + offset)];
                    }

                    this.Origin.Set_values(idxs, vals, primal);
                }
            }

            /// <summary>
            /// Each index is decoded with Idxtokey and mapped through First and Strides. val is
            /// passed on in the same order.
            /// </summary>
            public override void Set_values(long[] idxs, double[] val, bool primal)
            {
                // do index translation and pass the data to the origin variable
                // processing
                long[] sour = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                {
                    // get index
                    int[] key = this.Shape_p.Idxtokey(idxs[i]);
                    long o = First;
                    for (int j = 0, Nd = Shape_p.Nd; j < Nd; ++j)
                        o += key[j] * Strides[j];
                    sour[i] = o;
                }
                this.Origin.Set_values(sour, val, primal);
            }

            public override Utils.StringBuffer ElementDesc(long index, Utils.StringBuffer sb)
            {
                if (index < 0 || index >= Shape_p.Size)
                    throw new IndexError("Index out of bounds");

                long oidx = First;
                long iidx = index;

                for (int j = 0, Nd = Shape_p.Nd; j < Nd; ++j)
                {
                    long i = iidx / Shape_p.Stride(j);
                    iidx -= i * Shape_p.Stride(j);
                    oidx += Strides[j] * i;
                }
                this.Origin.ElementDesc(oidx, sb);

                return sb;
            }
            public override void ElementName(long index, Utils.StringBuffer sb)
            {
                if (index < 0 || index >= Shape_p.Size)
                    throw new IndexError("Index out of bounds");

                long oidx = First;
                long iidx = index;

                for (int j = 0, Nd = Shape_p.Nd; j < Nd; ++j)
                {
                    long i = iidx / Shape_p.Stride(j);
                    iidx -= i * Shape_p.Stride(j);
                    oidx += Strides[j] * i;
                }

                this.Origin.ElementName(oidx, sb);
            }

            public override Variable Slice(int[] firstidx, int[] lastidx)
            {
                Set resShape = Shape_p.Slice(firstidx, lastidx);
                // The new window starts at First moved by Strides·firstidx and keeps the same
                // Strides. It is therefore built directly on Origin rather than on top of this
                // slice.
                long _first = First;
                for (int i = 0; i < firstidx.Length; ++i)
                    _first += Strides[i] * firstidx[i];

                return Slice_(resShape, _first, this.Strides);
            }
            public override Variable Slice(int firstidx, int lastidx)
            {
                // The one-dimensional form moves First by Strides[0] per skipped element.
                return Slice_(this.Shape_p.Slice(firstidx, lastidx), First + Strides[0] * firstidx, Strides);
            }
            /// <summary>
            /// Virtual factory so that a subclass can return its own kind of slice over the same
            /// origin.
            /// </summary>
            protected internal virtual Variable Slice_(Set shape, long first, long[] strides)
            {
                return new SliceVariable(this.Origin, shape, first, strides);
            }
            /// <summary>
            /// These are hooks for dual reads. The base version asks the origin with primal false,
            /// and both Values overloads send every dual read through them.
            /// </summary>
            protected internal virtual void Dual_values(long start, int[] nsize, long[] strides, int offset, double[] target)
            {
                this.Origin.Values(start, nsize, strides, offset, target, false);
            }
            protected internal virtual void Dual_values(long[] idxs, int offset, double[] target)
            {
                this.Origin.Values(idxs, offset, target, false);
            }

            public override void Values(long start, int[] nsize, long[] strides_, int offset,
                                        double[] target, bool primal)
            {
                if (start == 0 &&
                    nsize.Length == 1 &&
                    nsize[0] == Shape_p.Size &&
                    strides_[0] == 1)
                {
                    int[] dims = new int[Shape_p.Nd];
                    for (int i = 0; i < dims.Length; ++i)
                        dims[i] = Shape_p.Dim(i);
                    // Uses the same whole-slice shortcut as Set_values, but a dual read is routed
                    // through Dual_values.
                    if (!primal) Dual_values(First, dims, Strides, offset, target);
                    else this.Origin.Values(First,
                                            dims,
                                            Strides,
                                            offset, target, primal);
                    return;
                }

                int N = nsize.Length;
                bool d = (N == Shape_p.Nd);

                for (int i = 0; i < N && d; ++i)
                    d = (strides_[i] == Shape_p.Stride(i));

                // Uses the same stride-match shortcut as Set_values, mapping start into origin
                // space.
                if (d)
                {
                    // we are lucky, a match with this shape.
                    // We can permute the strides

                    long oidx = First;
                    long j = start;
                    for (int i = 0, Nd = Shape_p.Nd; i < Nd; ++i)
                    {
                        long tmp = j / (strides_[i]);
                        j -= strides_[i] * tmp;
                        oidx += Strides[i] * tmp;
                    }
                    if (!primal) Dual_values(oidx, nsize, Strides, offset, target);
                    else this.Origin.Values(oidx, nsize, Strides,
                                            offset, target, primal);
                    return;
                }
                else
                {
                    // Unlike Set_values, this collects own indexes and lets the indexed Values
                    // translate them through Strides, so offset is left for the origin.
                    long L = 1;
                    for (int i = 0; i < nsize.Length; ++i) L *= nsize[i];

                    long[] idxs = new long[L];
                    long[] k = new long[nsize.Length];
                    int[] key = new int[nsize.Length];

                    for (long _p = 0; _p < L; ++_p)
                    {
                        idxs[_p] = start + k[0];

                        int j = 0;
                        key[0]++;
                        k[0] += strides_[N - 1];
                        while (j < N - 1 && key[j] >= nsize[N - j - 1])
                        {
                            k[j + 1] += strides_[N - j - 2];
                            key[j] = 0;
                            key[j + 1]++;
                            j += 1;
                        }
                        // update idxs by current position
                        for (int i = 0; i < j; ++i)
                            k[i] = k[j];
                    }

                    this.Values(idxs, offset, target, primal);
                }
            }

            public override void Values(long[] idxs, int offset,
                                        double[] target, bool primal)
            {
                // do index translation and pass the data to the origin variable
                // processing
                long[] sour = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                {
                    // get index
                    int[] key = this.Shape_p.Idxtokey(idxs[i]);
                    long o = First;
                    for (int j = 0, Nd = Shape_p.Nd; j < Nd; ++j)
                        o += key[j] * Strides[j];
                    sour[i] = o;
                }
                // Translated indexes go to Dual_values for a dual read and to the origin directly
                // for a primal one.
                if (!primal) Dual_values(sour, offset, target);
                else this.Origin.Values(sour, offset, target, primal);
            }

            /// <summary>
            /// Type changes translate indexes like indexed Set_values, so they mark only the origin
            /// elements inside the window.
            /// </summary>
            public override void Make_continuous(long[] idxs)
            {
                // do index translation and pass the data to the origin variable
                // processing
                long[] sour = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                {
                    // get index
                    int[] key = this.Shape_p.Idxtokey(idxs[i]);
                    long o = First;
                    for (int j = 0, Nd = Shape_p.Nd; j < Nd; ++j)
                        o += key[j] * Strides[j];
                    sour[i] = o;
                }
                this.Origin.Make_continuous(sour);
            }

            public override void Make_integer(long[] idxs)
            {
                // do index translation and pass the data to the origin variable
                // processing
                long[] sour = new long[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                {
                    // get index
                    int[] key = this.Shape_p.Idxtokey(idxs[i]);
                    long o = First;
                    for (int j = 0, Nd = Shape_p.Nd; j < Nd; ++j)
                        o += key[j] * Strides[j];
                    sour[i] = o;
                }
                this.Origin.Make_integer(sour);
            }
        }
    }
}
