/*
 * Builds a multi-dimensional index set as the product of other sets, laying their dimensions end
 * to end. Computedims flattens the dimension sizes of every subset so that NDSet can compute
 * strides over the whole product. IndexToString does the reverse: it splits a product key back
 * into per-subset keys, so that each subset can name its own part.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>Product of several multi-dimensional sets of indexes.</summary>
    public class ProductSet : NDSet
    {
        private Set[] Sets;

        //**
        // * Construct a product set.
        // * @param ss
        // */
        /// <summary>Construct a product set.</summary>
        /// <param name="ss"></param>
        public ProductSet(Set[] ss)
            : base(Computedims(ss))
        {
            // The array is copied, so later edits to the caller's array leave Sets unchanged; the
            // Set objects themselves are shared.
            Set[] initializer = new Set[ss.Length];
            for (int i = 0; i < ss.Length; ++i)
                initializer[i] = ss[i];

            Sets = initializer;
        }

        public override string IndexToString(
            long index)
        {
            // The full key has one entry per flattened dimension. For example, with IntSet(3) and
            // StringSet{'a','b'} the dims are {3,2}, and index 5 gives the key {2,1}.
            int[] largeidx = Idxtokey(index);
            StringBuffer sb = new StringBuffer();
            int[] initializer = new int[Sets[0].Nd];
            for (int i = 0; i < Sets[0].Nd; ++i)
                initializer[i] = largeidx[i];

            // The first subset names its chunk. In the example, chunk {2} becomes "2".
            sb.A(Sets[0].IndexToString(Sets[0].Linearidx(initializer)));

            int offset = Sets[0].Nd;
            for (int si = 1, sn = Sets.Length; si < sn; ++si)
            {
                int last = offset;
                // The current subset owns the key entries from last up to offset. In the example,
                // chunk {1} becomes "b", so the result is "2,b".
                offset += Sets[si].Nd;
                int[] initializer_2 = new int[offset - last];
                for (int i = 0; i < offset - last; ++i)
                    initializer_2[i] = largeidx[i + last];

                sb.A(",").A(Sets[si].IndexToString (Sets[si].Linearidx(initializer_2)));
            }
            return sb.ToString();
        }


        //**
        // * Compute the dimensionality based on the dimension sizes of all subsets.
        // * @param ss
        // * @return
        // */
        /// <summary>Compute the dimensionality based on the dimension sizes of all subsets.</summary>
        /// <param name="ss"></param>
        /// <returns></returns>
        private static int[] Computedims(Set[] ss)
        {
            int tot_dim = 0;
            for (int i = 0, n = ss.Length; i < n; ++i)
                tot_dim += ss[i].Nd;

            int idx = 0;
            // Starts with a 1024-entry buffer and doubles it whenever a subset's dimensions would
            // run past the end.
            int[] dims = new int[1024];
            for (int s = 0, ns = ss.Length; s < ns; ++s)
                for (int d = 0, nd = ss[s].Nd; d < nd; ++d)
                {
                    if (idx >= dims.Length)
                    {
                        int[] tmp = new int[dims.Length * 2];
                        System.Array.Copy(dims, 0, tmp, 0, dims.Length);
                        dims = tmp;
                    }
                    // Dimension sizes are appended in subset order. For example, NDSet(2,3)
                    // followed by IntSet(4) gives {2,3,4}.
                    dims[idx] = ss[s].Dim(d);
                    ++idx;
                }

            // Trims the buffer to the dimensions actually filled, because its length becomes the
            // product set's Nd.
            if ( dims.Length > idx )
	        {
		        int[] tmp = new int[idx];
                System.Array.Copy(dims,0,tmp,0,idx);
                dims = tmp;
	        }

            return dims;
        } // computedims
    } // ProductSet class
}
