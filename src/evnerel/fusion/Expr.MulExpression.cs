/*
 * Builds products of a sparse matrix or a numeric array with an affine expression or a variable,
 * each returned as a new Expr. Every method first flattens the expression with Eval into per-entry
 * term lists: Ptrb bounds each entry's run in Subj/Cof, Bfix holds constants and Inst holds the
 * sparse linear indices of entries (null means every entry is present). Most routines run the same
 * walk two or three times: one pass counts entries and terms to size the arrays, one fills
 * Subj/Cof, and, when constants exist, one more fills Bfix. The merge loops assume both index
 * lists are in ascending order.
 */
namespace evnerel.fusion
{
  using System;
  using evnerel.fusion.Utils;

  public sealed partial class Expr : Expression {

    /// <summary>
    /// Returns the diagonal of mx times expr as a vector of length mx.Dimi, where entry i is the
    /// sum over k of M[i,k]*E[k,i]. The terms of each E[k,i] are copied with their coefficients
    /// scaled, not merged, so one variable may appear more than once in a result entry.
    /// </summary>
    public static Expression MulDiag(Matrix mx,Expression expr)
    {
      if (mx == null || expr == null)
        throw new System.ArgumentNullException("Arguments for mulDiag may not be null");

      Matrix    m     = mx;
      Expression expre = expr;

      Expression res ;

      // E must be the transpose shape of M; for example, with M 2x3, E must be 3x2.
      FlatExpr e = expre.Eval();
      if (e.Shape.Nd != 2) throw new DimensionError("Expression operand must have 2 dimensions");
      if (e.Shape.Dim(0) != m.Dimj || e.Shape.Dim(1) != m.Dimi ) throw new DimensionError("Mismatching operand dimensions");

      int edimi = e.Shape.Dim (0);
      int edimj = e.Shape.Dim (1);

      long[]  sperm;
      long[] perm;
      // For each stored E entry at (row, col), sperm is the row-major index col*edimi+row of the M
      // element it meets, M[col,row]. With M 2x3 and E 3x2, E[2,1] maps to 1*3+2 = 5, which is
      // M[1,2].
      if (e.Inst != null)
      {
        sperm = new long[e.Ptrb.Length-1];
        perm = Tools.Range((long)sperm.Length);
        for (int i = 0; i < sperm.Length; ++i)
        {
          long  row = e.Inst[i] / edimj, // Row in the original expression
            col = e.Inst[i] % edimj; // Column in the original expression
          sperm[i] = col * edimi + row;
        }
        // perm becomes the entry order sorted by sperm, so entries that feed the same diagonal
        // element (same M row) end up next to each other.
        CommonTools.ArgQsort(perm, sperm, null, 0, perm.Length);
      }
      else
      {
        // When E is dense, entry k sits at (k/edimj, k%edimj), so sperm is written directly. perm
        // is its inverse transposition, so sperm[perm[r]] == r and the entries come in sperm order
        // without a sort.
        int r = 0;
        sperm = new long[e.Ptrb.Length-1];
        for (long k = 0; k < e.Ptrb.Length-1; k++)
        {
          sperm[r] = (k % edimj) * edimi + k / edimj;
          ++r;
        }

        r = 0;
        perm = new long[e.Ptrb.Length-1];
        for (long k = 0; k < e.Ptrb.Length-1; k++)
        {
          perm[r] = (k % edimi) * edimj + k / edimi;
          ++r;
        }
      }

      // Dense M: every E entry is paired with the matching M value, and each M row yields at most
      // one result entry.
      if (m is DenseMatrix)
      {
        DenseMatrix mdense = (DenseMatrix)m;
        long    pbsize;
        // Counts the distinct result rows. Dividing sperm by M's column count gives the M row;
        // rows arrive in nondecreasing order, so each increase marks a new entry. A dense E covers
        // every row.
        if (e.Inst == null)
          pbsize = edimj;
        else
        {
          pbsize = 0;
          int prevrow = -1;
          for (int k = 0; k < sperm.Length; ++k)
          {
            int row = (int)(sperm[(int)perm[k]] / mdense.Dimj);
            if (row > prevrow) { ++pbsize; prevrow = row; }
          }
        }
        long    esubjlen = e.Subj.Length;

        long[] ptrb = new long[pbsize + 1];
        long[] subjarr = new long[esubjlen];
        double[] cofarr = new double[esubjlen];
        double[] bfix = null;

        long[] instvec = new long[pbsize];

        int prevrow_ = -1;
        long k_ = 0;
        // ptrb[k_] acts as the write cursor for the current result entry. It starts from the
        // previous entry's end and grows by each appended term run, so it ends up as that entry's
        // end pointer.
        for (int k = 0; k < sperm.Length; ++k)
        {
          int row = (int)(sperm[(int)perm[k]] / edimi);
          if (row > prevrow_)
          {
            ++k_;
            prevrow_ = row;
            ptrb[(int)k_] = ptrb[(int)k_ - 1];
            // instvec records which diagonal position this result entry stands for, in ascending
            // order.
            instvec[(int)(k_ - 1)] = row;
          }
          long nzj = e.Ptrb[(int)perm[k] + 1] - e.Ptrb[(int)perm[k]];
          for (long l = 0; l < nzj; ++l)
          {
            subjarr[(int)(ptrb[(int)k_] + l)] = e.Subj[(int)(e.Ptrb[(int)perm[k]] + l)];
            // Each coefficient is scaled by the M element at sperm. This happens even when that
            // element is zero, so zero coefficients can be stored.
            cofarr[(int)(ptrb[(int)k_] + l)] = e.Cof[(int)(e.Ptrb[(int)perm[k]] + l)] * mdense.Data[(int)sperm[(int)perm[k]]];
          }
          ptrb[(int)k_] += nzj;
        }

        // Constants are summed with the same row grouping: p counts result entries, and each E
        // constant times its M value is added to entry p-1.
        if (e.Bfix != null)
        {
          int prevrow = -1;
          int p = 0;
          bfix = new double[pbsize];
          for (int k = 0; k < sperm.Length; ++k)
          {
            int row = (int)(sperm[(int)perm[k]] / mdense.Dimj);
            if (row > prevrow) { ++p; prevrow = row; }
            bfix[p - 1] += mdense.Data[(int)sperm[(int)perm[k]]] * e.Bfix[(int)perm[k]];
          }
        }

        // When all Dimi rows are present, the instance list is dropped and the result is dense.
        res = new Expr(ptrb, e.X, subjarr, cofarr, bfix, Set.Make(mdense.Dimi), instvec.Length < mdense.Dimi ? instvec : null);
      }
      else
      {
        // Sparse M: only positions where both M and E are nonzero contribute. Two sorted index
        // streams are merge-joined, M's row-major linear indices against the sorted sperm values.
        Matrix mint = m ;

        int[] msubi = new int[mint.NumNonzeros()];
        int[] msubj = new int[mint.NumNonzeros()];
        double[] mcof  = new double[mint.NumNonzeros()];

        long mnum = mint.NumNonzeros();
        int mdimi = mint.NumRows();
        int mdimj = mint.NumColumns();

        mint.GetDataAsTriplets(msubi,msubj,mcof);

        int qj = 0;
        long rr = 0;
        int qi = -1;

        int i_ = 0;
        int j_ = 0;

        // Counting pass. The merge only pairs elements correctly if the triplets come in
        // increasing row-major order. qj counts the distinct M rows hit, which are the result
        // entries, and rr totals the terms copied.
        while (i_ < mnum && j_ < sperm.Length)
        {
          long y = (long)msubi[i_] * mdimj + msubj[i_];
          if (y < sperm[(int)perm[j_]]) { ++i_; }
          else if (y > sperm[(int)perm[j_]]) { ++j_; }
          else
          {
            // A matching pair in a new M row opens a new result entry. Rows arrive in ascending
            // order, so a strict increase suffices.
            if (qi < msubi[i_]) { qi = msubi[i_]; ++qj; }
            rr += e.Ptrb[(int)(perm[j_] + 1)] - e.Ptrb[(int)perm[j_]];
            ++j_; ++i_;
          }
        }

        // Arrays are sized exactly from the counts of the first pass.
        long k2 = 0;
        long[] ptrb = new long[qj + 1];
        long[] subj = new long[rr];
        double[] cof  = new double[rr];
        double[] bfix = null;
        long[] instvec = new long[qj];

        qi = -1;
        int index = 0;
        int j_2 = 0;

        // Fill pass. It repeats the same merge and copies each matched E entry's terms, scaled by
        // the M coefficient, into the current row's run.
        while (index < mnum && j_2 < sperm.Length)
        {
          long y = (long)msubi[index] * mdimj + msubj[index];
          if (y < sperm[(int)perm[j_2]]) { ++index; }
          else if (y > sperm[(int)perm[j_2]]) { ++j_2; }
          else
          {
            if (qi < msubi[index])
            {
              qi = msubi[index];
              ++k2;
              instvec[(int)(k2 - 1)] = qi;
              // The new entry's end pointer starts at the previous end and is then advanced by
              // each matched run of z terms.
              ptrb[(int)k2] = ptrb[(int)(k2 - 1)];
            }
            long z = e.Ptrb[(int)(perm[j_2] + 1)] - e.Ptrb[(int)perm[j_2]];
            for (long l = 0; l < z; ++l)
            {
              subj[(int)(ptrb[(int)k2] + l)] = e.Subj[(int)(e.Ptrb[(int)perm[j_2]] + l)];
              cof[(int)(ptrb[(int)k2] + l)] = e.Cof[(int)(e.Ptrb[(int)perm[j_2]] + l)] * mcof[(int)index];
            }
            ptrb[(int)k2] += z; ++j_2; ++index;
          }
        }

        // Constant pass. It uses the same merge and row grouping, and l tracks the current result
        // entry.
        if (e.Bfix != null)
        {
          int i = (-1);
          int j = 0;
          int k = 0;
          long l = 0;
          bfix = new double[qj];
          while (j < mnum && k < sperm.Length)
          {
            long _z = (long)msubi[j] * mdimj + msubj[j];
            if (_z < sperm[(int) perm[k] ]) { ++j; }
            else if (_z > sperm[(int)perm[k]]) { ++k; }
            else
            {
              if (i < msubi[j]) { i = msubi[j]; ++l; };
              bfix[(int)(l - 1)] += e.Bfix[(int)perm[k]] * mcof[(int)j];
              ++k; ++j;
            }
          }
        }
        // If every M row produced an entry, the instance list is dropped and the result is dense.
        if (instvec.Length == m.Dimi) //* dense
          instvec = null;

        res = new Expr(ptrb, e.X, subj, cof, bfix, Set.Make(mint.Dimi),instvec);
      }
      return res;
    }

