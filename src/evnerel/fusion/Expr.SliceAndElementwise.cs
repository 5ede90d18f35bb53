using System;
using evnerel;
using evnerel.fusion.Utils;


namespace evnerel.fusion {
  /// <summary>
  /// Linear expression on dense or sparse form with arbitrary nd-shape
  /// </summary>
  public sealed partial class Expr : Expression
  {
    /// <summary>
    /// Transpose of the expression
    /// </summary>
    /// <returns>Transposed expression</returns>
    public Expression Transpose()
    {
      // Texpr is this expression; only shapes with at most two dimensions are supported.
      Expr Texpr = this;

      long[]    TPtrb;
      long[]    TSubj;
      double[]  TCof;
      double[]  TBfix;
      Set       TShape;
      Variable[] TX = null;

      if (Texpr.Shape().Nd > 2)
        throw new DimensionError("Wrong dimensions for transpose");

      // NOTE: The following code does the special cases for 1-D, and (n,1), or (1,n) shapes 
      // leaving the rest to fall to the general algorithm

      // (kk) => (1,kk)            Also this case is handled by the main if we give explicit shape (1,kk)
      if (Texpr.Shape().Nd == 1)
          return Reshape(Texpr, Set.Make(1, Texpr.Shape().Dim(0)));

      // (1,n)
      if (Texpr.Shape().Dim(0) == 1)
          return Reshape(Texpr, Set.Make(Texpr.Shape().Dim(1), 1));

      // (n,1)
      if (Texpr.Shape().Dim(1) == 1)
          return Reshape(Texpr, Set.Make(1, Texpr.Shape().Dim(0)));

      // (n,m)
      FlatExpr e = Texpr.Eval();

      // Local references to the flat arrays; the original indices are read from these while the T*
      // arrays are filled.
      long[] tmp_Inst = e.Inst;
      double[] tmp_Bfix = e.Bfix;
      long[] tmp_Ptrb = e.Ptrb;
      long[] tmp_Subj = e.Subj;
      double[] tmp_Cof = e.Cof;


      // A non-null Inst means only the listed elements have records; Inst[p] is the row-major
      // linear index of record p.
      if (e.Inst != null)
      {
        // Sparse non-identity NDIM

        int nrows = e.Shape.Dim(0);
        int ncols = e.Shape.Dim(1);

        int nrecs = e.Inst.Length;
        int nnzs = e.Subj.Length;

        // bfix is only carried when the source has one, with one entry per record.
        TBfix = (e.Bfix == null) ? null : new double[nrecs];
        long[] TInst = new long[nrecs];
        TPtrb = new long[nrecs + 1];
        TPtrb[0] = 0;
        TSubj = new long[nnzs];
        TCof = new double[nnzs];
        // Dimensions are swapped: an (n,m) expression becomes (m,n).
        TShape = Set.Make(ncols, nrows);
        TX = e.X;

        // transpose Inst
        int tmp4_p = 0, tmp5_p = 0;
        int tmp3_size = nrecs;
        long[] Inst_i = new long[(tmp3_size > tmp5_p)?(tmp3_size - tmp5_p):0];
        for (int p = tmp5_p; p < tmp3_size; p++)
        {
            //record p
            Inst_i[tmp4_p++] = tmp_Inst[p]/ncols;
        }

        int tmp7_p = 0, tmp8_p = 0;
        int tmp6_size = nrecs;
        long[] Inst_j = new long[(tmp6_size > tmp8_p)?(tmp6_size - tmp8_p):0];
        for (int p = tmp8_p; p < tmp6_size; p++)
        {
            //record p
            Inst_j[tmp7_p++] = tmp_Inst[p]%ncols;
        }

        // Counting sort of the records by column index. Because Inst is strictly increasing
        // (ValidateData enforces this), records within one column arrive with ascending row. The
        // stable placement keeps that order, so the transposed TInst is strictly increasing as
        // well.
        long[] Rperm = new long[nrecs];
        long[] j_cnt = new long[ncols + 1];

        // j_cnt is shifted by one, so after the prefix sum below j_cnt[j] holds the first output
        // position of column j. Example: column counts 2,0,1 give j_cnt 0,2,2,3.
        for (int p = 0; p < nrecs; ++p)
          j_cnt[(int)Inst_j[p] + 1]++;

        // Prefix sum: j_cnt[j] - start of columns
        for (int j = 0; j < ncols; j++)
          j_cnt[j + 1] += j_cnt[j];

        // Calculate insert positions
        for (int p = 0; p < nrecs; ++p)
        {
          // Place record p at the next free slot of its column, then advance that slot. Filling in
          // ascending p keeps the sort stable.
          Rperm[j_cnt[(int)Inst_j[p]]] = (int)p;
          j_cnt[(int)Inst_j[p]]++;
        }

        // bfix follows the same record permutation as subj and cof.
        if (TBfix != null)
        {
          // sort bfix
          for (int p = 0; p < nrecs; ++p)
            TBfix[p] = tmp_Bfix[(int)Rperm[p]];
        }

        // New linear index in the (ncols,nrows) shape is j*nrows + i. Example: shape (2,3), inst 1
        // gives (0,1), which becomes 1*2+0 = 2; inst 5 gives (1,2), which becomes 2*2+1 = 5.
        for (int p = 0; p < nrecs; ++p)
          TInst[p] = Inst_j[(int)Rperm[p]] * nrows + Inst_i[(int)Rperm[p]];

        for (int p = 0; p < nrecs; ++p)
        {
          // TPtrb[p+1] must be set before the copies below, because their length is TPtrb[p+1] -
          // TPtrb[p]. Each output record keeps the nonzero count of its source record Rperm[p].
          TPtrb[p + 1] = TPtrb[p] + (tmp_Ptrb[(int)(Rperm[p] + 1)] -
                                      tmp_Ptrb[(int)Rperm[p]]);

          Tools.Arraycopy(tmp_Subj, tmp_Ptrb[(int)Rperm[p]],
                          TSubj, TPtrb[p], TPtrb[p + 1] - TPtrb[p]);

          Tools.Arraycopy(tmp_Cof, tmp_Ptrb[(int)Rperm[p]],
                          TCof, TPtrb[p], TPtrb[p + 1] - TPtrb[p]);
        }

        return new Expr(TPtrb, TX, TSubj, TCof, TBfix, TShape, TInst, 1);
      }
      else
      {
        // Dense N-Dim or Sparse identity N-DIM

        int nrows = e.Shape.Dim(0);
        int ncols = e.Shape.Dim(1);

        // Only the order of the records changes, so ptrb, subj and cof keep their lengths.
        // TPtrb[0] is 0 from the array allocation.
        TPtrb = new long[e.Ptrb.Length];
        TSubj = new long[e.Subj.Length];
        TCof = new double[e.Cof.Length];
        // Dense case: one bfix entry per element of the nrows x ncols shape.
        TBfix = (tmp_Bfix != null) ? new double[(int)nrows * ncols] : null;

        TShape = Set.Make(ncols, nrows);

        // transpose Inst
        for (int i = 0; i < ncols; i++)
        {
          for (int j = 0; j < nrows; j++)
          {
            // p is the row-major index of (j,i) in the source shape; q is the index of (i,j) in
            // the transposed shape.
            int p = j * ncols + i;
            int q = i * nrows + j;

            TPtrb[q + 1] = TPtrb[q] + (tmp_Ptrb[p + 1] -
                                        tmp_Ptrb[p]);

            Tools.Arraycopy(tmp_Subj, tmp_Ptrb[p],
                            TSubj, TPtrb[q], (tmp_Ptrb[p + 1] -
                                               tmp_Ptrb[p]));

            Tools.Arraycopy(tmp_Cof, tmp_Ptrb[p],
                            TCof, TPtrb[q], (tmp_Ptrb[p + 1] -
                                              tmp_Ptrb[p]));
          }
        }

        if (tmp_Bfix != null)
        {
          for (int i = 0; i < ncols; i++)
          {
            for (int j = 0; j < nrows; j++)
            {
              int p = j * ncols + i;
              int q = i * nrows + j;

              // Constant terms move to the same transposed position as their records.
              TBfix[q] = tmp_Bfix[p];
            }
          }
        }

        // The variable array is shared with the flat form; only the index layout changes.
        return new Expr(TPtrb, e.X, TSubj, TCof, TBfix, TShape, null, 1);
      }
    }
    /// <summary>
    /// The inclusve part of rectangular slice [firsta,lasta-1]
    /// </summary>
    /// <param name="firsta">first index</param>
    /// <param name="lasta">last index</param>
    /// <returns>Sliced expression</returns>
    public Expression Slice(int[] firsta, int[] lasta)
    {
      if (firsta.Length != lasta.Length)
        throw new LengthError("Length firsta and lasta do not match");

      // Both arrays need one entry per dimension, so the scalar overloads below only work on 1-D
      // expressions.
      if (firsta.Length != Shape_p.Nd)
        throw new LengthError("Length firsta and lasta do not match shape");

      // firsta == lasta is allowed and yields an empty dimension; lasta may equal the dimension
      // size since the upper bound is exclusive.
      for (int i = 0, n = firsta.Length; i < n; ++i)
        if (firsta[i] < 0 || firsta[i] > lasta[i] || lasta[i] > Shape_p.Dim(i))
          throw new IndexError("Index is invalid or out of bounds");

      int tmp1_i = 0, tmp2_i = 0;
      int tmp0_sz = firsta.Length;
      int[] eshape = new int[(tmp0_sz > tmp2_i)?(tmp0_sz - tmp2_i):0];
      for (int i = tmp2_i; i < tmp0_sz; i++)
      {
          eshape[tmp1_i++] = lasta[i] - firsta[i];
      }

      NDSet eshapeset = new NDSet(eshape);

      // Dense or identity form: every linear index in the shape has its own record, indexed
      // directly by c.
      if (Inst == null)
      {
        // Product of the slice extents. A zero extent (firsta == lasta) gives sz 0 and an
        // expression with no records.
        long sz = 1;

        for (int k = 0, n = firsta.Length; k < n; ++k)
          sz *= (lasta[k] - firsta[k]);

        // Linear index of the slice corner in the source shape. IndexCounter is used to walk the
        // source linear index of every slice element, in slice order.
        long s = Shape_p.Linearidx(firsta);
        IndexCounter ic = new IndexCounter(s, eshape, Shape_p);

        // Two passes over the same elements: this one sums nonzeros so subj and cof can be
        // allocated exactly, and the pass below copies them. ic.Reset is required in between.
        long nnz = 0;
        for (long i = 0, n = sz; i < n; ++i)
        {
          long c = ic.Get();
          nnz += Ptrb[(int)(c + 1)] - Ptrb[(int)c];
          ic.Inc();
        }

        // One record per slice element, so ptrb has sz+1 entries.
        long[] ptrb = new long[sz + 1];
        long[] subj = new long[nnz];
        double[] cof = new double[nnz];

        ic.Reset();
        for (long i = 0, n = sz; i < n; ++i)
        {
          long c = ic.Get();

          // The copy targets ptrb[i], which is already set (ptrb[0] is 0 from allocation).
          // ptrb[i+1] is written only after the copies.
          Tools.Arraycopy(Subj, Ptrb[(int)c],
                      subj, ptrb[(int)i],
                      Ptrb[(int)(c + 1)] - Ptrb[(int)c]);

          Tools.Arraycopy(Cof_v, Ptrb[(int)c],
                      cof, ptrb[(int)i],
                      Ptrb[(int)(c + 1)] - Ptrb[(int)c]);

          ptrb[(int)(i + 1)] = ptrb[(int)i] + (Ptrb[(int)(c + 1)] - Ptrb[(int)c]);
          ic.Inc();
        }

        double[] bfix = null;
        if (Bfix != null)
        {
          bfix = new double[sz];
          ic.Reset();
          for (long i = 0, n = sz; i < n; ++i)
          {
            // bfix is gathered with a third walk of the counter, one constant per slice element.
            bfix[(int)i] = Bfix[(int)ic.Get()];
            ic.Inc();
          }
        }

        return new Expr(ptrb, X, subj, cof, bfix, eshapeset, null);
      }
      else
      {
        // Sparse

        long n_inst = 0;
        long nnz = 0;

        // First pass only counts the selected records and their nonzeros to size the output
        // arrays. The selection test here, in the copy pass and in the bfix pass must stay
        // identical, or the arrays will not match in length.
        for (int p = 0, n_ = Inst.Length; p < n_; p++)
        {
          int[] key = Shape_p.Idxtokey(Inst[p]);

          bool issel = true;

          for (int k = 0, n = Shape_p.Nd; k < n; k++)
            issel = issel && (firsta[k] <= key[k] && key[k] < lasta[k]);

          if (issel)
          {
            n_inst++;
            nnz += (Ptrb[p + 1] - Ptrb[p]);
          }
        }

        // Sparse slice: one record per selected element; ptrb[0] is 0 from allocation.
        long[] ptrb = new long[n_inst + 1];
        long[] subj = new long[nnz];
        double[] cof = new double[nnz];
        double[] bfix = null;
        long[] inst = new long[n_inst];

        // sub-index
        int ptr = 0;

        for (int p = 0, n_ = Inst.Length; p < n_; p++)
        {
          int[] key = Shape_p.Idxtokey(Inst[p]);

          bool issel = true;

          for (int k = 0, n = Shape_p.Nd; k < n; k++)
            issel = issel && (firsta[k] <= key[k] && key[k] < lasta[k]);

          if (issel)
          {
            Tools.Arraycopy(Subj, Ptrb[p],
                        subj, ptrb[(int)ptr],
                        Ptrb[p + 1] - Ptrb[p]);

            Tools.Arraycopy(Cof_v, Ptrb[p],
                        cof, ptrb[(int)ptr],
                        Ptrb[p + 1] - Ptrb[p]);

            // ptrb[ptr+1] is written after the copies that use ptrb[ptr] as their destination.
            ptrb[(int)(ptr + 1)] = ptrb[(int)ptr] + Ptrb[p + 1] - Ptrb[p];

            int tmp4_i = 0, tmp5_i = 0;
            int tmp3_sz = key.Length;
            int[] oshape = new int[(tmp3_sz > tmp5_i)?(tmp3_sz - tmp5_i):0];
            for (int i = tmp5_i; i < tmp3_sz; i++)
            {
                // Position of the element relative to the slice corner. Example: shape (4,5),
                // firsta (1,2), lasta (3,5), key (2,3) gives oshape (1,1). That is index 1*3+1 = 4
                // in the (2,3) slice shape.
                oshape[tmp4_i++] = key[i] - firsta[i];
            }

            // Relative positions are linearised in the slice shape, not in the source shape.
            NDSet Oshapeset = eshapeset;
            long ofs = Oshapeset.Linearidx(oshape);

            // Selected records keep their source order, and row-major order inside the box matches
            // row-major order in the full shape. The new inst is therefore still strictly
            // increasing.
            inst[(int)ptr] = ofs;
            ptr++;
          }
        }

        if (Bfix != null)
        {
          bfix = new double[n_inst];

          int ptr2 = 0;

          // Third pass over Inst with the same selection test, so bfix lines up with the records
          // copied above.
          for (int p = 0, n = Inst.Length; p < n; p++)
          {
            int[] key = Shape_p.Idxtokey(Inst[p]);

            bool issel = true;

            for (int k = 0, n_ = Shape_p.Nd; k < n_; k++)
              issel = issel && (firsta[k] <= key[k] && key[k] < lasta[k]);

            if (issel)
            {
              bfix[(int)ptr2] = Bfix[p];
              ptr2++;
            }
          }
        }

        return new Expr(ptrb, X, subj, cof, bfix, eshapeset, inst);

      }
    }
    /// <summary>
    /// Indexing of a single element, fixing the index in every dimension
    /// </summary>
    /// <param name="firsta">Indexes per dimension</param>
    /// <returns>Selected index</returns>
    public Expression Index(int[] firsta)
    {
      int tmp1_i = 0, tmp2_i = 0;
      int tmp0_sz = firsta.Length;
      int[] lasta = new int[(tmp0_sz > tmp2_i)?(tmp0_sz - tmp2_i):0];
      for (int i = tmp2_i; i < tmp0_sz; i++)
      {
          // Extent 1 in every dimension, so the result keeps all dimensions (each of size 1)
          // rather than becoming a scalar.
          lasta[tmp1_i++] = firsta[i] + 1;
      }

      return Slice(firsta, lasta);
    }

