namespace evnerel.fusion
{
    using System;
    using evnerel.fusion.Utils;

    /// <summary>
    /// This class contains various methods for multi-index iteration, sorting etc.
    /// </summary>
    public class CommonTools
    {
        /// <summary>
        /// Increment a multi-index.
        /// </summary>
        /// <param name="ndidx">Current index, which will be updated.</param>
        /// <param name="first">First index.</param>
        /// <param name="last">One past last index in each dimension.</param>
        public static void NdIncr(int[] ndidx, int[] first, int[] last)
        {
            // Row-major increment: the last position moves fastest and on overflow resets to
            // first, carrying left. Position 0 is never reset, so it reaches last[0] after the
            // final element, which serves as the end test.
            int i = ndidx.Length - 1;

            ndidx[i]++;
            while (i > 0 && ndidx[i] >= last[i])
            {
                ndidx[i] = first[i];
                ndidx[i - 1]++;
                --i;
            }
        }

        /// <summary>
        /// Transposes triplet format.
        /// </summary>
        /// <param name="subi">Row subscripts</param>
        /// <param name="subj">Column subscripts</param>
        /// <param name="val">triplet values</param>
        /// <param name="tsubi_">Transposed row subscripts</param>
        /// <param name="tsubj_">Transposed column subscripts</param>
        /// <param name="tval_">Transposed triplet values</param>
        /// <param name="nelm">Number of elements</param>
        /// <param name="dimi">dim i</param>
        ///<param name="dimj">dim j</param>
        public static void TransposeTriplets(int[] subi, int[] subj, double[] val, long[][] tsubi_, long[][] tsubj_, double[][] tval_, long nelm, int dimi, int dimj)
        {

            /* Transpose extra row triplets and linear expressions */
            long[] colcounts = new long[dimi + 2];
            // Counts are stored at index+1 so that, after the prefix sums, colcounts[i] is the
            // start of row i and csk[j] the start of column j.
            long[] csk = new long[dimj + 2];

            for (long i = 0; i < nelm; ++i)
            {
                csk[subj[(int)i] + 1]++;
                colcounts[subi[(int)i] + 1]++;
            }

            for (int j = 1; j < dimi; ++j)
            {
                colcounts[j + 1] += colcounts[j];
            }

            for (int j = 1; j < dimj; ++j)
            {
                csk[j + 1] += csk[j];
            }

            long[] tsubi = new long[nelm];
            long[] tsubj = new long[nelm];
            double[] tval = new double[nelm];


            for (int i = 0; i < dimi; ++i)
            {
                // Entries are read between row starts in input order, so the input is expected
                // grouped by ascending row. Each entry goes to the next free slot of its column,
                // giving column-major output.
                for (long j = colcounts[i]; j < colcounts[i + 1]; ++j)
                {
                    int col = subj[(int)j];
                    long ptr = csk[col];
                    tsubi[(int)ptr] = i;
                    tsubj[(int)ptr] = col;
                    tval[(int)ptr] = val[(int)j];
                    csk[col] = ptr + 1;
                }
            }


            // Column subscripts become the new row subscripts, completing the transpose; results
            // leave through the one-element array parameters.
            tsubi_[0] = tsubj;
            tsubj_[0] = tsubi;
            tval_[0] = tval;
        }


        /// <summary>
        /// Transpose triplet format.
        /// </summary>
        /// <param name="subi">Row subscripts</param>
        /// <param name="subj">Column subscripts</param>
        /// <param name="val">triplet values</param>
        /// <param name="tsubi_">Transposed row subscripts</param>
        /// <param name="tsubj_">Transposed column subscripts</param>
        /// <param name="tval_">Transposed triplet values</param>
        /// <param name="nelm">Number of elements</param>
        /// <param name="dimi">dim i</param>
        ///<param name="dimj">dim j</param>
        public static void TransposeTriplets(int[] subi, int[] subj, double[] val, int[][] tsubi_, int[][] tsubj_, double[][] tval_, long nelm, int dimi, int dimj)
        {

            /* Transpose extra row triplets and linear expressions */
            long[] colcounts = new long[dimi + 2];
            long[] csk = new long[dimj + 2];

            for (long i = 0; i < nelm; ++i)
            {
                csk[subj[(int)i] + 1]++;
                colcounts[subi[(int)i] + 1]++;
            }

            for (int j = 1; j < dimi; ++j)
            {
                colcounts[j + 1] += colcounts[j];
            }

            for (int j = 1; j < dimj; ++j)
            {
                csk[j + 1] += csk[j];
            }

            // Same algorithm as the long overload, with int output subscripts.
            int[] tsubi = new int[nelm];
            int[] tsubj = new int[nelm];
            double[] tval = new double[nelm];


            for (int i = 0; i < dimi; ++i)
            {
                for (long j = colcounts[i], lim = colcounts[i + 1]; j < lim; ++j)
                {
                    int col = subj[(int)j];
                    long ptr = csk[col];
                    tsubi[(int)ptr] = i;
                    tsubj[(int)ptr] = col;
                    tval[(int)ptr] = val[(int)j];
                    csk[col] = ptr + 1;
                }
            }


            tsubi_[0] = tsubj;
            tsubj_[0] = tsubi;
            tval_[0] = tval;
        }

