/*
 * Accumulates sparse linear coefficients for a block of Nrows constraint rows, plus a constant
 * term per row and a separate list of bar entries. Committed entries live in Subi, Subj and Cof.
 * Add and Unchecked_add_l append new entries to unsorted buffers, and Flush merges those buffers
 * into the committed arrays in (row, column) order, summing coefficients that land on the same
 * position and reporting the entries the flush touched. Add_bar and Order_barentries grow and sort
 * the three parallel bar arrays apart from that merge, and Clone produces a second cache through a
 * private copy constructor.
 */
using evnerel.fusion.Utils;
using evnerel;
namespace evnerel
{
  namespace fusion
  {

    /// <summary>
    /// A cache storing linear expressions linking variables to constraints
    /// </summary>
    public class ConstraintCache
    {

      // Target of cached constraint data
      public int[] Barmatidx;
      /// <summary>
      /// Barsubi, Barsubj and Barmatidx are parallel arrays. Only the first Nbarnz entries are in
      /// use, and Add_bar may leave spare capacity after them.
      /// </summary>
      public int[] Barsubj;
      public int[] Barsubi;
      public long Nbarnz;

      /// <summary>
      /// Adds bfix_ into the constant terms element by element without checks; bfix_ needs at least
      /// Nrows entries.
      /// </summary>
      protected internal virtual void Unchecked_add_fx(double[] bfix_)
      {
        for (int i = 0; i < Nrows; ++i)
          Bfix[i] += bfix_[i];
      }

      /// <summary>
      /// Sorts the bar entries by (Barsubi, Barsubj) through an index permutation and returns
      /// Nbarnz. If Sort.Issorted already reports order, no array is touched. Otherwise all three
      /// arrays are rebuilt through the same permutation, so each entry's row, column and matrix
      /// index stay together, and the rebuilt arrays are exactly Nbarnz long.
      /// </summary>
      protected internal virtual long Order_barentries()
      {
        long[] indexes = new long[Nbarnz];
        for (long i = 0; i < Nbarnz; ++i)
          indexes[i] = i;
        if (!Sort.Issorted(indexes, Barsubi, Barsubj, 0L, Nbarnz, false))
        {
          Sort.Argsort(indexes, Barsubi, Barsubj, 0L, Nbarnz, false);
          {
            int[] tmp = Barsubi;
            int[] tmp_var = new int[Nbarnz];
            for (int i = 0; i < Nbarnz; ++i)
              tmp_var[(int)i] = tmp[(int)indexes[(int)i]];
            Barsubi = tmp_var;
          }
          {
            int[] tmp_var = Barsubj;
            int[] tmp_var_2 = new int[Nbarnz];
            for (int i = 0; i < Nbarnz; ++i)
              tmp_var_2[(int)i] = tmp_var[(int)indexes[(int)i]];
            Barsubj = tmp_var_2;
          }
          {
            int[] tmp_var = Barmatidx;
            int[] tmp_var_2 = new int[Nbarnz];
            for (int i = 0; i < Nbarnz; ++i)
              tmp_var_2[(int)i] = tmp_var[(int)indexes[(int)i]];
            Barmatidx = tmp_var_2;
          }
        }

        return Nbarnz;
      }