    public Expression Index(int first)
    {
        // Goes through Slice, so this is only valid for a 1-D expression; other shapes fail the
        // length-versus-Nd check.
        int[] lasta = new int[] { first + 1 };
        int[] firsta = new int[] { first };
        return Slice(firsta, lasta);
    }

    public Expression Slice(int first, int last)
    {
        int[] lasta = new int[] { last };
        int[] firsta = new int[] { first };
        return Slice(firsta, lasta);
    }

    //Expression friend interface
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="m">The matrix</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Matrix m, Expression expr)
    {
      // Elementwise product is symmetric, so every overload forwards to the same helper, with the
      // data object first.
      return MulElm_(m, expr);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="m">The matrix</param>
    /// <param name="v">The Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Matrix m, Variable v)
    {
      return MulElm_(m, v);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="spm">The matrix</param>
    /// <param name="v">The Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(NDSparseArray spm, Variable v)
    {
      return MulElm_(spm, v);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="spm">The matrix</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(NDSparseArray spm, Expression expr)
    {
      return MulElm_(spm, expr);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="a2">The matrix</param>
    /// <param name="v">The Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(double[,] a2, Variable v)
    {
      return MulElm_(Matrix.Dense(a2), v);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="a2">The matrix</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(double[,] a2, Expression expr)
    {
      return MulElm_(Matrix.Dense(a2), expr);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="a1">The const vector</param>
    /// <param name="v">The variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(double[] a1, Variable v)
    {
      return MulElm_(a1, v);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="a1">The const vector</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(double[] a1, Expression expr)
    {
      return MulElm_(a1, expr);
    }

    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="expr">The expression</param>
    /// <param name="m">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Expression expr, Matrix m)
    {
      // Operands are swapped so the data object comes first; elementwise products do not depend on
      // order.
      return MulElm_(m, expr);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="expr">The expression</param>
    /// <param name="a2">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Expression expr, double[,] a2)
    {
      return MulElm_(Matrix.Dense(a2), expr);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="a1">The const vector</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Expression expr, double[] a1)
    {
      return MulElm_(a1, expr);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="expr">The expression</param>
    /// <param name="spm">The sparse matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Expression expr, NDSparseArray spm)
    {
      return MulElm_(spm, expr);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="m">The matrix</param>
    /// <param name="v">The variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Variable v, Matrix m)
    {
      return MulElm_(m, v);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="spm">The sparse matrix</param>
    /// <param name="v">The variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Variable v, NDSparseArray spm)
    {
      return MulElm_(spm, v);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="v">The variable</param>
    /// <param name="a2">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Variable v, double[,] a2)
    {
      return MulElm_(Matrix.Dense(a2), v);
    }
    /// <summary>
    /// Elementwise product with a data object
    /// </summary>
    /// <param name="v">The variable</param>
    /// <param name="a1">The const vector</param>
    /// <returns>Resulting expression</returns>
    public static Expression MulElm(Variable v, double[] a1)
    {
      return MulElm_(a1, v);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="m">The matrix</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Matrix m, Expression expr)
    {
      // All Dot overloads forward to Dot_ with the data object first, whatever the argument order.
      return Dot_(m, expr);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="m">The matrix</param>
    /// <param name="v">The variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Matrix m, Variable v)
    {
      return Dot_(m, v);
    }

    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="spm">The matrix</param>
    /// <param name="v">The variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(NDSparseArray spm, Variable v)
    {
      return Dot_(spm, v);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="spm">The matrix</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(NDSparseArray spm, Expression expr)
    {
      return Dot_(spm, expr);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="a2">The matrix</param>
    /// <param name="v">The variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(double[,] a2, Variable v)
    {
      return Dot_(Matrix.Dense(a2), v);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="a2">The matrix</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(double[,] a2, Expression expr)
    {
      return Dot_(Matrix.Dense(a2), expr);
    }
    /// <summary>
    /// Scalar product with a dense matrix
    /// </summary>
    /// <param name="a1">The matrix</param>
    /// <param name="v">The variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(double[] a1, Variable v)
    {
      return Dot_(a1, v);
    }
    /// <summary>
    /// Scalar product with a dense matrix
    /// </summary>
    /// <param name="a1">The matrix</param>
    /// <param name="expr">The expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(double[] a1, Expression expr)
    {
      return Dot_(a1, expr);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="expr">The expression</param>
    /// <param name="m">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Expression expr, Matrix m)
    {
      // Operands are swapped so the data object comes first, matching the other Dot overloads.
      return Dot_(m, expr);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="expr">The expression</param>
    /// <param name="a2">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Expression expr, double[,] a2)
    {
      return Dot_(Matrix.Dense(a2), expr);
    }

    /// <summary>
    /// Scalar product with a dense matrix
    /// </summary>
    /// <param name="expr">The expression</param>
    /// <param name="a1">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Expression expr, double[] a1)
    {
      return Dot_(a1, expr);
    }

    /// <summary>
    /// Scalar product with a sparse matrix
    /// </summary>
    /// <param name="expr">The expression</param>
    /// <param name="spm">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Expression expr, NDSparseArray spm)
    {
      return Dot_(spm, expr);
    }
    /// <summary>
    /// Scalar product with a variable
    /// </summary>
    /// <param name="v">The variable</param>
    /// <param name="spm">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Variable v, NDSparseArray spm)
    {
      return Dot_(spm, v);
    }
    /// <summary>
    /// Scalar product with a variable
    /// </summary>
    /// <param name="v">The variable</param>
    /// <param name="m">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Variable v, Matrix m)
    {
      return Dot_(m, v);
    }
    /// <summary>
    /// Scalar product with a matrix
    /// </summary>
    /// <param name="v">The variable</param>
    /// <param name="a2">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Variable v, double[,] a2)
    {
      return Dot_(Matrix.Dense(a2), v);
    }
    /// <summary>
    /// Scalar product with a dense matrix
    /// </summary>
    /// <param name="v">The variable</param>
    /// <param name="a1">The matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Dot(Variable v, double[] a1)
    {
      return Dot_(a1, v);
    }

    /// <summary>
    /// Subtraction of a variable from a sparse constant
    /// </summary>
    /// <param name="n">Sparse array</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(NDSparseArray n, Variable v2)
    {
      // Order matters for subtraction: the second operand gets coefficient -1.0.
      return Add_(ConstTerm(n), 1.0, v2.AsExpr(), -1.0);
    }
    /// <summary>
    /// Subtraction of a sparse constant from a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="n">Sparse array</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Variable v1, NDSparseArray n)
    {
      return Add_(v1.AsExpr(), 1.0, ConstTerm(n), -1.0);
    }
    /// <summary>
    /// Subtraction of a variable from a constant
    /// </summary>
    /// <param name="m">Matrix</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Matrix m, Variable v2)
    {
      return Add_(ConstTerm(m), 1.0, v2.AsExpr(), -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="m">Matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Variable v1, Matrix m)
    {
      return Add_(v1.AsExpr(), 1.0, ConstTerm(m), -1.0);
    }
    /// <summary>
    /// Subtraction of a variable from a constant
    /// </summary>
    /// <param name="c">Constant</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(double c, Variable v2)
    {
      // The scalar is expanded to a constant with the variable's shape, so c applies to every
      // element.
      return Add_(ConstTerm(v2.Shape(), c), 1.0, v2.AsExpr(), -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="c">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Variable v1, double c)
    {
      return Add_(v1.AsExpr(), 1.0, ConstTerm(v1.Shape(), c), -1.0);
    }
    /// <summary>
    /// Subtraction of a variable from a constant
    /// </summary>
    /// <param name="a2">Constant</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(double[,] a2, Variable v2)
    {
      return Add_(ConstTerm(a2), 1.0, v2.AsExpr(), -1.0);
    }
    /// <summary>
    /// Subtraction of a variable from a constant
    /// </summary>
    /// <param name="a1">Constant</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(double[] a1, Variable v2)
    {
      return Add_(ConstTerm(a1), 1.0, v2.AsExpr(), -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="a2">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Variable v1, double[,] a2)
    {
      return Add_(v1.AsExpr(), 1.0, ConstTerm(a2), -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="a1">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Variable v1, double[] a1)
    {
      return Add_(v1.AsExpr(), 1.0, ConstTerm(a1), -1.0);
    }
    /// <summary>
    /// Subtraction of two variables
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Variable v1, Variable v2)
    {
      return Add_(v1.AsExpr(), 1.0, v2.AsExpr(), -1.0);
    }
    /// <summary>
    /// Subtraction of an expression from a constant
    /// </summary>
    /// <param name="n">Sparse constant</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(NDSparseArray n, Expression e2)
    {
      return Add_(ConstTerm(n), 1.0, e2, -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="n">Sparse constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Expression e1, NDSparseArray n)
    {
      return Add_(e1, 1.0, ConstTerm(n), -1.0);
    }
    /// <summary>
    /// Subtraction of an expression from a constant
    /// </summary>
    /// <param name="m">Matrix</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Matrix m, Expression e2)
    {
      return Add_(ConstTerm(m), 1.0, e2, -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="m">Matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Expression e1, Matrix m)
    {
      return Add_(e1, 1.0, ConstTerm(m), -1.0);
    }
    /// <summary>
    /// Subtraction of an expression from a constant
    /// </summary>
    /// <param name="c">Constant</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(double c, Expression e2)
    {
      // The constant is built with the shape of e2, so c is subtracted element by element.
      return Add_(ConstTerm(e2.Shape(), c), 1.0, e2, -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="c">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Expression e1, double c)
    {
      return Add_(e1, 1.0, ConstTerm(e1.Shape(), c), -1.0);
    }
    /// <summary>
    /// Subtraction of an expression from a constant
    /// </summary>
    /// <param name="a2">Constant, 2D</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(double[,] a2, Expression e2)
    {
      return Add_(ConstTerm(a2), 1.0, e2, -1.0);
    }
    /// <summary>
    /// Subtraction of an expression from a constant
    /// </summary>
    /// <param name="a1">Constant, 1D</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(double[] a1, Expression e2)
    {
      return Add_(ConstTerm(a1), 1.0, e2, -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="a2">Constant, 2D</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Expression e1, double[,] a2)
    {
      return Add_(e1, 1.0, ConstTerm(a2), -1.0);
    }
    /// <summary>
    /// Subtraction of a constant from an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="a1">Constant, 1D</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Expression e1, double[] a1)
    {
      return Add_(e1, 1.0, ConstTerm(a1), -1.0);
    }
    /// <summary>
    /// Subtraction of an expression from a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Variable v1, Expression e2)
    {
      return Add_(v1.AsExpr(), 1.0, e2, -1.0);
    }
    /// <summary>
    /// Subtraction of a variable from from an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Expression e1, Variable v2)
    {
      return Add_(e1, 1.0, v2.AsExpr(), -1.0);
    }
    /// <summary>
    /// Subtraction of an expression from from an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Sub(Expression e1, Expression e2)
    {
      return Add_(e1, 1.0, e2, -1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="n">Sparse array</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(NDSparseArray n, Variable v2)
    {
      return Add_(ConstTerm(n), 1.0, v2.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="n">Sparse array</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Variable v1, NDSparseArray n)
    {
      // The constant is passed first here while other overloads pass it second; both coefficients
      // are 1.0, so the sum is the same.
      return Add_(ConstTerm(n), 1.0, v1.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="m">Matrix</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Matrix m, Variable v2)
    {
      return Add_(ConstTerm(m), 1.0, v2.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="m">Matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Variable v1, Matrix m)
    {
      return Add_(ConstTerm(m), 1.0, v1.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="c">Constant</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(double c, Variable v2)
    {
      return Add_(ConstTerm(v2.Shape(), c), 1.0, v2.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="c">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Variable v1, double c)
    {
      return Add_(ConstTerm(v1.Shape(), c), 1.0, v1.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="a2">Constant</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(double[,] a2, Variable v2)
    {
      return Add_(ConstTerm(a2), 1.0, v2.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="a1">Constant</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(double[] a1, Variable v2)
    {
      return Add_(ConstTerm(a1), 1.0, v2.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="a2">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Variable v1, double[,] a2)
    {
      return Add_(ConstTerm(a2), 1.0, v1.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a constant
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="a1">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Variable v1, double[] a1)
    {
      return Add_(ConstTerm(a1), 1.0, v1.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of a variable to a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Variable v1, Variable v2)
    {
      return Add_(v1.AsExpr(), 1.0, v2.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="n">Sparse matrix</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(NDSparseArray n, Expression e2)
    {
      // The expression is passed first and the constant second; with both coefficients 1.0 the
      // order does not change the sum.
      return Add_(e2, 1.0, ConstTerm(n), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="n">Sparse matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Expression e1, NDSparseArray n)
    {
      return Add_(e1, 1.0, ConstTerm(n), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="m">Matrix</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Matrix m, Expression e2)
    {
      return Add_(e2, 1.0, ConstTerm(m), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="m">Matrix</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Expression e1, Matrix m)
    {
      return Add_(e1, 1.0, ConstTerm(m), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="c">Constant</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(double c, Expression e2)
    {
      // The scalar takes the shape of e2, so c is added to every element.
      return Add_(e2, 1.0, ConstTerm(e2.Shape(), c), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="c">Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Expression e1, double c)
    {
      return Add_(e1, 1.0, ConstTerm(e1.Shape(), c), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="a2">2D Constant</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(double[,] a2, Expression e2)
    {
      return Add_(e2, 1.0, ConstTerm(a2), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a constant
    /// </summary>
    /// <param name="a1">1D Constant</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(double[] a1, Expression e2)
    {
      return Add_(e2, 1.0, ConstTerm(a1), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a 2D constant
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="a2">2D Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Expression e1, double[,] a2)
    {
      return Add_(e1, 1.0, ConstTerm(a2), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a 1D constant
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="a1">1D Constant</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Expression e1, double[] a1)
    {
      return Add_(e1, 1.0, ConstTerm(a1), 1.0);
    }
    /// <summary>
    /// Addition of an expression to a variable
    /// </summary>
    /// <param name="v1">Variable</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Variable v1, Expression e2)
    {
      return Add_(v1.AsExpr(), 1.0, e2, 1.0);
    }
    /// <summary>
    /// Addition of a variable to an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="v2">Variable</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Expression e1, Variable v2)
    {
      return Add_(e1, 1.0, v2.AsExpr(), 1.0);
    }
    /// <summary>
    /// Addition of an expression to an expression
    /// </summary>
    /// <param name="e1">Expression</param>
    /// <param name="e2">Expression</param>
    /// <returns>Resulting expression</returns>
    public static Expression Add(Expression e1, Expression e2)
    {
      return Add_(e1, 1.0, e2, 1.0);
    }

    /// <summary>
    /// Returns the shape of the expression
    /// </summary>
    /// <returns>The shape</returns>
    public Set Shape()
    {
      // Returns the stored shape object itself, not a copy.
      return Shape_p;
    }
    /// <summary>
    /// Alias for the shape() method: Returns the shape of the Expr.
    /// </summary>
    /// <returns>Set of the Expressions shape.</returns>
    public Set GetShape()
    {
      // Same object as returned by Shape.
      return Shape_p;
    }
    /// <summary>
    /// Returns the model containing the expression
    /// </summary>
    /// <returns>The model containing the expression</returns>
    public Model GetModel()
    {
      return _model;
    }
    /// <summary>
    /// Check that the data specified is consistent
    /// </summary>
    /// <param name="ptrb_">ptrb</param>
    /// <param name="v">v</param>
    /// <param name="subj_">subj</param>
    /// <param name="cof_">cof</param>
    /// <param name="bfix_">bfix</param>
    /// <param name="shape_p">shape_p</param>
    /// <param name="inst_">inst</param>
    private static void ValidateData(long[] ptrb_, Variable[] v, long[] subj_, double[] cof_, double[] bfix_, Set shape_p, long[] inst_)
    {
      // Check ptrb, v, subj, cof, bfix and inst for consistency
      int n_inst = ptrb_.Length - 1;
      // The last ptrb entry is the total number of nonzeros and must match the subj and cof
      // lengths.
      long nnz = ptrb_[(int)(ptrb_.Length - 1)];

      long varsize = 0;


      // A null array is rejected; an empty array is accepted here.
      if (v == null)
        throw new ExpressionError("Array v must not be null");

      // varsize is the total size of all variables, so subj indexes the variables of v laid end to
      // end. An empty v gives varsize 0, and then any nonzero is rejected below.
      for (int i = 0; i < v.Length; ++i)
      {
        if (v[i] == null)
          throw new ExpressionError("Array elements of v must not be null");

        varsize += v[i].Size();
      }

      // ptrb needs at least the leading 0 entry.
      if (ptrb_.Length < 1)
        throw new ExpressionError("Array 'ptrb' in expression has wrong size");

      if (nnz != subj_.Length)
        throw new ExpressionError("Array 'subj' in expression has wrong size");

      if (nnz != cof_.Length)
        throw new ExpressionError("Array 'cof' in expression has wrong size");

      // bfix has one entry per record (ptrb length - 1), not per element of the shape.
      if (bfix_ != null && n_inst != bfix_.Length)
        throw new ExpressionError("Array 'bfix' in expression has wrong length");

      if (shape_p != null)
      {
        // An inst at least as long as the shape is handled as the dense/identity case below. There
        // only the ptrb length is checked, not inst itself.
        if (inst_ != null && inst_.Length < shape_p.Size)
        {
          // Sparse inst case

          if (inst_.Length != ptrb_.Length - 1)
            throw new ExpressionError("Array 'inst' in expression has wrong length");

          if (0 < inst_.Length)
          {
            // The first entry is range-checked here; the loop below checks every other entry
            // against its predecessor.
            if (inst_[0] < 0 || inst_[0] >= shape_p.Size)
              throw new ExpressionError("Array 'inst' contains an invalid index");

            bool isOk = true;
            long size = shape_p.Size;

            // inst must be in range and strictly increasing, which also rules out duplicate
            // indexes. Transpose and Slice rely on this ordering.
            for (int i = 1; i < inst_.Length; ++i)
              isOk = isOk && (inst_[i] >= 0 && inst_[i] < size && inst_[i] > inst_[i - 1]);

            if (!isOk)
              throw new ExpressionError("Invalid array 'inst'");
          }
        }
        else
        {
          // Dense (or sparse identity) Inst case

          if (shape_p.Size != ptrb_.Length - 1L)
            throw new ExpressionError("Array 'ptrb' in expression has wrong length");

        }
      }
      else
      {
        // Without a shape there is nothing to check inst against, so inst must be absent.
        if (inst_ != null)
          throw new ExpressionError("Undefined expression shape");
      }

      // check array ptrb
      if (ptrb_[0] != 0)
        throw new ExpressionError("Invalid 'ptrb' argument in expression");

      bool isSorted = true;

      // ptrb must be non-decreasing; equal neighbours are allowed and mean a record with no
      // nonzeros.
      for (int i = 0; i < n_inst; ++i)
        isSorted = isSorted && !(ptrb_[i] > ptrb_[i + 1]);

      if (!isSorted)
        throw new ExpressionError("Invalid 'ptrb' argument in expression");

      // check array subj
      bool hasValidSubj = true;

      // Every subj entry must refer to an element inside the combined variables.
      for (long i = 0; i < nnz; ++i)
        hasValidSubj = hasValidSubj && (subj_[(int)i] >= 0 && subj_[(int)i] < varsize);

      if (!hasValidSubj)
        throw new ExpressionError("Invalid 'subj' argument in expression");
    }

    /// <summary>
    /// The model is taken from the first variable only; a null or empty array gives null.
    /// </summary>
    private static Model ExtractModel(Variable[] v)
    {
      if (v != null &&
          v.Length > 0)
        return v[0].GetModel();
      else
        return null;
    }
  } // class Expr
} // namespace
