/*
 * Builds new expressions by stacking or summing existing ones in their flattened sparse-row form.
 * Each operation first evaluates its operands to FlatExpr values: row pointers Ptrb, column
 * indices Subj, coefficients Cof, optional per-row constants Bfix and optional sorted element
 * indices Inst. It then concatenates the operands' variable lists and shifts each operand's column
 * indices by the summed sizes of the variables ahead of it. Stack_ interleaves operand rows along
 * a chosen dimension, while the Add routines merge rows that share an element index. Repeat and
 * the public Stack overloads only build an operand array for Stack_.
 */
using System;
using evnerel.fusion.Utils;
using evnerel.fusion;

namespace evnerel.fusion
{
  public sealed partial class Expr : Expression
  {
    /// <summary>
    /// Stacks an expression with a scalar; the scalar becomes a constant term through
    /// Expr.ConstTerm before the shared Stack_ path runs.
    /// </summary>
    public static Expression Stack(int dim, Expression e1, double a2)
    {
      return Stack_(new Expression[] { e1, Expr.ConstTerm(a2) }, dim);
    }

    public static Expression Stack(int dim, Expression e1, Expression e2)
    {
      return Stack_(new Expression[] { e1, e2 }, dim);
    }

    /// <summary>
    /// Stacks any number of expressions along dim, with the same shape rules and empty or
    /// single-operand shortcuts as Stack_.
    /// </summary>
    public static Expression Stack(int dim, Expression[] exprs)
    {
      return Stack_(exprs, dim);
    }