      /// <summary>
      /// Appends bar entries. A null barsubi_ does nothing; otherwise barsubj_ and barmatidx_ are
      /// read for barsubi_.Length entries.
      /// </summary>
      protected internal virtual void Add_bar(int[] barsubi_, int[] barsubj_, int[] barmatidx_)
      {
        if (barsubi_ != null)
        {
          int sz = barsubi_.Length;
          // Reserve space
          if (barsubi_.Length <= Nbarnz + sz)
          {
            // Resize
            int[] Barsubi_ = Barsubi;
            int[] Barsubj_ = Barsubj;
            int[] Barmatidx_ = Barmatidx;

            // Growth rule: double the count if that covers the new entries, otherwise use the
            // count plus twice the new ones. Nbarnz 4 with 3 new gives 8, and Nbarnz 0 with 3 new
            // gives 6.
            long newsize = 2 * Nbarnz > Nbarnz + sz ? 2 * Nbarnz : Nbarnz + sz * 2;

            Barsubi = new int[newsize];
            Barsubj = new int[newsize];
            Barmatidx = new int[newsize];

            // Only the Nbarnz entries in use are carried over.
            if (Nbarnz > 0)
            {
              Utils.Tools.Arraycopy(Barsubi_, 0L, Barsubi, 0L, Nbarnz);
              Utils.Tools.Arraycopy(Barsubj_, 0L, Barsubj, 0L, Nbarnz);
              Utils.Tools.Arraycopy(Barmatidx_, 0L, Barmatidx, 0L, Nbarnz);
            }
          }

          // Insert new stuff
          Utils.Tools.Arraycopy(barsubi_, 0, Barsubi, Nbarnz, sz);
          Utils.Tools.Arraycopy(barsubj_, 0, Barsubj, Nbarnz, sz);
          Utils.Tools.Arraycopy(barmatidx_, 0, Barmatidx, Nbarnz, sz);

          Nbarnz += barsubi_.Length;
        }
      }
      /// <summary>
      /// Appends a row-structured block to the unsorted buffer without length checks. ptrb_ holds
      /// Nrows+1 row starts, each entry j of row i gets row index i, and subj_ and cof_ are copied
      /// from position 0 for ptrb_[Nrows] entries. The buffers grow to exactly the needed size
      /// while keeping the Nunordered pending entries, and bfix_, if given, is added into Bfix.
      /// </summary>
      protected internal virtual void Unchecked_add_l(long[] ptrb_,
                          int[] subj_,
                          double[] cof_,
                          double[] bfix_)
      {

        if (Buffer_cof == null || Buffer_cof.Length < Nunordered + ptrb_[Nrows])
        {
          int[] ssubi = new int[Nunordered + ptrb_[Nrows]];
          int[] ssubj = new int[Nunordered + ptrb_[Nrows]];
          double[] scof = new double[Nunordered + ptrb_[Nrows]];
          if (Buffer_cof != null)
          {
            Utils.Tools.Arraycopy(Buffer_subi, 0, ssubi, 0, Nunordered);
            Utils.Tools.Arraycopy(Buffer_subj, 0, ssubj, 0, Nunordered);
            Utils.Tools.Arraycopy(Buffer_cof, 0, scof, 0, Nunordered);
          }
          Buffer_subi = ssubi;
          Buffer_subj = ssubj;
          Buffer_cof = scof;
        }

        // Row indices are stored explicitly because Flush orders and merges entries by (row,
        // column).
        for (int i = 0; i < Nrows; ++i)
          for (long j = ptrb_[i]; j < ptrb_[i + 1]; ++j)
            Buffer_subi[(int)(Nunordered + j)] = i;

        Utils.Tools.Arraycopy(subj_, 0, Buffer_subj, Nunordered, ptrb_[Nrows]);
        Utils.Tools.Arraycopy(cof_, 0, Buffer_cof, Nunordered, ptrb_[Nrows]);

        if (bfix_ != null)
        {
          for (int i = 0; i < Nrows; ++i)
            Bfix[i] += bfix_[i];
        }

        // Nunordered counts the buffered entries not yet merged by Flush.
        Nunordered = Nunordered + ptrb_[Nrows];
      }

      /// <summary>
      /// Checked entry point: ptrb_ must have Nrows+1 entries and bfix_, when present, Nrows
      /// entries, otherwise LengthError is thrown.
      /// </summary>
      public virtual void Add(long[] ptrb_,
                             int[] subj_,
                             double[] cof_,
                             double[] bfix_)
      {
        if (ptrb_.Length != Nrows + 1 || (bfix_ != null && bfix_.Length != Nrows))
          throw new LengthError("Mismatching expression lengths");

        // add the variables to the list
        Unchecked_add_l(ptrb_, subj_, cof_, bfix_);
      }


