/*
 * Builds linear expressions for products of constants with variables and expressions: scalar,
 * vector and matrix multiplication, inner (dot) products and outer products. Each result is a new
 * Expr made of a row pointer (row r's terms lie between ptrb[r] and ptrb[r+1]), variable indices,
 * coefficients, an optional constant per row, a shape and an optional array of flat positions for
 * the stored rows. When that position array is null, the rows fill the shape in order, as the
 * fallback in Inner_ shows. The public Mul overloads check for null arguments and shapes, then
 * delegate to one another, to Dot or to a DenseMatrix conversion, or fill the arrays directly. The
 * Dot_ helpers turn constant operands into flat indices and pass them to Inner_, which merge-joins
 * them with the operand's rows into one scalar row.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public sealed partial class Expr : Expression
  {
    /// <summary>
    /// Computes M*E, where M is a dense mdimi x mdimj array in row-major order and E is an edimi x
    /// edimj expression whose rows are stored densely in row-major order. Output row (ii,jj)
    /// gathers every term of E[kk,jj] scaled by M[ii,kk] for kk &lt; edimi, so M's column count
    /// must equal edimi. Terms that share a variable are not merged.
    /// </summary>
    private static Expression Mul_DMatrix_2DDExpr(long[] eptrb, long[] esubj, double[] ecof, double[] ebfix, Variable[] x, Set rshape, int edimi, int edimj, double[] mcof, int mdimi, int mdimj)
  {
    Expression return_1;
    int nalloc = mdimi;
    int nnz = edimj;
    long nnz_2 = (long)nalloc * nnz;
    var aptrb_3 = new long[nnz_2 + 1];
    // Each term of E lands in exactly one output row for every ii, so mdimi copies of the input
    // terms fill these arrays exactly.
    var asubj_5 = new long[esubj.Length * mdimi];
    var acof_7 = new double[esubj.Length * mdimi];
    double[] abfix_9 = null;
    long p_11 = 0;
    int q_13 = 0;

    // Rows come out in row-major order (ii outer, jj inner), so q_13 is the flat index of the
    // output row and aptrb_3[0] stays 0.
    for (int ii = 0; ii < mdimi; ++ii) { 
      for (int jj = 0; jj < edimj; ++jj) { 
        for (int kk = 0; kk < edimi; ++kk)
    {
      // Weight M[ii,kk]; for example, with mdimj=3, row ii=1 and kk=2 it reads mcof[5].
      double w_15 = mcof[mdimj * ii + kk];
      for (long nz = eptrb[kk*edimj+jj]; nz < eptrb[kk*edimj+jj+1]; ++nz)
      {
        acof_7[(int)(p_11)] = (w_15 * ecof[(int)(nz)]);
        asubj_5[(int)(p_11)] = esubj[(int)(nz)];
        p_11 = p_11 + 1;
      }
    }
        aptrb_3[q_13+1] = p_11;
        ++q_13;
      }
    }

    // The constant part is built only when E has constants; otherwise the result carries a null
    // constant array.
    if (ebfix != null)
    {
      abfix_9 = new double[nnz_2];
      int q2_19 = 0;

      for (int ii = 0; ii < mdimi; ++ii) { 
        for (int k = 0; k < edimj; ++k) { 
          for (int j = 0; j < edimi; ++j)
      {
        // Accumulates sum_j M[ii,j]*Ebfix[j,k]. This is the same product as the terms above,
        // applied to the constants; the array starts at zero.
        abfix_9[q2_19] = (double)(abfix_9[q2_19] + ebfix[j*edimj+k] * mcof[mdimj*ii+j]);
      }
      ++q2_19;
        }
      }
    }
    return_1 = new Expr(aptrb_3, x, asubj_5, acof_7, abfix_9, rshape, null);
    return return_1;
  }


    /// <summary>
    /// Computes E*M, where E is an edimi x edimj expression with dense row-major rows and M is a
    /// dense mdimi x mdimj array. Output row (ii,jj) gathers the terms of E[ii,kk] scaled by
    /// M[kk,jj] for kk &lt; mdimi, so edimj must equal mdimi.
    /// </summary>
    private static Expression Mul_2DDExpr_DMatrix(long[] eptrb, long[] esubj, double[] ecof, double[] ebfix, Variable[] x, Set rshape, int edimi, int edimj, double[] mcof, int mdimi, int mdimj)
  {
    Expression return_1;
    var aptrb_3 = new long[edimi*mdimj+1];
    var aptrc_5 = (long[])null;
    // The terms of row ii of E are copied once for each of the mdimj output columns, which is why
    // esubj.Length*mdimj entries suffice.
    var asubj_6 = new long[esubj.Length * mdimj];
    var acof_8 = new double[esubj.Length * mdimj];
    double[] abfix_10 = null;
    int p_12 = 0;
    int q_14 = 0;

    for (int ii = 0; ii < edimi; ++ii) { 
      for (int jj = 0; jj < mdimj; ++jj)
    {
      // Offset of input row ii in E's flat row order, used to reach E[ii,kk] as i1_17+kk.
      int i1_17 = ii*edimj;
      // Each output row starts where the previous one ended, then grows by the term count of every
      // E[ii,kk] it absorbs.
      aptrb_3[q_14+1] = aptrb_3[q_14];
      for (int kk = 0; kk < mdimi; ++kk)
      {
        aptrb_3[q_14+1] = (long)(aptrb_3[q_14+1] + (eptrb[i1_17+kk+1] - eptrb[i1_17+kk]));
        double w_18 = mcof[mdimj * kk + jj];
        for (long y_20 = eptrb[i1_17+kk]; y_20 < eptrb[i1_17+kk+1]; ++y_20)
        {
          asubj_6[(int)(p_12)] = esubj[(int)(y_20)];
          acof_8[(int)(p_12)] = (ecof[(int)(y_20)] * w_18);
          ++p_12;
        }
      }
        ++q_14;
    }}

    // The constant of row (ii,jj) is the matching dot product of E's constants in row ii with
    // column jj of M.
    if (ebfix != null)
    {
      abfix_10 = new double[edimi * mdimj];
      int p1_24 = 0;

      for (int i = 0; i < edimi; ++i) { 
        for (int j = 0; j < mdimj; ++j)
    {
      int i1_25 = i*edimj;
      for (int k = 0; k < mdimi; ++k)
      {
        abfix_10[p1_24] = (double)(abfix_10[p1_24] + ebfix[i1_25+k] * mcof[mdimj*k+j]);
      }
      ++p1_24;
    }
      }
    }
    // Passes a null position array because every output row position is present.
    return_1 = new Expr(aptrb_3, x, asubj_6, acof_8, abfix_10, rshape, aptrc_5);
    return return_1;
  }


    /// <summary>
    /// Multiplies a scalar expression (one row holding esubj, ecof and ebfix[0]) by the matrix mx.
    /// The result has one row per stored matrix entry, and each row copies all the scalar's terms
    /// scaled by that entry.
    /// </summary>
    private static Expression Mul_0DExpr_Matrix(long[] esubj, double[] ecof, double[] ebfix, Variable[] x, Matrix mx)
  {
    Expression return_1 = null;
    int rdim = mx.NumRows();
    int cdim = mx.NumColumns();
    long nnz = mx.NumNonzeros();
    double[] mval_8;
    int[] msubi_10 = null;
    int[] msubj_12 = null;
    // Row starts step by esubj.Length, because every output row holds exactly that many terms.
    var ptrb_14 = evnerel.fusion.Utils.Tools.Range(0,nnz*esubj.Length+1,1*esubj.Length);
    var subj_16 = new long[nnz*esubj.Length];
    var cof_18 = new double[nnz*esubj.Length];
    double[] bfix_20 = null;
    long[] ardims_22 = null;

    // For a dense matrix, every element is a row and the position array stays null. For a sparse
    // one, positions are flat indices row*cdim+col of each stored entry.
    if (! mx.IsSparse())
    {
      mval_8 = mx.GetDataAsArray();
    }
    else
    {
      msubi_10 = new int[nnz];
      msubj_12 = new int[nnz];
      mval_8 = new double[nnz];
      ardims_22 = new long[nnz];
      mx.GetDataAsTriplets(msubi_10,msubj_12,mval_8);
      for (int k = 0; k < msubi_10.Length; ++k)
      ardims_22[k] = (long)(((long)msubi_10[k] * (long)cdim) + msubj_12[k]);
    }
    int aidx_24 = 0;
    for (long i = 0; i < nnz; ++i)
    {
      // Row i repeats the scalar's variable list with coefficients multiplied by the i-th matrix
      // value.
      for (int j = 0; j < esubj.Length; ++j)
    {
      subj_16[aidx_24] = esubj[j];
      cof_18[aidx_24] = (ecof[j] * mval_8[i]);
      ++aidx_24;
    }
    }
    if (ebfix != null)
    {
      bfix_20 = new double[nnz];
      for (long i = 0; i < nnz; ++i)
        bfix_20[i] = (double)(mval_8[i] * ebfix[0]);
    }
    return_1 = new Expr(ptrb_14, x, subj_16, cof_18, bfix_20, new NDSet(rdim,cdim), ardims_22);
    return return_1;
  }

  /// <summary>
  /// Multiply a variable by a constant.
  /// </summary>
  /// <param name="v">A variable</param>
  /// <param name="vals2">An array with dense data for the constant matrix</param>
  public static Expression Mul(Variable v, double[,] vals2)
  {
    // Both operands must be non-null; the check runs before any shape is inspected.
    if (vals2 == null || v == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }
    // A matrix with no rows yields an expression with a single empty row (row pointer [0,0]) and
    // no shape argument.
    if (vals2.GetLength(0) == 0)
    {
      long[] ptrb = new long[2];
      var ptre = new long[0];
      var cof = new double[0];
      return new Expr(ptrb, new Variable[]{v}, ptre, cof, null, null, null, 1);
    }

    // Otherwise the 2-D array is wrapped in a DenseMatrix and handled by Mul(Variable, Matrix).
    return Mul(v, (Matrix)new DenseMatrix(vals2));
  }
  /// <summary>
  /// Multiply a constant by a variable.
  /// </summary>
  /// <param name="vals2">An array with dense data for the constant matrix</param>
  /// <param name="v">A variable</param>
  public static Expression Mul(double[,] vals2, Variable v)
  {
    if (vals2 == null || v == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }

    // The array is wrapped in a DenseMatrix, so shape checks happen in Mul(Matrix, Variable).
    return Mul((Matrix)new DenseMatrix(vals2), v);
  }
  /// <summary>
  /// Multiply a variable by a scalar constant.
  /// </summary>
  /// <param name="v">A variable</param>
  /// <param name="val">A scalar constant</param>
  public static Expression Mul(Variable v, double val)
  {
    if (v == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }

    // Scalar multiplication is commutative, so this forwards to Mul(double, Variable).
    return Mul(val, v);
  }
  /// <summary>
  /// Multiply a constant by a variable.
  /// </summary>
  /// <param name="val">The constant</param>
  /// <param name="v">A variable</param>
  public static Expression Mul(double val, Variable v)
  {
    if (v == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }

    // Builds one row per variable element, each holding a single term: element i with coefficient
    // val. The result keeps the variable's shape.
    var preval_0 = val;
    var var_1 = v;
    var ptrb_2 = Tools.Range(0,var_1.Shape().Size+1);
    // A vector of length Size filled with val. It goes in the coefficient position of the Expr
    // constructor, while ptre_4 holds the variable indices 0..Size-1.
    var subj_3 = Tools.Makevector(preval_0,(int)var_1.Shape().Size);
    var ptre_4 = Tools.Range(0,var_1.Shape().Size);
    var cof_5 = (double[])null;
    return new Expr(ptrb_2,new Variable[]{v},ptre_4,subj_3,cof_5,var_1.Shape(),null);
  }
  /// <summary>
  /// Multiply a constant vector/matrix by a variable.
  /// </summary>
  /// <param name="vals">The constant vector/matrix</param>
  /// <param name="v">A variable</param>
  public static Expression Mul(double[] vals, Variable v)
  {
    if (v == null || vals == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }

    var val_0 = vals;
    var var_1 = v;
    // A one-element or one-dimensional variable is handled by Mul(Variable, double[]); that covers
    // every 1-D case, so the Dot branch below is reached only by variables that are neither.
    if (var_1.Shape().Size == 1 || var_1.Shape().Nd == 1)
    {
      return Mul(var_1,val_0);
    }
    else
    if(v.Shape().Nd == 1 && v.Shape().Dim(0) == vals.Length)
    {
      return Dot(v, vals);
    }
    else
    if (var_1.Shape().Nd == 2)
    {

      // For a 2-D variable V this computes vals^T*V, so vals must have one entry per row of V.
      if (var_1.Shape().Dim(0) != val_0.Length)
      {
        throw new DimensionError("Dimensions of operands do not match");
      }
      else
      {
        var acc_0 = var_1.Shape().Dim(0);
        var acc_1 = var_1.Shape().Dim(1);
        // Each of the acc_1 output rows (one per column of V) holds acc_0 terms, so row starts are
        // multiples of acc_0.
        var ptrb_2 = Tools.Range(0,(acc_1+1)*acc_0,acc_0);
        var subj_3 = new double[var_1.Shape().Size];
        // The coefficient array is vals repeated once per output row, matching the term order
        // below.
        for (long i = 0; i < acc_1; ++i)
          Tools.Arraycopy(val_0,0,subj_3,i*acc_0,acc_0);
        int p_cof_4idx = 0;
        // A growable index buffer that starts at 1024 entries, doubles when full and is trimmed to
        // the used length afterwards.
        var p_cof_4 = new long[1024];
        for (long i_7 = 0; i_7 < acc_1; ++i_7)
        {
        for (long j_10 = 0; j_10 < acc_0; ++j_10)
        {
          if (p_cof_4idx >= p_cof_4.Length)
          {
            var grown = new long[p_cof_4.Length*2];
            Array.Copy(p_cof_4,0,grown,0,p_cof_4.Length);
            p_cof_4 = grown;
          }
          // Column i_7 takes element (j_10,i_7) of V, flat index j_10*acc_1+i_7. For example, with
          // V of 3x2, row 0 gets indices 0,2,4 and row 1 gets 1,3,5, each with coefficients
          // vals[0..2].
          p_cof_4[p_cof_4idx] = ((j_10*acc_1) + i_7);
          ++p_cof_4idx;
        }
      }
        if (p_cof_4.Length > p_cof_4idx) { var trimmed = new long[p_cof_4idx]; System.Array.Copy(p_cof_4,0,trimmed,0,p_cof_4idx); p_cof_4 = trimmed; }
        var ptre_13 = p_cof_4;
        var cof_14 = (double[])null;
        // Passes no shape and a trailing 1, like the other vector results in this file.
        return new Expr(ptrb_2,new Variable[]{var_1},ptre_13,subj_3,cof_14,null,null,1);

      }
    }
    else
    {
      throw new DimensionError("Dimensions of operands do not match");
    }
  }
  /// <summary>
  /// Multiply a variable by a constant vector/matrix.
  /// </summary>
  public static Expression Mul(Variable v, double[] vals)
  {
    if (v == null || vals == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }

    var var_0 = v;
    var val_1 = vals;
    // An empty variable gives a single empty row.
    if (var_0.Shape().Size == 0)
    {
      long[] ptrb_2 = new long[2];
      long[] ptre_3 = new long[0];
      double[] subj_4 = new double[0];
      return new Expr(ptrb_2,new Variable[]{v},ptre_3,subj_4,null,null,null,1);
    }
    else
    if (var_0.Shape().Size == 1)
    {
      // A one-element variable gives one row per entry of vals. Every row refers to variable
      // element 0 (the all-zero index vector), with coefficient vals[k].
      var ptrb_2 = Tools.Range(0L,val_1.Length+1);
      var ptre_3 = Tools.Makevector(0L,val_1.Length);
      var subj_4 = Tools.Arraycopy(val_1);
      var cof_5 = (double[])null;
      return new Expr(ptrb_2,new Variable[]{v},ptre_3,subj_4,cof_5,null,null,1);
    }
    else
    if (v.Shape().Nd == 1 && v.Shape().Dim(0) == vals.Length)
    {
      return Dot(v, vals);
    }
    else
    if (var_0.Shape().Nd == 2)
    {

      // For a 2-D variable V this computes V*vals, so vals must have one entry per column of V.
      if (var_0.Shape().Dim(1) != val_1.Length)
      {
        throw new DimensionError("Dimensions of operands do not match");
      }
      else
      {

        var ptrb_2_idx = 0;
        var ptrb_2_0 = 0;
        var ptrb_2_1 = var_0.Shape().Size + var_0.Shape().Dim(1);
        var ptrb_2_2 = var_0.Shape().Dim(1);
        // The element count of the stepped range from ptrb_2_0 to ptrb_2_1 (exclusive), or 0 when
        // it is empty or the step is not positive. For example, with V of 2x3, the end is 9 and
        // the step is 3, giving 0,3,6: two rows of three terms each.
        var ptrb_2 = new long[(ptrb_2_0 < ptrb_2_1) && (ptrb_2_2 > 0) ? (ptrb_2_1 - ptrb_2_0 - 1)/ptrb_2_2+1 : 0];
        for (var i_0 = ptrb_2_0; i_0 < ptrb_2_1; i_0 += ptrb_2_2)
        {
          ptrb_2[ptrb_2_idx] = i_0;
          ptrb_2_idx++;
        }


        var ptre_3_idx = 0;
        var ptre_3_0 = 0;
        var ptre_3_1 = var_0.Shape().Size;
        // Variable indices 0..Size-1 in order: row i covers elements i*m..i*m+m-1 of V.
        var ptre_3 = new long[(ptre_3_0 < ptre_3_1) ? ptre_3_1 - ptre_3_0 : 0];
        for (var i_0 = ptre_3_0; i_0 < ptre_3_1; ++i_0)
        {
          ptre_3[ptre_3_idx] = i_0;
          ptre_3_idx++;
        }
        var subj_4 = new double[var_0.Shape().Size];
        var m_5 = var_0.Shape().Dim(1);
        for (int i = 0; i < var_0.Shape().Dim(0); ++i)
          Tools.Arraycopy(val_1,0,subj_4,i*m_5,m_5);
        var cof_6 = (double[])null;
        return new Expr(ptrb_2,new Variable[]{v},ptre_3,subj_4,cof_6,null,null,1);

      }
    }
    else
    {
      // Reached by a 1-D variable whose length differs from vals, or by a variable with more than
      // two dimensions.
      throw new DimensionError("Dimensions of operands do not match");
    }
  }
  /// <summary>
  /// Multiply a variable by a matrix (constant).
  /// </summary>
  public static Expression Mul(Variable v, Matrix mx)
  {

    // Computes V*M for a constant matrix M. A one-element 1-D variable is treated as a scalar and
    // passed to Mul(Matrix, Variable).
    if (v == null || mx == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }
    var var_0 = v; var mx_1 = mx; var mxrdim_2 = mx.NumRows(); var mxcdim_3 = mx.NumColumns(); var mxnnz_4 = mx.NumNonzeros();
    int acols_5, arows_6;
    if(v.Shape().Nd == 1 && v.Shape().Dim(0) == 1)
    {
      return Mul(mx, v);
    }
    else
    if (var_0.Shape().Nd == 1)
    {
      // A 1-D variable acts as a single row, so its length must equal M's row count (Dimi).
      if (mx_1.Dimi != var_0.Shape().Size)
      {
        throw new LengthError("Operand shapes do not match.");
      }
      else
      {
        acols_5 = 1;
        arows_6 = var_0.Shape().Dim(0);
      }
    }
    else
    if (var_0.Shape().Nd == 2)
    {

      if (mx.Dimi != v.Shape().Dim(1))
      {
        throw new LengthError("Operand shapes do not match.");
      }
      else
      {
        // acols_5 holds the number of rows of V and arows_6 its number of columns, which is the
        // inner dimension of the product.
        acols_5 = var_0.Shape().Dim(0);
        arows_6 = var_0.Shape().Dim(1);
      }

    }
    else
    {

      throw new LengthError("Variable must be one- or two-dimensional.");
    }
    // build sparsity pattern
    var resshape_9 = acols_5;
    var mresi_10 = mxcdim_3;
    var vi_12 = (Set)null;
    // A 1-D variable yields a 1-D result of length equal to M's column count; a 2-D one yields
    // (rows of V) x (columns of M).
    if (v.Shape().Nd == 1)
    {
      vi_12 = new IntSet(mresi_10);
    }
    else
    {
      vi_12 = new NDSet(resshape_9,mresi_10);
    }
    if (! mx.IsSparse())
    {

      var mval_14 = mx.GetDataAsArray();

      var ptrb_15_idx = 0;
      var ptrb_15_0 = 0;
      // Output row (i,k) holds arows_6 terms, so row starts step by arows_6. For example, with V
      // of 2x3 and M of 3x2, the end is 13 and the start values are 0,3,6,9,12: four rows of three
      // terms.
      var ptrb_15_1 = (long)resshape_9*(long)mresi_10*arows_6+1;
      var ptrb_15_2 = arows_6;
      var ptrb_15 = new long[(ptrb_15_0 < ptrb_15_1) && (ptrb_15_2 > 0) ? (ptrb_15_1 - ptrb_15_0 - 1)/ptrb_15_2+1 : 0];
      for (var i_0 = ptrb_15_0; i_0 < ptrb_15_1; i_0 += ptrb_15_2)
      {
        ptrb_15[ptrb_15_idx] = i_0;
        ptrb_15_idx++;
      }


      int p_subj_16idx = 0;
      var p_subj_16 = new long[1024];
      for (long i_19 = 0; i_19 < resshape_9; ++i_19)
      {
        for (long k_21 = 0; k_21 < mresi_10; ++k_21)
        {
          for (long j_23 = 0; j_23 < arows_6; ++j_23)
          {
            if (p_subj_16idx >= p_subj_16.Length)
            {
              var grown = new long[p_subj_16.Length*2];
              Array.Copy(p_subj_16,0,grown,0,p_subj_16.Length);
              p_subj_16 = grown;
            }
            // Row (i,k) refers to all elements of row i of V, flat indices i*arows_6+j; the k loop
            // only repeats them for each output column.
            p_subj_16[p_subj_16idx] = (long)((long)i_19 * (long)arows_6 + j_23);
            ++p_subj_16idx;
          }
        }
      }
      if (p_subj_16.Length > p_subj_16idx) { var trimmed = new long[p_subj_16idx]; System.Array.Copy(p_subj_16,0,trimmed,0,p_subj_16idx); p_subj_16 = trimmed; }
      var ptre_26 = p_subj_16;


      int p_cof_27idx = 0;
      var p_cof_27 = new double[1024];
      for (long i_30 = 0; i_30 < resshape_9; ++i_30)
      {
      for (long k_32 = 0; k_32 < mresi_10; ++k_32)
      {
      for (long j_34 = 0; j_34 < arows_6; ++j_34)
      {
        if (p_cof_27idx >= p_cof_27.Length)
        {
          var grown = new double[p_cof_27.Length*2];
          Array.Copy(p_cof_27,0,grown,0,p_cof_27.Length);
          p_cof_27 = grown;
        }
        // The coefficient of V[i,j] in output (i,k) is M[j,k], read row-major from the dense data.
        p_cof_27[p_cof_27idx] = mval_14[j_34*mxcdim_3+k_32];
        ++p_cof_27idx;
      }}}
      if (p_cof_27.Length > p_cof_27idx) { var trimmed = new double[p_cof_27idx]; System.Array.Copy(p_cof_27,0,trimmed,0,p_cof_27idx); p_cof_27 = trimmed; }
      var cof_37 = p_cof_27;
      return new Expr(ptrb_15,new Variable[]{var_0},ptre_26,cof_37,null,vi_12,null);

    }
    else
    {

      // An empty sparse matrix falls to the final branch, which returns zero rows and an empty
      // position array.
      if (mxnnz_4 > 0)
      {

        var subi_9 = new int[mxnnz_4];
        var subj_10 = new int[mxnnz_4];
        var cof_11 = new double[mxnnz_4];

        var msubcalc_12_idx = 0;
        var msubcalc_12_0 = 0;
        var msubcalc_12_1 = mxnnz_4;
        // Identity permutation 0..nnz-1. It is reordered by column index so the entries of each
        // matrix column become adjacent without moving the triplet arrays.
        var msubcalc_12 = new long[(msubcalc_12_0 < msubcalc_12_1) ? msubcalc_12_1 - msubcalc_12_0 : 0];
        for (var i_0 = msubcalc_12_0; i_0 < msubcalc_12_1; ++i_0)
        {
          msubcalc_12[msubcalc_12_idx] = i_0;
          msubcalc_12_idx++;
        }


        mx.GetDataAsTriplets(subi_9, subj_10, cof_11);
        // Bucket sorting over the column range is chosen when entries outnumber columns; otherwise
        // a general argsort is used.
        if (mxnnz_4 > mxcdim_3)
        {
          Sort.Argbucketsort(msubcalc_12, subj_10, 0, mxnnz_4, 0, mxcdim_3);
        }
        else
        {
          Sort.Argsort(msubcalc_12, subj_10, 0, mxnnz_4, false);
        }
        var rownz_13 = 0;
        if (mxnnz_4 > 0)
        {
          rownz_13 = 1;
          for (var k = 1; k < mxnnz_4; ++k)
            rownz_13 = rownz_13 + (subj_10[(int)(msubcalc_12[k])] > subj_10[(int)(msubcalc_12[k-1])] ? 1 : 0);
        }

        // Only columns of M that have entries produce rows, so the result is stored sparsely with
        // one row per (row of V, nonempty column).
        var aptrb_14 = resshape_9*rownz_13;
        var ptrb_15 = new long[aptrb_14+1];
        var ptre_16 = new long[aptrb_14];
        var subj_17 = new long[mxnnz_4*resshape_9];
        var cof_18 = new double[mxnnz_4*resshape_9];
        int pptr_19 = 0, nz_ptr_20 = 0;

        for (var kk = 0; kk < resshape_9; ++kk)
        {
        var k1_21 = 0;
        while (k1_21 < mxnnz_4)
        {
          // Each pass of this loop takes one run of entries sharing column subjk_22 and turns it
          // into one output row.
          var subjk_22 = subj_10[msubcalc_12[k1_21]];
          var k0_24 = k1_21;
          var k1_25 = k1_21;
          while(k1_25 < mxnnz_4 && subj_10[(int)(msubcalc_12[k1_25])] == subj_10[(int)(msubcalc_12[k1_21])])
            ++k1_25;
          for (var pp = k0_24; pp < k1_25; ++pp)
          {
            // Entry M[r,c] contributes V[kk,r], at flat index kk*arows_6+r, with coefficient
            // M[r,c].
            subj_17[(int)(nz_ptr_20)] = (long)kk* (long)arows_6+ subi_9[(int)(msubcalc_12[pp])];
            cof_18[(int)(nz_ptr_20)] = cof_11[(int)(msubcalc_12[pp])];
            ++nz_ptr_20;
          }

          ptrb_15[pptr_19+1] = nz_ptr_20;
          // The position of output element (kk, column) in the result shape, in row-major order.
          ptre_16[pptr_19] = (long)((long)kk * (long)mresi_10 + subjk_22);
          ++pptr_19;
          k1_21 = k1_25;
        }
        }
        return new Expr(ptrb_15,new Variable[]{var_0},subj_17,cof_18,null,vi_12,ptre_16);

      }
      else
      {
        return new Expr(new long[1],new Variable[]{var_0},new long[0],new double[0],null,vi_12,new long[0]);
      }
    }
  }
  /// <summary>
  /// Multiply a matrix (constant) by a variable.
  /// </summary>
  public static Expression Mul(Matrix mx, Variable v)
  {
    if (v == null || mx == null)
    {
      throw new System.ArgumentNullException("Arguments for mul may not be null");
    }
    // Computes M*V. mcols_6 is the row count of V, which must equal M's column count, and acols_7
    // is V's column count (1 for a vector).
    var sh_0 = v.Shape();
    var mxrdim_2 = mx.NumRows();
    var mxcdim_3 = mx.NumColumns();
    int mcols_6, acols_7;
    if (sh_0.Nd == 1)
    {
      mcols_6 = sh_0.Dim(0);
      acols_7 = 1;
    }
    else
    if (sh_0.Nd == 2)
    {
      mcols_6 = sh_0.Dim(0);
      acols_7 = sh_0.Dim(1);
    }
    else
    {
      throw new LengthError("Operand shapes do not match.");
    }
    // build sparsity pattern
    var cofi_9 = mxrdim_2;
    var cofj_10 = acols_7;
    var res_11 = (Expression)null;
    var vi_12 = (Set)null;
    // A one-element 1-D variable is treated as a scalar, so the result takes M's own shape.
    if(v.Shape().Nd == 1 && v.Shape().Dim(0) == 1)
    {
      vi_12 = new NDSet(mxrdim_2,mxcdim_3);
    }
    else
    if (v.Shape().Nd == 1)
    {
      vi_12 = new IntSet(cofi_9);
    }
    else
    {
      vi_12 = new NDSet(cofi_9,cofj_10);
    }
    if(v.Shape().Nd == 1 && v.Shape().Dim(0) == 1)
    {


      // In the scalar case each stored matrix entry becomes one row with a single term on variable
      // element 0 and coefficient equal to that entry.
      if (mx.IsSparse())
      {
        var subi_14 = new int[mx.NumNonzeros()];
        var subj_15 = new int[mx.NumNonzeros()];
        var cof_16 = new double[mx.NumNonzeros()];
        mx.GetDataAsTriplets(subi_14, subj_15, cof_16);

        var t_artmp_18idx = 0;
var t_artmp_18 = new long[subj_15.Length];
for (var i_20 = 0; i_20 < subj_15.Length; ++i_20)
{
 // Flat position row*cols+col of each stored entry; for example, entry (1,2) of a matrix with 3
 // columns goes to position 5.
 t_artmp_18[t_artmp_18idx] = (long)((long)subi_14[i_20]*(long)mxcdim_3+subj_15[i_20]); ++t_artmp_18idx;
}
          var ardims_21 = t_artmp_18;
        var ptrb_22 = Tools.Range(0,(long)mx.NumNonzeros()+1);
        var ptre_23 = new long[mx.NumNonzeros()];
        var cof_24 = cof_16;
        var bfix_25 = (double[])null;
        res_11 = new Expr(ptrb_22,new Variable[]{v},ptre_23,cof_24,bfix_25,vi_12,ardims_21);

      }
      else
      {

        var ptrb_14 = Tools.Range(0,(long)mx.NumNonzeros()+1);

        var t_fill_parm1_15idx = 0;
var t_fill_parm1_15 = new long[mx.NumNonzeros()];
// All-zero variable indices: every row refers to the single variable element.
for (var i_17 = 0; i_17 < mx.NumNonzeros(); ++i_17) { t_fill_parm1_15[t_fill_parm1_15idx] = 0L; ++t_fill_parm1_15idx; }
        var ptre_18 = t_fill_parm1_15;
        var cof_19 = mx.GetDataAsArray();
        var bfix_20 = (double[])null;
        res_11 = new Expr(ptrb_14,new Variable[]{v},ptre_18,cof_19,bfix_20,vi_12,null);

      }
    }
    else
    if(mxcdim_3 == mcols_6)
    {

      if (mx.IsSparse())
      {

        if (mx.NumNonzeros() > 0)
        {

          var subj_14 = new int[mx.NumNonzeros()];
          var subk_15 = new int[mx.NumNonzeros()];
          var cof_16 = new double[mx.NumNonzeros()];

          var cofcalc_17_ccnt = mx.NumNonzeros();
          mx.GetDataAsTriplets(subj_14, subk_15, cof_16);
          // Total term count: each stored entry appears once for every column of V.
          var rownz_18 = cof_16.Length*acols_7;
          var cofcount_19 = 0;
          // Counts runs of equal row index. This equals the number of distinct nonempty rows when
          // the triplets come grouped by row.
          for (var i = 0; i < cofcalc_17_ccnt; )
          {
            var ii_20 = subj_14[i];
            var i0_21 = i++;
            for (; i < cofcalc_17_ccnt && ii_20 == subj_14[i]; ++i);
            ++cofcount_19;
          }
          var aptrb_22 = cofcount_19*acols_7;

          var ptrb_23 = new long[aptrb_22+1];
          var ptre_24 = new long[aptrb_22];
          var subj_25 = new long[rownz_18];
          var cof_26 = new double[rownz_18];

          if (cofcount_19 > 0)
          {

            int pptr_29 = 0, nz_ptr_30 = 0;
            for (var i = 0; i < cofcalc_17_ccnt; )
            {
              var ii_31 = subj_14[i];
              var nextrow_32 = i + 1;
              for (; nextrow_32 < cofcalc_17_ccnt && ii_31 == subj_14[nextrow_32]; ++nextrow_32);
              for (var s = 0; s < acols_7; ++s)
              {
                // One output row (ii,s) per nonempty matrix row ii and column s of V. Its length
                // is the run length nextrow_32-i.
                ptrb_23[(int)(pptr_29+1)] = (long)(ptrb_23[(int)(pptr_29)] + (nextrow_32 - i));
                ptre_24[(int)(pptr_29)] = (long)((long)ii_31*(long)acols_7+s);
                for (var pp_33 = i; pp_33 < nextrow_32; ++pp_33)
                {
                  // Entry M[ii,k] contributes V[k,s], at flat index k*acols_7+s, with coefficient
                  // M[ii,k].
                  subj_25[(int)(nz_ptr_30)] = (long)((long)subk_15[pp_33]*(long)acols_7+s);
                  cof_26[(int)(nz_ptr_30)] = cof_16[pp_33];
                  ++nz_ptr_30;
                }

                ++pptr_29;
              }
              i = nextrow_32;
            }
          }

          // When every matrix row has entries, all result positions are present, so the position
          // array is dropped in favour of the implicit row-major order.
          if (ptre_24.Length == mxrdim_2*acols_7) { ptre_24 = null; }
          res_11 = new Expr(ptrb_23,new Variable[]{v},subj_25,cof_26,null,vi_12,ptre_24);

        }
        else
        {

          // A single-element row pointer [0] means zero stored rows, matching the empty position
          // array.
          var ptre_14 = new long[1];
          res_11 = new Expr(ptre_14,new Variable[]{v},new long[0],new double[0],null,vi_12,new long[0]);

        }
      }
      else
      {

        // The dense product has rows*acols rows, each with one term per matrix column. The step
        // falls back to 1 so a zero-column matrix does not give a zero step.
        var nzcount_14 = mxrdim_2*acols_7*mxcdim_3;
        var cof_15 = mx.GetDataAsArray();
        var ptrb_16 = Tools.Range(0,nzcount_14+1,(mxcdim_3 > 0) ? mxcdim_3 : 1);
        var subj_22 = new long[nzcount_14];
        var cof_23 = new double[nzcount_14];
        int p_subj_22idx = 0;
        for (int i_25 = 0; i_25 < mxrdim_2; ++i_25)
        {
        for (int j_27 = 0; j_27 < acols_7; ++j_27)
        {
        for (int s_29 = 0; s_29 < mxcdim_3; ++s_29)
        {
          // For example, with M of 2x3 and V of 3x2, output row (1,0) refers to V elements 0,2,4
          // with coefficients M[1,0], M[1,1] and M[1,2].
          subj_22[(int)(p_subj_22idx)] = (long)s_29 * (long)acols_7 + j_27;
          cof_23[(int)(p_subj_22idx)] = cof_15[(int)(i_25*mxcdim_3+s_29)];
          p_subj_22idx++;
        }}}
        var bfix_30 = (double[])null;
        res_11 = new Expr(ptrb_16,new Variable[]{v},subj_22,cof_23,bfix_30,vi_12,null);

      }
    }
    else
    {

      throw new LengthError("Operand shapes do not match.");
    }
    return res_11;
  }



    private static Expression Dot_(Matrix m, Expression expr)
  {
    // The expression must be 2-D with exactly the matrix's dimensions.
    if (m.NumRows() != expr.Shape().Dim(0) || m.NumColumns() != expr.Shape().Dim(1) || (m.NumRows()*m.NumColumns() != expr.Shape().GetSize()))
    {
      throw new DimensionError("Dimensions of operands do not match");
    }
    else
    {

      long nnz = m.NumNonzeros();
      var r_1 = new int[nnz];
      var c_2 = new int[nnz];
      var v_3 = new double[nnz];
      m.GetDataAsTriplets(r_1,c_2,v_3);
      var inst_4_idx = 0;
      var inst_4_0 = 0;
      var inst_4_1 = (long)nnz;
      var inst_4 = new long[(inst_4_0 < inst_4_1) ? inst_4_1 - inst_4_0 : 0];
      for (var i_0 = inst_4_0; i_0 < inst_4_1; ++i_0)
      {
        // Converts each stored entry to its row-major flat position, which is how Inner_ matches
        // entries against the expression's rows.
        inst_4[inst_4_idx] = (long)((long)r_1[i_0] * (long)m.NumColumns() + c_2[i_0]);
        inst_4_idx++;
      }
      // Eval flattens the expression into the arrays Inner_ reads: row pointer, terms, constants,
      // row positions and variables.
      var flat_1 = expr.Eval();
      return Inner_(inst_4,v_3,flat_1.Ptrb,flat_1.Subj,flat_1.Cof,flat_1.Bfix,flat_1.Inst,flat_1.X);

    }
  }



    private static Expression Dot_(Matrix m, Variable v)
  {
    // Same checks as the expression overload, applied to the variable's shape.
    if (m.NumRows() != v.Shape().Dim(0) || m.NumColumns() != v.Shape().Dim(1) || m.NumRows()*m.NumColumns() != v.Shape().GetSize())
    {
      throw new DimensionError("Dimensions of operands do not match");
    }
    else
    {

      long nnz = m.NumNonzeros();
      var r_1 = new int[nnz];
      var c_2 = new int[nnz];
      var v_3 = new double[nnz];
      m.GetDataAsTriplets(r_1,c_2,v_3);
      var inst_4_idx = 0;
      var inst_4_0 = 0;
      var inst_4_1 = (long)nnz;
      var inst_4 = new long[(inst_4_0 < inst_4_1) ? inst_4_1 - inst_4_0 : 0];
      for (var i_0 = inst_4_0; i_0 < inst_4_1; ++i_0)
      {
        inst_4[inst_4_idx] = (long)((long)r_1[i_0] * (long)m.NumColumns() + c_2[i_0]);
        inst_4_idx++;
      }
      // The result is sum over stored entries (r,c) of M[r,c]*V[r,c], as a single scalar row.
      return Inner_(inst_4,v_3,v);

    }
  }



    private static Expression Dot_(double[] a, Variable v)
  {
    if (v == null || a == null)
    {
      throw new System.ArgumentNullException("Arguments for dot may not be null");
    }
    // The variable must be a vector of exactly a.Length elements; both the first dimension and the
    // total size are checked.
    if (v.Shape().Dim(0) != a.Length || v.Shape().Size != a.Length)
    {
      throw new DimensionError("Dimensions of operands do not match");
    }
    else
    {
      // Positions 0..n-1 pair a[i] with variable element i.
      return Inner_(evnerel.fusion.Utils.Tools.Range(0,(long)a.Length),a,v);
    }
  }



    private static Expression Dot_(double[] a, Expression expr)
  {
    if (a == null || expr == null)
    {
      throw new System.ArgumentNullException("Arguments for dot may not be null");
    }
    // The expression must have a first dimension and a total size both equal to a.Length.
    if (expr.Shape().Dim(0) != a.Length || expr.Shape().Size != a.Length)
    {
      throw new DimensionError("Dimensions of operands do not match");
    }
    else
    {
      var flat_0 = expr.Eval();
      return Inner_(evnerel.fusion.Utils.Tools.Range(0,(long)a.Length),a,flat_0.Ptrb,flat_0.Subj,flat_0.Cof,flat_0.Bfix,flat_0.Inst,flat_0.X);
    }
  }



    private static Expression Dot_(NDSparseArray spm, Expression expr)
  {
    if (spm == null || expr == null)
    {
      throw new System.ArgumentNullException("Arguments for dot may not be null");
    }
    // The sparse array's dimensions must equal the leading dimensions of the expression, and any
    // further expression dimensions must be 1.
    for (int i = 0; i < spm.Dims.Length; ++i)
    {
      if (spm.Dims[i] != expr.Shape().Dim(i))
      {
        throw new DimensionError("Dimensions of operands do not match");
      }
    }
    for (int i = spm.Dims.Length; i < expr.Shape().Nd; ++i)
    {
      if (1 != expr.Shape().Dim(i))
      {
        throw new DimensionError("Dimensions of operands do not match");
      }
    }
    for (int i = 0; i < spm.Dims.Length; ++i)
    {
      if (spm.Dims[i] != expr.Shape().Dim(i))
      {
        throw new LengthError("Dimension mismatch");
      }
    }
    var flat_0 = expr.Eval();
    // The sparse array's stored positions and values go straight to Inner_.
    return Inner_(spm.Inst,spm.Cof,flat_0.Ptrb,flat_0.Subj,flat_0.Cof,flat_0.Bfix,flat_0.Inst,flat_0.X);
  }



    private static Expression Dot_(NDSparseArray spm, Variable v)
  {
    // Unlike the expression overload, the variable must have exactly as many dimensions as the
    // sparse array.
    if (v.Shape().Nd != spm.Dims.Length)
    {
      throw new LengthError("Dimension mismatch");
    }
    for (int i = 0; i < spm.Dims.Length; ++i)
    {
      if (spm.Dims[i] != v.Shape().Dim(i))
      {
        throw new LengthError("Dimension mismatch");
      }
    }
    return Inner_(spm.Inst,spm.Cof,v);
  }



    /// <summary>
    /// Builds a scalar with one term per stored entry: variable element minst[k] with coefficient
    /// mcof[k]. Both arrays are copied, so later changes by the caller do not affect the result.
    /// </summary>
    private static Expression Inner_(long[] minst, double[] mcof, Variable v)
  {
    var ptr_11 = new long[2];
    ptr_11[1] = mcof.Length;
    var subj_7 = evnerel.fusion.Utils.Tools.Arraycopy(minst);
    var cof_8 = evnerel.fusion.Utils.Tools.Arraycopy(mcof);
    var reshape_12 = Set.Scalar();
    return new Expr(ptr_11,new Variable[]{v},subj_7,cof_8,null,reshape_12,null);
  }




    /// <summary>
    /// Inner product of a sparse constant (sorted positions minst, values mval) with a flattened
    /// expression whose rows sit at positions einst_ (or 0..rows-1 when null). Matching positions
    /// are found by a merge join, which only finds every match when both position arrays are
    /// ascending.
    /// </summary>
    private static Expression Inner_(long[] minst, double[] mval, long[] eptrb, long[] esubj, double[] ecof, double[] ebfix, long[] einst_, Variable[] x)
  {
    int l_1 = minst.Length;
    var inst_2 = (einst_ != null) ? einst_ : evnerel.fusion.Utils.Tools.Range(0L,eptrb.Length-1);
    int cnt_3 = (int)(inst_2.Length);
    long nnz_8 = 0;
    int i_10 = 0, j_11 = 0;
    // First pass counts the terms of the matched rows so the output arrays can be allocated
    // exactly. For example, minst {1,4} against positions {0,1,2,4} matches rows 1 and 3.
    while (i_10 < l_1 && j_11 < cnt_3)
    {
      if (minst[i_10] < inst_2[j_11])
      {
        i_10++;
      }
      else
      {
        if (minst[i_10] > inst_2[j_11])
        {
          j_11++;
        }
        else
        {
          nnz_8 += (eptrb[(int)(j_11)+1] - eptrb[(int)(j_11)]);

          ++i_10;
          ++j_11;
        }
      }
    }
    var subj_12 = new long[nnz_8];
    var cof_13 = new double[nnz_8];
    var bfix_14 = new double[1];
    var ptr_15 = new long[2];
    ptr_15[1] = nnz_8;
    int p_16 = 0, i_17 = 0, j_18 = 0;
    while (i_17 < l_1 && j_18 < cnt_3)
    {
      if (minst[i_17] < inst_2[j_18])
      {
        i_17++;
      }
      else
      {
        if (minst[i_17] > inst_2[j_18])
        {
          j_18++;
        }
        else
        {
          // Second pass repeats the same merge and copies each matched row's terms, scaled by the
          // constant value at that position.
          for (long i_20 = eptrb[(int)(j_18)]; i_20 < eptrb[(int)(j_18)+1]; ++i_20)
          {
            subj_12[p_16] = esubj[(int)(i_20)];
            cof_13[p_16] = (ecof[(int)(i_20)] * mval[i_17]);
            ++p_16;
          }

          ++i_17;
          ++j_18;
        }
      }
    }
    // The constant is always allocated as one element and stays 0 when the expression has no
    // constants; otherwise it sums mval times each matched row's constant.
    if (ebfix != null)
    {
      int i1_22 = 0, j1_23 = 0;
      while (i1_22 < l_1 && j1_23 < cnt_3)
      {
        if (minst[i1_22] < inst_2[j1_23])
        {
          i1_22++;
        }
        else
        {
          if (minst[i1_22] > inst_2[j1_23])
          {
            j1_23++;
          }
          else
          {
            bfix_14[0] = (double)(bfix_14[0] + mval[i1_22] * ebfix[j1_23]);

            ++i1_22;
            ++j1_23;
          }
        }
      }
    }
    var reshape_24 = Set.Scalar();
    return new Expr(ptr_15,x,subj_12,cof_13,bfix_14,reshape_24,null);
  }


    /// Construct the expression `a*e^T`
    public static Expression Outer(double[] a, Expression e)
  {
    // Both tests check the same expression; the constant vector is not checked here.
    if (e.Shape().Nd != 1 || e.Shape().Nd != 1)
      throw new DimensionError("Arguments must be one-dimensional");

    {
      // The expression is flattened, and its first dimension, its arrays and the index list
      // 0..a.Length-1 are passed to Outer_.
      var flat_0 = e.Eval();
      var oneshape_4 = flat_0.Shape.Dim(0);
      var ptrb_7 = flat_0.Ptrb;
      var subj_8 = flat_0.Subj;
      var cof_9 = flat_0.Cof;
      var bfix_10 = flat_0.Bfix;
      var inst_11 = flat_0.Inst;
      var x_12 = flat_0.X;
      var val_15 = a;
      int rdims_16_idx = 0;
      var rdims_16_0 = 0;
      var rdims_16_1 = a.Length;
      var rdims_16 = new int[(rdims_16_0 < rdims_16_1) ? rdims_16_1 - rdims_16_0 : 0];
      for (int i_0 = rdims_16_0; i_0 < rdims_16_1; ++i_0)
      {
        rdims_16[rdims_16_idx] = i_0;
        rdims_16_idx++;
      }
      var rshape_17 = a.Length;
      // The final true argument is the only difference from Outer(Expression, double[]), which
      // passes false for the opposite operand order.
      return Outer_(oneshape_4, ptrb_7, subj_8, cof_9, bfix_10, inst_11, x_12, val_15, rdims_16, rshape_17, true);
    }
  }

  /// Construct the expression `e * a^T`
  public static Expression Outer(Expression e, double[] a)
  {
    if (e.Shape().Nd != 1 || e.Shape().Nd != 1)
      throw new DimensionError("Arguments must be one-dimensional");
    {
      var flat_0 = e.Eval();
      var oneshape_4 = flat_0.Shape.Dim(0);
      var ptrb_7 = flat_0.Ptrb;
      var subj_8 = flat_0.Subj;
      var cof_9 = flat_0.Cof;
      var bfix_10 = flat_0.Bfix;
      var inst_11 = flat_0.Inst;
      var x_12 = flat_0.X;
      var val_15 = a;
      int rdims_16_idx = 0;
      var rdims_16_0 = 0;
      var rdims_16_1 = a.Length;
      var rdims_16 = new int[(rdims_16_0 < rdims_16_1) ? rdims_16_1 - rdims_16_0 : 0];
      for (int i_0 = rdims_16_0; i_0 < rdims_16_1; ++i_0)
      {
        rdims_16[rdims_16_idx] = i_0;
        rdims_16_idx++;
      }
      var rshape_17 = a.Length;
      return Outer_(oneshape_4, ptrb_7, subj_8, cof_9, bfix_10, inst_11, x_12, val_15, rdims_16, rshape_17, false);
    }
  }

  /// Construct the expression `m * v^T`
  public static Expression Outer(Matrix m, Variable v)
  {
    // Accepts a 1-D variable, or a 2-D variable with a single column.
    if (v.Shape().Nd != 1)
      if (v.Shape().Nd != 2 || v.Shape().Dim(1) != 1)
        throw new DimensionError("Variable argument must be one-dimensional");
    // The constant must have exactly one column.
    if (m.Dimj != 1)
      throw new DimensionError("Constant matrix must be a column-vector");
    var m_0 = m;
    if (m_0 is DenseMatrix)
    {
      var mm_1 = (DenseMatrix)m_0;
      // A dense column passes all of its values with null row indices.
      return Outer_(v, v.Shape().Dim(0), mm_1.Data, null, mm_1.Data.Length, true);
    }
    else
    {
      var mm_1 = m_0;
      var r_2 = new int[mm_1.NumNonzeros()];
      var c_3 = new int[mm_1.NumNonzeros()];
      var mval_4 = new double[mm_1.NumNonzeros()];
      mm_1.GetDataAsTriplets(r_2,c_3,mval_4);
      // A sparse column passes only its stored values, together with their row indices and the
      // full row count Dimi.
      return Outer_(v, v.Shape().Dim(0), mval_4, r_2, mm_1.Dimi, true);
    }
  }
  }
}
