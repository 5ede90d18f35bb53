using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
  public class FlatExpr
  {
    /// <summary>
    /// Sparse index: contains the linearised keys (row major ordering) of the non zero
    /// instances in the expression shape. Null when every instance of the shape is present.
    /// </summary>
    public long[] Inst;
    /// <summary>
    /// Expression shape (in row major order).
    /// </summary>
    public Set Shape;
    /// <summary>
    /// Number of non zeros in the current expression.
    /// </summary>
    public long Nnz;
    /// <summary>
    /// Linear coefficient non zero value. Total size corresponds to Nnz
    /// </summary>
    public double[] Cof;
    /// <summary>
    /// Reference to the variables of the expression.
    /// </summary>
    public Variable[] X;
    /// <summary>
    /// Variable indexes of the non zero coefficients, parallel to Cof.
    /// </summary>
    public long[] Subj;
    /// <summary>
    /// Start of each instance's terms in Subj and Cof; the last entry equals Nnz.
    /// </summary>
    public long[] Ptrb;
    /// <summary>
    /// Constant term of each instance, or null.
    /// </summary>
    public double[] Bfix;


    /// <summary>
    /// Makes a deep copy of the FlatExpr
    /// </summary>
    /// <param name="e">The expression to copy</param>
    public FlatExpr(FlatExpr e)
    {
      if (e.Bfix != null)
        Bfix = Tools.Arraycopy(e.Bfix);
      else
        Bfix = null;

      Ptrb = Tools.Arraycopy(e.Ptrb);
      Subj = Tools.Arraycopy(e.Subj);
      X = e.X;
      Cof = Tools.Arraycopy(e.Cof);
      Nnz = e.Nnz;
      Shape = e.Shape;
      Inst = e.Inst;
    }

    public FlatExpr(double[] bfix_, long[] ptrb_, long[] subj_, Variable[] x_, double[] cof_, Set shape_, long[] inst_)
    {
      if (bfix_ != null && bfix_.Length != ptrb_.Length - 1)
        throw new SparseFormatError("Mismatching lengths of bfix and ptrb");

      if (cof_ == null || subj_ == null || subj_.Length != cof_.Length)
        throw new SparseFormatError("Mismatching lengths of subj and cof");

      if (shape_ != null)
      {
        if (inst_ != null)
        {
          if (inst_.Length != ptrb_.Length - 1)
            throw new SparseFormatError("Mismatching lengths of inst and ptrb");
        }
        else
        {
          if (shape_.Size != ptrb_.Length - 1L)
            throw new SparseFormatError("Mismatching shape and ptrb");
        }
      }

      Bfix = bfix_;
      Ptrb = ptrb_;
      Subj = subj_;
      X = x_;
      Cof = cof_;
      Nnz = Ptrb[Ptrb.Length - 1];
      Shape = shape_;
      Inst = inst_;
    }

    public override String ToString()
    {
      evnerel.fusion.Utils.StringBuffer str = new evnerel.fusion.Utils.StringBuffer();

      str.A("FlatExpr:").Lf().A("+-----------------").Lf().A("")
         .A(Ptrb.Length).A("] = ").A(Ptrb).Lf()
         .A("| subj[").A(Subj.Length).A("] = ").A(Subj).Lf()
         .A("| cof [").A(Cof.Length).A("] = ").A(Cof).Lf()
         .A("| bfix[");
      if (Bfix != null)
      {
        str.A(Bfix.Length);
      }
      str.A("] = ").A(Bfix).Lf()
         .A("| inst[");
      if (Inst != null)
      {
        str.A(Inst.Length);
      }

      str.A("] = ").A(Inst).Lf()
         .A("+-----------------");

      return str.ToString();
    }
    public virtual int Size()
    {
        return Ptrb.Length - 1;
    }
  } // class FlatExpr
} // namespace