      /// <summary>
      /// Merges the buffered entries into the committed arrays. resbfix, if both it and Bfix exist,
      /// receives the current constants even when nothing is buffered. ressubi, ressubj and rescof
      /// receive each buffered entry, either alone or combined with a committed entry at the same
      /// (row, column) with the coefficients summed. Committed entries the buffer does not touch
      /// are kept but not reported. The return value is the reported count, so the result arrays
      /// need room for up to Nunordered entries.
      /// </summary>
      public virtual long Flush(int[] ressubi,
                           int[] ressubj,
                           double[] rescof,
                           double[] resbfix)
      {
        long[] fwdptr = null;

        if (Bfix != null && resbfix != null)
          for (int row = 0; row < Nrows; ++row)
            resbfix[row] = Bfix[row];

        if (Nunordered == 0L)
          return 0L;

        bool isordered = false;

        // Tests whether the buffer is already in row-then-column order. If so, the merge reads it
        // directly; otherwise fwdptr is argsorted on Buffer_subi and Buffer_subj, and the merge
        // reads the buffer through it.
        int i = 1;
        for (; i < Nunordered && (Buffer_subi[i - 1] < Buffer_subi[i] || (Buffer_subi[i - 1] == Buffer_subi[i] && Buffer_subj[i - 1] <= Buffer_subj[i])); ++i);
        isordered = (i == Nunordered);

        if (!isordered)
        {
          fwdptr = new long[Nunordered];
          for (long j = 0, jd = Nunordered; j < jd; ++j) fwdptr[j] = j;

          CommonTools.ArgQsort(fwdptr, Buffer_subi, Buffer_subj, 0, Nunordered);
        }

        // The merged arrays are sized for the worst case, where no position is shared.
        long tmpsz = Nnz;
        int[] extsubi = new int[Nunordered + tmpsz];
        int[] extsubj = new int[Nunordered + tmpsz];
        double[] extcof = new double[Nunordered + tmpsz];

        // add both lists
        // merge
        long innz = 0;

        if (isordered)
        {
          int ia = 0;
          int ib = 0;
          long nota = tmpsz;
          long notb = Nunordered;
          int tmpidx = 0;

          // Two-way merge that relies on Subi and Subj being in (row, column) order. Committed
          // (0,1) 2.0 with buffered (0,1) 3.0 and (1,0) 1.0 gives merged (0,1) 5.0 and (1,0) 1.0.
          // Both are reported, so Flush returns 2.
          while (ia < nota && ib < notb)
          {
            if (Subi[ia] < Buffer_subi[ib] || (Subi[ia] == Buffer_subi[ib] && Subj[ia] < Buffer_subj[ib]))
            {
              extsubi[tmpidx] = Subi[ia];
              extsubj[tmpidx] = Subj[ia];
              extcof[tmpidx] = Cof[ia];
              ia++;
              tmpidx++;
            }
            else if (Subi[ia] > Buffer_subi[ib] || (Subi[ia] == Buffer_subi[ib] && Subj[ia] > Buffer_subj[ib]))
            {
              extsubi[tmpidx] = Buffer_subi[ib];
              extsubj[tmpidx] = Buffer_subj[ib];
              extcof[tmpidx] = Buffer_cof[ib];
              ressubi[(int)(innz)] = extsubi[tmpidx];
              ressubj[(int)(innz)] = extsubj[tmpidx];
              rescof[(int)(innz)] = extcof[tmpidx];
              innz++;
              ib++;
              tmpidx++;
            }
            else
            {
              extsubi[tmpidx] = Subi[ia];
              extsubj[tmpidx] = Subj[ia];
              extcof[tmpidx] = Cof[ia];
              // Every buffered entry at the current committed position is summed into it. Buffered
              // entries that share a position with no committed entry are instead emitted one by
              // one by the branch above.
              for (; ia < Subi.Length && ib < notb && Subi[ia] == Buffer_subi[ib] && Subj[ia] == Buffer_subj[ib]; ++ib)
                extcof[tmpidx] += Buffer_cof[ib];

              ressubi[(int)(innz)] = extsubi[tmpidx];
              ressubj[(int)(innz)] = extsubj[tmpidx];
              rescof[(int)(innz)] = extcof[tmpidx];

              innz++;
              ia++;
              tmpidx++;
            }
          }

          // Finish the appends
          while (ia < tmpsz)
          {
            extsubi[tmpidx] = Subi[ia];
            extsubj[tmpidx] = Subj[ia];
            extcof[tmpidx] = Cof[ia];
            ia++;
            tmpidx++;
          }

          /* Skip filling out res with entries already in ext */

          while (ib < notb)
          {
            extsubi[tmpidx] = Buffer_subi[ib];
            extsubj[tmpidx] = Buffer_subj[ib];
            extcof[tmpidx] = Buffer_cof[ib];

            ressubi[(int)(innz)] = extsubi[tmpidx];
            ressubj[(int)(innz)] = extsubj[tmpidx];
            rescof[(int)(innz)] = extcof[tmpidx];

            innz++;
            ib++;
            tmpidx++;
          }

          // Nnz becomes the merged length.
          Nnz = tmpidx;
        }
        else
        {
          int ia = 0;
          int ib = 0;
          long nota = tmpsz;
          long notb = Nunordered;
          int tmpidx = 0;

          // Same merge as the ordered branch, reading the buffer through fwdptr.
          while (ia < nota && ib < notb)
          {
            if (Subi[ia] < Buffer_subi[(int)fwdptr[(int)ib]] || (Subi[ia] == Buffer_subi[(int)fwdptr[(int)ib]] && Subj[ia] < Buffer_subj[(int)fwdptr[(int)ib]]))
            {
              extsubi[tmpidx] = Subi[ia];
              extsubj[tmpidx] = Subj[ia];
              extcof[tmpidx] = Cof[ia];
              ia++;
              tmpidx++;
            }
            else if (Subi[ia] > Buffer_subi[(int)fwdptr[(int)ib]] || (Subi[ia] == Buffer_subi[(int)fwdptr[(int)ib]] && Subj[ia] > Buffer_subj[(int)fwdptr[(int)ib]]))
            {
              extsubi[tmpidx] = Buffer_subi[(int)fwdptr[(int)ib]];
              extsubj[tmpidx] = Buffer_subj[(int)fwdptr[(int)ib]];
              extcof[tmpidx] = Buffer_cof[(int)fwdptr[(int)ib]];

              ressubi[(int)(innz)] = extsubi[tmpidx];
              ressubj[(int)(innz)] = extsubj[tmpidx];
              rescof[(int)(innz)] = extcof[tmpidx];

              innz++;
              ib++;
              tmpidx++;
            }
            else
            {
              extsubi[tmpidx] = Subi[ia];
              extsubj[tmpidx] = Subj[ia];
              extcof[tmpidx] = Cof[ia];
              for (; ib < notb && Subi[ia] == Buffer_subi[(int)fwdptr[(int)ib]] && Subj[ia] == Buffer_subj[(int)fwdptr[(int)ib]]; ++ib)
                extcof[tmpidx] += Buffer_cof[(int)fwdptr[(int)ib]];

              ressubi[(int)(innz)] = extsubi[tmpidx];
              ressubj[(int)(innz)] = extsubj[tmpidx];
              rescof[(int)(innz)] = extcof[tmpidx];

              innz++;
              ia++;
              tmpidx++;
            }
          }

          // Finish the appends
          while (ia < nota)
          {
            extsubi[tmpidx] = Subi[ia];
            extsubj[tmpidx] = Subj[ia];
            extcof[tmpidx] = Cof[ia];
            ia++;
            tmpidx++;
          }

          while (ib < notb)
          {
            extsubi[tmpidx] = Buffer_subi[(int)fwdptr[(int)ib]];
            extsubj[tmpidx] = Buffer_subj[(int)fwdptr[(int)ib]];
            extcof[tmpidx] = Buffer_cof[(int)fwdptr[(int)ib]];

            ressubi[(int)(innz)] = extsubi[tmpidx];
            ressubj[(int)(innz)] = extsubj[tmpidx];
            rescof[(int)(innz)] = extcof[tmpidx];

            innz++;
            ib++;
            tmpidx++;
          }

          Nnz = tmpidx;
        }

        // replace constraint cache with merged cache
        Subi = extsubi;
        Subj = extsubj;
        Cof = extcof;

        Nunordered = 0L;

        return innz;
      }

