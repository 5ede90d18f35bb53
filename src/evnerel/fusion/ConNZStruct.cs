namespace evnerel.fusion
{
    using System;
    using evnerel.fusion.Utils;

    /// <summary>
    /// Represents non-zero structure of a constraint.
    /// </summary>
    public class ConNZStruct
    {
        public int[] Barmidx;
        public int[] Barsubj;
        public int[] Barsubi;
        public double[] Bfix;
        public double[] Cof;
        public int[] Subj;
        /// <summary>
        /// Row i's entries in Subj and Cof run from Ptrb[i] to Ptrb[i+1]. The arrays are kept by
        /// reference, not copied, so later changes by the caller show through here.
        /// </summary>
        public long[] Ptrb;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ptrb_">Pointer in the subj and cof arrays.</param>
        /// <param name="subj_">Indexes of variables involved in the constraint.</param>
        /// <param name="cof_">Coefficients of those variable.s</param>
        /// <param name="bfix_">Constant part of the expression. Equal 0 if rhs or lhs is not fanite.</param>
        /// <param name="barsubi_">Variable indexes of smatrix variables.</param>
        /// <param name="barsubj_">Block indexes of smatrix variables.</param>
        /// <param name="barmidx_">Index in mbarc of the smatrix value.</param>
        public ConNZStruct(long[] ptrb_, int[] subj_, double[] cof_, double[] bfix_, int[] barsubi_, int[] barsubj_, int[] barmidx_)
        {
            Ptrb = ptrb_;
            Subj = subj_;
            Cof = cof_;
            Bfix = bfix_;
            Barsubi = barsubi_;
            Barsubj = barsubj_;
            Barmidx = barmidx_;
        }
    }
}
