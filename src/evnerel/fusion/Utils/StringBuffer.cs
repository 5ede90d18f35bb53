namespace evnerel.fusion.Utils
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// A chainable text builder: each A(...) appends its argument and returns the buffer.
    /// Arrays are written as [ a,b,c ] and null arrays as &lt;null&gt;, as Debug prints them.
    /// </summary>
    public class StringBuffer
    {
        /// <summary>
        /// Lf() appends a bare '\n', never Environment.NewLine, so the text is the same on every
        /// platform.
        /// </summary>
        private readonly StringBuilder sb = new StringBuilder();

        public StringBuffer A(string v) { sb.Append(v); return this; }
        public StringBuffer A(int v) { sb.Append(v); return this; }
        public StringBuffer A(long v) { sb.Append(v); return this; }
        /// <summary>
        /// Invariant culture keeps '.' as the decimal point whatever the thread culture is.
        /// </summary>
        public StringBuffer A(double v) { sb.Append(v.ToString(CultureInfo.InvariantCulture)); return this; }
        public StringBuffer A(int[] v) { return v == null ? A("<null>") : Elements(Array.ConvertAll(v, x => x.ToString())); }
        public StringBuffer A(long[] v) { return v == null ? A("<null>") : Elements(Array.ConvertAll(v, x => x.ToString())); }
        public StringBuffer A(double[] v) { return v == null ? A("<null>") : Elements(Array.ConvertAll(v, x => x.ToString(CultureInfo.InvariantCulture))); }
        /// <summary>
        /// An empty array prints as "[]" and {1,2,3} prints as "[ 1,2,3 ]", with no spaces after
        /// the commas.
        /// </summary>
        private StringBuffer Elements(string[] v) { return A(v.Length > 0 ? "[ " + string.Join(",", v) + " ]" : "[]"); }
        public StringBuffer Lf() { sb.Append('\n'); return this; }
        public StringBuffer Clear() { sb.Clear(); return this; }
        public override string ToString() { return sb.ToString(); }
    }
}
