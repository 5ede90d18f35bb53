/*
 * Builds affine expressions that multiply a constant matrix into an expression or a variable.
 * Mul__ forms M times E; the three MulDiag overloads form only the diagonal of V·M, M·V or E·M,
 * without building the full product. Each result is written in compressed row form: ptrb holds row
 * start offsets, subj and cof hold each row's variable indices and coefficients, bfix holds a
 * per-row constant when the input has one, and inst, when non-null, lists the flat output position
 * of each stored row. Each routine has a dense-matrix path that walks row-major Data and a sparse
 * path that reads the matrix as (row, column, value) triplets, and most of these also split on
 * whether the evaluated expression is dense or carries instances. Sparse paths mostly run a
 * counting pass to size arrays exactly, then a fill pass that repeats the same walk.
 * SparseMatrixVector, SparseMatmul and ComputeNz are separate compressed-row kernels, and
 * ComputeNz's pointers describe the layout SparseMatmul writes.
 */
using System;
using Utils = evnerel.fusion.Utils;

namespace evnerel.fusion
{
    /// <summary>
    /// Custom linear expressions
    /// </summary>
    public sealed partial class Expr : Expression
    {
        /// <summary>
        /// Computes M times E, where E has one dimension of length M.Dimj or two dimensions
        /// (M.Dimj, nexpcols); the result has shape (M.Dimi) or (M.Dimi, nexpcols). E's flat
        /// element (i, j) is row i*nexpcols + j of the evaluated form. Terms are never merged: a
        /// variable reached through several matrix entries appears once per entry, each with its
        /// own scaled coefficient.
        /// </summary>
        private static Expression Mul__(Matrix mx, Expression expr)
        {
            Matrix M = mx; ;


            // Shape checks come before Eval, so mismatched operands fail without evaluating E.
            if (expr.Shape().Nd > 2)
                throw new DimensionError("Expression operand must have 1 or 2 dimensions");
            if (expr.Shape().Dim(0) != M.Dimj)
                throw new DimensionError("Dimensions of operands do not match");

            // Eval flattens E into rows of terms; everything below reads this FlatExpr, not expr.
            FlatExpr ex = expr.Eval();


            Set shp;
            // For a one-dimensional E, nexpcols stays 1, so the column loops below run once and
            // element i is row i.
            int nexprows = ex.Shape.Dim(0);
            int nexpcols = 1;
            if (ex.Shape.Nd == 2)
            {
                nexpcols = ex.Shape.Dim(1);
                shp = new NDSet(M.Dimi, nexpcols);
            }
            else
            {
                shp = new IntSet(M.Dimi);
            }

            Expression outexpr;


            Matrix mm = M; ;
            if (mm is DenseMatrix)
            {
                DenseMatrix mx_ = (DenseMatrix)mm;
                // Dense E: all Dimi*nexpcols output rows exist, and output row k*nexpcols + j
                // gathers E's column j scaled by row k of M. Zero entries of a dense M are not
                // skipped, so each E term is copied Dimi times, which is why subj and cof hold
                // ex.Nnz*Dimi entries.
                if (ex.Inst == null)
                {
                    int nrows = mx_.Dimi * nexpcols;

                    long[] ptrb = new long[nrows + 1];
                    long[] subj = new long[ex.Nnz * mx_.Dimi];
                    double[] cof = new double[ex.Nnz * mx_.Dimi];
                    double[] bfix = (ex.Bfix != null ? new double[nrows] : null);

                    // ptr is one past the output row being filled: ptrb[ptr-1] is its start, and
                    // ptrb[ptr] is set once all nexprows source rows are appended.
                    int ptr = 1;
                    for (int k = 0; k < mx_.Dimi; ++k)
                        for (int j = 0; j < nexpcols; ++j)
                        {
                            long p = ptrb[ptr - 1];
                            for (int i = 0; i < nexprows; ++i)
                            {
                                // Source element (i, j) of E is flat row i*nexpcols + j, and its
                                // terms lie in ex.Ptrb[eptr] up to ex.Ptrb[eptr+1].
                                int eptr = i * nexpcols + j;
                                long m = ex.Ptrb[eptr + 1] - ex.Ptrb[eptr];

                                // M is row-major, so M[k, i] sits at k*Dimj + i. Example: Dimj=3,
                                // k=1, i=2 reads Data[5].
                                double c = mx_.Data[k * mx_.Dimj + i];
                                for (int t = 0; t < m; ++t)
                                {
                                    cof[(int)(p + t)] = ex.Cof[(int)(ex.Ptrb[eptr] + t)] * c;
                                    subj[(int)p + t] = ex.Subj[(int)(ex.Ptrb[eptr] + t)];
                                }
                                p += m;

                                // The constant of output row (k, j) is the same weighted sum taken
                                // over E's constants in column j.
                                if (ex.Bfix != null)
                                    bfix[ptr - 1] += ex.Bfix[eptr] * c;
                            }
                            ptrb[ptr] = p;

                            ++ptr;
                        }

                    // The result keeps E's variable list ex.X, because only coefficients are
                    // scaled, not which variables are referenced.
                    outexpr = new Expr(ptrb, ex.X, subj, cof, bfix, shp, null);
                }
                else
                {
                    // Sparse E: each instance is the flat index of a stored E row. It is split
                    // into its row (inst_terms, which pairs with column inst_terms of M) and its
                    // column (inst_elems). Example: nexpcols=4 and instance 9 give term 2, element
                    // 1.
                    int nrows = ex.Inst.Length;

                    int[] inst_terms = new int[nrows];
                    int[] inst_elems = new int[nrows];
                    // perm starts as the identity over instances. After the Argsort below, the
                    // loops rely on it visiting instances grouped by column in ascending order,
                    // because a new output row opens whenever the column grows.
                    long[] perm = Utils.Tools.Range((long)ex.Inst.Length);

                    for (int i = 0; i < nrows; ++i)
                    {
                        inst_terms[i] = (int)(ex.Inst[i] / nexpcols);
                        inst_elems[i] = (int)(ex.Inst[i] - inst_terms[i] * nexpcols);
                    }
                    /* argsort the instances
                     */
                    Utils.Tools.Argsort(perm, inst_elems, inst_terms, 0, nrows);


                    /* Count the instances in output */
                    int noutrows = 0;

                    // noutrows counts the distinct E columns that have at least one stored
                    // instance; with no instances it stays 0 and the result has no rows.
                    if (inst_elems.Length > 0)
                    {
                        noutrows = 1;
                        for (int i = 1; i < nrows; ++i)
                            if (inst_elems[(int)perm[i]] > inst_elems[(int)perm[i - 1]])
                                ++noutrows;
                    }

                    // Each present column yields one output row per row of M, again without
                    // skipping zero matrix entries.
                    int n_evrows = noutrows * mx_.Dimi;


                    long[] ptrb = new long[n_evrows + 1];
                    long[] subj = new long[ex.Nnz * M.Dimi];
                    double[] cof = new double[(ex.Nnz) * M.Dimi];
                    double[] bfix = (ex.Bfix != null ? new double[n_evrows] : null);


                    // Instances are needed only when some E column is absent; output row (k, col)
                    // is then recorded as k*nexpcols + col. When every column is present the
                    // output is dense and inst stays null.
                    long[] inst = (noutrows < nexpcols ? new long[n_evrows] : null);
                    // Here ptr is advanced before a row is written, so ptrb[ptr] is the live end
                    // of the current row and ptrb[ptr-1] is its start.
                    int ptr = 0;

                    for (int k = 0; k < mx_.Dimi; ++k)
                    {
                        long ibase = mx_.Dimj * k;

                        for (int i = 0; i < nrows; ++i)
                        {
                            // A new output row opens at the first instance and again whenever the
                            // sorted column changes, so all instances of one column accumulate
                            // into it.
                            if (i == 0 || inst_elems[(int)perm[i]] > inst_elems[(int)perm[i - 1]])
                            {
                                ++ptr;
                                ptrb[ptr] = ptrb[ptr - 1];
                                if (inst != null)
                                    inst[ptr - 1] = (long)k * (long)nexpcols + inst_elems[(int)perm[i]];

                            }

                            long p = ex.Ptrb[(int)perm[i]];
                            long m = ex.Ptrb[(int)perm[i] + 1] - p;
                            // ibase is the start of row k of M, so this reads M[k, term], where
                            // term is the E row of the instance.
                            double c = mx_.Data[(int)(ibase + inst_terms[(int)perm[i]])];

                            for (int t = 0; t < m; ++t)
                            {
                                subj[(int)ptrb[ptr] + t] = ex.Subj[(int)p + t];
                                cof[(int)ptrb[ptr] + t] = ex.Cof[(int)p + t] * c;
                            }

                            if (bfix != null)
                                bfix[ptr - 1] += ex.Bfix[(int)perm[i]] * c;

                            ptrb[ptr] += m;
                        }
                    }

                    outexpr = new Expr(ptrb, ex.X, subj, cof, bfix, shp, inst);
                }
            }
            else
            {
                // Sparse M: its nonzeros come as triplets. The loops read them in stored order and
                // count a new matrix row whenever subitrd increases, so they rely on the triplets
                // being ordered by row.
                Matrix mx_ = mm;
                long nmnz = mx_.NumNonzeros();
                int[] subitrd = new int[nmnz];
                int[] subjtrd = new int[nmnz];
                double[] valtrd = new double[nmnz];
                mx_.GetDataAsTriplets(subitrd, subjtrd, valtrd);

                if (ex.Inst == null)
                {
                    // Only matrix rows that hold a nonzero produce output, and nrows counts them.
                    // Example: nonzeros in rows 0, 2, 2 give nrows=2.
                    long nrows = 1;
                    for (long p = 1; p < nmnz; ++p)
                        if (subitrd[(int)p] > subitrd[(int)p - 1]) ++nrows;
                    long nresrow = nrows * nexpcols;

                    // First pass: ptrb[r+1] collects the term count of output row r = rowbase + k,
                    // where rowbase advances by nexpcols at each new matrix row.
                    long[] ptrb = new long[nresrow + 1];
                    long totalnz = 0;
                    int currow = subitrd[0];
                    long rowbase = 0;
                    for (long p = 0; p < nmnz; ++p)
                    {
                        if (currow < subitrd[(int)p])
                        {
                            rowbase += nexpcols;
                            currow = subitrd[(int)p];
                        }
                        for (long k = 0; k < nexpcols; ++k)
                        {
                            // Matrix entry (row, col) pairs with E element (col, k), whose flat
                            // row is col*nexpcols + k.
                            int j = subjtrd[(int)p] * nexpcols + (int)k;
                            long nzs_ = ex.Ptrb[j + 1] - ex.Ptrb[j];
                            totalnz += nzs_;
                            ptrb[(int)(rowbase + k + 1)] += nzs_;
                        }
                    }
                    // The exact term total from the first pass sizes subj and cof, and bfix gets
                    // one slot per output row.
                    long[] subj = new long[totalnz];
                    double[] cof = new double[totalnz];
                    double[] bfix = (ex.Bfix != null ? new double[nresrow] : null);
                    // Adjust pointers
                    for (int k = 0; k < nresrow; ++k)
                        ptrb[k + 1] = ptrb[k] + ptrb[k + 1];

                    // When some matrix rows are empty, the output is sparse and each stored row
                    // records its flat position. Example: a 3-row M with nonzeros only in rows 0
                    // and 2 and nexpcols=2 gives instances 0, 1, 4, 5.
                    long[] instances = (nrows < M.Dimi ? new long[nresrow] : null);

                    // The second pass repeats the same row walk and uses ptrb[r] as a write cursor
                    // that moves past each block it copies.
                    rowbase = 0;
                    currow = subitrd[0];
                    for (int p = 0; p < nmnz; ++p)
                    {
                        double pCof = valtrd[p];
                        if (currow < subitrd[p])
                        {
                            rowbase += nexpcols;
                            currow = subitrd[p];
                        }
                        for (int k = 0; k < nexpcols; ++k)
                        {
                            int j = subjtrd[p] * nexpcols + k;
                            long nzs_ = ex.Ptrb[j + 1] - ex.Ptrb[j];
                            for (int nzi_ = 0; nzi_ < nzs_; ++nzi_)
                            {
                                // Terms from successive matrix entries in the same row are
                                // appended one after another, so the same variable can occur
                                // several times in one output row.
                                cof[ptrb[rowbase + k] + nzi_] = ex.Cof[ex.Ptrb[j] + nzi_] * pCof;
                                subj[ptrb[rowbase + k] + nzi_] = ex.Subj[ex.Ptrb[j] + nzi_];
                            }
                            if (bfix != null)
                                bfix[rowbase + k] += ex.Bfix[j] * pCof;
                            ptrb[rowbase + k] += nzs_;
                            // All nz in a row of the output, of
                            // indeces mini+k must come from the same term
                            if (instances != null)
                                instances[(int)rowbase + k] = subitrd[p] * nexpcols + k;
                        }
                    }

                    // After filling, each ptrb[r] holds the end of row r, which is the start of
                    // row r+1. Shifting right one place and setting ptrb[0] to 0 turns them back
                    // into start pointers.
                    for (int k = ptrb.Length - 1; k > 0; --k)
                        ptrb[k] = ptrb[k - 1];
                    ptrb[0] = 0;

                    outexpr = new Expr(ptrb, ex.X, subj, cof, bfix, shp, instances);
                }
                else
                {
                    //true nz of m
                    long nmnz_ = M.NumNonzeros();
                    // number of instances of E
                    int outnrows_ex = ex.Inst.Length;
                    // Sparse M and sparse E: the instances are split into E row (term) and E
                    // column (elem), as in the dense-matrix path.
                    int[] inst_terms_ex = new int[outnrows_ex];
                    int[] inst_elems_ex = new int[outnrows_ex];
                    // After Argsort the merge loops rely on perm visiting instances grouped by
                    // column, with ascending rows within each column, to match the ascending
                    // column order of each matrix row's triplets.
                    long[] perm_ex = Utils.Tools.Range((long)ex.Inst.Length);

                    for (int i = 0; i < outnrows_ex; ++i)
                    {
                        inst_terms_ex[i] = (int)(ex.Inst[i] / nexpcols);
                        inst_elems_ex[i] = (int)(ex.Inst[i] - inst_terms_ex[i] * nexpcols);
                    }
                    /* argsort the instances (column-major for E)
                     */
                    Utils.Tools.Argsort(perm_ex, inst_elems_ex, inst_terms_ex, 0, outnrows_ex);


                    // It holds that lexicographically
                    //
                    // m_row[t], ex.inst_tems[u], ex.inst_elems[u] <= m_row[t+1], ex.inst_terms[u+1], perm(v,w)

                    // we must accumulate all the contributions from a combination of
                    // m_row[t], ex.inst_tems[u] to
                    // m_row[t+1], ex.inst_terms[u+1], perm(v,w), where
                    // ex.inst_elems[u]];

                    // count total size


                    long totalnz = 0;
                    // Counting pass: for every matrix row r and every E column c, a merge join of
                    // the row's column indices against the E rows present in column c finds the
                    // pairs M[r, t] and E[t, c]. Output row (r, c) is counted only if the matched
                    // E rows contribute at least one term.
                    long noutrows = 0;
                    {
                        for (int i = 0; i < nmnz_; )
                        {
                            // handle a block of M row i counting number of nonzeros for any instances of E.

                            // First identify the block of M of the same row index
                            int pthi = i;
                            // pthi ends one past the last triplet of matrix row subitrd[i].
                            while (pthi < nmnz_ && subitrd[pthi] == subitrd[i])
                                ++pthi;

                            {
                                int qth;
                                for (int j = 0; j < outnrows_ex; j = qth)
                                {
                                    qth = j + 1;
                                    // qth ends one past the last sorted instance that shares E
                                    // column inst_elems_ex[perm_ex[j]].
                                    while (qth < outnrows_ex && inst_elems_ex[(int)perm_ex[qth]] == inst_elems_ex[(int)perm_ex[qth - 1]])
                                        ++qth;
                                    // handle a block of E
                                    {
                                        int cidx = i, jj = j;
                                        long acctotnz = totalnz;
                                        // Both sequences are ascending, so the smaller side
                                        // advances and equal values are a matching inner index.
                                        // Example: matrix columns 0, 3, 5 against E rows 1, 3, 5
                                        // match at 3 and 5.
                                        while (cidx < pthi && jj < qth)
                                        {
                                            if (subjtrd[cidx] < inst_terms_ex[(int)perm_ex[jj]])
                                                ++cidx;
                                            else if (subjtrd[cidx] > inst_terms_ex[(int)perm_ex[jj]])
                                                ++jj;
                                            else
                                            {
                                                totalnz += ex.Ptrb[(int)perm_ex[jj] + 1] - ex.Ptrb[(int)perm_ex[jj]];
                                                ++jj;
                                                ++cidx;
                                            }
                                        }
                                        if (acctotnz < totalnz)
                                            ++noutrows;
                                    }
                                }
                            }

                            {
                                i = pthi;
                            }
                        }
                    }

                    // Arrays are sized from the counting pass. outinst is always allocated, so
                    // this path always yields a sparse result, even when every position is
                    // present.
                    long[] ptrb = new long[noutrows + 1];
                    long[] subj = new long[totalnz];
                    double[] cof = new double[totalnz];
                    long[] outinst = new long[noutrows];
                    // If needed, allocate space for bfix
                    double[] bfix = (ex.Bfix != null ? new double[noutrows] : null);


                    // The fill pass repeats the same walk and joins, so terms are copied in the
                    // same order in which they were counted.
                    totalnz = 0;
                    noutrows = 0;
                    {
                        for (int i = 0; i < nmnz_; )
                        {
                            // handle a block of M row i counting number of nonzeros for any instances of E.

                            // First identify the block of M of the same row index
                            int pthi = i;
                            while (pthi < nmnz_ && subitrd[pthi] == subitrd[i])
                                ++pthi;


                            {
                                int qth;
                                for (int j = 0; j < outnrows_ex; j = qth)
                                {
                                    qth = j + 1;
                                    while (qth < outnrows_ex && inst_elems_ex[(int)perm_ex[qth]] == inst_elems_ex[(int)perm_ex[qth - 1]])
                                        ++qth;
                                    // handle a block of E
                                    {
                                        long acctotnz = totalnz;
                                        for (int ucidx = i, ujj = j; ucidx < pthi && ujj < qth;)
                                        {
                                            if (subjtrd[ucidx] < inst_terms_ex[(int)perm_ex[ujj]])
                                                ++ucidx;
                                            else if (subjtrd[ucidx] > inst_terms_ex[(int)perm_ex[ujj]])
                                                ++ujj;
                                            else
                                            {
                                                // Found a hit - inest the expression within the block corresponding
                                                // to this entry
                                                long cof_ptr = ex.Ptrb[(int)perm_ex[ujj]], cof_size = ex.Ptrb[(int)perm_ex[ujj] + 1] - cof_ptr;
                                                // Copies the matched E row's variable indices
                                                // unchanged; only the coefficients are scaled by
                                                // M[r, t].
                                                Utils.Tools.Arraycopy(ex.Subj, ex.Ptrb[(int)perm_ex[ujj]], subj, totalnz, cof_size);

                                                for (int capt_cnt = 0; capt_cnt < cof_size; ++capt_cnt)
                                                    cof[(int)(totalnz + capt_cnt)] = ex.Cof[(int)(cof_ptr + capt_cnt)] * valtrd[(int)ucidx];
                                                // We assume that the constant vector bfix is always defined correctly for every term.
                                                if (bfix != null)
                                                    bfix[noutrows] += ex.Bfix[(int)perm_ex[ujj]] * valtrd[(int)ucidx];

                                                totalnz += cof_size;
                                                ++ujj;
                                                ++ucidx;
                                            }
                                        }
                                        // The row is closed only if this join appended terms. Its
                                        // flat position is r*nexpcols + c, and ptrb gains its end
                                        // offset.
                                        if (acctotnz < totalnz)
                                        {
                                            outinst[(int)noutrows] = ((long)subitrd[(int)i]) * ((long)nexpcols) + inst_elems_ex[(int)perm_ex[(int)j]];
                                            ++noutrows;
                                            ptrb[(int)noutrows] = totalnz;
                                        }
                                    }
                                }
                            }
                            {
                                i = pthi;
                            }
                        }
                    }

                    outexpr = new Expr(ptrb, ex.X, subj, cof, bfix, shp, outinst);
                }
            }

            return outexpr;
        }



