using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>A one-dimensional set of consecutive integers.</summary>
    public class IntSet : BaseSet
    {
        /// <summary>
        /// The range runs from First inclusive to Last exclusive, and the size given to the base is
        /// Last - First.
        /// </summary>
        private int Last;
        private int First;

        //**
        // * Construct a new indexing set.
        // * @param length
        // */
        /// <summary>Construct a new indexing set.</summary>
        /// <param name="length"></param>
        public IntSet(int length)
            : base(length)
        {
            First = 0;
            Last = length;
        }

        /// <summary>Construct a new indexing set.</summary>
        /// <param name="first_">@param last_</param>
        public IntSet(int first_, int last_)
            : base(last_ - first_ )
        {
            First = first_;
            Last = last_;
        }

        //**
        // * 
        // * Converts an linear index to a string.
        // * 
        // * @param index
        // * @return
        // */
        /// <summary>Converts an linear index to a string.</summary>
        /// <param name="index">@return</param>
        public override string IndexToString(long index)
        {
            // Writes the linear index as given; First is not added to it.
            return new StringBuffer().A((int)index).ToString();
        }

        //**
        // * Convert a multi-dimensional element index to its name
        // * @param key
        // * @return
        // */
        /// <summary>Convert a multi-dimensional element index to its name</summary>
        /// <param name="key">@return</param>
        public override string Getname(int[] key)
        {
            // A one-dimensional set accepts only a one-entry key.
            if (key.Length != 1) throw new IndexError("Invalid key specification");
            return Tools.Stringvalue(key[0]);
        }

        /// <summary>Converts a linearized index to a string name.  </summary>
        /// <param name="key">@return</param>
        public override string Getname(long key)
        {
            return Tools.Stringvalue(key);
        }

        //**
        // * Slice the index set index suppliad with first and last
        // * indexes of the slice.
        // *
        // * @param firstidx
        // * @param lastidx
        // * @return
        // */
        /// <summary>Slice the index set index suppliad with first and last 
        /// indexes of the slice.</summary>
        /// <param name="firstidx">@param lastidx 
        /// @return</param>
        public override Set Slice(int[] firstidx, int[] lastidx)
        {
            // Both bounds must have exactly one entry, as in Getname.
            if (firstidx.Length != 1 || lastidx.Length != 1) throw new SliceError("Invalid slice specification");
            return Slice(firstidx[0], lastidx[0]);
        }

        //**
        // * Slice the one dimensional index set index suppliad with first and last
        // * indexes of the slice.
        // *
        // * @param firstidx
        // * @param lastidx
        // * @return
        // */
        /// <summary>Slice the one dimensional index set index suppliad with first and last 
        /// indexes of the slice.</summary>
        /// <param name="firstidx">@param lastidx 
        /// @return</param>
        public override Set Slice(int firstidx, int lastidx)
        {
            // Slice bounds are relative to First and lastidx is exclusive, so lastidx may equal
            // the length and an empty slice (firstidx == lastidx) is allowed.
            if (firstidx < 0 || firstidx > lastidx || lastidx > Last - First)
                throw new SliceError("Invalid slice specification");

            // IntSet(5, 10).Slice(1, 3) gives IntSet(6, 8), which holds 6 and 7.
            return new IntSet(First + firstidx, First + lastidx);
        }

        //**
        // * Get the linear index of an element.
        // *
        // * @param key The element.
        // */
        /// <summary>Get the linear index of an element.</summary>
        /// <param name="key">The element.</param>
        public virtual int Getidx(int key)
        {
            // key is an absolute value in [First, Last), and the result is its offset from First:
            // IntSet(5, 10).Getidx(7) is 2.
            if (key < First || key >= Last)
                throw new IndexError("Index out of bounds");

            return key - First;
        }

        /// <summary>
        /// The integers are consecutive, so the stride is 1 for any i.
        /// </summary>
        public override long Stride(int i)
        {
            return 1;
        }
    }
}