    /// <summary>
    /// Concatenates exprs along dimension dim. Every other dimension must equal that of exprs[0],
    /// and the result extent along dim is the sum of the operands' extents. Zero operands give an
    /// empty expression of size 0. A single operand is returned unchanged, without evaluation.
    /// </summary>
    protected internal static Expression Stack_(Expression[] exprs, int dim)
    {
        if (exprs.Length == 0)
          return new Expr(new long[1], new Variable[0], new long[0], new double[0], null, Set.Make(0), new long[0], 1);
        if (exprs.Length == 1)
          return exprs[0];

        // The result rank is at least dim+1, so stacking 1-D vectors along dim 1 yields a 2-D
        // result; operands of higher rank raise it further.
        int nd = dim + 1;
        for (int k = 0, dk = exprs.Length; k < dk; ++k)
        {
            if (exprs[k].Shape().Nd > nd)
                nd = exprs[k].Shape().Nd;
        }

      FlatExpr[] flat_exprs        = new FlatExpr[exprs.Length];
      Expression e0      = exprs[0];
      int[]  nd_dims     = new int[nd];
      // any_inst stays true only while every flattened operand has a null Inst, i.e. every operand
      // stores all its elements as rows; any_bfix becomes true as soon as one operand carries
      // constants.
      bool   any_inst    = true,
             any_bfix    = false;
      
      int    nvar     = 0;
      Variable[] varstack = null;

      // dim may equal the first operand's rank, which appends a new dimension; larger values throw
      // LengthError.
      if (e0.Shape().Nd < dim)
        throw new LengthError("Invalid stack dimension");

      for (int k = 0, dk = flat_exprs.Length; k < dk; ++k)
      {
        Expression expr = exprs[k];
        // Every dimension except dim must match exprs[0]; the extents along dim are summed into
        // nd_dims[dim] instead.
        for (int i = 0; i < nd; ++i)
          if (dim != i && e0.Shape().Dim(i) != expr.Shape().Dim(i))
            throw new DimensionError("Mismatching dimensions");

        nd_dims[dim] += expr.Shape().Dim(dim);

        flat_exprs[k] = exprs[k].Eval();
        nvar         += flat_exprs[k].X.Length;
        any_inst     = any_inst && flat_exprs[k].Inst == null;
        any_bfix     = any_bfix || flat_exprs[k].Bfix != null;
      }

      // part_offsets[k] is the total size of all variables of operands before k. For example, if
      // operand 0 has variables of sizes 3 and 2, then part_offsets[1] = 5. Adding it to an
      // operand's Subj turns local column indices into indices into varstack.
      long[] part_offsets = new long[flat_exprs.Length];
      varstack          = new Variable[nvar];
      int nvar_i = 0;
      for (int pi = 0, pl = flat_exprs.Length; pi < pl; ++pi)
      {
        for (int i = 0, l = flat_exprs[pi].X.Length; i < l; ++i)
        {
          varstack[nvar_i++] = flat_exprs[pi].X[i];
        }
      }

      for (int k = 1, dk = exprs.Length; k < dk; ++k)
      {
        part_offsets[k] = part_offsets[k - 1];
        for (int j = 0, dj = flat_exprs[k - 1].X.Length; j < dj; ++j)
          part_offsets[k] += flat_exprs[k - 1].X[j].Size();
      }

      for (int i = 0; i < nd; ++i)
        if (i != dim)
          nd_dims[i] = e0.Shape().Dim(i);

      NDSet bodyshape = new NDSet(nd_dims);

      // nrows counts stored rows (Ptrb.Length - 1 per operand), which is fewer than the element
      // count for operands with Inst; nsubj counts all nonzeros and sizes subj and cof.
      long nsubj = flat_exprs[0].Nnz;
      long nrows = flat_exprs[0].Ptrb.Length - 1;
      for (int k = 1, K = exprs.Length; k < K; ++k)
      {
        nsubj += flat_exprs[k].Nnz;
        nrows += flat_exprs[k].Ptrb.Length - 1;
      }

      // bfix is allocated only when some operand has constants; rows of operands without Bfix keep
      // the default 0.
      double[] bfix = !any_bfix ? null : new double[nrows];
      
      Expression result = null;

      // A stack dim=0 means:
      // inst indices are offset and concatenated (if any)
      // the shapes of flat expression along dimension 0 can differ,
      // so the number of non-empty rows per expression can differ. 
      if (dim == 0)
      {
        // dim == 0, inst == null case is trivial
        long[] ptrb = new long[nrows + 1];
        long[] subj = new long[nsubj];
        double[] cof = new double[nsubj];
        // inst is needed only if some operand is sparse; in that case dense operands also receive
        // explicit indices.
        long[] inst = any_inst ? null : new long[nrows];

        // nrowi is the next output row and nsubji the next output nonzero. numrowb is the element
        // offset where operand k starts in the result; along dim 0 each operand fills one
        // contiguous block of that size in row-major order.
        long nrowi = 0;
        long nsubji = 0;
        long numrowb = 0;
        for (int k = 0, dk = flat_exprs.Length; k < dk; ++k)
        {
          Tools.Arraycopy(flat_exprs[k].Cof, 0, cof, nsubji, flat_exprs[k].Nnz);
          if (flat_exprs[k].Bfix != null)
            Tools.Arraycopy(flat_exprs[k].Bfix, 0, bfix, nrowi, flat_exprs[k].Bfix.Length);
          for (int i = 0; i < flat_exprs[k].Ptrb.Length - 1; ++i)
            ptrb[nrowi+1+i] = flat_exprs[k].Ptrb[i+1] + nsubji;
          for (long i = 0; i < flat_exprs[k].Nnz; ++i)
            subj[nsubji+i] = part_offsets[k] + flat_exprs[k].Subj[(int)i];

          if (!any_inst)
          {
            if (flat_exprs[k].Inst == null)
            {
              // A dense operand inside a sparse stack gets consecutive indices starting at its
              // block offset.
              for (int i = 0; i < flat_exprs[k].Ptrb.Length - 1; ++i)
                inst[nrowi+i] = numrowb + i;
              nrowi += flat_exprs[k].Ptrb.Length - 1;
            }
            else
            {
              // Sparse indices are shifted by the block offset. For example, with a first operand
              // of Size 6, the second operand's Inst entry 2 becomes 8.
              for (int i = 0, Ilen = flat_exprs[k].Inst.Length; i < Ilen; ++i)
                inst[nrowi + i] = numrowb + flat_exprs[k].Inst[i];
              nrowi += flat_exprs[k].Inst.Length;
            }
          }
          else
          {
            nrowi += flat_exprs[k].Ptrb.Length - 1;
          }
          // numrowb advances by the element count, not the stored row count, so later indices land
          // after the whole block even when this operand stored fewer rows.
          numrowb += flat_exprs[k].Shape.Size;
          nsubji += flat_exprs[k].Nnz;
        }

        result = new Expr(ptrb, varstack, subj, cof, bfix, bodyshape, inst);
      } // End dim==0
      else // dim > 0
      {
        long[] ptrb = new long[nrows+1];
        long[] subj = new long[nsubj];
        double[] cof = new double[nsubj];
        long[] inst = null;

        long rowi = 0;
        long subji = 0;
        long numrowb = 0;

        // dim_prefD is the number of index combinations before dim, and dim_suffD2 the number of
        // elements per unit step along dim. In row-major order the result repeats, dim_prefD
        // times, a block made of each operand's slice in turn.
        int dim_prefD = 1;
        for (int j = 0; j < dim; ++j)
          dim_prefD *= nd_dims[j];
        int dim_suffD = 1;
        for (int j = dim + 1; j < nd_dims.Length; ++j)
          dim_suffD *= nd_dims[j];
        int dim_suffD2 = dim_suffD;
        dim_suffD *= nd_dims[dim];

        // Dsi[k] is how many consecutive elements operand k contributes per prefix index. For
        // example, stacking a 2x3 and a 2x1 expression along dim 1 gives dim_prefD = 2 and Dsi =
        // [3, 1]. The rows then come out as A[0,0..2], B[0,0], A[1,0..2], B[1,0].
        int[] Dsi = new int[flat_exprs.Length];
        for (int k = 0, K = flat_exprs.Length; k < K; ++k)
          Dsi[k] = dim_suffD2 * flat_exprs[k].Shape.Dim(dim);

        // rows (elements) per i' increment in prefix dimension dim.

        long[] currbi = new long[flat_exprs.Length];

        // With every operand dense, each has exactly Dsi[k] stored rows per prefix index, so
        // currbi[k], the next unread row of operand k, advances by Dsi[k] and slices map one to
        // one.
        if (any_inst)
        {
          for (int i = 0; i < dim_prefD; ++i)
          {
            for (int k = 0, K = flat_exprs.Length; k < K; ++k)
            {
              // currSize is the number of nonzeros in operand k's next Dsi[k] rows, read from its
              // row pointers.
              long currSize = flat_exprs[k].Ptrb[(int)(currbi[k] + Dsi[k])] - flat_exprs[k].Ptrb[(int)currbi[k]];

              Tools.Arraycopy(flat_exprs[k].Cof, flat_exprs[k].Ptrb[(int)currbi[k]], cof, subji, currSize);
              if (flat_exprs[k].Bfix != null)
                Tools.Arraycopy(flat_exprs[k].Bfix, currbi[k], bfix, rowi, Dsi[k]);
              long flatrowi = flat_exprs[k].Ptrb[(int)currbi[k]];
              for (long d = 0; d < currSize; ++d)
                subj[(int)(subji + d)] = flat_exprs[k].Subj[(int)(flatrowi + d)] + part_offsets[k];
              // ptrb is rebuilt from row lengths rather than copied, because operand k's rows are
              // interleaved with other operands' rows and so start at different absolute
              // positions.
              for (int d = 0; d < Dsi[k]; ++d)
                ptrb[(int)(rowi + d + 1)] = flat_exprs[k].Ptrb[(int)(currbi[k] + d + 1)] - flat_exprs[k].Ptrb[(int)(currbi[k] + d)] + ptrb[(int)(rowi + d)];

              subji += currSize;
              rowi  += Dsi[k];
              numrowb += flat_exprs[k].Shape.Size;
              currbi[k] += Dsi[k];
            }
          }

          result = new Expr(ptrb, varstack, subj, cof, bfix, bodyshape, null);
        }
        else // stacking with instance array.
        {
          // currInst[k] is the element index in operand k where its current slice starts; it
          // advances by Dsi[k] per prefix index.
          long[] currInst = new long[flat_exprs.Length];
          inst = new long[nrows];
          for (int i = 0; i < dim_prefD; ++i)
          {
            for (int k = 0, K = flat_exprs.Length; k < K; ++k)
            {
              // Operands with no Inst, or whose Inst lists every element, are treated as dense.
              // They get consecutive indices starting at numrowb, the result element index where
              // the slice begins.
              if (flat_exprs[k].Inst == null || flat_exprs[k].Shape.Size == flat_exprs[k].Inst.Length && flat_exprs[k].Inst.Length > 0)
              {
                long currSize = flat_exprs[k].Ptrb[(int)(currbi[k] + Dsi[k])] - flat_exprs[k].Ptrb[(int)currbi[k]];

                Tools.Arraycopy(flat_exprs[k].Cof, flat_exprs[k].Ptrb[(int)currbi[k]], cof, subji, currSize);
                if (flat_exprs[k].Bfix != null)
                  Tools.Arraycopy(flat_exprs[k].Bfix, currbi[k], bfix, rowi, Dsi[k]);
                long flatrowi = flat_exprs[k].Ptrb[(int)currbi[k]];
                for (long d = 0; d < currSize; ++d)
                  subj[(int)(subji + d)] = flat_exprs[k].Subj[(int)(flatrowi + d)] + part_offsets[k];
                for (int d = 0; d < Dsi[k]; ++d)
                  ptrb[(int)(rowi + d + 1)] = flat_exprs[k].Ptrb[(int)(currbi[k] + d + 1)] - flat_exprs[k].Ptrb[(int)(currbi[k] + d)] + ptrb[(int)(rowi + d)];

                for (int d = 0; d < Dsi[k]; ++d)
                  inst[rowi + d] = numrowb + d;
                
                subji += currSize;
                rowi += Dsi[k];
                numrowb += Dsi[k];
                currbi[k] += Dsi[k];
              }
              else if (flat_exprs[k].Inst.Length > 0)
              {
                long newsize = 0;
                long nsi = 0;
                // Counts nsi, the stored rows of operand k whose index still falls inside the
                // current slice, i.e. is below currInst[k] + Dsi[k]. The scan of Inst resumes
                // where the previous slice stopped.
                for (; currbi[k] + nsi < flat_exprs[k].Inst.Length && flat_exprs[k].Inst[(int)(currbi[k] + nsi)] < currInst[k] + Dsi[k]; ++nsi) ;
                newsize = nsi;

                long currSize = flat_exprs[k].Ptrb[(int)(currbi[k] + newsize)] - flat_exprs[k].Ptrb[(int)currbi[k]];

                Tools.Arraycopy(flat_exprs[k].Cof, flat_exprs[k].Ptrb[(int)currbi[k]], cof, subji, currSize);
                if (flat_exprs[k].Bfix != null)
                  Tools.Arraycopy(flat_exprs[k].Bfix, currbi[k], bfix, rowi, newsize);
                long flatrowi = flat_exprs[k].Ptrb[(int)currbi[k]];
                for (long d = 0; d < currSize; ++d)
                  subj[(int)(subji + d)] = flat_exprs[k].Subj[(int)(flatrowi + d)] + part_offsets[k];
                for (long d = 0; d < newsize; ++d)
                  ptrb[(int)(rowi + d + 1)] = flat_exprs[k].Ptrb[(int)(currbi[k] + d + 1)] - flat_exprs[k].Ptrb[(int)(currbi[k] + d)] + ptrb[(int)(rowi + d)];

                // rep equals the slice start inside operand k, so Inst - rep is the offset within
                // the slice. For example, Dsi = 3, i = 1 and an Inst entry of 4 give offset 1,
                // stored at numrowb + 1.
                int rep = Dsi[k] * i;
                for (long d = 0; d < newsize; ++d)
                  inst[(int)(rowi + d)] = flat_exprs[k].Inst[(int)(currbi[k] + d)] - rep + numrowb;

                subji += currSize;
                rowi += newsize;
                // numrowb advances by the full slice width however many rows were stored; an
                // operand whose Inst is empty only advances numrowb.
                numrowb += Dsi[k];
                currbi[k] += newsize;
                currInst[k] += Dsi[k];
              }
              else
                numrowb += Dsi[k];
            }
          }

          result = new Expr(ptrb, varstack, subj, cof, bfix, bodyshape, inst);
        }
      }

      return result;
    }
    #region Repeating, casting, broadcasting, stacking, summation and products