        /// <summary>
        /// Sorts the input triplet list in block order (b,i,j) and
        /// sums up together entries that belong to the same block and that
        /// share the same (i,j) indexes.
        /// </summary>
        /// <param name="subi">Row subscripts</param>
        /// <param name="subj">Column subscripts</param>
        /// <param name="val">triplet values</param>
        /// <param name="tsubi_">Inplace sorted and summed row subscripts</param>
        /// <param name="tsubj_">Inplace sorted and summed column subscripts</param>
        /// <param name="tval_">Inplace sorted and summed triplet values</param>
        /// <param name="nelm">Number of elements</param>
        /// <param name="dimi">Dimension i</param>
        /// <param name="dimj">Dimension j</param>
        public static void TripletSort(int[] subi, int[] subj, double[] val, int[][] tsubi_, int[][] tsubj_, double[][] tval_, long nelm, int dimi, int dimj)
        {
            // Two-pass counting sort: first by column, then by row, giving row-major order with
            // columns ascending within each row.
            int[] perm = new int[(int)nelm];
            long[] csk = new long[dimj + 2];

            for (long k = 0, lim = nelm; k < lim; ++k)
            {
                // Shifted by two so that, after the prefix sum, csk[j+1] is the start of column j
                // and serves as its fill pointer, ending at the start of column j+1.
                csk[subj[(int)k] + 2]++;
            }

            for (int k = 1, lim = dimj; k < lim; ++k)
            {
                csk[k + 1] += csk[k];
            }

            for (int i = 0, inum = (int)nelm; i < inum; ++i)
            {
                int j = subj[i];
                perm[(int)csk[j + 1]] = i;
                csk[j + 1]++;
            }

            long[] cs = new long[dimi + 2];

            int[] tperm = new int[(int)nelm];

            for (int k = 0; k < nelm; ++k)
            {
                cs[subi[k] + 2]++;
            }
            for (int k = 1; k < dimi; ++k)
            {
                cs[k + 1] += cs[k];
            }

            // Columns are walked in order while bucketing by row, which keeps columns ascending
            // inside each row bucket.
            for (int r = 0; r < dimj; ++r)
            {
                for (long j = csk[r], lim = csk[r + 1]; j < lim; ++j)
                {
                    int i = subi[perm[(int)j]];
                    tperm[(int)cs[i + 1]] = perm[(int)j];
                    cs[i + 1]++;
                }
            }

            /* Sum up duplicates */

            int nnz = 1;
            // After sorting, duplicates are adjacent, so this pass counts distinct (i,j) pairs and
            // sizes the outputs exactly.
            int lastsubi = (int)subi[tperm[0]];
            int lastsubj = subj[tperm[0]];

            for (int i = 1; i < nelm; ++i)
            {
                int tpi = tperm[i];
                if (lastsubi != subi[tpi] || lastsubj != subj[tpi])
                {
                    lastsubi = (int)subi[tpi];
                    lastsubj = subj[tpi];
                    nnz++;
                }
            }
            int[] tsubi = new int[nnz];
            int[] tsubj = new int[nnz];
            double[] tval = new double[nnz];

            int it = tperm[0];
            tsubi[0] = subi[it];
            tsubj[0] = subj[it];
            tval[0] = val[it];
            int newlen = 1;

            // Duplicate pairs are summed into one entry: (1,2,0.5) and (1,2,1.5) become (1,2,2.0).
            for (long k = 1, lim = nelm; k < lim; ++k)
            {
                it = tperm[(int)k];
                if (tsubi[newlen - 1] == subi[it] &&
                   tsubj[newlen - 1] == subj[it])
                {
                    tval[newlen - 1] += val[it];
                }
                else
                {
                    tsubi[newlen] = subi[it];
                    tsubj[newlen] = subj[it];
                    tval[newlen] = val[it];
                    newlen++;
                }
            }

            tsubi_[0] = tsubi;
            tsubj_[0] = tsubj;
            tval_[0] = tval;
        }


