using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>A general string-indexed index set.</summary>
    public class StringSet : BaseSet
    {
        /// <summary>
        /// One key per position. The set always has a single dimension.
        /// </summary>
        private string[] Keys;

        //**
        // * Construct a one-dimensional index set from a string-indexed set of values.
        // * @param ks
        // */
        /// <summary>Construct a one-dimensional index set from a string-indexed set of values.</summary>
        /// <param name="ks"></param>
        public StringSet(string[] ks)
            : base(ks.Length)
        {
            // The keys are copied, so later changes to the caller's array do not reach the set.
            Keys = Tools.Arraycopy(ks);
        }

        /// <summary>Converts a linearized index to a string representation.</summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override string IndexToString(long index)
        {
            // The index is narrowed to int with no range check of its own, so values outside the
            // keys fail on the array access.
            return Keys[(int)index];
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
            // Only single-element keys are accepted, since the set has one dimension.
            if (key.Length != 1)
                throw new IndexError("Invalid key specification");

            return Keys[key[0]];
        }

        //**
        // *
        // * Converts a linearized index to a string name.
        // * @param key
        // * @return
        // */
        /// <summary>Converts a linearized index to a string name.</summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public override string Getname(long key)
        {
            return Keys[(int)key];
        }

        //**
        // * Slice a set.
        // * @param first
        // * @param last
        // * @return
        // */
        /// <summary>Slice a set.</summary>
        /// <param name="first">@param last 
        /// @return</param>
        protected internal virtual BaseSet Slice_(int[] first, int[] last)
        {
            // The array lengths are tested first, so first[0] and last[0] are read only when both
            // arrays hold exactly one element.
            if (first.Length != 1 || last.Length != 1 || first[0] < 0 || first[0] > last[0] || last[0] > Keys.Length)
                throw new SliceError("Invalid slice specification");

            return Slice_(first[0], last[0]);
        }

        //**
        // * Slice a set.
        // * @param first
        // * @param last
        // * @return
        // */
        /// <summary>Slice a set.</summary>
        /// <param name="first">@param last 
        /// @return</param>
        protected internal virtual BaseSet Slice_(int first, int last)
        {
            // The slice is half-open, [first, last). last may equal the key count, and first equal
            // to last gives an empty set. Example: keys {"a","b","c"} sliced with (1,3) give
            // {"b","c"}.
            if (first < 0 || first > last || last > Keys.Length)
                throw new SliceError("Invalid slice specification");

            string[] keysout = new string[last - first];
            for (int i = 0, n = last - first; i < n; ++i)
                keysout[i] = Keys[i + first];

            return new StringSet(keysout);
        }

        //**
        // * Slice set.
        // */
        /// <summary>Slice set.</summary>
        public override Set Slice(int[] first_, int[] last_)
        {
            return Slice_(first_, last_);
        }

        //**
        // * Slice a set.
        // * @param first_
        // * @param last_
        // * @return
        // */
        /// <summary>Slice a set.</summary>
        /// <param name="first_">@param last_ 
        /// @return</param>
        public override Set Slice(int first_, int last_)
        {
            return Slice_(first_, last_);
        }

        public override string ToString()
        {
            StringBuffer sb = new StringBuffer();
            sb.A("{");
            // Keys are quoted as they are, without escaping any quote inside them.
            if (Keys.Length > 0)
                sb.A("'").A(Keys[0]).A("'");
            for (int i = 1; i < Keys.Length; ++i)
                sb.A(",'").A(Keys[i]).A("'");
            sb.A("}");

            return sb.ToString();
        }

        public override long Stride(int i)
        {
            // Elements lie one after another in a single dimension, so the stride is 1 for any i.
            return 1;
        }
    }
}