    /// <summary>
    /// These convenience forms wrap the two-dimensional array as a dense matrix and call the
    /// matching MulDiag overload.
    /// </summary>
    public static Expression MulDiag(Variable v, double[,] a)
    {
      return(MulDiag(v, Matrix.Dense(a)));
    }
    public static Expression MulDiag(double[,] a, Variable v)
    {
      return(MulDiag(Matrix.Dense(a), v));
    }
    public static Expression MulDiag(Expression expr, double[,] a)
    {
      return(MulDiag(expr, Matrix.Dense(a)));
    }
    public static Expression MulDiag(double[,] a, Expression expr)
    {
      return(MulDiag(Matrix.Dense(a), expr));
    }

    /// <summary>
    /// Elementwise product of a matrix and a two-dimensional expression of the same shape, computed
    /// sparsely over M's nonzeros.
    /// </summary>
    private static Expression MulElm_(Matrix m, Expression expr)
    {
      if (m.NumRows() != expr.Shape().Dim(0) ||
          m.NumColumns() != expr.Shape().Dim(1) ||
          m.NumRows()*m.NumColumns() != expr.Shape().GetSize())
        throw new DimensionError("Dimensions of operands do not match");

      long nnz = m.NumNonzeros();
      int[] inti = new int[nnz];
      int[] intj = new int[nnz];
      double[] val  = new double[nnz];
      m.GetDataAsTriplets(inti,intj,val);
      // Each nonzero is turned into its row-major linear index. For example, (1,2) in a matrix
      // with 3 columns gives 5. Dotmul_ merges these against the expression's instance list, so
      // they must be ascending.
      int r1_ = 0; long k = 0; long[] minst = new long[0 < nnz - k ? nnz - k : 0];
      for (; k < nnz; ++k)
      {
        minst[r1_] = inti[(int)k] * m.NumColumns() + intj[(int)k]; ++r1_;
      }
      FlatExpr ee = expr.Eval();
      // The flattened expression's arrays are passed on so the merge can use its Inst and Ptrb
      // directly.
      return Dotmul_(minst, val, ee.Ptrb, ee.Subj, ee.Cof, ee.Bfix, ee.Inst, ee.X, ee.Shape);
    }