      public virtual long NumUnsorted()
      {
        return Nunordered;
      }

      // Internal data / cache
      public int[] Buffer_subi;
      public int[] Buffer_subj;
      public double[] Buffer_cof;
      /// <summary>
      /// Constant term per row, Nrows long.
      /// </summary>
      public double[] Bfix;
      /// <summary>
      /// Committed entries: Cof, Subi and Subj are parallel and Nnz long, with Subi holding
      /// explicit row indices.
      /// </summary>
      public double[] Cof;
      public int[] Subi;
      public int[] Subj;
      public long Nnz;
      /// <summary>
      /// Number of rows; every ptrb_ passed in must have Nrows+1 entries.
      /// </summary>
      public int Nrows;
      public long Nunordered;

      /// <summary>
      /// Copy constructor used by Clone. It copies the counters and replaces each non-null array
      /// with the result of Tools.Arraycopy; null arrays stay null.
      /// </summary>
      private ConstraintCache(ConstraintCache cc)
      {
        Nrows = cc.Nrows;
        Nnz = cc.Nnz;
        Subj = cc.Subj != null ? Tools.Arraycopy(cc.Subj) : null;
        Subi = cc.Subi != null ? Tools.Arraycopy(cc.Subi) : null;
        Cof = cc.Cof != null ? Tools.Arraycopy(cc.Cof) : null;
        Bfix = cc.Bfix != null ? Tools.Arraycopy(cc.Bfix) : null;
        Buffer_cof = cc.Buffer_cof != null ? Tools.Arraycopy(cc.Buffer_cof) : null;
        Buffer_subj = cc.Buffer_subj != null ? Tools.Arraycopy(cc.Buffer_subj) : null;
        Buffer_subi = cc.Buffer_subi != null ? Tools.Arraycopy(cc.Buffer_subi) : null;
        Nunordered = cc.Nunordered;
        Nbarnz = cc.Nbarnz;
        Barsubi = cc.Barsubi != null ? Tools.Arraycopy(cc.Barsubi) : null;
        Barsubj = cc.Barsubj != null ? Tools.Arraycopy(cc.Barsubj) : null;
        Barmatidx = cc.Barmatidx != null ? Tools.Arraycopy(cc.Barmatidx) : null;
      }


