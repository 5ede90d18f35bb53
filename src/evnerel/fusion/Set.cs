using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    //**
    //* \ingroup InfModel
    //*
    //* \brief Index set.
    //*
    //* Defines the multi-dimensional index set used in an equation and
    //* for indexing of scopes of variables etc.
    //*
    //* @see Variable
    //* @see Expression
    //* @see Constraint
    //*
    //* @since 7.1
    //*/
    /// <summary>Index set. 
    /// Defines the multi-dimensional index set used in an equation and 
    /// for indexing of scopes of variables etc.</summary>
    public abstract class Set
    {
        /// <summary>
        /// Size is the total number of elements, i.e. the product of all dimension sizes.
        /// </summary>
        protected internal long Size;
        /// <summary>
        /// Nd_p sets the key length used by Idxtokey. The constructor sets it equal to Nd.
        /// </summary>
        protected internal int Nd_p;
        //**
	    // * The number of nontrivial dimensions.
	    // * 
	    // */
        /// <summary>The number of nontrivial dimensions.</summary>
        public int Nd;

        /// <summary>
        /// Subclasses must supply a size consistent with what their Dim and Stride report.
        /// </summary>
        public Set(int nd_, long size_)
        {
            Nd = nd_;
            Nd_p = nd_;
            Size = size_;
        }

        public override string ToString()
        {
            StringBuffer sb = new StringBuffer();
            // Dim(0) is always printed, so a shape (2,3) prints "Set(shape=(2,3))".
            sb.A("Set(shape=(").A(Dim(0));
            for (int i = 1, n = Nd; i < n; ++i)
                sb.A(",").A(Dim(i));
            sb.A("))");
            return sb.ToString();
        }

        /// <summary>
        /// Row-major layout, so the last key varies fastest. For example, with dims (2,3,4), key
        /// (1,2,3) gives (1*3+2)*4+3 = 23.
        /// </summary>
        protected internal virtual long Linearidx(int key0, int key1, int key2)
        {
            // The products are computed in int and only widened to long on return.
            return (key0 * Dim(1) + key1) * Dim(2) + key2;
        }

        protected internal virtual long Linearidx(int key0, int key1)
        {
            // Row-major layout. For example, with dims (2,3), key (1,2) gives 1*3+2 = 5.
            return key0 * Dim(1) + key1;
        }

        /// <summary>
        /// key[0] is not scaled by Dim(0). Each later position multiplies the running value by its
        /// own dimension size.
        /// </summary>
        protected internal virtual long Linearidx(int[] key)
        {
            long ii = key[0];

            for (int i = 1, n = key.Length; i < n; ++i)
                ii = ii * Dim(i) + key[i];

            return ii;
        }

        //**
        // * Convert linear index to multidimensional key.
        // *
        // * @param idx
        // * @return
        // */
        /// <summary>Convert linear index to multidimensional key.</summary>
        /// <param name="idx">@return</param>
        public virtual int[] Idxtokey(long idx)
        {
            // The result has Nd_p entries regardless of how many are non-trivial.
            int[] key = new int[Nd_p];
            long idx_ = idx;
            for (int i = 0; i < Nd_p; ++i)
            {
                // This inverts Linearidx when Stride(i) is the product of the later dimension
                // sizes. For example, with dims (2,3,4) and strides (12,4,1), 23 gives 1, then 11
                // gives 2, then 3 gives 3, i.e. (1,2,3).
                key[i] = (int)(idx_ / Stride(i));
                idx_ %= Stride(i);
            }
            return key;
        }

        //**
        // * Converts a multidimensional index in an element to a string
        // * representation.
        // *
        // * @param index
        // * @return
        // */
        /// <summary>Converts a multidimensional index in an element to a string representation.</summary>
        /// <param name="index">@return</param>
        public abstract string IndexToString(long index);

        //**
        // * Make a product set of subsets.
        // * 
        // * @param ss
        // * @return
        // */
        /// <summary>Make a product set of subsets.</summary>
        /// <param name="ss">@return</param>
        public static Set Make(Set[] ss)
        {
            return new ProductSet(ss);
        }

        //**
        // * Make a set defined as a cross product of two sets.
        // *
        // * @param set1 The first index set.
        // * @param set2 The second index set.
        // * @return A new product set.
        // */
        /// <summary>Make a set defined as a cross product of two sets.</summary>
        /// <param name="set1">The first index set.</param>
        /// <param name="set2">The second index set.</param>
        /// <returns>A new product set.</returns>
        public static Set Make(Set set1, Set set2)
        {
            return new ProductSet(new Set[] { set1, set2 });
        }

        //**
        // * Make a dense multi-dimensional index set with dimensions of
        // * given sizes. The index set can be visualized as a hypercube.
        // *
        // * @param sizes The dimension sizes of the new set.
        // */
        /// <summary>Create a dense multi-dimensional index set with dimensions of 
        /// given sizes. The index set can be visualized as a hypercube.</summary>
        /// <param name="sizes">The dimension sizes of the new set.</param>
        /// <returns>A new set</returns>
        public static Set Make(int[] sizes)
        {
            return new NDSet(sizes);
        }

        //**
        // * 
        // * Create a 3D dense multi-dimensional index set with dimensions of
        // * given sizes.
        // * 
        // * @param s1 The first dimension size.
        // * @param s2 The second dimension size.
        // * @param s3 The third dimension size.
        // * @return A new set
        // */
        /// <summary>Create a 3D dense multi-dimensional index set with dimensions of 
        /// given sizes.</summary>
        /// <param name="s1">The first dimension size.</param>
        /// <param name="s2">The second dimension size.</param>
        /// <param name="s3">The third dimension size.</param>
        /// <returns>A new set</returns>
        public static Set Make(int s1, int s2, int s3)
        {
            return new NDSet(new int[] { s1, s2, s3 });
        }

        //**
        // * Create a 2D dense multi-dimensional index set with dimensions of
        // * given sizes.
        // * 
        // * @param s1 The first dimension size.
        // * @param s2 The second dimension size.
        // * @return A new set
        // */
        /// <summary>Create a 2D dense multi-dimensional index set with dimensions of 
        /// given sizes.</summary>
        /// <param name="s1">The first dimension size.</param>
        /// <param name="s2">The second dimension size.</param>
        /// <returns>A new set</returns>
        public static Set Make(int s1, int s2)
        {
            return new NDSet(new int[] {s1,s2});
        }

        //**
        // * Create a dense one dimensional index set with dimension of
        // * given sizes.
        // * 
        // * @param sz The dimension size.
        // * @return A new set
        // */
        /// <summary>Create a dense one dimensional index set with dimension of 
        /// given sizes.</summary>
        /// <param name="sz">The dimension size.</param>
        /// <returns>A new set</returns>
        public static Set Make(int sz)
        {
            return new IntSet(sz);
        }

        //**
        // * Create a set of trivial dimension.
        // *
        // * @return
        // */
        /// <summary>Create a set of trivial dimension.</summary>
        /// <returns></returns>
        public static Set Scalar()
        {
            return Make(1);
        }

        //**
        // * Create a dense one-dimensional string-indexed index set with
        // * given keys.
        // * 
        // * @param names An array of strings denoting the set elements.
        // * @return
        // */
        /// <summary>Create a dense one-dimensional string-indexed index set with 
        /// given keys.</summary>
        /// <param name="names">An array of strings denoting the set elements.</param>
        /// <returns></returns>
        public static Set Make(string[] names)
        {
            return new StringSet(names);
        }

        //**
        // * Get the shape of the set, i.e. its effective dimensinality and sizes.
        // * @return
        // */
        /// <summary>Get the shape of the set, i.e. its effective dimensinality and sizes.</summary>
        /// <returns></returns>
        public virtual int Realnd()
        {
            // A one-dimensional set counts as dimension 1 even when its size is 1.
            if (Nd == 1)
                return 1;

            // Dimensions of size 1 are not counted. For example, shape (1,5,1,3) gives 2, and
            // all-ones gives 1.
            int nd = 0;

            for (int i = 0; i < Nd; ++i)
            {
                if (Dim(i) != 1)
                    nd++;
            }

            return nd > 0 ? nd : 1;
        }

        //**
        // * Get the size of the set.
        // *
        // * @return
        // */
        /// <summary>Get the size of the set.</summary>
        /// <returns></returns>
        public virtual long GetSize()
        {
            return Size;
        }

        //**
        // * Check if two sets match.
        // * @param other
        // * @return
        // */
        /// <summary>Check if two sets match.</summary>
        /// <param name="other">@return</param>
        public virtual bool Compare(Set other)
        {
            // Equal size and equal count of non-trivial dimensions are checked first, so the walk
            // below only needs to compare extents.
            if ((Size != other.Size) || (Realnd() != other.Realnd()))
                return false;

            int i = 0;
            int j = 0;

            // Size-1 dimensions are skipped independently on each side, so (1,5,3) matches (5,1,3)
            // but (5,3) does not match (3,5).
            while (i < Nd && j < other.Nd)
            {
                if (Dim(i) == 1) ++i;
                else if (other.Dim(j) == 1) ++j;
                else
                {
                    if (Dim(i) != other.Dim(j))
                        return false;
                    ++i;
                    ++j;
                }
            }

            // Any leftover dimensions on one side are all size 1, because Realnd was already
            // equal.
            return true;
        }

        //**
        // * Get the name of an element corresponding to a multi-index.
        // *
        // * @param key
        // * @return
        // */
        /// <summary>Get the name of an element corresponding to a multi-index.</summary>
        /// <param name="key">@return</param>
        public abstract string Getname(int[] keya);

        //**
        // * Get the name of an element corresponding to a linear index.
        // *
        // * @param key
        // * @return
        // */
        /// <summary>Get the name of an element corresponding to a linear index.</summary>
        /// <param name="key">@return</param>
        public abstract string Getname(long key);

        /// <summary>
        /// Gives the linear step of dimension i. Idxtokey divides by it to recover each coordinate.
        /// </summary>
        public abstract long Stride(int i);

        public abstract int Dim(int i);

        //**
        // * Slice the index set index suppliad with first and last indexes of the slice.
        // *
        // * @param first
        // * @param last
        // * @return
        // */
        /// <summary>Slice the index set index suppliad with first and last indexes of the slice.</summary>
        /// <param name="first">@param last 
        /// @return</param>
        public abstract Set Slice(int[] firsta, int[] lasta);

        //**
        // * Slice the one-dimensional index set index suppliad with first and last indexes of the slice.
        // *
        // * @param first
        // * @param last
        // * @return
        // */
        /// <summary>Slice the one-dimensional index set index suppliad with first and last indexes of the slice.</summary>
        /// <param name="first">@param last 
        /// @return</param>
        public abstract Set Slice(int first, int last);
    }
}