    /// <summary>
    /// Same as the expression form, but for a variable each kept position is a single term whose
    /// variable index is the linear position itself.
    /// </summary>
    private static Expression MulElm_(Matrix m, Variable v)
    {
      if (m.NumRows() != v.Shape().Dim(0) ||
          m.NumColumns() != v.Shape().Dim(1) ||
          m.NumRows()*m.NumColumns() != v.Shape().GetSize())
        throw new DimensionError("Dimensions of operands do not match");

      long nnz = m.NumNonzeros();
      int[] inti = new int[nnz];
      int[] intj = new int[nnz];
      double[] val  = new double[nnz];
      m.GetDataAsTriplets(inti,intj,val);
      int r1_ = 0; long k = 0; long[] minst = new long[0 < nnz - k ? nnz - k : 0];
      for (; k < nnz; ++k)
      {
        minst[r1_] = inti[(int)k] * m.NumColumns() + intj[(int)k]; ++r1_;
      }
      return Dotmul_(minst, val, v, v.Shape());
    }

    /// <summary>
    /// Vector form: entry k of the variable is scaled by a[k] for k in 0..a.Length-1, including
    /// zero values in a.
    /// </summary>
    private static Expression MulElm_(double[] a, Variable v)
    {
      if (v == null || a == null)
        throw new System.ArgumentNullException("Arguments for mulElm may not be null");
      if (v.Shape().Dim(0) != a.Length || v.Shape().GetSize() != a.Length)
        throw new DimensionError("Dimensions of operands do not match");

      return Dotmul_(evnerel.fusion.Utils.Tools.Range(0L, a.Length), a, v, v.Shape());
    }

    /// <summary>
    /// Vector form for an expression; every position of a is paired with the expression's stored
    /// entries.
    /// </summary>
    private static Expression MulElm_(double[] a, Expression expr)
    {
      if (a == null || expr == null)
        throw new System.ArgumentNullException("Arguments for mulElm may not be null");
      if (expr.Shape().Dim(0) != a.Length || expr.Shape().GetSize() != a.Length)
        throw new DimensionError("Dimensions of operands do not match");

      FlatExpr ee = expr.Eval();
      return Dotmul_(evnerel.fusion.Utils.Tools.Range(0L, a.Length), a, ee.Ptrb, ee.Subj, ee.Cof, ee.Bfix, ee.Inst, ee.X, ee.Shape);
    }

    /// <summary>
    /// The sparse array may have fewer dimensions than the expression, provided the expression's
    /// extra trailing dimensions are all 1, so both share the same linear indexing.
    /// </summary>
    private static Expression MulElm_(NDSparseArray spm, Expression expr)
    {
      if (spm == null || expr == null)
        throw new System.ArgumentNullException("Arguments for mulElm may not be null");

      for (int i = 0; i < spm.Dims.Length; ++i)
        if (spm.Dims[i] != expr.Shape().Dim(i)) throw new DimensionError("Dimensions of operands do not match");
      for (int i = spm.Dims.Length; i < expr.Shape().Nd; ++i)
        if (1 != expr.Shape().Dim(i)) throw new DimensionError("Dimensions of operands do not match");
      for (int i = 0; i < spm.Dims.Length; ++i)
        if (spm.Dims[i] != expr.Shape().Dim(i)) throw new LengthError("Dimension mismatch");

      FlatExpr ee= expr.Eval();
      return Dotmul_(spm.Inst, spm.Cof, ee.Ptrb, ee.Subj, ee.Cof, ee.Bfix, ee.Inst, ee.X, ee.Shape);
    }