      /// <summary>
      /// Builds the committed arrays from row-structured data. Nrows comes from ptrb_.Length-1 and
      /// Nnz from its last entry, subj_ and cof_ supply the first Nnz values, and Subi is expanded
      /// from the row ranges. ptrb_ [0,2,3] gives Nrows 2, Nnz 3 and Subi [0,0,1].
      /// </summary>
      public ConstraintCache(long[] ptrb_,
                             double[] cof_,
                             int[] subj_,
                             double[] bfix_, int[] barsubi_, int[] barsubj_, int[] barmatidx_)
      {
        Nrows = ptrb_.Length - 1;
        Nnz = ptrb_[ptrb_.Length - 1];

        Subj = new int[Nnz];
        Subi = new int[Nnz];
        Cof = new double[Nnz];

        if (bfix_ != null)
        {
          // Bfix keeps a reference to the caller's bfix_ array, so later constant additions also
          // change that array. Without bfix_, the constants start at zero.
          Bfix = bfix_;
        }
        else
        {
          Bfix = new double[Nrows];
        }

        // Bar data is kept only when all three arrays are given, and it is cut to the length of
        // the shortest of them.
        if (barsubi_ != null && barsubj_ != null && barmatidx_ != null)
        {
          // prepare bar indexes
          Nbarnz = barsubi_.Length;
          if (Nbarnz > barsubj_.Length)
            Nbarnz = barsubj_.Length;
          if (Nbarnz > barmatidx_.Length)
            Nbarnz = barmatidx_.Length;
          Barsubi = new int[Nbarnz];
          Barsubj = new int[Nbarnz];
          Barmatidx = new int[Nbarnz];

          Utils.Tools.Arraycopy(barsubi_, 0, Barsubi, 0, Nbarnz);
          Utils.Tools.Arraycopy(barsubj_, 0, Barsubj, 0, Nbarnz);
          Utils.Tools.Arraycopy(barmatidx_, 0, Barmatidx, 0, Nbarnz);
        }
        else
        {
          Nbarnz = 0;
          Barsubi = null;
          Barsubj = null;
          Barmatidx = null;
        }


        // Setup subj subi
        Utils.Tools.Arraycopy(subj_, 0, Subj, 0, Nnz);
        Utils.Tools.Arraycopy(cof_, 0, Cof, 0, Nnz);

        for (int i = 0, id = Nrows; i < id; ++i)
        {
          for (long j = ptrb_[i], jd = ptrb_[i + 1]; j < jd; ++j)
            Subi[(int)j] = i;
        }

        // The buffer starts empty and is allocated by the first append.
        Buffer_cof = null;
        Buffer_subj = null;
        Buffer_subi = null;
        Nunordered = 0L;
      }
      protected internal virtual ConstraintCache Clone()
      {
        return new ConstraintCache(this);
      }
    }
  }
}
