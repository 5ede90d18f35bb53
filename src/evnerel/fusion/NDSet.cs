using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>A multi-dimensional index set. Can be
    /// conceptually seen as a multi-dimensional hyper-rectangle.</summary>
    public class NDSet : Set
    {
        /// <summary>
        /// Strides are row-major: the last dimension has stride 1 and each earlier one is the
        /// product of all later sizes. For example, sizes {2,3,4} give {12,4,1}.
        /// </summary>
        private long[] Strides;
        private int[] Dimdef;

        //**
        // * Constructs a 3D hyper-cube with given dimemsion sizes.
        // *
        // * @param size0
        // * @param size1
        // * @param size2
        // */
        /// <summary>Constructs a 3D hyper-cube with given dimemsion sizes.</summary>
        /// <param name="size0">@param size1 
        /// @param size2</param>
        public NDSet(int size0, int size1, int size2)
            : base(3, size0 * size1 * size2)
        {
            Dimdef = new int[] { size0, size1, size2 };
            // This uses the same row-major layout as the general constructor, so sizes (2,3,4)
            // give strides {12,4,1}.
            Strides = new long[3] { size1 * size2, size2, 1 };
        }

        //**
        // * Constructs a 2D hyper-cube with given dimemsion sizes.
        // *
        // * @param size0
        // * @param size1
        // */
        /// <summary>Constructs a 2D hyper-cube with given dimemsion sizes.</summary>
        /// <param name="size0">@param size1</param>
        public NDSet(int size0, int size1)
            : base(2, size0 * size1)
        {
            Dimdef = new int[] { size0, size1 };
            Strides = new long[2] { size1, 1 };
        }

        //**
        // * Constructs a hyper-cube with given dimemsion sizes.
        // *
        // * @param dims
        // */
        /// <summary>Constructs a hyper-cube with given dimemsion sizes.</summary>
        /// <param name="dims"></param>
        public NDSet(int[] dims)
            : base(dims.Length, Sumdims(dims))
        {
            // A size of zero is accepted and gives an empty set; only negative sizes are rejected.
            for (int i = 0, n = Nd; i < n; ++i)
                if (dims[i] < 0)
                    throw new SliceError("Negative dimension size");

            Dimdef = new int[dims.Length];
            for (int i = 0, n = dims.Length; i < n; ++i)
                Dimdef[i] = dims[i];
            Strides = new long[Nd];

            // At least one dimension is required, since with an empty array this index would be
            // -1.
            Strides[Nd - 1] = 1;
            // The loop walks from the innermost dimension outwards so each stride can reuse the
            // one just computed.
            for (int i = Nd - 1; i > 0; --i)
                Strides[i - 1] = Strides[i] * Dimdef[i];
        }

        //**
        // * Convert multidimensional index to string repesentation.
        // *
        // * @param index
        // * @return
        // */
        /// <summary>Convert multidimensional index to string repesentation.</summary>
        /// <param name="index">@return</param>
        public override string IndexToString(long index)
        {
            StringBuffer sb = new StringBuffer();
            int[] key = Idxtokey(index);
            // At least one dimension is assumed, because key[0] is read before the loop.
            sb.A(key[0]);
            for (int i = 1, n = key.Length; i < n; ++i)
                sb.A(",").A(key[i]);
            return sb.ToString();
        }

        //**
        // * Convert a multi-dimensional index to its name
        // * @param key
        // * @return
        // */
        /// <summary>Convert a multi-dimensional index to its name</summary>
        /// <param name="key">@return</param>
        public override string Getname(int[] key)
        {
            if (Nd != key.Length)
                throw new DimensionError("Key dimensions do not match set dimensions.");

            for (int i = 0; i < Nd; ++i)
            {
                // Each coordinate must lie in [0, size of its dimension).
                if (key[i] < 0 || key[i] >= Dimdef[i])
                    throw new IndexError("Key dimensions do not match set dimensions.");
            }

            StringBuffer sb = new StringBuffer();

            sb.A(key[0]);
            for (int i = 1, n = Nd; i < n; ++i)
                sb.A(",").A(key[i]);

            return sb.ToString();
        }

        //**
        // * 
        // * Converts a linearized index to a string name.
        // * 
        // * @param key
        // * @return
        // */
        /// <summary>Converts a linearized index to a string name.</summary>
        /// <param name="key">@return</param>
        public override string Getname(long key)
        {
            // A one-dimensional set is named by its linear index alone, printed as a double. Other
            // sets go through the coordinate form, which also checks the bounds.
            if (Nd == 1)
            {
                long[] k = new long[Nd];
                long kk = key;
                for (int d = 0, n = Nd; d < n; ++d)
                {
                    k[d] = kk / Strides[d];
                    kk -= k[d] * Strides[d];
                }

                StringBuffer sb = new StringBuffer();
                sb.A((double)key);

                return sb.ToString();
            }

            return Getname(Idxtokey(key));
        }

        //**
        // * Get the size of one of the dimensions of the set.
        // *
        // * @param i
        // * @return
        // */
        /// <summary>Get the size of one of the dimensions of the set.</summary>
        /// <param name="i">@return</param>
        public override int Dim(int i)
        {
            // Dimensions past Nd report size 1, so the set can be read as having trailing
            // singleton dimensions.
            return (i < Nd ? Dimdef[i] : 1);
        }

        //**
        // * Slice a sub-set of elements indexed with the given multi-dimensional
        // * consecutive set of indexes.
        // *
        // * @param first
        // * @param last
        // * @return
        // */
        /// <summary>Slice a sub-set of elements indexed with the given multi-dimensional 
        /// consecutive set of indexes.</summary>
        /// <param name="first">@param last 
        /// @return</param>
        public override Set Slice(int[] first, int[] last)
        {
            if (Nd != first.Length || Nd != last.Length)
                throw new SliceError("Slice dimensions do not match set dimensions.");

            for (int i = 0; i < Nd; ++i)
            {
                // Bounds are half-open: last is exclusive and may equal the dimension size, and
                // first == last gives an empty extent.
                if (first[i] < 0 || last[i] < first[i] || last[i] > Dimdef[i])
                    throw new SliceError("Slice is out of bounds.");
            }

            // The result carries only the extents, not the offset first. For example, first {1,0}
            // and last {3,2} give a 2x2 set.
            int[] dims = new int[Nd];
            for (int i = 0; i < Nd; ++i)
                dims[i] = last[i] - first[i];

            return new NDSet(dims);
        }

        //**
        // * Slice a sub-set of elements indexed with the given multi-dimensional
        // * consecutive set of indexes.
        // *
        // * @param first
        // * @param last
        // * @return
        // */
        /// <summary>Slice a sub-set of elements indexed with the given multi-dimensional 
        /// consecutive set of indexes.</summary>
        /// <param name="first">@param last 
        /// @return</param>
        public override Set Slice(int first, int last)
        {
            if (Nd != 1)
                throw new SliceError("Slice dimensions do not match set dimensions.");

            // The same half-open rule applies against the total size, and the result is an IntSet
            // over [first, last).
            if (first < 0 || last < first || last > Size)
                throw new SliceError("Slice dimensions do not match set dimensions.");

            return new IntSet(first, last);
        }

        protected internal virtual int[] Selectidxs(string[] key)
        {
            throw new IndexError("invalid key type");
        }
        protected internal virtual int Linear_index_in_dim(int dim, int[] key)
        {
            throw new IndexError("invalid key type");
        }

        /// <summary>
        /// Dimensions of this set are indexed by plain integers, so a valid key is its own linear
        /// index within the dimension.
        /// </summary>
        protected internal virtual int Linear_index_in_dim(int d, int key)
        {
            if (d < 0 || d >= Dimdef.Length)
                throw new IndexError("dimension index out of bounds");
            if (key < 0 || key >= Dimdef[d])
                throw new IndexError("key out of bounds");

            return key;
        }

        //**
        // * Compute the size of the set by multiplying the sizes
        // * of the dimensions given as arguments.
        // * 
        // * @param dims
        // * @return
        // */
        /// <summary>Compute the size of the set by multiplying the sizes 
        /// of the dimensions given as arguments.</summary>
        /// <param name="dims">@return</param>
        private static long Sumdims(int[] dims)
        {
            // This returns the product of the sizes, not a sum; an empty array yields 1.
            long size = 1;
            for (int i = 0, n = dims.Length; i < n; ++i)
                size *= dims[i];
            return size;
        }

        public override long Stride(int i)
        {
            return Strides[i];
        }
    } // NDSet class
}
