namespace evnerel.fusion
{
    using evnerel.fusion.Utils;

    /// <summary>
    /// A class of advanced sorting methods that can be faster then the generic ocnes given in the Tools class.
    /// </summary>
    public class Sort
    {

        /*
          Sorting function
          void evnerel.fusion.Sort.ArgTransposeSort(long[]        perm,
                                        long[]        ptrb,
                                        int           m,
                                        int           n,
                                        int           p,
                                        long[]        val)

          Parameters:
            perm perm[k] will hold the permutation of triplets.
            ptrb ptrb[k] holds the relative position of block k which starts
              in val[ptrb[k]].
            m Dimension i.
            n Dimension j.
            p Dimension k.
            val v(i,j,k) is kept in val[i*n*p+j*p+k]

          Purpose:
            Computes argsort of the array.
        */
        public static void ArgTransposeSort(long[] perm,
                                              long[] ptrb,
                                              int m,
                                              int n,
                                              int p,
                                              long[] val)
        {

            // This is a counting sort of perm by the key i*p+k decoded from each val entry. j
            // drops out of the key, so entries that share i and k keep their incoming perm order.
            // For example, with m=2, n=3, p=4, val 17 gives i = 17/12 = 1 and k = 17%4 = 1, so the
            // key is 5.
            int  i, j;
            long key;

            // ptrb needs at least m*p+1 entries: one counter per key plus one extra slot for the
            // running sum.
            for (i = 0, j = m * p + 1; i < j; i++)
            {
                ptrb[i] = 0;
            }

            for (i = 0, j = val.Length; i < j; i++)
            {
                // Each count goes into slot key+1, so that after the running sum ptrb[key] is the
                // first position of block key. With the example above, val 17 increments ptrb[6].
                // perm needs at least val.Length entries, each a valid index into val.
                ptrb[(int)(val[(int)perm[i]] / (n * p) * p + val[(int)perm[i]] % p + 1)]++;
            }

            // This is a running sum. Counts [0,2,0,3] for slots 0..3 become [0,2,2,5]: blocks 0, 1
            // and 2 start at 0, 2 and 2, and the last slot holds the total.
            for (i = 0, j = m * p; i < j; i++)
            {
                ptrb[i + 1] += ptrb[i];
            }

            {
            // Copy of the current permutation
            long[] tmp = new long[perm.Length];
            // The scatter below both reads and writes perm, so it reads from this snapshot
            // instead.
            for (int r_ = 0, r_end = perm.Length; r_ < r_end; ++r_)
            {
                tmp[r_] = perm[r_];
            }

            // Walking tmp in order keeps the sort stable. Each placement advances ptrb[key], so on
            // exit ptrb[key] holds the end of block key, which is the start of block key+1. In the
            // example, [0,2,2,5] ends as [2,2,5,5].
            for (long k1 = 0, k1_end = val.Length; k1 < k1_end; ++k1)
            {
                key = val[(int)tmp[(int)k1]] / (n * p) * p + val[(int)tmp[(int)k1]] % p;
                perm[(int)ptrb[(int)key]] = tmp[(int)k1];
                ptrb[(int)key]++;
            }
            }


        }


        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals array
        /// specifies, for each distinct possible value of idx, the associated
        /// value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">An array of indexes</param>
        /// <param name="vals1">The values to be sorted</param>
        public static void Argsort(long[] idx, long[] vals1)
        {
            // This overload and the others without a check argument pass check=false. That always
            // takes the plain Tools.Argsort path, so the bucket and presorted shortcuts are
            // reached only by passing check=true.
            Argsort(idx, vals1, 0, idx.Length, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals array
        /// specifies, for each distinct possible value of idx, the associated
        /// value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">An array of indexes</param>
        /// <param name="vals1">The values to be sorted</param>
        public static void Argsort(long[] idx, int[] vals1)
        {
            Argsort(idx, vals1, 0, idx.Length, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals1 and vals2
        /// arrays specifies, for each distinct possible value of idx, the
        /// associated values, where sorting is performed with the primary
        /// key being vals1, and the secondary key being vals2.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The primary sorting key</param>
        /// <param name="vals2">The secondary sorting key</param>
        public static void Argsort(long[] idx, long[] vals1, long[] vals2)
        {
            Argsort(idx, vals1, vals2, 0, idx.Length, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals1 and vals2
        /// arrays specifies, for each distinct possible value of idx, the
        /// associated values, where sorting is performed with the primary
        /// key being vals1, and the secondary key being vals2.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The primary sorting key</param>
        /// <param name="vals2">The secondary sorting key</param>
        public static void Argsort(long[] idx, int[] vals1, int[] vals2)
        {
            Argsort(idx, vals1, vals2, 0, idx.Length, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals array
        /// specifies, for each distinct possible value of idx, the associated
        /// value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The values to be sorted</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        public static void Argsort(long[] idx, long[] vals1, long first, long last)
        {
            Argsort(idx, vals1, first, last, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals array
        /// specifies, for each distinct possible value of idx, the associated
        /// value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The values to be sorted</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        public static void Argsort(long[] idx, int[] vals1, long first, long last)
        {
            Argsort(idx, vals1, first, last, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals1 and vals2
        /// arrays specifies, for each distinct possible value of idx, the
        /// associated values, where sorting is performed with the primary
        /// key being vals1, and the secondary key being vals2.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The primary sorting key</param>
        /// <param name="vals2">The secondary sorting key</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        public static void Argsort(long[] idx, long[] vals1, long[] vals2, long first, long last)
        {
            Argsort(idx, vals1, vals2, first, last, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals1 and vals2
        /// arrays specifies, for each distinct possible value of idx, the
        /// associated values, where sorting is performed with the primary
        /// key being vals1, and the secondary key being vals2.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The primary sorting key</param>
        /// <param name="vals2">The secondary sorting key</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        public static void Argsort(long[] idx, int[] vals1, int[] vals2, long first, long last)
        {
            Argsort(idx, vals1, vals2, first, last, false);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals array
        /// specifies, for each distinct possible value of idx, the associated
        /// value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The values to be sorted</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        /// <param name="check">If true, the sorted order is checked prior to sorting</param>
        public static void Argsort(long[] idx, long[] vals1, long first, long last, bool check)
        {
            // The shortcuts below run only when check is true and the range has at least 16
            // entries. Otherwise this is exactly Tools.Argsort.
            if (!check || last - first < 16)
            {
                // Use library sorting for small problems
                Tools.Argsort(idx, vals1, first, last);
                return;
            }
            // A range that is already in order returns without touching idx.
            if (Issorted(idx, vals1, first, last, check))
            {
                return;
            }

            const int scale = 2;  // Parameter to adjust for when the min-max scale is "to large" for the buckets to be effective.
            long[] r = new long[4];
            // Getminmax reads idx[first], which the length test above keeps inside the range. With
            // vals2 null, only r[0] and r[1] are set.
            Getminmax(idx, vals1, null, first, last, r);
            // Bucket sort is chosen when the value span is under twice the entry count. For
            // example, 100 entries with values 0..150 give 150 < 200 and use buckets, while values
            // 0..250 do not.
            if (r[1] - r[0] < scale * (last - first))
            {
                // Use library bucket sort if it makes sense
                Argbucketsort(idx, vals1, first, last, r[0], r[1]);
                return;
            }

            Tools.Argsort(idx, vals1, first, last);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals array
        /// specifies, for each distinct possible value of idx, the associated
        /// value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The values to be sorted</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        /// <param name="check">If true, the sorted order is checked prior to sorting</param>
        public static void Argsort(long[] idx, int[] vals1, long first, long last, bool check)
        {
            if (!check || last - first < 16)
            {
                // Use library sorting for small problems
                Tools.Argsort(idx, vals1, first, last);
                return;
            }
            if (Issorted(idx, vals1, first, last, check))
            {
                return;
            }

            const int scale = 2; // Parameter to adjust for when the min-max scale is "to large" for the buckets to be effective.
            int[] r = new int[4];
            Getminmax(idx, vals1, null, first, last, r);
            // Same rule as the long overload: the span must be under twice the entry count to use
            // buckets.
            if (r[1] - r[0] < scale * (last - first))
            {
                // Use library bucket sort if it makes sense
                Argbucketsort(idx, vals1, first, last, r[0], r[1]);
                return;
            }

            Tools.Argsort(idx, vals1, first, last);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals1 and vals2
        /// arrays specifies, for each distinct possible value of idx, the
        /// associated values, where sorting is performed with the primary
        /// key being vals1, and the secondary key being vals2.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The primary sorting key</param>
        /// <param name="vals2">The secondary sorting key</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        /// <param name="check">If true, the sorted order is checked prior to sorting</param>
        public static void Argsort(long[] idx, long[] vals1, long[] vals2, long first, long last, bool check)
        {
            // The shortcuts below run only when check is true and the range has at least 16
            // entries. Otherwise this is exactly Tools.Argsort on both keys.
            if (!check || last - first < 16)
            {
                // Use library sorting for small problems
                Tools.Argsort(idx, vals1, vals2, first, last);
                return;
            }

            // Start by checking that the next is not already sorted
            if (Issorted(idx, vals1, vals2, first, last, check))
            {
                return;
            }

            long[] r = new long[4];
            int scale = 2;    // The ratio of interval in sorted values. 1 - always bucket, 2 - at most twice the values, etc...
            Getminmax(idx, vals1, vals2, first, last, r);
            // Both keys must have a narrow span. If either one is wide, the library sort handles
            // both keys together.
            if (r[1] - r[0] < scale * (last - first) && r[3] - r[2] < scale * (last - first))
            {
                // Use library bucket sort if it makes sense
                Argbucketsort(idx, vals2, first, last, r[2], r[3]);
                Argbucketsort(idx, vals1, first, last, r[0], r[1]);
                return;
            }

            Tools.Argsort(idx, vals1, vals2, first, last);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order. The vals1 and vals2
        /// arrays specifies, for each distinct possible value of idx, the
        /// associated values, where sorting is performed with the primary
        /// key being vals1, and the secondary key being vals2.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals1">The primary sorting key</param>
        /// <param name="vals2">The secondary sorting key</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        /// <param name="check">If true, the sorted order is checked prior to sorting</param>
        public static void Argsort(long[] idx, int[] vals1, int[] vals2, long first, long last, bool check)
        {
            if (!check || last - first < 16)
            {
                // Use library sorting for small problems
                Tools.Argsort(idx, vals1, vals2, first, last);
                return;
            }

            // Start by checking that the next is not already sorted
            if (Issorted(idx, vals1, vals2, first, last, check))
            {
                return;
            }

            int scale = 2;  // The ratio of interval in sorted values. 1 - always bucket, 2 - at most twice the values, etc...
            int[] r = new int[4];
            Getminmax(idx, vals1, vals2, first, last, r);
            // The bucket path needs both spans under twice the entry count. As in the long
            // overload, vals2 is sorted before vals1, so the second pass must keep ties in order.
            if (r[1] - r[0] < scale * (last - first) && r[3] - r[2] < scale * (last - first))
            {
                // Use library bucket sort if it makes sense
                Argbucketsort(idx, vals2, first, last, r[2], r[3]);
                Argbucketsort(idx, vals1, first, last, r[0], r[1]);
                return;
            }

            Tools.Argsort(idx, vals1, vals2, first, last);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order, using bucket sort.
        /// The vals array specifies, for each distinct possible value of idx,
        /// the associated value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals">The values to be sorted</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        /// <param name="minv">The minimum value of provided in the vals array</param>
        /// <param name="maxv">The maximum value of provided in the vals array</param>
        public static void Argbucketsort(long[] idx, long[] vals, long first, long last, long minv, long maxv)
        {
            // minv and maxv must bound every vals entry that idx references in the range. The
            // callers in this class pass the exact bounds from Getminmax. Note that
            // Tools.Bucketsort takes the range before the values.
            Tools.Bucketsort(idx, first, last, vals, minv, maxv);
        }

        /// <summary>
        /// Performs a high-performance sort of idx specified in the range
        /// <code>[first,last)</code>, in ascending order, using bucket sort.
        /// The vals array specifies, for each distinct possible value of idx,
        /// the associated value.
        /// 
        /// The method is optimized for performance.
        /// </summary>
        /// <param name="idx">The indexes to be sorted</param>
        /// <param name="vals">The values to be sorted</param>
        /// <param name="first">The start position where sorting will start</param>
        /// <param name="last">One position after the last position where sorting is performed</param>
        /// <param name="minv">The minimum value of provided in the vals array</param>
        /// <param name="maxv">The maximum value of provided in the vals array</param>
        public static void Argbucketsort(long[] idx, int[] vals, long first, long last, int minv, int maxv)
        {
            // minv and maxv must bound every referenced value, as in the long overload.
            Tools.Bucketsort(idx, first, last, vals, minv, maxv);
        }

        /// <summary>
        /// Computes the minimum and maximum values, for all entries provided.
        /// </summary>
        /// <param name="idx">The array of indexes we process</param>
        /// <param name="vals1">The primary array of values</param>
        /// <param name="vals2">The secondary array of values</param>
        /// <param name="first">The start position of the range of values</param>
        /// <param name="last">One position after the range of sorted values</param>
        /// <param name="res">An array of length 4 where the result is returned</param>
        public static void Getminmax(long[] idx, long[] vals1, long[] vals2, long first, long last, long[] res)
        {
            // Both bounds are seeded from the first entry, so the range must be non-empty. The
            // positions first..last are used through int casts and must fit in int.
            res[0] = vals1[idx[(int)first]];
            res[1] = vals1[idx[(int)first]];
            for (long i = first + 1, lim = last; i < lim; i++)
            {
                if (res[0] > vals1[idx[(int)i]])
                {
                    res[0] = vals1[idx[(int)i]];
                }
                if (res[1] < vals1[idx[(int)i]])
                {
                    res[1] = vals1[idx[(int)i]];
                }
            }
            // With vals2 null, res[2] and res[3] keep whatever they held before.
            if (vals2 != null)
            {
                res[2] = vals2[idx[(int)first]];
                res[3] = vals2[idx[(int)first]];
                for (long i = first + 1, lim = last; i < lim; i++)
                {
                    if (res[2] > vals2[idx[(int)i]])
                    {
                        res[2] = vals2[idx[(int)i]];
                    }
                    if (res[3] < vals2[idx[(int)i]])
                    {
                        res[3] = vals2[idx[(int)i]];
                    }
                }
            }
        }

        /// <summary>
        /// Computes the minimum and maximum values, for all entries provided.
        /// </summary>
        /// <param name="idx">The array of indexes we process</param>
        /// <param name="vals1">The primary array of values</param>
        /// <param name="vals2">The secondary array of values</param>
        /// <param name="first">The start position of the range of values</param>
        /// <param name="last">One position after the range of sorted values</param>
        /// <param name="res">An array of length 4 where the result is returned</param>
        public static void Getminmax(long[] idx, int[] vals1, int[] vals2, long first, long last, int[] res)
        {
            // Both bounds are seeded from the first entry, so first must be less than last.
            res[0] = vals1[idx[(int)first]];
            res[1] = vals1[idx[(int)first]];
            for (long i = first + 1, lim = last; i < lim; i++)
            {
                if (res[0] > vals1[idx[(int)i]])
                {
                    res[0] = vals1[idx[(int)i]];
                }
                if (res[1] < vals1[idx[(int)i]])
                {
                    res[1] = vals1[idx[(int)i]];
                }
            }
            if (vals2 != null)
            {
                res[2] = vals2[idx[(int)first]];
                res[3] = vals2[idx[(int)first]];
                for (long i = first + 1, lim = last; i < lim; i++)
                {
                    if (res[2] > vals2[idx[(int)i]])
                    {
                        res[2] = vals2[idx[(int)i]];
                    }
                    if (res[3] < vals2[idx[(int)i]])
                    {
                        res[3] = vals2[idx[(int)i]];
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the provided idx are already sorted w.r.t. the
        /// arrays of provided values, in the given interval.
        /// </summary>
        /// <param name="idx">The indexes we want to sort</param>
        /// <param name="vals1">The primary sorting keys</param>
        /// <param name="first">The begining of the sorting interval</param>
        /// <param name="last">One position after the end of the sorting interval</param>
        /// <param name="check">If true, the sorted order is checked</param>
        public static bool Issorted(long[] idx, long[] vals1, long first, long last, bool check)
        {
            // This checks for non-decreasing order, so equal neighbours count as sorted. A range
            // of zero or one entry returns true, since lim = last - 1 leaves no pairs to compare.
            for (long i = first, lim = last - 1; i < lim; i++)
            {
                if (vals1[idx[(int)i]] > vals1[idx[(int)(i + 1)]])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the provided idx are already sorted w.r.t. the
        /// arrays of provided values, in the given interval.
        /// </summary>
        /// <param name="idx">The indexes we want to sort</param>
        /// <param name="vals1">The primary sorting keys</param>
        /// <param name="first">The begining of the sorting interval</param>
        /// <param name="last">One position after the end of the sorting interval</param>
        /// <param name="check">If true, the sorted order is checked</param>
        public static bool Issorted(long[] idx, int[] vals1, long first, long last, bool check)
        {
            // Equal neighbours count as sorted, and a range with fewer than two entries returns
            // true.
            for (long i = first, lim = last - 1; i < lim; i++)
            {
                if (vals1[idx[(int)i]] > vals1[idx[(int)(i + 1)]])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the provided idx are already sorted w.r.t. the
        /// arrays of provided values, in the given interval.
        /// </summary>
        /// <param name="idx">The indexes we want to sort</param>
        /// <param name="vals1">The primary sorting keys</param>
        /// <param name="vals2">The secondary sorting keys</param>
        /// <param name="first">The begining of the sorting interval</param>
        /// <param name="last">One position after the end of the sorting interval</param>
        /// <param name="check">If true, the sorted order is checked</param>
        public static bool Issorted(long[] idx, long[] vals1, long[] vals2, long first, long last, bool check)
        {
            for (long i = first, lim = last - 1; i < lim; i++)
            {
                // The vals2 comparison matters only when the two vals1 values are equal. Equal
                // pairs in both keys count as sorted.
                if (vals1[idx[(int)i]] > vals1[idx[(int)(i + 1)]] ||
                   (vals1[idx[(int)(i + 1)]] == vals1[idx[(int)i]] && vals2[idx[(int)i]] > vals2[idx[(int)(i + 1)]]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the provided idx are already sorted w.r.t. the
        /// arrays of provided values, in the given interval.
        /// </summary>
        /// <param name="idx">The indexes we want to sort</param>
        /// <param name="vals1">The primary sorting keys</param>
        /// <param name="vals2">The secondary sorting keys</param>
        /// <param name="first">The begining of the sorting interval</param>
        /// <param name="last">One position after the end of the sorting interval</param>
        /// <param name="check">If true, the sorted order is checked</param>
        public static bool Issorted(long[] idx, int[] vals1, int[] vals2, long first, long last, bool check)
        {
            for (long i = first, lim = last - 1; i < lim; i++)
            {
                // Ties in vals1 are decided by vals2, and full ties count as sorted.
                if (vals1[idx[(int)i]] > vals1[idx[(int)(i + 1)]] ||
                   (vals1[idx[(int)i]] == vals1[idx[(int)(i + 1)]] && vals2[idx[(int)i]] > vals2[idx[(int)(i + 1)]]))
                {
                    return false;
                }
            }
            return true;
        }
    }

}