        /// <summary>
        /// Computes w = A*b for A in compressed row form with numARows rows. Each w[i] is the sum
        /// of b[col]*value over row i's entries. w needs at least numARows slots, and b must cover
        /// every column index in aSubj. Example: a row with entries (0, 2.0) and (3, -1.0) and b =
        /// [1, 0, 0, 4] gives 2 - 4 = -2.
        /// </summary>
        private static void SparseMatrixVector(long[] aPtrb,
                                                      int[] aSubj,
                                                      double[] aCof,
                                                      double[] b,
                                                      double[] w,
                                                      int numARows)
        {

            // Zeroing first matters because the loop below only adds into w.
            for (int i = 0; i < numARows; ++i)
                w[i] = 0.0;

            for (int i = 0; i < numARows; ++i)
                for (long p = (long)(aPtrb[i]); p < aPtrb[i + 1]; ++p)
                {
                    int j = aSubj[(int)p];
                    w[i] += b[j] * aCof[(int)p];
                }
        }

        /// <summary>
        /// Numeric pass of C = A*B, both in compressed row form, where A has rows rows and B has
        /// cols columns. c_ptrb is not written here. Entries of C are placed back to back from
        /// position 0 in row order, which matches the per-row counts ComputeNz produces, and c_subj
        /// and c_cof need room for that total. Entries are structural, so a product that sums to
        /// zero is still stored.
        /// </summary>
        private static void SparseMatmul(long[] c_ptrb,
                         int[] c_subj,
                         double[] c_cof,
                         long[] a_ptrb,
                         int[] a_subj,
                         double[] a_cof,

                         long[] b_ptrb,
                         int[] b_subj,
                         double[] b_cof,
                         int rows, int cols, int[] flag)
        {
            int nextptr = 0;
            int cacc = 0;
            // acc is a dense accumulator over C's columns. Each column a row used is reset to zero
            // after the row, so acc is all zero again at the start of every row.
            double[] acc = new double[cols];
            for (int j = 0; j < cols; ++j)
            {
                // flag[k] holds the position in c_subj where column k was last entered. The value
                // -1 marks every column unseen for the first row, whose start cacc is 0.
                flag[j] = -1;
                acc[j] = 0.0;
            }

            for (int i = 0; i < rows; ++i)
            {
                cacc = (int)nextptr;
                for (long pa = (long)a_ptrb[i]; pa < a_ptrb[i + 1]; ++pa)
                {
                    int j = a_subj[(int)pa];
                    double valaij = a_cof[(int)pa];
                    for (long pb = (long)b_ptrb[j]; pb < b_ptrb[j + 1]; ++pb)
                    {
                        int k = b_subj[(int)pb];
                        // flag[k] < cacc means column k has not yet been entered in the current
                        // row, because any entry made in this row has a position of at least cacc.
                        if (flag[k] < cacc)
                        {
                            flag[k] = (int)nextptr;
                            acc[k] = (double)(valaij * b_cof[(int)pb]);
                            c_subj[(int)nextptr] = (int)k;
                            ++nextptr;
                        }
                        else
                            acc[k] += valaij * b_cof[(int)pb];
                    }
                }
                // The row's column indices were appended in first-seen order. Sorting that slice
                // gives ascending columns, and the values are then gathered from acc by column.
                Utils.Tools.Sort(c_subj, cacc, nextptr);
                for (int k = cacc; k < nextptr; ++k)
                {
                    c_cof[k] = acc[c_subj[k]];
                    acc[c_subj[k]] = 0.0;
                }
            }
        }

