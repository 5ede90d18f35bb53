/*
 * Static array helpers for the fusion classes: integer and long ranges, constant-filled vectors,
 * whole and partial array copies, index sorting by key arrays, and number parsing and formatting
 * in the invariant culture. The methods are independent and keep no state. Overloads differ only
 * in element type and pass to the same LINQ or Array calls. Most results are new arrays. The
 * Arraycopy overloads with offsets and the sort methods instead write into arrays the caller
 * passes in.
 */
namespace evnerel.fusion.Utils
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Array helpers shared by the fusion classes: ranges, constant vectors, copies and sorting.
    /// </summary>
    public static class Tools
    {
        public static int[] Range(int n) { return Range(0, n); }
        /// <summary>
        /// An empty array results when last is not above first; Range(2, 5) gives [2, 3, 4].
        /// </summary>
        public static int[] Range(int first, int last) { return Enumerable.Range(first, Math.Max(0, last - first)).ToArray(); }
        public static long[] Range(long n) { return Range(0L, n); }
        public static long[] Range(long first, long last) { return Range(first, last, 1L); }
        public static long[] Range(long first, long last, long step)
        {
            // The length is the ceiling of (last - first) / step for either sign of step. First 0,
            // last 10, step 3 gives (10 + 3 - 1) / 3 = 4 elements: 0, 3, 6, 9. First 5, last 0,
            // step -2 gives (-5 - 2 + 1) / -2 = 3 elements: 5, 3, 1. Math.Max turns a range
            // pointing the wrong way into an empty array.
            long[] r = new long[Math.Max(0, (last - first + step - Math.Sign(step)) / step)];
            for (int i = 0; i < r.Length; ++i) r[i] = first + i * step;
            return r;
        }
        public static long[] Arange(long first, long last) { return Range(first, last); }

        public static double[] Makevector(double v, int n) { return Enumerable.Repeat(v, n).ToArray(); }
        public static int[] Makevector(int v, int n) { return Enumerable.Repeat(v, n).ToArray(); }
        public static long[] Makevector(long v, int n) { return Enumerable.Repeat(v, n).ToArray(); }
        public static double[] Zeros(int n) { return new double[n]; }
        public static double[] Ones(int n) { return Makevector(1.0, n); }

        /// <summary>
        /// Clone makes a new array of the same length and copies the elements as they are.
        /// </summary>
        public static double[] Arraycopy(double[] a) { return (double[])a.Clone(); }
        public static int[] Arraycopy(int[] a) { return (int[])a.Clone(); }
        public static long[] Arraycopy(long[] a) { return (long[])a.Clone(); }
        public static string[] Arraycopy(string[] a) { return (string[])a.Clone(); }
        public static void Arraycopy(double[] src, long srcoff, double[] dst, long dstoff, long n) { Array.Copy(src, srcoff, dst, dstoff, n); }
        public static void Arraycopy(int[] src, long srcoff, int[] dst, long dstoff, long n) { Array.Copy(src, srcoff, dst, dstoff, n); }
        public static void Arraycopy(long[] src, long srcoff, long[] dst, long dstoff, long n) { Array.Copy(src, srcoff, dst, dstoff, n); }

        /// <summary>Stable sort of idx[first..last) by key1(idx), then key2(idx).</summary>
        private static void Sortby(long[] idx, long first, long last, Func<long, long> key1, Func<long, long> key2)
        {
            // LINQ OrderBy and ThenBy are stable, so equal keys keep their input order. Only
            // idx[first..last) is reordered; the rest of idx is left as it was. The int casts
            // limit first and the range length to the int range.
            long[] sorted = idx.Skip((int)first).Take((int)(last - first)).OrderBy(key1).ThenBy(key2).ToArray();
            Array.Copy(sorted, 0, idx, first, sorted.Length);
        }
        /// <summary>
        /// The constant second key makes this a one-key sort in which ties stay in their original
        /// order.
        /// </summary>
        public static void Argsort(long[] idx, long[] v1, long first, long last) { Sortby(idx, first, last, i => v1[i], i => 0); }
        public static void Argsort(long[] idx, int[] v1, long first, long last) { Sortby(idx, first, last, i => v1[i], i => 0); }
        public static void Argsort(long[] idx, long[] v1, long[] v2, long first, long last) { Sortby(idx, first, last, i => v1[i], i => v2[i]); }
        public static void Argsort(long[] idx, int[] v1, int[] v2, long first, long last) { Sortby(idx, first, last, i => v1[i], i => v2[i]); }
        /// <summary>
        /// Both overloads do a stable argsort of idx by vals, the same as Argsort.
        /// </summary>
        public static void Bucketsort(long[] idx, long first, long last, long[] vals, long minv, long maxv) { Argsort(idx, vals, first, last); }
        public static void Bucketsort(long[] idx, long first, long last, int[] vals, int minv, int maxv) { Argsort(idx, vals, first, last); }
        /// <summary>
        /// last is exclusive: Sort(a, 1, 4) sorts a[1], a[2] and a[3].
        /// </summary>
        public static void Sort(int[] a, int first, int last) { Array.Sort(a, first, last - first); }

        public static double Sqrt(double v) { return Math.Sqrt(v); }
        public static string Stringvalue(int v) { return v.ToString(CultureInfo.InvariantCulture); }
        public static string Stringvalue(long v) { return v.ToString(CultureInfo.InvariantCulture); }

        public static int ToInt(string s)
        {
            int v;
            // NumberStyles.Integer accepts an optional sign and surrounding whitespace but no
            // decimal point. Text outside the int range also fails TryParse and throws.
            if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                throw new ValueConversionError("Invalid integer value: " + s);
            return v;
        }
        public static double ToDouble(string s)
        {
            double v;
            // NumberStyles.Float takes a decimal point and an exponent, so "1.5e3" parses to 1500,
            // while a thousands separator as in "1,500" throws.
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                throw new ValueConversionError("Invalid double value: " + s);
            return v;
        }
    }
}