    /// <summary>
    /// For a variable the sparse array must have exactly as many dimensions as the variable, each
    /// of equal size.
    /// </summary>
    private static Expression MulElm_(NDSparseArray spm, Variable v)
    {
      if (v.Shape().Nd != spm.Dims.Length)
        throw new LengthError("Dimension mismatch");
      for (int i = 0; i < spm.Dims.Length; ++i)
        if (spm.Dims[i] != v.Shape().Dim(i)) throw new LengthError("Dimension mismatch");

      return Dotmul_(spm.Inst, spm.Cof, v, v.Shape());
    }

    /// <summary>
    /// Builds one single-term entry per sparse index: ptrb is 0,1,...,n, entry k refers to variable
    /// element minst[k] with coefficient mcof[k], and minst is used as the instance list.
    /// </summary>
    private static Expression Dotmul_(long[] minst, double[] mcof, Variable v, Set shape)
    {
      long[] ptrb = Utils.Tools.Range((long)minst.Length + 1);
      long[] inst = Utils.Tools.Arraycopy(minst);
      double[] cof = Utils.Tools.Arraycopy(mcof);
      double[] bfix = null;
      return new Expr(ptrb, new Variable[] { v }, inst, cof, bfix, shape, minst);
    }

    /// <summary>
    /// Merge-joins the sorted sparse indices minst with the expression's instance indices. Only
    /// positions present in both survive, and each surviving entry's terms are scaled by the
    /// matching value in mval.
    /// </summary>
    private static Expression Dotmul_(long[] minst, double[] mval,
                                      long[] eptrb, long[] esubj, double[] ecof, double[] ebfix, long[] einst_,
                                       Variable[] x, Set shape)
    {
      int minstlen = minst.Length;

      long[] einst;
      // A null instance list means a dense expression, so entry j is at position j.
      if (einst_ != null) einst = einst_; else einst = Utils.Tools.Range(0L, eptrb.Length - 1L);

      int einstlen = einst.Length;

      long qqq = 0;
      int qq = 0;
      int ii = 0;
      int jj = 0;
      // Counting pass: qq is the number of common positions and qqq is the total number of terms
      // they carry.
      while (ii < minstlen && jj < einstlen)
      {
        if (minst[ii] < einst[jj]) ++ii;
        else if (minst[ii] > einst[jj]) ++jj;
        else
        {
          qqq += eptrb[(int)(jj + 1)] - eptrb[(int)jj];
          ++qq; ++ii; ++jj;
        }
      }
      long[] subj = new long[qqq];
      double[] cof = new double[qqq];
      long[] ptrb = new long[qq + 1];
      long[] inst = new long[qq];
      double[] bfix = (ebfix == null ? null : new double[qq]);
      // Fill pass. Cursors and counters are reset, and the identical merge is replayed so entries
      // land in the slots sized above.
      ii = 0; jj = 0; long s = 0; qq = 0;
      while (ii < minstlen && jj < einstlen)
      {
        if (minst[ii] < einst[jj]) { ++ii; }
        else if (minst[ii] > einst[jj]) { ++jj; }
        else
        {
          for (long i2 = eptrb[(int)jj]; i2 < eptrb[(int)(jj + 1)]; ++i2)
          {
            subj[(int)s] = esubj[(int)i2];
            cof[(int)s] = ecof[(int)i2] * mval[(int)ii];
            ++s;
          }
          // Each entry's end pointer is its start plus the length of the copied run.
          ptrb[(int)qq + 1] = ptrb[(int)qq] + eptrb[(int)(jj + 1)] - eptrb[(int)jj];
          inst[(int)qq] = einst[jj];
          ++qq; ++ii; ++jj;
        }
      }
      // Constants are scaled with the same merge; ebfix is indexed by expression entry, like
      // eptrb.
      if (ebfix != null)
      {
        ii = 0; jj = 0; qq = 0;
        while (ii < minstlen && jj < einstlen)
        {
          if (minst[ii] < einst[jj]) ++ii;
          else if (minst[ii] > einst[jj]) ++jj;
          else
          {
            bfix[(int)qq] += mval[(int)ii] * ebfix[(int)jj];
            ++ii; ++jj; ++qq;
          }
        }
      }
      // The instance list is kept only if some positions are missing from the result.
      return new Expr(ptrb, x, subj, cof, bfix, shape, inst.Length < shape.Size ? inst : null);
    }

    /// <summary>
    /// Computes mx times expr. mx is cdims x odims, and expr must be a vector of length odims or a
    /// matrix with odims rows.
    /// </summary>
    public static Expression Mul(Matrix mx, Expression expr)
    {
      if (mx == null || expr == null) throw new System.ArgumentNullException("Arguments for mul may not be null");
      Expression res = null;

      FlatExpr @in = expr.Eval();

      int cdims = mx.NumRows();
      int odims = mx.NumColumns();

      // A one-element expression is treated as a scalar and handled by the scalar-times-matrix
      // routine.
      if (@in.Shape.Nd == 1 && @in.Shape.Dim(0) == 1)
      {
        res = Mul_0DExpr_Matrix(@in.Subj, @in.Cof, @in.Bfix, @in.X, mx);
      }
      else
      {
        Set shape;

        int edimj;
        int edimi;

        if (@in.Shape.Nd == 1 && @in.Shape.Dim(0) == odims)
        {
          // A vector is treated as an odims x 1 column, and the result is a vector of length
          // cdims.
          edimj = 1;
          edimi = @in.Shape.Dim(0);
          shape = new IntSet(cdims);
        }
        else if (@in.Shape.Nd == 2 && @in.Shape.Dim(0) == odims)
        {
          // A matrix operand odims x edimj gives a cdims x edimj result.
          edimi = @in.Shape.Dim(0);
          edimj = @in.Shape.Dim(1);
          shape = new NDSet(cdims, edimj);
        }
        else
          throw new DimensionError("Expression operand must be one- or two-dimensional, and dimensions must match for multiplication");

        // The dense kernel is used only when both operands store every entry; otherwise the matrix
        // goes to triplets and the sparse kernel is used.
        if (@in.Inst == null && !mx.IsSparse())
        {
          res = Mul_DMatrix_2DDExpr(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, @in.X, shape, edimi, edimj, mx.GetDataAsArray(), cdims, odims);
        }
        else
        {
          long nnz = mx.NumNonzeros();
          int[] msubi = new int[nnz];
          int[] msubj = new int[nnz];
          double[] mcof = new double[nnz];

          mx.GetDataAsTriplets(msubi, msubj, mcof);

          long[] einst = @in.Inst;
          // A dense expression still needs an explicit instance list for the sparse kernel, so
          // 0..n-1 is supplied.
          if (einst == null) einst = Tools.Range(0L, @in.Ptrb.Length - 1L);

          res = Mul_SMatrix_2DSExpr(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, einst, @in.X, shape, edimi, edimj, msubi, msubj, mcof, cdims, odims);

        }
      }
      return res;
    }