    /// <summary>
    /// Stacks n references to e along dimension d through Stack_; n of 1 returns e itself, and n of
    /// 0 or less throws.
    /// </summary>
    public static Expression Repeat(Expression e, int n, int d)
    {
      if (n <= 0)
        throw new DimensionError("Cannot repeat Expression 0 or less times");

      Expression[] stackparts = new Expression[n];
      for (int i = 0; i < n; ++i) stackparts[i] = e;
      return Stack_(stackparts, d);
    }

    /// <summary>
    /// Sums expressions of identical shape element by element. A null array or null element throws,
    /// and an empty array gives an empty size-0 expression. Each output row concatenates the
    /// matching rows of all operands, so entries for the same variable in several operands are kept
    /// side by side rather than combined.
    /// </summary>
    public static Expression Add(Expression[] exps)
    {
      Expression result = null;

      if (exps == null)
        throw new System.ArgumentNullException("Argument exps may not be null");

      if (exps.Length == 0)
        return new Expr(new long[1], new Variable[0], new long[0], new double[0], null, Set.Make(0), new long[0], 1);

      if (exps.Length > 0 && exps[0] == null)
        throw new System.ArgumentNullException("Argument exps may not contain null");

      // The first operand's shape fixes the result shape; every other operand must Compare equal
      // to it.
      long rowcountB = exps[0].Shape().Size;
      Set rowshape = exps[0].Shape() != null ? exps[0].Shape() : Set.Make((int)rowcountB);

      FlatExpr[] Flat = new FlatExpr[exps.Length];
      long nsubj = 0;
      bool any_inst = true;
      bool any_bfix = false;

      long[] part_offsets = new long[exps.Length];
      int nvar = 0;

      for (int k = 0, K = exps.Length; k < K; ++k)
      {
        if (exps[k] == null)
          throw new System.ArgumentNullException("Argument exps may not contain null");

        Flat[k] = exps[k].Eval();
        if (!Flat[k].Shape.Compare(rowshape))
          throw new DimensionError("Mismatching operand dimensions");
        if (Flat[k].Bfix != null)
          any_bfix = true;
        nsubj    += Flat[k].Nnz;
        any_inst  = any_inst && Flat[k].Inst == null;
        nvar += Flat[k].X.Length;
      }

      Variable[] varstack = new Variable[nvar];
      int nvar_i = 0;
      for (int pi = 0, pl = Flat.Length; pi < pl; ++pi)
      {
        for (int i = 0, l = Flat[pi].X.Length; i < l; ++i)
        {
          varstack[nvar_i++] = Flat[pi].X[i];
        }
      }

      for (int k = 1, K = exps.Length; k < K; ++k)
      {
        part_offsets[k] = part_offsets[k - 1];
        for (int j = 0, J = Flat[k - 1].X.Length; j < J; ++j)
          part_offsets[k] += Flat[k - 1].X[j].Size();
      }

      // All operands are dense: output row r is the concatenation of row r of each operand in
      // order, and ptrb[row+1] doubles as the write cursor while it grows.
      if (any_inst)
      {

        long[] ptrb  = new long[rowcountB + 1];
        long[] subj = new long[nsubj];
        double[] cof = new double[nsubj];

        double[] cfix = null;

        for (long row = 0, L = rowcountB; row < L; ++row)
        {
          ptrb[row + 1] = ptrb[row];
          for (int k = 0, dk = Flat.Length; k < dk; ++k)
          {
            // Each operand is dense here, so its Ptrb has rowcountB+1 entries and row indexes it
            // directly.
            long rownnz = Flat[k].Ptrb[row + 1] - Flat[k].Ptrb[row];

            Tools.Arraycopy(Flat[k].Cof, Flat[k].Ptrb[(int)row], cof, ptrb[(int)(row + 1)], rownnz);
            for (long t = 0; t < rownnz; ++t)
            {
              subj[(int)(ptrb[(int)(row + 1)] + t)] = Flat[k].Subj[(int)(Flat[k].Ptrb[(int)row] + t)] + part_offsets[k];
            }

            ptrb[(int)(row + 1)] = ptrb[(int)(row + 1)] + rownnz;
          }
        }

        // Constants are summed per element, skipping operands without Bfix.
        if (any_bfix)
        {
          cfix = new double[rowcountB];
          for (long i = 0, n = rowcountB; i < n; ++i)
          {
            for (int k = 0, l = Flat.Length; k < l; ++k)
            {
              if (Flat[k].Bfix != null)
                cfix[i] += Flat[k].Bfix[i];
            }
          }
        }

        result = new Expr(ptrb, varstack, subj, cof, cfix, rowshape, null);
      }
      else
      {
        // flattened right hand expressions have some instance indexes
        // Mergesort inst-indices
        int[] part = new int[Flat.Length];
        // inst[i] is each operand's ascending element index list, with a full range substituted
        // for dense operands, so all operands can be merged the same way.
        int[] instLengths = new int[Flat.Length];
        long[][] inst = new long[Flat.Length][];
        for (int i = 0, l = Flat.Length; i < l; ++i)
        {
          if (Flat[i].Inst != null)
            inst[i] = Flat[i].Inst;
          else
            inst[i] = Tools.Range(Flat[i].Ptrb.Length - 1L);
          instLengths[i] = inst[i].Length;
        }

        int nrows = 0;
        // heap is a plain list of operand numbers, not a binary heap. Operands whose list is used
        // up are swapped past hlen, and operands with no rows are dropped first.
        int[] heap = Tools.Range(Flat.Length);

        int hlen = Flat.Length;
        for (int i = 0; i < hlen; )
        {
          if (instLengths[heap[i]] == 0)
          {
            int temp = heap[i];
            heap[i] = heap[hlen - 1];
            heap[hlen - 1] = temp;
            --hlen;
          }
          else i++;
        }
        int numnonempty = hlen;
        // The set of non-empty operands is saved because the counting pass reorders and shrinks
        // heap, and the filling pass must start from the same set.
        int[] nonempty = (int[])heap.Clone();
        // The first pass only counts nrows, the number of distinct element indices over all
        // operands. It repeatedly takes the smallest current index with a linear scan and advances
        // every operand positioned at it. For example, lists [0,2] and [2,3] give nrows = 3.
        while (hlen > 0)
        {
          long minval = inst[heap[0]][part[heap[0]]];
          for (int i = 1, l = hlen; i < l; ++i)
            if (inst[heap[i]][part[heap[i]]] < minval) minval = inst[heap[i]][part[heap[i]]];
          ++nrows;

          for (int i = 0, l = hlen; i < l; ++i)
            if (inst[heap[i]][part[heap[i]]] == minval) ++part[heap[i]];

          for (int i = 0; i < hlen; )
          {
            if (part[heap[i]] >= instLengths[heap[i]])
            {
              int temp = heap[i];
              heap[i] = heap[hlen - 1];
              heap[hlen - 1] = temp;
              --hlen;
            }
            else i++;
          }
        }
        long[] finst = new long[nrows];

        long[] fptr = new long[nrows + 1];
        double[] fcof = new double[nsubj];
        long[] fsubj = new long[nsubj];
        double[] fcfix = null;
        for (int i = 0, l = part.Length; i < l; ++i)
          part[i] = 0;
        int ri = 0;
        heap = nonempty;
        hlen = numnonempty;
        // The second pass repeats the same merge, now writing finst and concatenating, for each
        // index, the rows of every operand stored there. In the example above, the row for index 2
        // holds operand 0's entries followed by operand 1's.
        while (hlen > 0)
        {
          long minval = inst[heap[0]][part[heap[0]]];
          for (int i = 1, l = hlen; i < l; ++i)
            if (inst[heap[i]][part[heap[i]]] < minval) minval = inst[heap[i]][part[heap[i]]];
          finst[ri] = minval;
          fptr[ri + 1] = fptr[ri];
          for (int i = 0, l = hlen; i < l; ++i)
            if (inst[heap[i]][part[heap[i]]] == minval)
            {
              int j = heap[i];
              // len and rownnz are the start and end pointers of the operand's current row, so
              // rownnz - len is its nonzero count.
              long len = Flat[j].Ptrb[part[j]];
              long rownnz = Flat[j].Ptrb[part[j] + 1];
              Tools.Arraycopy(Flat[j].Cof, len, fcof, fptr[ri + 1], rownnz - len);
              for (long k = 0; k < rownnz - len; ++k)
                fsubj[(int)(fptr[(int)(ri + 1)] + k)] = Flat[j].Subj[(int)(len + k)] + part_offsets[j];
              fptr[(int)(ri + 1)] += rownnz - len;
              ++part[j];
            }
          for (int i = 0; i < hlen; )
          {
            if (part[heap[i]] >= instLengths[heap[i]])
            {
              int temp = heap[i];
              heap[i] = heap[hlen - 1];
              heap[hlen - 1] = temp;
              --hlen;
            }
            else i++;
          }
          ++ri;
        }

        // Constants are merged in a third pass over only the operands that have both Bfix and
        // rows; Bfix is indexed by stored row, parallel to inst.
        if (any_bfix)
        {
          // clear parts
          for (int i = 0, l = part.Length; i < l; ++i)
            part[i] = 0;
          ri = 0;

          int nbfix = 0;

          for (int i = 0, l = exps.Length; i < l; ++i)
            if (Flat[i].Bfix != null && instLengths[i] > 0) ++nbfix;
          long[] bfixPart = new long[nbfix];
          for (int i = 0, j = 0, l = exps.Length; j < nbfix; ++i )
          {
            if (Flat[i].Bfix != null && instLengths[i] > 0)
            {
              bfixPart[j] = i; ++j;
            }
          }

          fcfix = new double[nrows];

          while (nbfix > 0)
          {

            // minval is the smallest pending index among these operands. finst is ascending and
            // contains every index, so ri is moved forward to the row holding minval before values
            // are added.
            long minval = inst[(int)bfixPart[0]][part[(int)bfixPart[0]]];
            for (int i = 1, l = nbfix; i < l; ++i)
              if (inst[(int)bfixPart[i]][part[(int)bfixPart[i]]] < minval) minval = inst[(int)bfixPart[i]][part[(int)bfixPart[i]]];

            while (finst[ri] != minval) ++ri;

            for (int i = 0, l = nbfix; i < l; ++i)
              if (inst[(int)bfixPart[i]][part[(int)bfixPart[i]]] == minval)
              {
                fcfix[ri] += Flat[(int)bfixPart[i]].Bfix[part[(int)bfixPart[i]]];
                ++part[(int)bfixPart[i]];
              }

            for (int i = 0; i < nbfix; )
            {
              if (part[(int)bfixPart[i]] >= instLengths[(int)bfixPart[i]])
              {
                long temp = bfixPart[i];
                bfixPart[i] = bfixPart[nbfix - 1];
                bfixPart[nbfix - 1] = temp;
                --nbfix;
              }
              else i++;
            }
            ++ri;
          }
        }

        // If the merged rows cover every element, the index list is dropped and the result is
        // stored dense.
        if (nrows == rowshape.Size)
          finst = null;

        result = new Expr(fptr, varstack, fsubj, fcof, fcfix, rowshape, finst);
      }
      return result;
    }