        /// <summary>
        /// Helper function. Compute row start pointers, and fill-in numNz.
        /// </summary>
        /// <param name="a_ptrb">[in]  Start pointers of every non-zero in rows of A</param>
        /// <param name="a_subj">[in]  A col indexes of non-zero values</param>
        /// <param name="b_ptrb">[in]  Start pointers of every non-zero in rows of B</param>
        /// <param name="b_subj">[in]  B col indexes of non-zero values</param>
        /// <param name="rows">[in]  Number of rows in A</param>
        /// <param name="cols">[in]  Number of cols in B</param>
        /// <param name="flag">[out] Workspace</param>
        /// <param name="c_ptrb">[out] Start pointers of every non-zero in rows of C</param>
        private static long ComputeNz(long[] a_ptrb, int[] a_subj, long[] b_ptrb, int[] b_subj,
                                     int rows, int cols, int[] flag, long[] c_ptrb)
        {
            long numNz = 0;
            // cflagi is a per-row marker that increases before each row, so a column marked in an
            // earlier row never equals it and flag needs no clearing between rows.
            int cflagi = 0;
            for (int j = 0; j < cols; ++j)
                flag[j] = 0;

            for (int i = 0; i < rows; ++i)
            {
                cflagi += 1;
                c_ptrb[(int)i] = (long)numNz;
                for (long pa = (long)a_ptrb[i]; pa < a_ptrb[i + 1]; ++pa)
                {
                    int j = a_subj[(int)pa];
                    for (long pb = (long)b_ptrb[(int)j]; pb < b_ptrb[j + 1]; ++pb)
                    {
                        int k = b_subj[(int)pb];
                        
                        // Counts each column k once per row, however many A-to-B paths reach it.
                        // Example: an A row with columns 0 and 1, where B row 0 holds column 2 and
                        // B row 1 holds columns 2 and 3, gives 2 entries.
                        if (flag[k] != cflagi)
                        {
                            ++numNz;
                            flag[(int)k] = (int)cflagi;
                        }
                    }
                }
            }
            // The final pointer is the total, which is the size c_subj and c_cof need for
            // SparseMatmul.
            c_ptrb[(int)rows] = numNz;

            return (long)numNz;
        }