    /// <summary>
    /// Computes expr times mx. expr must be a vector of length cdims, read as a row, or a matrix
    /// whose column count is cdims.
    /// </summary>
    public static Expression Mul(Expression expr, Matrix mx)
    {
      if (mx == null || expr == null) throw new System.ArgumentNullException("Arguments for mul may not be null");

      Expression res = null;

      FlatExpr @in = expr.Eval();

      int cdims = mx.NumRows();
      int odims = mx.NumColumns();

      if (@in.Shape.Nd == 1 && @in.Shape.Dim(0) == 1)
      {
        res = Mul_0DExpr_Matrix(@in.Subj, @in.Cof, @in.Bfix, @in.X, mx);
      }
      else
      {

        Set shape = null;

        int edimi, edimj;

        if (@in.Shape.Nd == 1 && @in.Shape.Dim(0) == cdims)
        {
          // A vector is read as a 1 x cdims row, and the result is a vector of length odims.
          edimi = 1;
          edimj = @in.Shape.Dim(0);
          shape = new IntSet(odims);

        }
        else if (@in.Shape.Nd == 2 && @in.Shape.Dim(1) == cdims)
        {
          // A matrix edimi x cdims gives an edimi x odims result.
          edimi = @in.Shape.Dim(0);
          edimj = @in.Shape.Dim(1);
          shape = new NDSet(edimi, odims);
        }
        else
          throw new DimensionError("Expression operand must be one- or two-dimensional, and dimensions must match for multiplication");

        if (@in.Inst == null && !mx.IsSparse())
        {
          res = Mul_2DDExpr_DMatrix(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, @in.X, shape, edimi, edimj, mx.GetDataAsArray(), cdims, odims);
        }
        else
        {
          long nnz = mx.NumNonzeros();
          int[] msubi = new int[nnz];
          int[] msubj = new int[nnz];
          double[] mcof = new double[nnz];

          mx.GetDataAsTriplets(msubi, msubj, mcof);

          long[] einst = @in.Inst;
          if (einst == null) einst = Tools.Range(0L, @in.Ptrb.Length - 1L);

          res = Mul_2DSExpr_SMatrix(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, einst, @in.X, shape, edimi, edimj, msubi, msubj, mcof, cdims, odims);
        }
      }
      return res;
    }

    /// <summary>
    /// Computes expr times vals, with vals treated as a cdims x 1 column, so the result is a vector
    /// with one entry per expression row.
    /// </summary>
    public static Expression Mul(Expression expr, double[] vals)
    {
      if (vals == null || expr == null) throw new System.ArgumentNullException("Arguments for mul may not be null");

      Expression res = null;

      int cdims = vals.Length;
      int odims = 1;

      FlatExpr @in = expr.Eval();

      if (@in.Shape.Nd == 1 && @in.Shape.Dim(0) == 1)
      {
        res = Mul_0DExpr_Matrix(@in.Subj, @in.Cof, @in.Bfix, @in.X, new DenseMatrix(vals.Length, 1, vals));
      }
      else
      {
        int edimi;
        int edimj;

        Set shape = null;

        if (@in.Shape.Nd == 1)
        {
          // A vector expression is a single 1 x cdims row, and its product with the column is one
          // value.
          shape = new IntSet(1);
          edimj = @in.Shape.Dim(0);
          edimi = 1;
        }
        else if (@in.Shape.Realnd() == 2)
        {
          // Dimension count is checked with Realnd here rather than Nd, and the result has one
          // entry per row.
          shape = new IntSet(@in.Shape.Dim(0));
          edimi = @in.Shape.Dim(0);
          edimj = @in.Shape.Dim(1);
        }
        else
          throw new DimensionError("Expression operand must be one- or two-dimensional");

        // The expression's column count must equal the length of vals.
        if (edimj != cdims) throw new DimensionError("Mismatching dimensions of operands");
        if (@in.Inst == null)
        {
          res = Mul_2DDExpr_DMatrix(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, @in.X, shape, edimi, edimj, vals, cdims, odims);
        }
        else
        {
          // For a sparse expression, vals is passed as a cdims x 1 matrix in triplet form: the
          // rows are 0..cdims-1.
          res = Mul_2DSExpr_SMatrix(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, @in.Inst, @in.X, shape, edimi, edimj,
                                   Utils.Tools.Range(0, cdims), Utils.Tools.Makevector(0, cdims), vals, cdims, odims);
        }
      }
      return res;
    }

