namespace evnerel
{
  namespace fusion
  {
    /// <summary>
    /// Class implementing expressions involving a symmetric matrices.
    /// 
    /// All expressions SymmetricExpr are symmetric and the dimensions are all square.
    /// 
    /// This class is immutable.
    /// </summary>
    public class SymmetricExpr
    {
      private Variable[] Xs;
      private SymmetricMatrix B;
      private SymmetricMatrix[] Ms;
      private int N;

      /// <summary>
      /// Constructor of a semi-definite expression Expr representing an expression
      /// of the form
      ///         B + sum_i(Ms[i]*Xs[i])
      /// </summary>
      protected internal SymmetricExpr(int n, SymmetricMatrix[] Ms, Variable[] xs, SymmetricMatrix b)
      {
        N = n;
        // The arrays are stored as given and shared between expressions, so they must never be
        // changed in place.
        this.Ms = Ms;
        Xs = xs;
        B = b;
      }

      /// <summary>
      /// Adds a symmetric matrix m to a semi-symmetric expression e.
      /// </summary>
      /// <param name="e">A semi-symmetric expression to add m to</param>
      /// <param name="m">A symmetric matrix to add to e</param>
      /// <returns>The given expression incremented by the matrix m</returns>
      protected internal static SymmetricExpr Add(SymmetricExpr e, SymmetricMatrix m)
      {
        if (e.N != m.Getdim()) throw new DimensionError("Dimension does not match");

        // With no constant yet, m itself becomes the constant.
        return new SymmetricExpr(e.N, e.Ms, e.Xs, e.B != null ? e.B.Add(m) : m);
      }

      /// <summary>
      /// Multiply a symmetric expression with a number
      /// </summary>
      /// <param name="e">Semi-symmetric expression to multiply by a number</param>
      /// <param name="v">Value to multiply expression with</param>
      /// <returns>A expression semi-symmetric expression equal ot v*e</returns>
      protected internal static SymmetricExpr Mul(SymmetricExpr e, double v)
      {
        var n = e.N;
        SymmetricMatrix[] Ms1 = new SymmetricMatrix[e.Ms.Length];

        for (int i = 0; i < Ms1.Length; ++i)
          Ms1[i] = e.Ms[i].Mul(v);
        // Scaling changes only the coefficient matrices and the constant, so the variable array is
        // reused.
        Variable[] xs1 = e.Xs;
        var b1 = e.B != null ? e.B.Mul(v) : null;

        return new SymmetricExpr(n, Ms1, xs1, b1);
      }

      /// <summary>
      /// Add two symmetric expressions
      /// </summary>
      /// <param name="lhs">Semi-symmetric expression to add to</param>
      /// <param name="rhs">Semi-symmetric expression to add to expression</param>
      /// <returns>Two semi-symmetric expressions, i.e. their sum</returns>
      protected internal static SymmetricExpr Add(SymmetricExpr lhs, SymmetricExpr rhs)
      {
        if (lhs.N != rhs.N) throw new DimensionError("Mismatching dimensions of operands");

        // The lhs terms come first and the rhs terms follow, so Ms[i] stays paired with Xs[i];
        // with 2 lhs terms and 3 rhs terms, rhs term 0 lands at index 2 of 5.
        SymmetricMatrix[] ms = new SymmetricMatrix[lhs.Ms.Length + rhs.Ms.Length];
        Variable[] xs = new Variable[lhs.Xs.Length + rhs.Xs.Length];

        int n1 = lhs.Ms.Length;
        for (int i = 0, n = lhs.Ms.Length; i < n; ++i)
          ms[i] = lhs.Ms[i];
        for (int i = 0, n = rhs.Ms.Length; i < n; ++i)
          ms[i + n1] = rhs.Ms[i];

        int n2 = lhs.Xs.Length;
        for (int i = 0, n = lhs.Xs.Length; i < n; ++i)
          xs[i] = lhs.Xs[i];
        for (int i = 0, n = rhs.Xs.Length; i < n; ++i)
          xs[i + n2] = rhs.Xs[i];

        // A null B stands for a zero constant term: the sum keeps whichever constant exists and
        // calls Add only when both are present.
        var b1 = ((lhs.B == null) && (rhs.B == null)) ? null : ((lhs.B != null) && (rhs.B != null)) ? lhs.B.Add(rhs.B) : (lhs.B != null) ? lhs.B : rhs.B;

        return new SymmetricExpr(lhs.N, ms, xs, b1);
      }

      /// <summary>
      /// Convert a symmetric expression to a string
      /// </summary>
      /// <returns>A semi-symmetric expression as a string</returns>
      public override string ToString()
      {
        var buf = new Utils.StringBuffer();

        // Only the square dimension is printed, e.g. "SymmetricExpr( (3,3) )".
        buf.A("SymmetricExpr( (").A(N).A(",").A(N).A(") )");
        return buf.ToString();
      }
    }
  }
}