        /// <summary>
        /// Builds the diagonal of V*M for V of shape (M.Dimj, M.Dimi). Output row i, for i below
        /// M.Dimj, is the sum over j of M[j, i] times V[i, j], and the flat variable index of V[i,
        /// j] is i*M.Dimi + j. Example: M is 2x3 and V is 3x2, so row 1 is M[0,1]*V[1,0] +
        /// M[1,1]*V[1,1] on variables 2 and 3.
        /// </summary>
        public static Expression MulDiag(Variable v, Matrix mx)
        {
            if (v == null || mx == null)
                throw new System.ArgumentNullException("Arguments for mulDiag may not be null");

            Variable var_ = v; ;
            Matrix M = mx; ;

            // Verify that dimensions are ok.
            if (var_.Shape().Nd != 2 || M.Dimj != var_.Shape().Dim(0) || M.Dimi != var_.Shape().Dim(1))
                throw new DimensionError("Mismatching dimensions of operands");

            // varsize is the length of the diagonal, with one output row per row of V.
            long varsize = M.Dimj;


            Matrix mm = M;
            if (mm is DenseMatrix)
            {
                DenseMatrix m_ = (DenseMatrix)mm;

                long m_nnz = varsize * m_.Dimi;


                // Dense M gives every output row exactly Dimi terms, so the row starts are
                // multiples of Dimi and subj is just 0, 1, 2, ... in row-major order of V.
                long[] ptrb = Utils.Tools.Range(0L, m_.Dimi * (1 + varsize), m_.Dimi);
                long[] subj = Utils.Tools.Range(m_nnz);

                // DENSE instances only - we must transpose matrix to avoid stride

                double[] cof = new double[m_nnz];

                int ptr = 0;
                // cof follows subj's order: for row i of V and column j it takes M[j, i] from
                // row-major Data at j*Dimj + i, so it reads M down its columns.
                for (long i = 0; i < m_.Dimj; ++i)
                    for (long j = 0; j < m_.Dimi; ++j)
                    {
                        cof[ptr] = m_.Data[(int)(j * varsize + i)];
                        ++ptr;
                    }

                // v is the only variable, so subj indexes its flat elements directly.
                return new Expr(ptrb, new Variable[] { v }, subj, cof, null, null, null, 1);
            }
            else
            {
                // Sparse M: each nonzero M[i, j] lands in output row j as a term on V[j, i], with
                // flat index j*Dimi + i. Columns of M with no nonzero give empty rows.
                Matrix m_ = mm;
                long nnz = m_.NumNonzeros();

                long[] ptrb = new long[varsize + 1];
                long[] subj = new long[nnz];
                double[] cof = new double[nnz];
                int[] msubi = new int[nnz];
                int[] msubj = new int[nnz];
                double[] mval = new double[nnz];
                m_.GetDataAsTriplets(msubi, msubj, mval);

                // Counting sort by matrix column: count entries per row, prefix-sum the counts
                // into starts, then place each entry using ptrb[col] as a cursor. After placement
                // each cursor sits at the next row's start, so the shift below restores start
                // pointers.
                for (int i = 0; i < nnz; ++i)
                    ptrb[msubj[i] + 1]++;
                for (int i = 0; i < varsize; ++i)
                    ptrb[i + 1] = ptrb[i] + ptrb[i + 1];
                for (int i = 0; i < nnz; ++i)
                {
                    long p = ptrb[msubj[i]];
                    cof[p] = mval[i];
                    subj[p] = (long)msubj[i] * m_.Dimi + msubi[i];
                    ptrb[msubj[i]]++;
                }
                for (long i = varsize; i > 0; --i)
                    ptrb[i] = ptrb[i - 1];
                ptrb[0] = 0;

                return new Expr(ptrb, new Variable[] { v }, subj, cof, null, null, null, 1);
            }
        }