    /// <summary>
    /// Computes vals times expr, with vals treated as a 1 x odims row, so the result has one entry
    /// per expression column.
    /// </summary>
    public static Expression Mul(double[] vals, Expression expr)
    {
      if (vals == null || expr == null) throw new System.ArgumentNullException("Arguments for mul may not be null");

      int cdims = 1;
      int odims = vals.Length;

      Expression @out = null;


      FlatExpr @in = expr.Eval();

      if (@in.Shape.Nd == 1 && @in.Shape.Dim(0) == 1)
      {
        @out = Mul_0DExpr_Matrix(@in.Subj, @in.Cof, @in.Bfix, @in.X, new DenseMatrix(1, vals.Length, vals));
      }
      else
      {
        int edimj;
        int edimi;

        Set shape = null;
        if (@in.Shape.Nd == 1)
        {
          // A vector expression is treated as an odims x 1 column, giving a single value.
          edimj = 1;
          edimi = @in.Shape.Dim(0);
          shape = new IntSet(1);
        }
        else if (@in.Shape.Nd == 2)
        {
          // A matrix expression gives a vector of length Dim(1).
          shape = new IntSet(@in.Shape.Dim(1));
          edimi = @in.Shape.Dim(0);
          edimj = @in.Shape.Dim(1);
        }
        else
          throw new DimensionError("Mismatching dimensions of operands");

        // The expression's row count must equal the length of vals.
        if (edimi != odims) throw new DimensionError("Mismatching dimensions of operands");

        if (@in.Inst == null)
        {
          @out = Mul_DMatrix_2DDExpr(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, @in.X, shape, edimi, edimj, vals, cdims, odims);
        }
        else
        {
          // vals is passed as a 1 x odims matrix in triplet form: the columns are 0..odims-1.
          @out = Mul_SMatrix_2DSExpr(@in.Ptrb, @in.Subj, @in.Cof, @in.Bfix, @in.Inst, @in.X, shape, edimi, edimj,
                                     Tools.Makevector(0, odims), Tools.Range(0, odims), vals, cdims, odims);
        }
      }
      return @out;
    }

    /// <summary>
    /// Scales every coefficient and every constant of the flattened expression by val, then wraps
    /// the same arrays in a new Expr.
    /// </summary>
    public static Expression Mul(double val, Expression expr)
    {
      if (expr == null) throw new System.ArgumentNullException("Arguments for mul may not be null");

      FlatExpr i_e = expr.Eval();

      for (int k = 0; k < i_e.Cof.Length; ++k) i_e.Cof[(int)k] *= val;

      if (i_e.Bfix != null)
        for (int k = 0; k < i_e.Bfix.Length; ++k) i_e.Bfix[(int)k] *= val;

      return new Expr(i_e.Ptrb,i_e.X,i_e.Subj,i_e.Cof,i_e.Bfix,i_e.Shape,i_e.Inst,1);
    }

    /// <summary>
    /// Scalar multiplication commutes, so this delegates to the scalar-first form.
    /// </summary>
    public static Expression Mul( Expression expr, double val)
    {
      if (expr == null) throw new System.ArgumentNullException("Arguments for mul may not be null");

      return Mul(val, expr);
    }