    /// <summary>
    /// Sums variables of identical shape. The result references the variables directly, without
    /// evaluation, and each row holds coefficient 1.0 for the matching element of every variable.
    /// </summary>
    public static Expression Add(Variable[] vs)
    {
      if (vs == null)
        throw new System.ArgumentNullException("Argument vs may not be null");
      if (vs.Length == 0)
        return new Expr(new long[1], new Variable[0], new long[0], new double[0], null, Set.Make(0), new long[0], 1);

      if (vs.Length > 0 && vs[0] == null)
        throw new System.ArgumentNullException("Argument vs may contain null");

      Set shape0 = vs[0].Shape();
      long size0 = shape0.Size;
  
      for (int i = 1, dim = vs.Length; i < dim; ++i)
      {
        if (vs[i] == null)
          throw new System.ArgumentNullException("Argument vs may not contain null");

        if (!shape0.Compare(vs[i].Shape()))
          throw new DimensionError("Mismatching operand dimensions");
      }

      // Every element gets exactly one entry per variable, so ptrb is the sequence 0, n, 2n, ...
      // with n = vs.Length.
      long nnz = size0 * vs.Length;

      long[] ptrb = Tools.Range(0L, nnz + vs.Length, (long)vs.Length);

      {
        int sizei = 0;
        long[] heap = new long[1024];
        long linidx = 0;
        {
          for (
            long linidx_next = size0;
            linidx < linidx_next;
            ++linidx
            )
          {
            {
              int idx = 0, E = vs.Length;
              for (
                ; idx < E; ++idx
                )
              {
                // heap starts at 1024 entries and doubles when full; afterwards it is trimmed to
                // sizei, which equals nnz.
                if (sizei >= heap.Length)
                {
                  long[] tmp = new long[heap.Length * 2];
                  System.Array.Copy(heap, 0, tmp, 0, heap.Length);
                  heap = tmp;
                }
                // This is the column index of element linidx of variable idx, with the variables
                // laid out one after another in blocks of size0. For example, with two variables
                // of size 3, element 1 gives columns 1 and 4.
                heap[sizei] = linidx + idx * size0;
                ++sizei;
              }
            }
          }
        }

        if (heap.Length > sizei)
        {
          long[] tmp = new long[sizei];
          System.Array.Copy(heap, 0, tmp, 0, sizei);
          heap = tmp;
        }

        long[] idxarr = heap;

        double[] bfix = null;

        double[] cof = new double[(int)(size0 * vs.Length)];
        {
          int p = 0;
          double[] tempArray = new double[(int)(size0 * vs.Length)];

          // Every coefficient is 1.0, since the result is a plain sum.
          for (long i = 0, n = (long)(size0 * vs.Length); i < n; ++i)
          {
            tempArray[p] = 1.0;
            p++;
          }
          cof = tempArray;
        }
        Expression Expr = new Expr(
          ptrb,
          vs,
          idxarr,
          cof,
          bfix,
          shape0,
          null,
          1
        );

        return Expr;
      }
    }