        /// <summary>
        /// Builds the diagonal of M*V for V of shape (M.Dimj, M.Dimi). Output row i, for i below
        /// M.Dimi, is the sum over j of M[i, j] times V[j, i], whose flat index is j*M.Dimi + i.
        /// </summary>
        public static Expression MulDiag(Matrix mx, Variable v)
        {
            if (v == null || mx == null)
                throw new System.ArgumentNullException("Arguments for mulDiag may not be null");

            Matrix M = mx;
            Variable var_ = v;
            if (var_.Shape().Nd != 2 || M.Dimj != var_.Shape().Dim(0) || M.Dimi != var_.Shape().Dim(1))
                throw new DimensionError("Mismatching dimensions of operands") ;
                

            Matrix mm = M;
            if (mm is DenseMatrix)
            {
                DenseMatrix m_ = (DenseMatrix)mm;

                // Every output row has Dimj terms, so the row starts step by Dimj.
                long[] ptrb = Utils.Tools.Range(0L, m_.Dimj * (1 + m_.Dimi), m_.Dimj);



                int nnz = 0;
                // tmpi is a buffer that doubles when full. It ends with exactly Dimi*Dimj indices
                // and is then trimmed to that length. Example: Dimi=2 and Dimj=3 give 0, 2, 4, 1,
                // 3, 5.
                long[] tmpi = new long[1024];

                for (int i = 0; i < m_.Dimi; ++i)
                {
                    for (int j = 0; j < m_.Dimj; ++j)
                    {
                        if (nnz >= tmpi.Length)
                        {
                            long[] newtmp = new long[(2 * tmpi.Length)];
                            Array.Copy(tmpi, 0, newtmp, 0, tmpi.Length);
                            tmpi = newtmp;
                        }
                        tmpi[nnz] = i + m_.Dimi * j;
                        ++nnz;
                    }
                }
                if (tmpi.Length > nnz)
                {
                    long[] dim10tmpi_ = new long[nnz];
                    Array.Copy(tmpi, 0, dim10tmpi_, 0, nnz);
                    tmpi = dim10tmpi_;
                }
                long[] subj = tmpi;
                // Row-major Data already lists M[i, j] in the same i-then-j order as subj, so it
                // serves directly as the coefficient array.
                double[] values = m_.Data;


                return new Expr((long[])ptrb, new Variable[] { v }, (long[])subj, values, null, null, null, 1);
            }
            else if (mm is SparseMatrix)
            {
                // Sparse M: entry (i, j) becomes a term of output row i on V[j, i]. Entries are
                // kept in stored order and only counted per row, so the row pointers are right
                // only when Subi is grouped in ascending row order.
                SparseMatrix m_ = (SparseMatrix)mm;


                long[] ptrb = new long[m_.Dimi + 1];

                long[] subj = new long[m_.Nnz];
                {
                    int i = 0;
                    for (long n_i = 0; n_i < m_.Nnz; ++n_i)
                    {
                        subj[i] = (long)m_.Subj[(int)n_i] * m_.Dimi + m_.Subi[(int)n_i];
                        ++i;
                    }
                }
                double[] values = m_.Val;
                {
                    for (int i = 0; i < (int)m_.Nnz; ++i)
                        ptrb[m_.Subi[i] + 1]++;
                }
                // The prefix sum turns per-row counts into start pointers; no cursor pass is
                // needed because the entries are not moved.
                for (int i = 0; i < m_.Dimi; ++i)
                    ptrb[i + 1] = ptrb[i] + ptrb[i + 1];

                return new Expr((long[])ptrb, new Variable[] { v }, (long[])subj, (double[])values, null, null, null, 1);
            }

            else
            {
                // Unknown matrix type
                throw new MatrixError("Unknown matrix type used.");
            }
        }