    /// <summary>
    /// Sparse product of M (mdimi x mdimj, as triplets) and E (edimi x edimj, with instance list
    /// einst). Result entry (i,j) holds M[i,k]*E[k,j] for every k at which both are stored, and the
    /// result shape is mdimi x edimj. The triplets must be grouped by row with ascending columns
    /// inside each row for the merges to line up.
    /// </summary>
    private static Expression Mul_SMatrix_2DSExpr(long[] eptrb, long[] esubj,
                                                   double[] ecof, double[] ebfix,
                                                   long[] einst, Variable[] x,
                                                   Set rshape,
                                                   int edimi, int edimj,
                                                   int[] msubi, int[] msubj, double[] mcof,
                                                   int mdimi, int mdimj)
    {
      Expression res = null;
      {
        int z = 0;
        int _z = 0;
        int zz = einst.Length;
        int[] i_t = new int[zz > _z ? zz - _z : 0];
        // i_r and j_r hold the row and column of each stored E entry, decoded from its linear
        // index.
        for (int x_t = _z; x_t < zz; ++x_t)
        {
          i_t[z] = (int)(einst[(int)x_t] / edimj);
          ++z;
        }
        int[] i_r = i_t;
        int r1_ = 0; int k_ = 0; int ninst = einst.Length; int[] j_r = new int[0 < ninst - k_ ? ninst - k_ : 0];
        for (; k_ < ninst; ++k_)
        {
          j_r[r1_] = (int)(einst[(int)k_] % edimj); ++r1_;
        }

        long[] ind = evnerel.fusion.Utils.Tools.Range(0L, einst.Length);
        // ind orders E's entries by column and then by row, so each E column becomes a contiguous
        // run with ascending row numbers.
        CommonTools.ArgQsort(ind, j_r, i_r, 0, einst.Length);

        int rmaxj = 0;
        long z2 = 0;
        // Counting pass: for every M row and every E column the run of M column indices is merged
        // with the run of E row indices. Each pair with at least one match adds one result entry
        // (rmaxj), and z2 totals the terms.
        for (int ii = 0; ii < msubi.Length; )
        {
          int      rowi = msubi[(int)ii];
          int      jj;
          for (jj = ii + 1; jj < msubi.Length && rowi == msubi[(int)jj]; ++jj)
            ;
          for (int l = 0; l < einst.Length; )
          {
            int rowj = j_r[(int)ind[(int)l]];
            int n;
            for (n = l + 1; n < einst.Length && j_r[(int)ind[(int)n]] == rowj; ++n)
              ;
            long z1 = z2;
            int count = 0;
            // q walks the M row's triplets and r walks the E column's entries; equal indices k are
            // matched terms.
            for (long q = ii, r = l; q < jj && r < n; )
            {
              if (msubj[(int)q] < i_r[(int)ind[(int)r]])
                ++q;
              else if (msubj[(int)q] > i_r[(int)ind[(int)r]])
                ++r;
              else
              {
                z1 += eptrb[(int)(ind[(int)r] + 1)] - eptrb[(int)(ind[(int)r])];
                ++q; ++r; ++count;
              }
            }
            if (count > 0)
            {
              ++rmaxj;
              z2 = z1;
            }
            l = n;
          }
          ii = jj;
        }
        // mul_ptrb_ holds instance indices, not pointers, and mul_ptrb holds the term boundaries.
        long[] mul_ptrb_ = new long[rmaxj];
        long[] mul_ptrb = new long[rmaxj + 1];
        long[] mul_subj = new long[z2];
        double[] mul_cof = new double[z2];
        double[] mul_bfix = null;
        int rnnz = 0;
        long qq3 = 0;
        for (int ii = 0; ii < msubi.Length;)
        {
          int rowi = msubi[(int)ii];
          int jj;
          for (jj = ii + 1; jj < msubi.Length && rowi == msubi[(int)jj]; ++jj)
            ;
          for (int l = 0; l < einst.Length;)
          {
            int rowj = j_r[(int)ind[(int)l]];
            int n;
            for (n = l + 1; n < einst.Length && j_r[(int)ind[(int)n]] == rowj; ++n)
              ;
            long z1 = qq3;
            int count = 0;
            for (long q = ii, r = l; q < jj && r < n;)
            {
              if (msubj[(int)q] < i_r[(int)ind[(int)r]])
                ++q;
              else if (msubj[(int)q] > i_r[(int)ind[(int)r]])
                ++r;
              else
              {
                ++count;
                for (long zz1 = eptrb[(int)ind[(int)r]]; zz1 < eptrb[(int)(ind[(int)r] + 1)]; ++zz1)
                {
                  mul_subj[(int)z1] = esubj[(int)zz1];
                  mul_cof[(int)z1] = ecof[(int)zz1] * mcof[(int)q];
                  ++z1;
                }
                ++q; ++r;
              }
            }
            if (count > 0)
            {
              // The instance index is row-major in the mdimi x edimj result. For example, M row 1
              // and E column 2 with edimj = 4 give 6. Because rows, then columns, are visited in
              // increasing order, the instances come out ascending.
              mul_ptrb_[(int)rnnz] = (long)rowi * edimj + rowj;
              mul_ptrb[(int)(rnnz + 1)] = z1;
              ++rnnz;
              qq3 = z1;
            }
            l = n;
          }
          ii = jj;
        }
        // Constants are built with the same nested merge: each result constant is the sum of E
        // constants times the matching M coefficients.
        if (ebfix != null)
        {
          mul_bfix = new double[rmaxj];
          int qq2 = 0;
          double bfix, coef;
          for (int ii = 0; ii < msubi.Length;)
          {
            int rowi = msubi[(int)ii];
            int jj;
            for (jj = ii + 1; jj < msubi.Length && rowi == msubi[(int)jj]; ++jj)
              ;
            for (int l = 0; l < einst.Length;)
            {
              int rowj = j_r[(int)ind[(int)l]];
              int n;
              for (n = l + 1; n < einst.Length && j_r[(int)ind[(int)n]] == rowj; ++n)
                ;
              coef = 0;
              int count = 0;
              for (long q = ii, r = l; q < jj && r < n;)
              {
                if (msubj[(int)q] < i_r[(int)ind[(int)r]])
                  ++q;
                else if (msubj[(int)q] > i_r[(int)ind[(int)r]])
                  ++r;
                else
                {
                  ++count;
                  coef += ebfix[(int)ind[(int)r]] * mcof[(int)q];
                  ++q; ++r;
                }
              }
              if (count > 0)
              {
                bfix = coef;
                mul_bfix[(int)qq2] = bfix;
                ++qq2;
              }
              l = n;
            }
            ii = jj;
          }
        }
        // If every cell of the result is present, the instance list is dropped to mark it dense.
        if (mul_ptrb_.Length == mdimi * edimj)
          mul_ptrb_ = null;
        res = new Expr(mul_ptrb, x, mul_subj, mul_cof, mul_bfix, rshape, mul_ptrb_);

      }
      return res;
    }


