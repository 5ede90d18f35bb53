/*
 * Presents a variable whose elements are those of a wrapped variable tiled count times along one
 * axis. Compute_shape fixes the new shape before the base constructor runs. The constructor then
 * caches the wrapped shape and splits the new shape into outer, repeated and inner extents.
 * Element descriptions, names, instantiation, value reads and writes, and integer or continuous
 * marking all work the same way: each flat index of this variable becomes a flat index of the
 * wrapped variable, and the call is forwarded there. The strided-box overloads of Set_values and
 * Values first expand the box into a list of flat indices, then call the list overloads.
 */
namespace evnerel
{
    namespace fusion
    {

        public class RepeatVariable : BaseVariable
        {
            /// <summary>
            /// Product of the wrapped extents after the repeated axis; the row-major stride of one
            /// step along that axis.
            /// </summary>
            private long D2;
            /// <summary>
            /// Extent of the repeated axis in the result, Xdims[Dim] times Count.
            /// </summary>
            private long D1;
            /// <summary>
            /// Product of the wrapped extents before the repeated axis; 1 means there is a single
            /// outer block.
            /// </summary>
            private long D0;
            private int Dim;
            private int Count;
            /// <summary>
            /// Element count of the wrapped variable; the period of the index when the whole
            /// variable is tiled.
            /// </summary>
            private long Xsize;
            /// <summary>
            /// Wrapped extents, with a leading 1 inserted when dim is negative so that Dim indexes
            /// the new axis.
            /// </summary>
            private int[] Xdims;
            private Variable X;
            public RepeatVariable(Variable x, int dim, int count) : base(x.GetModel(), Compute_shape(x, dim, count))
            {
                Set xshape = x.GetShape();
                this.X = x;
                this.Count = count;
                this.Xsize = xshape.GetSize();

                // A nonnegative dim keeps the wrapped axes, widened to dim+1 entries when dim lies
                // past the last one. A negative dim becomes a new leading axis of extent 1,
                // repeated Count times.
                if (dim >= 0)
                {
                    int nd = xshape.Nd;
                    if (nd <= dim)
                        nd = dim + 1;
                    this.Dim = dim;
                    this.Xdims = new int[nd];
                    for (int i = 0; i < nd; ++i)
                        this.Xdims[i] = xshape.Dim(i);
                }
                else
                {
                    this.Dim = 0;
                    this.Xdims = new int[xshape.Nd + 1];
                    this.Xdims[0] = 1;
                    for (int i = 0, nd = xshape.Nd; i < nd; ++i)
                        this.Xdims[i + 1] = xshape.Dim(i);
                }

                // Example: wrapped shape (2,3), dim 1, count 2 gives D0 2, D1 6 and D2 1, matching
                // the result shape (2,6).
                this.D0 = 1;
                this.D1 = 1;
                this.D2 = 1;
                // These loops use the argument dim. For dim -1 the first loop is empty and the
                // second spans all of Xdims, so D2 equals the wrapped element count.
                for (int d = 0; d < dim; ++d)
                    this.D0 *= Xdims[d];
                this.D1 = Xdims[Dim] * count;
                for (int d = dim + 1; d < Xdims.Length; ++d)
                    this.D2 *= Xdims[d];
            }

            public override Utils.StringBuffer ElementDesc(long index, Utils.StringBuffer sb)
            {
                // With Dim 0 the whole wrapped variable repeats back to back, so the index wraps
                // modulo Xsize: (2,3) repeated twice is (4,3), and index 7 maps to 7 % 6 = 1. When
                // Dim lies past the wrapped axes, each wrapped element repeats Count times
                // consecutively, hence index / Count.
                if (Dim == 0)
                    return X.ElementDesc(index % Xsize, sb);
                else if (Dim >= X.GetShape().Nd)
                    return X.ElementDesc(index / Count, sb);
                else
                {
                    // One outer slice of the wrapped variable spans block elements and appears
                    // Count times in a row. The position inside the slice is kept and the slice
                    // number is divided by Count. Example: shape (2,3), dim 1, count 2, index 7
                    // (row 1, column 1) gives inblock 1, outer 1 and j 4, the wrapped element
                    // (1,1).
                    long block = Xdims[Dim] * D2;
                    long inblock = index % block;
                    long outer = index / (block * Count);

                    long j = outer * block + inblock;
                    return X.ElementDesc(j, sb);
                }
            }