        /// <summary>
        /// Builds the diagonal of E*M for E of shape (M.Dimj, M.Dimi) = (szv, nelms). Output row i
        /// is the sum over j of E[i, j] times M[j, i], giving szv positions. E is evaluated once,
        /// and its row for element (i, j) is i*nelms + j when dense, or is found through its
        /// instances when sparse.
        /// </summary>
        public static Expression MulDiag(Expression expr, Matrix mx)
        {
            if (mx == null || expr == null)
                throw new System.ArgumentNullException("Arguments for mulDiag may not be null");

            Expression E = expr;
            Matrix M = mx; ;
            FlatExpr e = E.Eval();

            Expression outexpr;
            if (e.Shape.Nd != 2)
                throw new DimensionError("Expression operand must have 2 dimensions");
            if (e.Shape.Dim(0) != M.Dimj || e.Shape.Dim(1) != M.Dimi)
                throw new DimensionError("Mismatching operand dimensions");

            int szv = e.Shape.Dim(0), nelms = e.Shape.Dim(1);



            Matrix mm = M;
            if (mm is DenseMatrix)
            {
                DenseMatrix m_ = (DenseMatrix)mm;
                // Dense M and dense E: all szv output rows exist, and each gathers source rows
                // i*nelms up to i*nelms + nelms - 1, read in order through ptr. Dense M entries
                // are not skipped, so subj and cof need exactly e.Nnz slots.
                if (e.Inst == null)
                {
                    long[] ptrb = new long[szv + 1];
                    long[] subj = new long[e.Nnz];
                    double[] cof = new double[e.Nnz];
                    double[] bfix = (e.Bfix != null ? new double[szv] : null);
                    long[] inst = null;
                    Set shp = null;

                    int ptr = 0;
                    for (int i = 0; i < szv; ++i)
                    {
                        ptrb[i + 1] = ptrb[i];
                        for (int j = 0; j < nelms; ++j)
                        {
                            long m = e.Ptrb[ptr + 1] - e.Ptrb[ptr];
                            // M has szv columns, so M[j, i] is at j*szv + i.
                            double c = m_.Data[j * szv + i];
                            Utils.Tools.Arraycopy(e.Subj, e.Ptrb[ptr], subj, ptrb[i + 1], m);
                            for (long t = 0; t < m; ++t)
                                cof[(int)(ptrb[i + 1] + t)] = c * e.Cof[(int)(e.Ptrb[ptr] + t)];
                            if (e.Bfix != null)
                                bfix[i] += c * e.Bfix[ptr];
                            ptrb[i + 1] = ptrb[i + 1] + m;
                            ++ptr;
                        }
                    }

                    outexpr = new Expr((long[])ptrb, e.X, (long[])subj, (double[])cof, (double[])bfix, shp, (long[])inst);
                }
                else
                {
                    // Sparse E: the output rows are the distinct E rows among the instances,
                    // counted each time Inst/nelms increases, which relies on Inst being
                    // ascending. Example: nelms=3 and instances 1, 2, 7 give rows 0, 0, 2, so
                    // there are 2 output rows.
                    int outnrows = 0;
                    {
                        long lastrow = -1;
                        {
                            int i = 0;
                            for (; i < e.Inst.Length; ++i)
                            {
                                long row = e.Inst[i] / nelms;
                                {
                                    if (lastrow < row)
                                    {
                                        lastrow = row;
                                        ++outnrows;
                                    }
                                }
                            }
                        }
                    }

                    long[] ptrb = new long[outnrows + 1];
                    long[] subj = new long[e.Nnz];
                    double[] cof = new double[e.Nnz];
                    double[] bfix = (e.Bfix != null ? new double[outnrows] : null);

                    // Instances are kept only when some of the szv positions have no row, and they
                    // then record the E row index.
                    long[] inst = (outnrows < szv ? new long[outnrows] : null);
                    IntSet shp = new IntSet(szv);

                    long crow = -1;
                    int ptr = 0;
                    {
                        int i = 0;
                        for (; i < e.Inst.Length; ++i)
                        {
                            long row = e.Inst[(int)i] / nelms;
                            long col = e.Inst[(int)i] - row * nelms;
                            {
                                if (crow < row)
                                {
                                    if (inst != null)
                                        inst[(int)ptr] = row;
                                    ++ptr;
                                    crow = row;
                                    // ptr points one past the open row, and opening a row copies
                                    // the previous row's end as its start.
                                    ptrb[(int)ptr] = ptrb[(int)(ptr - 1)];
                                }
                            }
                            long m = e.Ptrb[(int)(i + 1)] - e.Ptrb[(int)i];

                            Utils.Tools.Arraycopy(e.Subj, e.Ptrb[(int)i], subj, ptrb[(int)ptr], m);

                            // Instance (row, col) pairs E[row, col] with M[col, row].
                            double c = m_.Data[(int)(col * szv + row)];
                            for (long cidx_ = 0; cidx_ < m; ++cidx_)
                                cof[(int)(ptrb[(int)ptr] + (int)cidx_)] = c * e.Cof[(int)(e.Ptrb[(int)i] + (int)cidx_)];
                            if (bfix != null)
                                bfix[(int)(ptr - 1)] += c * e.Bfix[(int)i];
                            ptrb[(int)ptr] = ptrb[(int)ptr] + m;
                        }
                    }

                    outexpr = new Expr(ptrb, e.X, subj, cof, bfix, shp, inst);
                }
            }
            else
            {
                Matrix m_ = mm;
                long mnnz = m_.NumNonzeros();


                int[] subi = new int[mnnz];
                int[] subj = new int[mnnz];
                double[] val = new double[mnnz];
                // After Argsort the loops below rely on perm visiting triplets by ascending matrix
                // column and, for the sparse-E join, by ascending row within each column.
                long[] perm = Utils.Tools.Range(mnnz);
                m_.GetDataAsTriplets(subi, subj, val);
                Utils.Tools.Argsort(perm, subj, subi, 0, mnnz);

                // Dense E: each M[i, j] takes E[j, i], flat row j*Dimi + i, into output row j, and
                // matrix columns with no nonzero yield no row.
                if (e.Inst == null)
                {

                    // unfortunately we must actually find out how many rows should be there in the output 
                    long outnrows = 0, nnz = 0;
                    // The first pass counts output rows, which are the distinct matrix columns,
                    // and the total number of terms they will copy.
                    long mcrow = -1;
                    {
                        int i = 0;
                        for (; i < (int)mnnz; ++i)
                        {
                            if (mcrow < subj[(int)perm[(int)i]])
                            {
                                ++outnrows;
                                mcrow = subj[(int)perm[(int)i]];
                            }
                            long srcrow = subj[(int)perm[(int)i]] * m_.Dimi + subi[(int)perm[(int)i]];
                            nnz += e.Ptrb[(int)(srcrow + 1)] - e.Ptrb[(int)srcrow];
                        }
                    }


                    long[] ptrb = new long[(int)(outnrows + 1L)];
                    long[] subjo = new long[(int)(nnz)];
                    double[] cofo = new double[(int)(nnz)];
                    double[] bfix = (e.Bfix != null ? new double[(int)(outnrows)] : null);
                    // inst lists the matrix column of each row when some of the Dimj positions are
                    // empty.
                    long[] inst = (outnrows < m_.Dimj ? new long[(int)(outnrows)] : null);

                    // Construct shape expression
                    IntSet expshp = new IntSet(m_.Dimj);


                    mcrow = -1;
                    int ptr = 0;
                    {
                        int i = 0;
                        for (; i < (int)mnnz; ++i)
                        {
                            if (mcrow < subj[(int)perm[(int)i]])
                            {
                                if (inst != null)
                                    inst[(int)ptr] = subj[(int)perm[(int)i]];
                                ++ptr;
                                mcrow = subj[(int)perm[(int)i]];
                                ptrb[(int)ptr] = ptrb[(int)(ptr - 1)];
                            }
                            long srcrow = subj[(int)perm[(int)i]] * m_.Dimi + subi[(int)perm[(int)i]];

                            long m = e.Ptrb[(int)(srcrow + 1)] - e.Ptrb[(int)srcrow];


                            Utils.Tools.Arraycopy(e.Subj, e.Ptrb[(int)srcrow], subjo, ptrb[(int)ptr], m);

                            double c = val[(int)perm[(int)i]];
                            for (long cidx_ = 0; cidx_ < m; ++cidx_)
                                cofo[(int)(ptrb[(int)ptr] + (int)cidx_)] = c * e.Cof[(int)(e.Ptrb[(int)srcrow] + (int)cidx_)];

                            if (bfix != null)
                                bfix[(int)(ptr - 1)] += c * e.Bfix[(int)srcrow];
                            ptrb[(int)ptr] = ptrb[(int)ptr] + m;
                        }
                    }
                    outexpr = new Expr((long[])ptrb, e.X, (long[])subjo, (double[])cofo, (double[])bfix, expshp, (long[])inst);
                }
                else
                {

                    // Sparse E: a merge join of the instances, ordered by E row then column as
                    // ascending flat indices are, with triplets ordered by matrix column then row,
                    // matches E[r, c] to M[c, r]. Only matched pairs contribute, and each distinct
                    // r with a match is one output row. Example: E instances (0,1) and (1,0) with
                    // M entries (1,0) and (0,1) match both, giving rows 0 and 1.
                    long outnrows = 0, outnz = 0;
                    {
                        int vj = 0, mj = 0;
                        long mcrow = -1;
                        while (vj < (int)e.Inst.Length && mj < mnnz)
                        {
                            long ecrow = e.Inst[(int)vj] / e.Shape.Dim(1);
                            long ecol = e.Inst[(int)vj] - (ecrow) * e.Shape.Dim(1);
                            // Compares the E row with the matrix column first, then the E column
                            // with the matrix row, and advances whichever side is smaller.
                            if (ecrow < subj[(int)perm[(int)mj]])
                                ++vj;
                            else if (ecrow > subj[(int)perm[(int)mj]])
                                ++mj;
                            else if (ecol < subi[(int)perm[(int)mj]])
                                ++vj;
                            else if (ecol > subi[(int)perm[(int)mj]])
                                ++mj;
                            else
                            {
                                {
                                    if (mcrow < ecrow)
                                    {
                                        ++outnrows;
                                        mcrow = ecrow;
                                    }
                                }
                                // A match whose E row has no terms still opens an output row, both
                                // here and in the fill pass, so the two passes agree on the row
                                // count.
                                outnz += e.Ptrb[(int)vj + 1] - e.Ptrb[(int)vj];
                                ++vj;
                                ++mj;
                            }
                        }
                    }
                    long[] ptrb = new long[(int)outnrows + 1];
                    long[] subjo = new long[(int)outnz];
                    double[] cofo = new double[(int)outnz];
                    double[] bfix = (e.Bfix != null ? new double[(int)(outnrows)] : null);
                    long[] inst = (outnrows < szv ? new long[(int)(outnrows)] : null);

                    // Construct shape expression
                    IntSet expshp = new IntSet(szv);

                    {
                        // The fill pass repeats the same join, so rows and terms land exactly
                        // where the count placed them.
                        int vj = 0, mj = 0, ptr = 0;
                        long mcrow = -1;

                        while (vj < (int)e.Inst.Length && mj < mnnz)
                        {
                            long ecrow = e.Inst[(int)vj] / e.Shape.Dim(1);
                            long ecol = e.Inst[(int)vj] - ecrow * e.Shape.Dim(1);

                            if (ecrow < subj[(int)perm[(int)mj]])
                                ++vj;
                            else if (ecrow > subj[(int)perm[(int)mj]])
                                ++mj;
                            else if (ecol < subi[(int)perm[(int)mj]])
                                ++vj;
                            else if (ecol > subi[(int)perm[(int)mj]])
                                ++mj;
                            else
                            {
                                {
                                    if (mcrow < ecrow)
                                    {
                                        if (inst != null)
                                            inst[(int)ptr] = ecrow;
                                        ++ptr;
                                        ptrb[(int)ptr] = ptrb[(int)(ptr - 1)];
                                        mcrow = ecrow;
                                    }
                                }

                                long m = e.Ptrb[(int)vj + 1] - e.Ptrb[(int)vj];
                                // The coefficient M[c, r] of the matched pair scales both the
                                // copied terms and the constant.
                                double vval = val[(int)perm[(int)mj]];

                                Utils.Tools.Arraycopy(e.Subj, e.Ptrb[(int)vj], subjo, ptrb[(int)ptr], m);

                                for (int i = 0; i < (int)m; ++i)
                                    cofo[ptrb[ptr] + i] = vval * e.Cof[e.Ptrb[vj] + i];
                                if (bfix != null)
                                    bfix[ptr - 1] += vval * e.Bfix[vj];

                                ptrb[(int)ptr] = ptrb[(int)ptr] + m;

                                ++vj;
                                ++mj;
                            }
                        }
                    }
                    outexpr = new Expr((long[])ptrb, e.X, (long[])subjo, (double[])cofo, (double[])bfix, expshp, (long[])inst);
                }
            }

            return outexpr;
        }
    }

}