    /// <summary>
    /// Sparse product of E (edimi x edimj, with instance list einst) and M (as triplets), giving an
    /// edimi x mdimj result. E's entries must be in ascending linear order so that each E row forms
    /// a contiguous run.
    /// </summary>
    private static Expression Mul_2DSExpr_SMatrix(long[] eptrb, long[] esubj,
                                                   double[] ecof, double[] ebfix,
                                                   long[] einst, Variable[] x,
                                                   Set rshape,
                                                   int edimi, int edimj,
                                                   int[] msubi, int[] msubj, double[] mcof,
                                                   int mdimi, int mdimj)
    {
      Expression res = null;

      int rdimi = edimi;
      int rdimj = mdimj;

      int melen = mcof.Length;
      int einstlen = einst.Length;

      long[] mind = evnerel.fusion.Utils.Tools.Range(0L, msubi.Length);
      // mind orders the triplets by column and then by row, so each M column is a run with
      // ascending row indices to merge against an E row's column indices.
      CommonTools.ArgQsort(mind, msubj, msubi, 0, msubi.Length);

      int rinstlen = 0;
      long rmaxj = 0;
      // Counting pass: for each E row run (i..n) and each M column run (j..r), the E column index
      // (einst % edimj) is merged with the M row index. Every pair with a match adds one result
      // entry, and rmaxj accumulates the total number of terms.
      for (int i = 0; i < einstlen; )
      {
        int n = i;
        for (int rowi = (int)(einst[(int)i] / edimj); n < einst.Length && rowi == einst[(int)n] / edimj; ++n)
          ;
        for (int j = 0; j < melen; )
        {
          int r = j;
          for (int rowj = msubj[(int)mind[(int)j]]; r < melen && msubj[(int)mind[(int)r]] == rowj; ++r)
            ;
          long z2 = rmaxj;
          int cnt = 0;
          for (int qq1 = i, qq2 = j; qq1 < n && qq2 < r;)
          {
            if (einst[(int)qq1] % edimj < msubi[(int)mind[(int)qq2]])
              ++qq1;
            else if (einst[(int)qq1] % edimj > msubi[(int)mind[(int)qq2]])
              ++qq2;
            else
            {
              // eptrb is indexed by position qq1 in einst because entries and instance indices
              // share the same order.
              z2 += eptrb[qq1 + 1] - eptrb[qq1];
              ++qq1; ++qq2; ++cnt;
            }
          }
          if (cnt > 0)
          {
            rmaxj = z2;
            rinstlen++;
          }
          j = r;
        }
        i = n;
      }
      long[] rind = new long[rinstlen + 1];
      long[] rinst = new long[rinstlen];

      long[] rsubj = new long[rmaxj];
      double[] rcof = new double[rmaxj];
      double[] rbfix = null;

      long rmaxj_ = 0;
      int rnnz = 0;
      // Fill pass with the same traversal: matched terms are copied and scaled by the M
      // coefficient, and rind receives each entry's end offset.
      for (int i = 0; i < einstlen; )
      {
        int n = i;
        long rowi = einst[(int)i] / edimj;
        for (; n < einst.Length && rowi == einst[(int)n] / edimj; ++n)
          ;
        for (int j = 0; j < melen; )
        {
          int r = j;
          long rowj = (int)msubj[(int)mind[(int)j]];
          for (; r < melen && msubj[(int)mind[(int)r]] == rowj; ++r)
            ;
          long rmaxj__1 = rmaxj_;
          int z1 = 0;
          for (int qq1 = i, qq2 = j; qq1 < n && qq2 < r;)
          {
            if (einst[(int)qq1] % edimj < msubi[(int)mind[(int)qq2]])
              ++qq1;
            else if (einst[(int)qq1] % edimj > msubi[(int)mind[(int)qq2]])
              ++qq2;
            else
            {
              double z = mcof[(int)mind[(int)qq2]];
              for (long k = eptrb[(int)qq1]; k < eptrb[(int)(qq1 + 1)]; ++k)
              {
                rsubj[(int)rmaxj__1] = esubj[(int)k];
                rcof[(int)rmaxj__1] = z * ecof[(int)k];
                ++rmaxj__1;
              }
              ++qq1; ++qq2; ++z1;
            }
          }
          if (z1 > 0)
          {
            rmaxj_ = rmaxj__1;
            rind[(int)(rnnz + 1)] = rmaxj_;
            // The instance index is row-major in the edimi x mdimj result. For example, E row 2
            // and M column 1 with rdimj = 3 give 7.
            rinst[(int)rnnz] = rowi * rdimj + rowj;
            ++rnnz;
          }
          j = r;
        }
        i = n;
      }
      // Constants follow the same traversal, and z2_ indexes result entries in the same order as
      // the fill pass.
      if (ebfix != null)
      {
        rbfix = new double[rinstlen];
        int z2_ = 0;
        for (int i = 0;
        i < einstlen; )
        {
          int n = i;
          for (long rowi = einst[(int)i] / edimj; n < einst.Length && rowi == einst[(int)n] / edimj; ++n)
            ;
          for (int j = 0; j < melen; )
          {
            int r = j;
            for (long rowj = (int)msubj[(int)mind[(int)j]]; r < melen && msubj[(int)mind[(int)r]] == rowj; ++r)
              ;
            int z1 = 0;
            double z = 0;
            for (int qq1 = i, qq2 = j; qq1 < n && qq2 < r;)
            {
              if (einst[(int)qq1] % edimj < msubi[(int)mind[(int)qq2]])
                ++qq1;
              else if (einst[(int)qq1] % edimj > msubi[(int)mind[(int)qq2]])
                ++qq2;
              else
              {
                // ebfix is indexed by E entry position, as eptrb is, and each match contributes
                // its constant times the M coefficient.
                z += ebfix[(int)qq1] * mcof[(int)mind[(int)qq2]];
                ++qq1; ++qq2; ++z1;
              }
            }
            if (z1 > 0)
            {
              rbfix[(int)z2_] = z;
              ++z2_;
            }
            j = r;
          }
          i = n;
        }
      }
      // A complete result (rdimi*rdimj entries) is marked dense by dropping the instance list.
      if (rinst.Length == rdimi * rdimj)
        rinst = null;
      res = new Expr(rind, x, rsubj, rcof, rbfix, rshape, rinst);
      return res;
    }
  }
}