        /// <summary>
        /// Ascending arg-sort algorithm implemented as MergeSort.
        /// idx should hold [0,1,...,idx.length-1] for an initially unordered set. 
        /// Upon return, idx is set in such a way that iteration over idx will
        /// yield the values vals[idx[0]], vals[1], vals[2], ... 
        /// </summary>
        /// <param name="idx">Unsorted indexes and their position, for each i - idx[i] = i. The ordering is returned in idx.</param>
        /// <param name="vals">Values to sort. Each value is referred to using the position in idx, e.g. vals[idx[i]].</param>
        public static void ArgMSort(int[] idx, int[] vals)
        {
            // Bottom-up merge sort alternating between idx and perm; swapped records which array
            // received the latest pass.
            int[] perm = new int[idx.Length];
            bool swapped = false;

            // Run length doubles each pass, so after k passes runs of 2^k are sorted. Arrays of
            // length 0 or 1 run no pass.
            for (int blockSize = 1; blockSize < idx.Length; blockSize *= 2)
            {
                swapped = !swapped;

                int i = 0;
                int limit = idx.Length;
                int nextBlockSize = blockSize * 2;

                while (i < limit)
                {
                    if (swapped)
                    {
                        MergeInto(idx, perm, vals, i, i + blockSize, i + 2 * blockSize);
                    }
                    else
                    {
                        MergeInto(perm, idx, vals, i, i + blockSize, i + 2 * blockSize);
                    }
                    i += nextBlockSize;
                }
            }

            // After an odd number of passes the result is in perm and is copied back.
            if (swapped)
            {
                // idx == perm needs to be copied over 
                Tools.Arraycopy(perm, 0, idx, 0, idx.Length);
            }
        }

        private static void MergeInto(int[] src, int[] tgt, int[] vals, int si0, int si1_, int si2_)
        {
            // The last block can be short: bounds are clamped to the array length, and a run with
            // no partner is copied unchanged.
            int lim = (si2_ > src.Length ? src.Length : si2_);

            int si1 = (si1_ > lim ? lim : si1_);

            if (si1 == lim)
            {
                // Copy the interval
                Tools.Arraycopy(src, si0, tgt, si0, (si1 - si0));
                return;
            }

            int i = si0;
            int j = si1;
            int ti = si0;

            while (i < si1 && j < lim)
            {
                // On equal values the element from the right run is taken first.
                if (vals[src[i]].CompareTo(vals[src[j]]) < 0)
                {
                    tgt[ti] = src[i];
                    ++i;
                }
                else
                {
                    tgt[ti] = src[j];
                    ++j;
                }
                ++ti;
            }

            while (i < si1)
            {
                tgt[ti] = src[i];
                ++i;
                ++ti;
            }

            while (j < lim)
            {
                tgt[ti] = src[j];
                ++j;
                ++ti;
            }
        }


        /// <summary>
        /// Ascending arg-sort algorithm implemented as QuickSort.
        /// </summary>
        /// <param name="idx">Unsorted indexes and their position, for each i - idx[i] = i. The ordering is returned in idx.</param>
        /// <param name="vals1">Values to sort. Each value is referred to using the position in idx, e.g. vals[idx[i]].</param>
        /// <param name="vals2">Values to sort. Each value is referred to using the position in idx, e.g. vals[idx[i]].</param>
        /// <param name="first">Start position of the interval where sorting should take place.</param>
        /// <param name="last">One past is end position of the interval where sorting should take place.</param>
        public static void ArgQsort(long[] idx, long[] vals1, long[] vals2, long first, long last)
        {
            // A null vals2 sorts on vals1 alone; otherwise both arrays go to Tools.Argsort. The
            // range is [first, last).
            if (vals2 == null)
            {
                Tools.Argsort(idx, vals1, first, last);
                return;
            }

            Tools.Argsort(idx, vals1, vals2, first, last);
        }

        /// <summary>
        /// Ascending arg-sort algorithm implemented as QuickSort.
        /// </summary>
        /// <param name="idx">Unsorted indexes and their position, for each i - idx[i] = i. The ordering is returned in idx.</param>
        /// <param name="vals1">Values to sort. Each value is referred to using the position in idx, e.g. vals[idx[i]].</param>
        /// <param name="vals2">Values to sort. Each value is referred to using the position in idx, e.g. vals[idx[i]].</param>
        /// <param name="first">Start position of the interval where sorting should take place.</param>
        /// <param name="last">One past is end position of the interval where sorting should take place.</param>
        public static void ArgQsort(long[] idx, int[] vals1, int[] vals2, long first, long last)
        {
            // A null vals2 sorts on vals1 alone; otherwise both arrays go to Tools.Argsort.
            if (vals2 == null)
            {
                Tools.Argsort(idx, vals1, first, last);
                return;
            }

            Tools.Argsort(idx, vals1, vals2, first, last);
        }
    }
}