            /// <summary>
            /// Maps the index as ElementDesc does, but takes the block size from the wrapped shape
            /// instead of from Xdims.
            /// </summary>
            public override void ElementName(long index, Utils.StringBuffer sb)
            {
                if (Dim == 0)
                    X.ElementName(index % Xsize, sb);
                else if (Dim >= X.GetShape().Nd)
                    X.ElementName(index / Count, sb);
                else
                {
                    long block = X.GetShape().Dim(Dim) * D2;
                    long inblock = index % block;
                    long outer = index / (block * Count);

                    long j = outer * block + inblock;
                    X.ElementName(j, sb);
                }
            }

            /// <summary>
            /// Forwards instantiation of one element to the wrapped variable at the mapped index,
            /// passing offset and the output arrays unchanged. The middle case is chosen by D1*D2
            /// == 1 rather than by the axis position.
            /// </summary>
            public override void Inst(long index, long offset,
                                      int[] nindex, int[] nsubi, int[] nsubj)
            {
                if (Dim == 0)
                    X.Inst(index % Xsize, offset, nindex, nsubi, nsubj);

                else if (D1 * D2 == 1)
                    X.Inst(index / Count, offset, nindex, nsubi, nsubj);

                else
                {
                    long block = X.GetShape().Dim(Dim) * D2;
                    long inblock = index % block;
                    long outer = index / (block * Count);

                    long j = outer * block + inblock;
                    X.Inst(j, offset, nindex, nsubi, nsubj);
                }

            }
            