    /// <summary>
    /// Computes m1*e1 + m2*e2 for two expressions of equal dimensions. Operands from two different
    /// models raise ModelError, with "?" standing in the message for an unnamed model. Rows are
    /// merged by element index: an element stored in one operand keeps that operand's scaled
    /// entries, and one stored in both gets both sets concatenated.
    /// </summary>
    private static Expression Add_(
      Expression e1, double m1,
      Expression e2, double m2
    )
    {
      if (e1.GetModel() != null && e2.GetModel() != null && e1.GetModel() != e2.GetModel())
      {
        StringBuffer sb = new StringBuffer();
        string n1 = e1.GetModel().GetName().Length > 0 ? e1.GetModel().GetName() : "?",
               n2 = e2.GetModel().GetName().Length > 0 ? e2.GetModel().GetName() : "?";
        sb.A("Operands belong to different models: '").A(n1).A("' and '").A(n2).A("'");
        throw new ModelError(sb.ToString());
      }
      // Dimensions are compared up to the larger of the two ranks.
      int nd = e1.Shape().Nd >= e2.Shape().Nd ? e1.Shape().Nd : e2.Shape().Nd;
      for (int d = 0; d < nd; ++d)
        if (e1.Shape().Dim(d) != e2.Shape().Dim(d))
          throw new DimensionError("Dimensions mismatch");

      FlatExpr f1 = e1.Eval(), f2 = e2.Eval();
      Set shape = f1.Shape;
      long[] inst1  = f1.Inst,
             inst2  = f2.Inst;
      int nnz = 0;
      if (inst1 == null) inst1 = Tools.Range(shape.Size);
      if (inst2 == null) inst2 = Tools.Range(shape.Size);
      int i = 0,
          o1 = 0,
          o2 = 0;
      // The first merge pass counts nnz, the size of the union of both index lists, and relies on
      // both lists being ascending.
      while (o1 < inst1.Length && o2 < inst2.Length)
      {
        if (inst1[o1] < inst2[o2])
        {
          ++o1;
          ++nnz;
        }
        else if (inst1[o1] > inst2[o2])
        {
          ++o2;
          ++nnz;
        }
        else
        {
          ++o1;
          ++o2;
          ++nnz;
        }
      }

      nnz += inst1.Length - o1;
      nnz += inst2.Length - o2;

      // ptrb receives the element index of each output row, and ptrb2 the row pointers into subj
      // and cof. For example, inst1 [0,2] and inst2 [1,2] over 4 elements give ptrb [0,1,2] and
      // nnz 3.
      long[] ptrb = new long[nnz];
      // nsubj is the total size of f1's variables; f2's column indices are shifted by it so they
      // point past the block that f1's columns use in vs.
      long   nsubj = 0;
      for (int k = 0; k < f1.X.Length; ++k)
        nsubj += f1.X[k].Size();

      long[] ptrb2 = new long[nnz + 1];
      long[] subj  = new long[f1.Subj.Length + f2.Subj.Length];
      double[] cof = new double[f1.Subj.Length + f2.Subj.Length];
      Variable[] vs = Varstack(f1.X, f2.X);

      double[] bfix = f1.Bfix == null && f2.Bfix == null ? null : new double[nnz];

      long[] ptrb1 = f1.Ptrb;
      long[] subj1 = f1.Subj;
      double[] cof1 = f1.Cof;
      double[] bfix1 = f1.Bfix;
      long[] ptrb2_ = f2.Ptrb;
      long[] subj2 = f2.Subj;
      double[] cof2 = f2.Cof;
      double[] bfix2 = f2.Bfix;

      o1 = 0;
      o2 = 0;
      long psubj = 0;
      // i walks inst1, o2 walks inst2 and o1 the output rows. On equal indices the f1 segment
      // scaled by m1 is written first, followed by the f2 segment scaled by m2.
      while (i < inst1.Length && o2 < inst2.Length)
      {
        if (inst1[i] < inst2[o2])
        {
          long nsj = ptrb1[i + 1] - ptrb1[i];
          Tools.Arraycopy(subj1, ptrb1[i], subj, psubj, nsj);
          for (long k = 0; k < nsj; ++k) cof[(int)(psubj + k)] = cof1[(int)(ptrb1[i] + k)] * m1;
          psubj += nsj;
          ptrb[o1] = inst1[i];
          ptrb2[o1 + 1] = ptrb2[o1] + nsj;
          ++i;
          ++o1;
        }
        else if (inst1[i] > inst2[o2])
        {
          //copy the whole segment 2
          long nsj = ptrb2_[o2 + 1] - ptrb2_[o2];
          for (long k = 0; k < nsj; ++k)
            subj[(int)(psubj + k)] = subj2[(int)(ptrb2_[o2] + k)] + nsubj;
          for (long k = 0; k < nsj; ++k)
            cof[(int)(psubj + k)] = cof2[(int)(ptrb2_[o2] + k)] * m2;
          psubj += nsj;
          ptrb[o1] = inst2[o2];
          ptrb2[o1 + 1] = ptrb2[o1] + nsj;
          ++o2;
          ++o1;
        }
        else
        {
          // Copy segment 1
          long nsj = ptrb1[i + 1] - ptrb1[i];
          Tools.Arraycopy(subj1, ptrb1[i], subj, psubj, nsj);
          for (long k = 0; k < nsj; ++k) cof[(int)(psubj + k)] = cof1[(int)(ptrb1[i] + k)] * m1;
          psubj += nsj;

          // Copy segment 2
          nsj = ptrb2_[o2 + 1] - ptrb2_[o2];
          for (long k = 0; k < nsj; ++k)
            subj[(int)(psubj + k)] = subj2[(int)(ptrb2_[o2] + k)] + nsubj;
          for (long k = 0; k < nsj; ++k)
            cof[(int)(psubj + k)] = cof2[(int)(ptrb2_[o2] + k)] * m2;
          psubj += nsj;

          ptrb[o1] = inst1[i];
          ptrb2[o1 + 1] = psubj;

          ++i;
          ++o2;
          ++o1;
        }
      }

      // Whichever list still has indices after the merge is copied on its own.
      while (i < inst1.Length)
      {
        long nsj = ptrb1[i + 1] - ptrb1[i];
        Tools.Arraycopy(subj1, ptrb1[i], subj, psubj, nsj);
        for (long k = 0; k < nsj; ++k) cof[(int)(psubj + k)] = cof1[(int)(ptrb1[i] + k)] * m1;
        psubj += nsj;

        ptrb[o1] = inst1[i];
        ptrb2[o1 + 1] = ptrb2[o1] + nsj;

        ++o1;
        ++i;
      }

      while (o2 < inst2.Length)
      {
        long nsj = ptrb2_[o2 + 1] - ptrb2_[o2];
        for (long k = 0; k < nsj; ++k)
          subj[(int)(psubj + k)] = subj2[(int)(ptrb2_[o2] + k)] + nsubj;
        for (long k = 0; k < nsj; ++k)
          cof[(int)(psubj + k)] = cof2[(int)(ptrb2_[o2] + k)] * m2;
        psubj += nsj;

        ptrb[o1] = inst2[o2];
        ptrb2[o1 + 1] = ptrb2[o1] + nsj;
        ++o1;
        ++o2;
      }

      //fill bfix
      if (bfix1 != null || bfix2 != null)
      {
        // Constants follow the same merge order, with ir as the output row. A row present in both
        // operands gets m1*bfix1 + m2*bfix2, and a side without Bfix contributes 0.
        int i1 = 0, i2 = 0, ir = 0;
        while (i1 < inst1.Length && i2 < inst2.Length)
        {
          if (inst1[i1] < inst2[i2])
          {
            if (bfix1 != null)
              bfix[ir] = bfix1[i1] * m1;

            ++i1;
            ++ir;
          }
          else if (inst1[i1] > inst2[i2])
          {
            if (bfix2 != null)
              bfix[ir] = bfix2[i2] * m2;

            ++i2;
            ++ir;
          }
          else
          {
            if (bfix1 != null)
              bfix[ir] = bfix1[i1] * m1;

            if (bfix2 != null)
              bfix[ir] = bfix[ir] + bfix2[i2] * m2;

            ++i1;
            ++i2;
            ++ir;
          }
        } /* while (i1 < inst1.Length && i2 < inst2.Length) */

        while (i1 < inst1.Length)
        {
          if (bfix1 != null)
            bfix[ir] = bfix1[i1] * m1;

          ++i1;
          ++ir;
        } /* while (i1 < inst1.Length) */

        while (i2 < inst2.Length)
        {
          if (bfix2 != null)
            bfix[ir] = bfix2[i2] * m2;

          ++i2;
          ++ir;
        } /* while (i2 < inst2.Length) */
      }
      // When the union covers every element of the shape, the index array is dropped and the
      // result is dense.
      long[] inst = ptrb.Length == shape.Size ? null : ptrb;
      Expression e = new Expr(ptrb2, vs, subj, cof, bfix, shape, inst);
      return e;
    }
    #endregion
  }
}