            /// <summary>
            /// Writes a strided box of values. nsize gives the box extent per axis and strides the
            /// flat-index step per axis, both in axis order. val is read from offset onward in the
            /// row-major order of the box.
            /// </summary>
            public override void Set_values
                (long start, int[] nsize, long[] strides, int offset,
                 double[] val, bool primal)
            {
                // Both arrays need one entry per axis of Shape_p; otherwise IndexError is thrown
                // before anything is written.
                if (nsize.Length != Shape_p.Nd ||
                    strides.Length != Shape_p.Nd)
                    throw new IndexError("Lengths of nsize and strides are not correct");

                int N = strides.Length;
                // Box element count; nsize must be nonempty, since nsize[0] is read.
                int _nsize = nsize[0];
                for (int i = 1; i < nsize.Length; ++i) _nsize *= nsize[i];

                // idxs[k] holds the flat index where the current run at counter level k began. key
                // is an odometer whose entry 0 counts the last, fastest axis.
                long[] idxs = new long[nsize.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    idxs[i] = start;
                int[] key = new int[N];
                // get actual instance for each value
                double[] v = new double[_nsize];
                long[] idxs_p = new long[_nsize];
                for (int i = 0; i < _nsize; ++i)
                {
                    //1 get idx
                    v[i] = val[i + offset];
                    // get element idx
                    idxs_p[i] = idxs[0];

                    // 2 increase idx/key
                    key[0]++;
                    // Step along the last axis. When a counter reaches its extent, carry into the
                    // next slower axis by adding that axis's stride, then reset every faster level
                    // to the new start. Example: start 0, nsize (2,3), strides (10,1) yields
                    // 0,1,2,10,11,12.
                    idxs[0] += strides[N - 1];
                    int j = 0;
                    while (j < N - 1 && key[j] == nsize[N - 1 - j])
                    {
                        idxs[j + 1] += strides[N - j - 2];
                        key[j] = 0;
                        key[j + 1]++;
                        j += 1;
                    }

                    // update idxs by current position
                    for (int k = 0; k < j; ++k)
                        idxs[k] = idxs[j];
                }

                // Hands the compacted values to the list overload, so offset has already been
                // applied.
                this.Set_values(idxs_p, v, primal);
            }

            /// <summary>
            /// Maps each flat index of this variable to the wrapped variable and writes val there.
            /// Indices that map to the same wrapped element pass that element's index to the
            /// wrapped call more than once.
            /// </summary>
            public override void Set_values(long[] idxs, double[] val, bool primal)
            {
                if (Dim == 0)
                {
                    long[] Xrows = new long[idxs.Length];
                    for (int i = 0; i < idxs.Length; ++i)
                        Xrows[i] = idxs[i] % Xsize;
                    X.Set_values(Xrows, val, primal);
                }
                else
                {
                    // Taken only when both the repeated and the inner extents are 1, which needs
                    // Count 1 and extent 1 on the repeated axis with nothing after it.
                    if (D1 * D2 == 1)
                    {
                        long[] Xrows = new long[idxs.Length];
                        for (int i = 0; i < idxs.Length; ++i)
                            Xrows[i] = idxs[i] / Count;
                        X.Set_values(Xrows, val, primal);
                    }
                    else
                    {
                        // SUB is the size of one wrapped slice from the repeated axis inward. rep
                        // counts whole groups of Count slices, and sub is the position within a
                        // slice.
                        long SUB = X.GetShape().Dim(Dim) * D2;
                        long[] Xrows = new long[idxs.Length];

                        for (int i = 0; i < idxs.Length; ++i)
                        {
                            long sub = (idxs[i] % SUB);
                            long rep = idxs[i] / (SUB * Count);
                            Xrows[i] = rep * SUB + sub;
                        }

                        X.Set_values(Xrows, val, primal);
                    }
                }
            }

            /// <summary>
            /// Reads a strided box in the same way as Set_values. Here offset is passed on to the
            /// list overload, which writes into target starting there.
            /// </summary>
            public override void Values
                (long start, int[] nsize, long[] strides, int offset,
                 double[] target, bool primal)
            {
                if (nsize.Length != Shape_p.Nd ||
                    strides.Length != Shape_p.Nd)
                    throw new IndexError("Lengths of nsize and strides are not correct");

                int N = strides.Length;
                int _nsize = nsize[0];
                for (int i = 1; i < nsize.Length; ++i) _nsize *= nsize[i];

                long[] idxs = new long[nsize.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    idxs[i] = start;
                int[] key = new int[N];
                // get actual instance for each value
                long[] idxs_p = new long[_nsize];
                for (int i = 0; i < _nsize; ++i)
                {
                    // get element idx
                    idxs_p[i] = idxs[0];

                    // increase idx/key
                    key[0]++;
                    idxs[0] += strides[N - 1];
                    int j = 0;
                    while (j < N - 1 && key[j] == nsize[N - 1 - j])
                    {
                        idxs[j + 1] += strides[N - j - 2];
                        key[j] = 0;
                        key[j + 1]++;
                        j += 1;
                    }

                    // update idxs by current position
                    for (int k = 0; k < j; ++k)
                        idxs[k] = idxs[j];


                }

                this.Values(idxs_p, offset, target, primal);
            }

            /// <summary>
            /// Tiles the whole variable when D0 is 1: with one outer block, index % Xsize equals
            /// the general formula. For example, shape (1,3), dim 1, count 2 and index 4 give 1
            /// either way.
            /// </summary>
            public override void Values(long[] idxs, int offset,
                                        double[] target, bool primal)
            {
                if (D0 == 1)
                {
                    long[] Xrows = new long[idxs.Length];
                    for (int i = 0; i < idxs.Length; ++i)
                        Xrows[i] = idxs[i] % Xsize;
                    X.Values(Xrows, offset, target, primal);
                }
                else
                {

                    if (D1 * D2 == 1)
                    {
                        long[] Xrows = new long[idxs.Length];
                        for (int i = 0; i < idxs.Length; ++i)
                            Xrows[i] = idxs[i] / Count;
                        X.Values(Xrows, offset, target, primal);
                    }
                    else
                    {
                        long SUB = X.GetShape().Dim(Dim) * D2;
                        long[] Xrows = new long[idxs.Length];

                        for (int i = 0; i < idxs.Length; ++i)
                        {
                            long sub = (idxs[i] % SUB);
                            long rep = idxs[i] / (SUB * Count);
                            Xrows[i] = rep * SUB + sub;
                        }

                        X.Values(Xrows, offset, target, primal);
                    }
                }
            }

            /// <summary>
            /// Marks the mapped wrapped elements continuous, using the same D0 test and mappings as
            /// Values.
            /// </summary>
            public override void Make_continuous(long[] idxs)
            {
                if (D0 == 1)
                {
                    long[] Xrows = new long[idxs.Length];
                    for (int i = 0; i < idxs.Length; ++i)
                        Xrows[i] = idxs[i] % Xsize;
                    X.Make_continuous(Xrows);
                }
                else
                {

                    if (D1 * D2 == 1)
                    {
                        long[] Xrows = new long[idxs.Length];
                        for (int i = 0; i < idxs.Length; ++i)
                            Xrows[i] = idxs[i] / Count;
                        X.Make_continuous(Xrows);
                    }
                    else
                    {
                        long SUB = X.GetShape().Dim(Dim) * D2;
                        long[] Xrows = new long[idxs.Length];

                        for (int i = 0; i < idxs.Length; ++i)
                        {
                            long sub = (idxs[i] % SUB);
                            long rep = idxs[i] / (SUB * Count);
                            Xrows[i] = rep * SUB + sub;
                        }

                        X.Make_continuous(Xrows);
                    }
                }
            }

            /// <summary>
            /// Marks the mapped wrapped elements integer; this method chooses index % Xsize by Dim
            /// == 0.
            /// </summary>
            public override void Make_integer(long[] idxs)
            {
                if (Dim == 0)
                {
                    long[] Xrows = new long[idxs.Length];
                    for (int i = 0; i < idxs.Length; ++i)
                        Xrows[i] = idxs[i] % Xsize;
                    X.Make_integer(Xrows);
                }

                else
                {

                    if (D1 * D2 == 1)
                    {
                        long[] Xrows = new long[idxs.Length];
                        for (int i = 0; i < idxs.Length; ++i)
                            Xrows[i] = idxs[i] / Count;
                        X.Make_integer(Xrows);
                    }
                    else
                    {
                        long SUB = X.GetShape().Dim(Dim) * D2;
                        long[] Xrows = new long[idxs.Length];

                        for (int i = 0; i < idxs.Length; ++i)
                        {
                            long sub = (idxs[i] % SUB);
                            long rep = idxs[i] / (SUB * Count);
                            Xrows[i] = rep * SUB + sub;
                        }

                        X.Make_integer(Xrows);
                    }
                }
            }


            /// <summary>
            /// Must be static because it is called in the base constructor initializer, where the
            /// instance is not yet accessible.
            /// </summary>
            private static Set
                Compute_shape(Variable x, int dim, int count)
            {
                Set variableShape = x.GetShape();

                if (dim >= 0)
                {
                    // A one-axis variable repeated along axis 0 gets length Dim(0)*count; length 3
                    // with count 2 gives 6.
                    if (variableShape.Nd == 1 && dim == 0)
                        return Set.Make(variableShape.Dim(0) * count);

                    if (dim < variableShape.Nd)
                    {
                        int[] f = new int[variableShape.Nd];
                        for (int i = 0, Nd = variableShape.Nd; i < Nd; ++i)
                            f[i] = variableShape.Dim(i);
                        // Only the repeated axis grows: (2,3) with dim 1 and count 2 becomes
                        // (2,6).
                        f[dim] *= count;
                        return Set.Make(f);
                    }
                    else
                    {
                        // A dim past the last axis pads with extent-1 axes up to dim and puts
                        // count there, so (3) with dim 2 and count 4 becomes (3,1,4).
                        int[] f = new int[dim + 1];

                        for (int i = 0, Nd = variableShape.Nd; i < Nd; ++i)
                            f[i] = variableShape.Dim(i);

                        for (int i = variableShape.Nd; i < dim; ++i)
                            f[i] = 1;

                        f[dim] = count;
                        return Set.Make(f);
                    }
                }
                else
                {
                    // A negative dim prepends an axis of extent count: (2,3) with count 2 becomes
                    // (2,2,3).
                    int[] f = new int[variableShape.Nd + 1];

                    f[0] = count;
                    for (int i = 0, Nd = variableShape.Nd; i < Nd; ++i)
                        f[i + 1] = variableShape.Dim(i);

                    return Set.Make(f);
                }
            }
        }
    }
}
