/*
 * Unit tests of the expression builders. Each test creates variables in a Model, combines them
 * with Expr methods and compares every element of the result with an expected linear form. Rows
 * flattens an expression through Eval() into one string per element. Check adds the shape and
 * compares the whole expression in one assertion. The static matrices A, Ad, S, B and St supply
 * known coefficients, and dense and sparse operands are tested side by side. The last tests read
 * Eval's raw arrays and the ToString text, and check the errors for mismatched shapes, indices and
 * models.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using evnerel.fusion;
using Xunit;

namespace evnerel.Tests
{
    // Expressions are checked through Eval(): each element of the shape is written as its linear
    // form, e.g. "2x[0]-y[1]+3" (terms by name, constant last, "0" for an absent instance).
    public class ExprTests
    {
        /// <summary>
        /// Reads the size of each dimension of a Set into an array, so that shapes compare as int[]
        /// values.
        /// </summary>
        internal static int[] Dims(Set s) => Enumerable.Range(0, s.Nd).Select(s.Dim).ToArray();

        /// <summary>
        /// Produces one string per element, in row-major shape order. Elements that the flat form
        /// does not list stay null and are written as "0" at the end.
        /// </summary>
        internal static string[] Rows(Expression e)
        {
            FlatExpr f = e.Eval();
            string[] rows = new string[f.Shape.GetSize()];
            // varsb holds where each variable's block starts in the joined index space. For X = [x
            // of size 2, y of size 2] it is [0, 2, 4], so Subj entry 3 is y's local index 1.
            long[] varsb = new long[f.X.Length + 1];
            for (int i = 0; i < f.X.Length; ++i) varsb[i + 1] = varsb[i] + f.X[i].Size();
            // Ptrb has one entry more than the rows it delimits. The terms of row r are the Subj
            // and Cof entries from Ptrb[r] up to Ptrb[r + 1].
            for (int r = 0; r + 1 < f.Ptrb.Length; ++r)
            {
                // Ordinal order sorts names by character code. Upper-case names such as X[..]
                // therefore come before lower-case ones, and the expected strings must follow that
                // order.
                var terms = new SortedDictionary<string, double>(StringComparer.Ordinal);
                for (long k = f.Ptrb[r]; k < f.Ptrb[r + 1]; ++k)
                {
                    int vi = 0;
                    while (varsb[vi + 1] <= f.Subj[k]) ++vi;
                    var sb = new evnerel.fusion.Utils.StringBuffer();
                    f.X[vi].ElementName(f.Subj[k] - varsb[vi], sb);
                    // Trim drops whitespace around the written name, so one element always gives
                    // the same key.
                    string name = sb.ToString().Trim();
                    // Terms that name the same element are summed: x + x arrives as two entries
                    // and ends as the single term 2x[0].
                    terms[name] = terms.GetValueOrDefault(name) + f.Cof[k];
                }
                // Coefficients within 1e-12 of zero are dropped. Cancelled terms such as x[0] -
                // x[0] vanish, and a row with nothing left becomes "0".
                string s = string.Concat(terms.Where(t => Math.Abs(t.Value) > 1e-12).Select(t => Term(t.Value, t.Key)));
                // The constant goes last, and only when Bfix exists and this row's value is
                // nonzero.
                if (f.Bfix != null && f.Bfix[r] != 0) s += Term(f.Bfix[r], "");
                // When Inst is set, the flat rows list only the stored instances and Inst[r] gives
                // each one's position in the shape; without Inst, row r is element r. A leading +
                // is cut, so "+2x[0]+1" becomes "2x[0]+1".
                rows[f.Inst == null ? r : f.Inst[r]] = s == "" ? "0" : s.TrimStart('+');
            }
            return rows.Select(x => x ?? "0").ToArray();
        }

        /// <summary>
        /// The magnitude is left out only for a coefficient of exactly 1 on a named element.
        /// Term(-1, "x[0]") gives "-x[0]", Term(2, "x[1]") gives "+2x[1]" and Term(1, "") gives
        /// "+1". G6 keeps six significant digits.
        /// </summary>
        static string Term(double v, string name) =>
            (v < 0 ? "-" : "+") + (Math.Abs(v) == 1 && name != "" ? "" : Math.Abs(v).ToString("G6", CultureInfo.InvariantCulture)) + name;

        /// <summary>
        /// Label, shape and rows go into one string on each side. A single Assert.Equal then checks
        /// the shape and every element, and a failure shows the whole expression next to the
        /// expected one.
        /// </summary>
        internal static void Check(string label, Expression e, int[] dims, params string[] rows) =>
            Assert.Equal($"{label} ({string.Join(",", dims)}): {string.Join(" ; ", rows)}",
                         $"{label} ({string.Join(",", Dims(e.GetShape()))}): {string.Join(" ; ", Rows(e))}");

        /// <summary>
        /// The same 2x3 coefficients serve as the double[,] A and as the dense Matrix Ad, so the
        /// array and Matrix overloads are checked against identical rows. S, B and St give the
        /// sparse and transposed partners.
        /// </summary>
        static readonly double[,] A = { { 1, 2, 3 }, { 4, 5, 6 } };
        static Matrix Ad => Matrix.Dense(A);
        static Matrix S => Matrix.Sparse(2, 3, new[] { 0, 0, 1 }, new[] { 0, 2, 1 }, new[] { 1.0, 2.0, 3.0 }); // [[1,0,2],[0,3,0]]
        static Matrix B => Matrix.Dense(new double[,] { { 1, 4 }, { 2, 5 }, { 3, 6 } });                     // A^T
        static Matrix St => Matrix.Sparse(3, 2, new[] { 0, 1, 2 }, new[] { 0, 1, 0 }, new[] { 1.0, 3.0, 2.0 }); // S^T
        /// <summary>
        /// Linear indices are row-major over (2, 3): index 1 is row 0, column 1, and index 5 is row
        /// 1, column 2.
        /// </summary>
        static NDSparseArray Nd23 => NDSparseArray.Make(new[] { 2, 3 }, new long[] { 1, 5 }, new[] { 7.0, 8.0 }); // (0,1)=7, (1,2)=8

        /// <summary>
        /// Each constant form takes the shape of its data, or of the size or set it is given; a
        /// scalar becomes shape (1).
        /// </summary>
        [Fact]
        public void ConstantsAndVariableAsExpr()
        {
            using (Model M = new Model("e1"))
            {
                Variable x = M.Variable("x", 2);
                Check("c", Expr.ConstTerm(2.5), new[] { 1 }, "2.5");
                Check("n,c", Expr.ConstTerm(3, -1.0), new[] { 3 }, "-1", "-1", "-1");
                Check("set,c", Expr.ConstTerm(Set.Make(2, 2), 4.0), new[] { 2, 2 }, "4", "4", "4", "4");
                Check("a1", Expr.ConstTerm(new double[] { 1, 0, 3 }), new[] { 3 }, "1", "0", "3");
                Check("a2", Expr.ConstTerm(new double[,] { { 1, 2 }, { 3, 4 } }), new[] { 2, 2 }, "1", "2", "3", "4");
                Check("dense", Expr.ConstTerm(Matrix.Dense(new double[,] { { 1, 2 }, { 3, 4 } })), new[] { 2, 2 }, "1", "2", "3", "4");
                // sparse data keep only the nonzero instances: (0,1)=5, (1,0)=6
                Check("sparse", Expr.ConstTerm(Matrix.Sparse(2, 2, new[] { 0, 1 }, new[] { 1, 0 }, new[] { 5.0, 6.0 })), new[] { 2, 2 }, "0", "5", "6", "0");
                Check("nd", Expr.ConstTerm(Nd23), new[] { 2, 3 }, "0", "7", "0", "0", "0", "8");
                Check("zeros", Expr.Zeros(2), new[] { 2 }, "0", "0");
                Check("ones", Expr.Ones(2), new[] { 2 }, "1", "1");
                // AsExpr gives one term per element, with coefficient 1 and no constant.
                Check("asexpr", x.AsExpr(), new[] { 2 }, "x[0]", "x[1]");
            }
        }

        /// <summary>
        /// Add, Sub and Neg across operand kinds: variable, expression, scalar, array, dense and
        /// sparse Matrix, and NDSparseArray.
        /// </summary>
        [Fact]
        public void AddSubNegOverOperandPairs()
        {
            using (Model M = new Model("e2"))
            {
                Variable x = M.Variable("x", 2), y = M.Variable("y", 2), X = M.Variable("X", new[] { 2, 2 });
                // ex is x + 1 and serves as the expression operand below.
                Expression ex = Expr.Add(x, 1.0); // x+1
                var nd = NDSparseArray.Make(new[] { 2 }, new long[] { 1 }, new[] { 3.0 });   // [0,3]
                var nd2 = NDSparseArray.Make(new[] { 2 }, new long[] { 0 }, new[] { 5.0 });  // [5,0]
                Check("v+v", Expr.Add(x, y), new[] { 2 }, "x[0]+y[0]", "x[1]+y[1]");
                Check("v-v", Expr.Sub(x, y), new[] { 2 }, "x[0]-y[0]", "x[1]-y[1]");
                Check("v+c", ex, new[] { 2 }, "x[0]+1", "x[1]+1");
                Check("c-v", Expr.Sub(2.0, x), new[] { 2 }, "-x[0]+2", "-x[1]+2");
                Check("v-a1", Expr.Sub(x, new double[] { 1, 2 }), new[] { 2 }, "x[0]-1", "x[1]-2");
                // [1, 2] + (x + 1) adds the constants element by element: 1 + 1 = 2 and 2 + 1 = 3.
                Check("a1+e", Expr.Add(new double[] { 1, 2 }, ex), new[] { 2 }, "x[0]+2", "x[1]+3");
                Check("e-v", Expr.Sub(ex, y), new[] { 2 }, "x[0]-y[0]+1", "x[1]-y[1]+1");
                Check("e+e", Expr.Add(ex, ex), new[] { 2 }, "2x[0]+2", "2x[1]+2");
                // (x + 1) - 1 leaves a zero constant, which Rows does not print.
                Check("e-c", Expr.Sub(ex, 1.0), new[] { 2 }, "x[0]", "x[1]");
                Check("v+a2", Expr.Add(X, new double[,] { { 1, 2 }, { 3, 4 } }), new[] { 2, 2 }, "X[0,0]+1", "X[0,1]+2", "X[1,0]+3", "X[1,1]+4");
                Check("m-v", Expr.Sub(Matrix.Dense(new double[,] { { 1, 2 }, { 3, 4 } }), X), new[] { 2, 2 }, "-X[0,0]+1", "-X[0,1]+2", "-X[1,0]+3", "-X[1,1]+4");
                Check("v-sm", Expr.Sub(X, Matrix.Sparse(2, 2, new[] { 0, 1 }, new[] { 1, 0 }, new[] { 5.0, 6.0 })), new[] { 2, 2 }, "X[0,0]", "X[0,1]-5", "X[1,0]-6", "X[1,1]");
                // [0, 3] + (x + 1) gives the constants 1 and 3 + 1 = 4.
                Check("nd+e", Expr.Add(nd, ex), new[] { 2 }, "x[0]+1", "x[1]+4");
                Check("v-nd", Expr.Sub(x, nd), new[] { 2 }, "x[0]", "x[1]-3");
                // both operands sparse: instances {1} and {0} merge into {0,1}
                Check("nd-nd", Expr.Sub(Expr.ConstTerm(nd), nd2), new[] { 2 }, "-5", "3");
                Check("neg v", Expr.Neg(x), new[] { 2 }, "-x[0]", "-x[1]");
                Check("neg e", Expr.Neg(ex), new[] { 2 }, "-x[0]-1", "-x[1]-1");
                // x + (x+1) + y
                Check("add e[]", Expr.Add(new Expression[] { x.AsExpr(), ex, y.AsExpr() }), new[] { 2 }, "2x[0]+y[0]+1", "2x[1]+y[1]+1");
                // [0,3] + [5,0] + x: sparse instances are merged
                Check("add e[] sparse", Expr.Add(new Expression[] { Expr.ConstTerm(nd), Expr.ConstTerm(nd2), x.AsExpr() }), new[] { 2 }, "x[0]+5", "x[1]+3");
                // an empty sparse operand (no instances) adds nothing
                Check("add e[] empty", Expr.Add(new Expression[] { Expr.ConstTerm(nd), Expr.ConstTerm(NDSparseArray.Make(new[] { 2 }, new long[0], new double[0])), x.AsExpr() }), new[] { 2 }, "x[0]", "x[1]+3");
                // x listed twice gives coefficient 2.
                Check("add v[]", Expr.Add(new Variable[] { x, y, x }), new[] { 2 }, "2x[0]+y[0]", "2x[1]+y[1]");
                // An empty variable array gives an expression of size 0 rather than an error.
                Assert.Equal(0L, Expr.Add(new Variable[0]).GetShape().GetSize());
            }
        }

        /// <summary>
        /// Matrix-vector, vector-matrix, matrix-matrix and scalar products, each with dense, array
        /// and sparse operands and with and without a constant part.
        /// </summary>
        [Fact]
        public void MulWithMatricesVectorsAndScalars()
        {
            using (Model M = new Model("e3"))
            {
                Variable x = M.Variable("x", 3), z = M.Variable("z", 2), s = M.Variable("s", 1);
                Variable X = M.Variable("X", new[] { 2, 3 }), Y = M.Variable("Y", new[] { 3, 2 });
                Expression ex = Expr.Add(x, 1.0), ez = Expr.Add(z, 1.0), eY = Expr.Add(Y, 1.0);
                // A x and S x (S = [[1,0,2],[0,3,0]])
                Check("A*v", Expr.Mul(Ad, x), new[] { 2 }, "x[0]+2x[1]+3x[2]", "4x[0]+5x[1]+6x[2]");
                Check("a2*v", Expr.Mul(A, x), new[] { 2 }, "x[0]+2x[1]+3x[2]", "4x[0]+5x[1]+6x[2]");
                Check("S*v", Expr.Mul(S, x), new[] { 2 }, "x[0]+2x[2]", "3x[1]");
                // z^T A and z^T S
                Check("v*A", Expr.Mul(z, Ad), new[] { 3 }, "z[0]+4z[1]", "2z[0]+5z[1]", "3z[0]+6z[1]");
                Check("v*S", Expr.Mul(z, S), new[] { 3 }, "z[0]", "3z[1]", "2z[0]");
                // (A Y)[i,j] = sum_s A[i,s] Y[s,j]
                Check("A*V", Expr.Mul(Ad, Y), new[] { 2, 2 }, "Y[0,0]+2Y[1,0]+3Y[2,0]", "Y[0,1]+2Y[1,1]+3Y[2,1]", "4Y[0,0]+5Y[1,0]+6Y[2,0]", "4Y[0,1]+5Y[1,1]+6Y[2,1]");
                // Row 0 of S is [1, 0, 2] and row 1 is [0, 3, 0], so each column j of Y gives
                // Y[0,j] + 2Y[2,j] and 3Y[1,j].
                Check("S*V", Expr.Mul(S, Y), new[] { 2, 2 }, "Y[0,0]+2Y[2,0]", "Y[0,1]+2Y[2,1]", "3Y[1,0]", "3Y[1,1]");
                // (X B)[i,k] = sum_j X[i,j] B[j,k], B = A^T; S^T = [[1,0],[0,3],[2,0]]
                Check("V*B", Expr.Mul(X, B), new[] { 2, 2 }, "X[0,0]+2X[0,1]+3X[0,2]", "4X[0,0]+5X[0,1]+6X[0,2]", "X[1,0]+2X[1,1]+3X[1,2]", "4X[1,0]+5X[1,1]+6X[1,2]");
                Check("V*a2", Expr.Mul(X, new double[,] { { 1, 4 }, { 2, 5 }, { 3, 6 } }), new[] { 2, 2 }, "X[0,0]+2X[0,1]+3X[0,2]", "4X[0,0]+5X[0,1]+6X[0,2]", "X[1,0]+2X[1,1]+3X[1,2]", "4X[1,0]+5X[1,1]+6X[1,2]");
                // The columns of St are (1, 0, 2) and (0, 3, 0), giving X[i,0] + 2X[i,2] and
                // 3X[i,1] in row i.
                Check("V*St", Expr.Mul(X, St), new[] { 2, 2 }, "X[0,0]+2X[0,2]", "3X[0,1]", "X[1,0]+2X[1,2]", "3X[1,1]");
                Check("c*v", Expr.Mul(2.0, x), new[] { 3 }, "2x[0]", "2x[1]", "2x[2]");
                Check("v*c", Expr.Mul(x, -1.0), new[] { 3 }, "-x[0]", "-x[1]", "-x[2]");
                // row vector [1,2] times X: sum_i a[i] X[i,j]; X times column [1,2,3]
                Check("a1*V", Expr.Mul(new double[] { 1, 2 }, X), new[] { 3 }, "X[0,0]+2X[1,0]", "X[0,1]+2X[1,1]", "X[0,2]+2X[1,2]");
                Check("V*a1", Expr.Mul(X, new double[] { 1, 2, 3 }), new[] { 2 }, "X[0,0]+2X[0,1]+3X[0,2]", "X[1,0]+2X[1,1]+3X[1,2]");
                // A 1-d variable times a vector of its own length is their inner product, with
                // shape (1).
                Check("v*a1", Expr.Mul(x, new double[] { 1, 2, 3 }), new[] { 1 }, "x[0]+2x[1]+3x[2]");
                // s has one element, so the length-2 row gives shape (2): 1 times s and 2 times s.
                Check("s*a1", Expr.Mul(s, new double[] { 1, 2 }), new[] { 2 }, "s[0]", "2s[0]");
                // with constants: A (x+1) adds A's row sums 6, 15; (z+1)^T A adds column sums 5,7,9
                Check("A*e", Expr.Mul(Ad, ex), new[] { 2 }, "x[0]+2x[1]+3x[2]+6", "4x[0]+5x[1]+6x[2]+15");
                // The row sums of S are 1 + 2 = 3 and 3; they become the constants added to S x.
                Check("S*e", Expr.Mul(S, ex), new[] { 2 }, "x[0]+2x[2]+3", "3x[1]+3");
                Check("e*A", Expr.Mul(ez, Ad), new[] { 3 }, "z[0]+4z[1]+5", "2z[0]+5z[1]+7", "3z[0]+6z[1]+9");
                // The column sums of S are 1, 3 and 2, and they become the constants.
                Check("e*S", Expr.Mul(ez, S), new[] { 3 }, "z[0]+1", "3z[1]+3", "2z[0]+2");
                // [z0, 1] S: the constant-only element meets S[1,1] = 3
                Check("c e*S", Expr.Mul(Expr.Vstack(z.Index(0), 1.0), S), new[] { 3 }, "z[0]", "3", "2z[0]");
                Check("A*E", Expr.Mul(Ad, eY), new[] { 2, 2 }, "Y[0,0]+2Y[1,0]+3Y[2,0]+6", "Y[0,1]+2Y[1,1]+3Y[2,1]+6", "4Y[0,0]+5Y[1,0]+6Y[2,0]+15", "4Y[0,1]+5Y[1,1]+6Y[2,1]+15");
                Check("E*B", Expr.Mul(Expr.Add(X, 1.0), B), new[] { 2, 2 }, "X[0,0]+2X[0,1]+3X[0,2]+6", "4X[0,0]+5X[0,1]+6X[0,2]+15", "X[1,0]+2X[1,1]+3X[1,2]+6", "4X[1,0]+5X[1,1]+6X[1,2]+15");
                // The constant is 1 + 2 + 3 = 6, and the result is one element, as for v*a1.
                Check("e*a1", Expr.Mul(ex, new double[] { 1, 2, 3 }), new[] { 1 }, "x[0]+2x[1]+3x[2]+6");
                Check("a1*e", Expr.Mul(new double[] { 1, 2, 3 }, ex), new[] { 1 }, "x[0]+2x[1]+3x[2]+6");
                Check("a1*E", Expr.Mul(new double[] { 1, 2 }, X.AsExpr()), new[] { 3 }, "X[0,0]+2X[1,0]", "X[0,1]+2X[1,1]", "X[0,2]+2X[1,2]");
                Check("E*a1", Expr.Mul(X.AsExpr(), new double[] { 1, 2, 3 }), new[] { 2 }, "X[0,0]+2X[0,1]+3X[0,2]", "X[1,0]+2X[1,1]+3X[1,2]");
                Check("c*e", Expr.Mul(3.0, ex), new[] { 3 }, "3x[0]+3", "3x[1]+3", "3x[2]+3");
                Check("e*c", Expr.Mul(ex, 3.0), new[] { 3 }, "3x[0]+3", "3x[1]+3", "3x[2]+3");
                // scalar expression (s+1) times the column [2;3]
                Check("M*e0", Expr.Mul(Matrix.Dense(2, 1, new double[] { 2, 3 }), Expr.Add(s, 1.0)), new[] { 2, 1 }, "2s[0]+2", "3s[0]+3");
                // sparse expression [x0, 0, 2x1] (instances 0 and 2)
                Expression es = Expr.Mul(Matrix.Sparse(3, 3, new[] { 0, 2 }, new[] { 0, 1 }, new[] { 1.0, 2.0 }), x);
                Check("sparse e", es, new[] { 3 }, "x[0]", "0", "2x[1]");
                // A times [x0, 0, 2x1]: row 0 is 1*x0 + 3*2x1 = x0 + 6x1 and row 1 is 4*x0 + 6*2x1
                // = 4x0 + 12x1. The absent middle element adds nothing.
                Check("A*es", Expr.Mul(Ad, es), new[] { 2 }, "x[0]+6x[1]", "4x[0]+12x[1]");
                // es as a row times B gives the same numbers, since B's columns (1, 2, 3) and (4,
                // 5, 6) are A's rows.
                Check("es*B", Expr.Mul(es, B), new[] { 2 }, "x[0]+6x[1]", "4x[0]+12x[1]");
            }
        }

        /// <summary>
        /// Element-wise products, and the diagonal of a matrix product, over dense, sparse and
        /// NDSparseArray coefficients.
        /// </summary>
        [Fact]
        public void MulElmAndMulDiag()
        {
            using (Model M = new Model("e4"))
            {
                Variable x = M.Variable("x", 3), X = M.Variable("X", new[] { 2, 3 }), Y = M.Variable("Y", new[] { 3, 2 });
                Expression ex = Expr.Add(x, 1.0), eX = Expr.Add(X, 1.0), eY = Expr.Add(Y, 1.0);
                Check("a1.v", Expr.MulElm(new double[] { 1, 2, 3 }, x), new[] { 3 }, "x[0]", "2x[1]", "3x[2]");
                Check("e.a1", Expr.MulElm(ex, new double[] { 1, 2, 3 }), new[] { 3 }, "x[0]+1", "2x[1]+2", "3x[2]+3");
                Check("A.V", Expr.MulElm(Ad, X), new[] { 2, 3 }, "X[0,0]", "2X[0,1]", "3X[0,2]", "4X[1,0]", "5X[1,1]", "6X[1,2]");
                // Where S has no entry, the product element is written "0".
                Check("S.V", Expr.MulElm(S, X), new[] { 2, 3 }, "X[0,0]", "0", "2X[0,2]", "0", "3X[1,1]", "0");
                Check("a2.E", Expr.MulElm(A, eX), new[] { 2, 3 }, "X[0,0]+1", "2X[0,1]+2", "3X[0,2]+3", "4X[1,0]+4", "5X[1,1]+5", "6X[1,2]+6");
                Check("S.E", Expr.MulElm(S, eX), new[] { 2, 3 }, "X[0,0]+1", "0", "2X[0,2]+2", "0", "3X[1,1]+3", "0");
                Check("nd.V", Expr.MulElm(Nd23, X), new[] { 2, 3 }, "0", "7X[0,1]", "0", "0", "0", "8X[1,2]");
                // The constant is scaled with the coefficient: 7(X[0,1] + 1) = 7X[0,1] + 7.
                Check("E.nd", Expr.MulElm(eX, Nd23), new[] { 2, 3 }, "0", "7X[0,1]+7", "0", "0", "0", "8X[1,2]+8");
                // diag(X B)[i] = sum_j X[i,j] B[j,i]; B = A^T, S^T = [[1,0],[0,3],[2,0]]
                Check("diag V*B", Expr.MulDiag(X, B), new[] { 2 }, "X[0,0]+2X[0,1]+3X[0,2]", "4X[1,0]+5X[1,1]+6X[1,2]");
                // Row i of X is paired with column i of St: (1, 0, 2) for row 0 and (0, 3, 0) for
                // row 1.
                Check("diag V*St", Expr.MulDiag(X, St), new[] { 2 }, "X[0,0]+2X[0,2]", "3X[1,1]");
                // The constants are A's row sums, 1 + 2 + 3 = 6 and 4 + 5 + 6 = 15.
                Check("diag E*B", Expr.MulDiag(eX, B), new[] { 2 }, "X[0,0]+2X[0,1]+3X[0,2]+6", "4X[1,0]+5X[1,1]+6X[1,2]+15");
                Check("diag E*St", Expr.MulDiag(eX, St), new[] { 2 }, "X[0,0]+2X[0,2]+3", "3X[1,1]+3");
                // diag(A Y)[i] = sum_j A[i,j] Y[j,i]
                Check("diag A*V", Expr.MulDiag(Ad, Y), new[] { 2 }, "Y[0,0]+2Y[1,0]+3Y[2,0]", "4Y[0,1]+5Y[1,1]+6Y[2,1]");
                Check("diag a2*V", Expr.MulDiag(A, Y), new[] { 2 }, "Y[0,0]+2Y[1,0]+3Y[2,0]", "4Y[0,1]+5Y[1,1]+6Y[2,1]");
                // Row 0 of S, [1, 0, 2], meets column 0 of Y, and row 1, [0, 3, 0], meets column
                // 1.
                Check("diag S*V", Expr.MulDiag(S, Y), new[] { 2 }, "Y[0,0]+2Y[2,0]", "3Y[1,1]");
                Check("diag A*E", Expr.MulDiag(Ad, eY), new[] { 2 }, "Y[0,0]+2Y[1,0]+3Y[2,0]+6", "4Y[0,1]+5Y[1,1]+6Y[2,1]+15");
                Check("diag S*E", Expr.MulDiag(S, eY), new[] { 2 }, "Y[0,0]+2Y[2,0]+3", "3Y[1,1]+3");
                // sparse operand E = [[Y00,0],[0,0],[2Y20,0]]: diag(A E) = [Y00+6Y20, 0]
                Expression eS = Expr.MulElm(Matrix.Sparse(3, 2, new[] { 0, 2 }, new[] { 0, 0 }, new[] { 1.0, 2.0 }), Y);
                Check("diag A*Es", Expr.MulDiag(Ad, eS), new[] { 2 }, "Y[0,0]+6Y[2,0]", "0");
                // eS transposed is 2x3 with row 0 equal to (Y00, 0, 2Y20). Against B's column 0,
                // (1, 2, 3), this again gives Y00 + 6Y20.
                Check("diag Es^T*B", Expr.MulDiag(eS.Transpose(), B), new[] { 2 }, "Y[0,0]+6Y[2,0]", "0");
                // a 50000 x 50000 sparse matrix: the element index row * columns + column passes the int range
                Matrix Sb = Matrix.Sparse(50000, 50000, new[] { 49999 }, new[] { 49999 }, new[] { 2.0 });
                Variable Vb = M.Variable("Vb", Domain.Unbounded(50000, 50000).Sparse());
                // Only element 49999 of each diagonal is read. The constant case gives 2 * 2 = 4.
                Assert.Equal(new[] { "2Vb[49999,49999]", "2Vb[49999,49999]", "4" }, new[] { Expr.MulDiag(Sb, Vb), Expr.MulDiag(Vb, Sb), Expr.MulDiag(Sb, Expr.ConstTerm(Sb)) }.Select(d => Rows(d)[49999]));
            }
        }

        /// <summary>
        /// Dot reduces any operand shapes to one element. Outer builds a 2-d result from two 1-d
        /// operands.
        /// </summary>
        [Fact]
        public void DotAndOuter()
        {
            using (Model M = new Model("e5"))
            {
                Variable x = M.Variable("x", 3), X = M.Variable("X", new[] { 2, 3 });
                Expression ex = Expr.Add(x, 1.0), eX = Expr.Add(X, 1.0);
                Check("a1.v", Expr.Dot(new double[] { 1, 2, 3 }, x), new[] { 1 }, "x[0]+2x[1]+3x[2]");
                // The inner product covers all six elements of the 2x3 operands.
                Check("A.V", Expr.Dot(Ad, X), new[] { 1 }, "X[0,0]+2X[0,1]+3X[0,2]+4X[1,0]+5X[1,1]+6X[1,2]");
                Check("S.V", Expr.Dot(X, S), new[] { 1 }, "X[0,0]+2X[0,2]+3X[1,1]");
                Check("nd.V", Expr.Dot(Nd23, X), new[] { 1 }, "7X[0,1]+8X[1,2]");
                // constants: 1+2+3 = 6; 1+2+3 = 6 for S; 1+...+6 = 21
                Check("e.a1", Expr.Dot(ex, new double[] { 1, 2, 3 }), new[] { 1 }, "x[0]+2x[1]+3x[2]+6");
                Check("S.E", Expr.Dot(S, eX), new[] { 1 }, "X[0,0]+2X[0,2]+3X[1,1]+6");
                Check("a2.E", Expr.Dot(A, eX), new[] { 1 }, "X[0,0]+2X[0,1]+3X[0,2]+4X[1,0]+5X[1,1]+6X[1,2]+21");
                // The constant is 7 + 8 = 15, from the two stored entries of Nd23.
                Check("nd.E", Expr.Dot(eX, Nd23), new[] { 1 }, "7X[0,1]+8X[1,2]+15");
                // outer(a, v)[i,j] = a[i] v[j]; outer(v, a)[i,j] = v[i] a[j]
                string[] av = { "x[0]", "x[1]", "x[2]", "2x[0]", "2x[1]", "2x[2]" };
                // Rows are in row-major order. For shape (2, 3), each group of three rows shares
                // a[i]; for shape (3, 2), each pair shares x[i].
                string[] va = { "x[0]", "2x[0]", "x[1]", "2x[1]", "x[2]", "2x[2]" };
                Check("a1 o v", Expr.Outer(new double[] { 1, 2 }, x), new[] { 2, 3 }, av);
                // A 2x1 matrix acts here as the vector [1, 2].
                Check("m o v", Expr.Outer(Matrix.Dense(2, 1, new double[] { 1, 2 }), x), new[] { 2, 3 }, av);
                Check("v o a1", Expr.Outer(x, new double[] { 1, 2 }), new[] { 3, 2 }, va);
                Check("v o m", Expr.Outer(x, Matrix.Dense(2, 1, new double[] { 1, 2 })), new[] { 3, 2 }, va);
                Matrix col = Matrix.Sparse(2, 1, new[] { 1 }, new[] { 0 }, new[] { 5.0 }); // [0;5]
                // Row 0 of col is absent, so the first row of the outer product is all "0".
                Check("sm o v", Expr.Outer(col, x), new[] { 2, 3 }, "0", "0", "0", "5x[0]", "5x[1]", "5x[2]");
                Check("v o sm", Expr.Outer(x, col), new[] { 3, 2 }, "0", "5x[0]", "0", "5x[1]", "0", "5x[2]");
                Check("a1 o e", Expr.Outer(new double[] { 1, 2 }, ex), new[] { 2, 3 }, "x[0]+1", "x[1]+1", "x[2]+1", "2x[0]+2", "2x[1]+2", "2x[2]+2");
                Check("e o a1", Expr.Outer(ex, new double[] { 1, 2 }), new[] { 3, 2 }, "x[0]+1", "2x[0]+2", "x[1]+1", "2x[1]+2", "x[2]+1", "2x[2]+2");
            }
        }

        /// <summary>
        /// Sums over all elements and along chosen dimensions, for dense and sparse operands.
        /// </summary>
        [Fact]
        public void SumOverAllAndAlongDimensions()
        {
            using (Model M = new Model("e6"))
            {
                Variable x = M.Variable("x", 3), X = M.Variable("X", new[] { 2, 3 });
                Expression eX = Expr.Add(X, 1.0);
                Check("v", Expr.Sum(x), new[] { 1 }, "x[0]+x[1]+x[2]");
                // Summing along dimension 0 removes it: (2, 3) becomes (3), with one sum per
                // column.
                Check("v,0", Expr.Sum(X, 0), new[] { 3 }, "X[0,0]+X[1,0]", "X[0,1]+X[1,1]", "X[0,2]+X[1,2]");
                Check("v,1", Expr.Sum(X, 1), new[] { 2 }, "X[0,0]+X[0,1]+X[0,2]", "X[1,0]+X[1,1]+X[1,2]");
                // Sum(X, 0, 2) removes both dimensions of the 2x3 variable and leaves one element.
                Check("v,0..2", Expr.Sum(X, 0, 2), new[] { 1 }, "X[0,0]+X[0,1]+X[0,2]+X[1,0]+X[1,1]+X[1,2]");
                Check("e", Expr.Sum(Expr.Add(x, 1.0)), new[] { 1 }, "x[0]+x[1]+x[2]+3");
                // Each column sum gathers two constants of 1, each row sum three, and the full sum
                // six.
                Check("e,0", Expr.Sum(eX, 0), new[] { 3 }, "X[0,0]+X[1,0]+2", "X[0,1]+X[1,1]+2", "X[0,2]+X[1,2]+2");
                Check("e,1", Expr.Sum(eX, 1), new[] { 2 }, "X[0,0]+X[0,1]+X[0,2]+3", "X[1,0]+X[1,1]+X[1,2]+3");
                Check("e,0..2", Expr.Sum(eX, 0, 2), new[] { 1 }, "X[0,0]+X[0,1]+X[0,2]+X[1,0]+X[1,1]+X[1,2]+6");
                // sparse: S.X = [[X00,0,2X02],[0,3X11,0]] summed over columns; and over rows
                Check("es,1", Expr.Sum(Expr.MulElm(S, X), 1), new[] { 2 }, "X[0,0]+2X[0,2]", "3X[1,1]");
                // Column 1 of S.X holds only 3X[1,1] and column 2 only 2X[0,2].
                Check("es,0", Expr.Sum(Expr.MulElm(S, X), 0), new[] { 3 }, "X[0,0]", "3X[1,1]", "2X[0,2]");
                // an all-zero sparse constant stores no entries
                Check("z,0", Expr.Sum(Expr.ConstTerm(Matrix.Sparse(2, 3, new int[0], new int[0], new double[0])), 0), new[] { 3 }, "0", "0", "0");
            }
        }

        /// <summary>
        /// Vstack, Hstack, Stack and Repeat, with scalar, variable, expression and sparse operands.
        /// </summary>
        [Fact]
        public void StackAndRepeat()
        {
            using (Model M = new Model("e7"))
            {
                Variable x = M.Variable("x", 3), y = M.Variable("y", 3), z = M.Variable("z", 2);
                Variable X = M.Variable("X", new[] { 2, 3 }), Y = M.Variable("Y", new[] { 3, 2 });
                Expression ez = Expr.Add(z, 1.0);
                Check("v;v", Expr.Vstack(x, z), new[] { 5 }, "x[0]", "x[1]", "x[2]", "z[0]", "z[1]");
                // A scalar counts as one element.
                Check("c;v;e", Expr.Vstack(1.0, z, ez), new[] { 5 }, "1", "z[0]", "z[1]", "z[0]+1", "z[1]+1");
                Check("V;E", Expr.Vstack(X, Expr.Neg(X)), new[] { 4, 3 }, "X[0,0]", "X[0,1]", "X[0,2]", "X[1,0]", "X[1,1]", "X[1,2]", "-X[0,0]", "-X[0,1]", "-X[0,2]", "-X[1,0]", "-X[1,1]", "-X[1,2]");
                // 1-d operands become columns
                Check("v|v", Expr.Hstack(x, y), new[] { 3, 2 }, "x[0]", "y[0]", "x[1]", "y[1]", "x[2]", "y[2]");
                // A 1-d operand is appended as one column, so (3, 2) and (3) give (3, 3).
                Check("V|v", Expr.Hstack(Y.AsExpr(), x), new[] { 3, 3 }, "Y[0,0]", "Y[0,1]", "x[0]", "Y[1,0]", "Y[1,1]", "x[1]", "Y[2,0]", "Y[2,1]", "x[2]");
                // Three one-element operands placed side by side give shape (1, 3).
                Check("v|c|e", Expr.Hstack(z.Index(0), 2.0, ez.Index(0)), new[] { 1, 3 }, "z[0]", "2", "z[0]+1");
                // stacking along a new third dimension: (i,j,k) = k==0 ? X[i,j] : X[i,j]+1
                Check("stack 2", Expr.Stack(2, X, Expr.Add(X, 1.0)), new[] { 2, 3, 2 }, "X[0,0]", "X[0,0]+1", "X[0,1]", "X[0,1]+1", "X[0,2]", "X[0,2]+1", "X[1,0]", "X[1,0]+1", "X[1,1]", "X[1,1]+1", "X[1,2]", "X[1,2]+1");
                // Along dimension 0 the 1-d operands are concatenated, and 3.0 takes one element.
                Check("stack 0", Expr.Stack(0, z, 3.0, z), new[] { 5 }, "z[0]", "z[1]", "3", "z[0]", "z[1]");
                // Each inner array is stacked side by side into a 2x2 block, and the blocks are
                // stacked vertically, giving (4, 2).
                Check("stack [][]", Expr.Stack(new Expression[][] { new[] { z.AsExpr(), ez }, new[] { Expr.ConstTerm(2, 5.0), Expr.Neg(z) } }), new[] { 4, 2 },
                      "z[0]", "z[0]+1", "z[1]", "z[1]+1", "5", "-z[0]", "5", "-z[1]");
                Check("repeat 0", Expr.Repeat(ez, 2, 0), new[] { 4 }, "z[0]+1", "z[1]+1", "z[0]+1", "z[1]+1");
                // Repeating along dimension 1 makes two columns, so each element appears twice in
                // its row.
                Check("repeat 1", Expr.Repeat(ez, 2, 1), new[] { 2, 2 }, "z[0]+1", "z[0]+1", "z[1]+1", "z[1]+1");
                // a sparse operand [x0, 0, 2x1]
                Expression es = Expr.Mul(Matrix.Sparse(3, 3, new[] { 0, 2 }, new[] { 0, 1 }, new[] { 1.0, 2.0 }), x);
                Check("es;v", Expr.Vstack(es, z), new[] { 5 }, "x[0]", "0", "2x[1]", "z[0]", "z[1]");
                // The absent middle element of es gives "0" in column 0 of row 1.
                Check("es|v", Expr.Hstack(es, y), new[] { 3, 2 }, "x[0]", "y[0]", "0", "y[1]", "2x[1]", "y[2]");
                // an all-zero sparse operand (no instances) still takes its column
                Check("0|v", Expr.Hstack(Expr.Mul(Matrix.Sparse(3, 3, new int[0], new int[0], new double[0]), x), y), new[] { 3, 2 }, "0", "y[0]", "0", "y[1]", "0", "y[2]");
            }
        }

        /// <summary>
        /// Reshape and Flatten keep the row-major element order and change only the shape.
        /// </summary>
        [Fact]
        public void ReshapeAndFlatten()
        {
            using (Model M = new Model("e8"))
            {
                Variable X = M.Variable("X", new[] { 2, 3 });
                Expression eX = Expr.Add(X, 1.0);
                string[] rows = { "X[0,0]+1", "X[0,1]+1", "X[0,2]+1", "X[1,0]+1", "X[1,1]+1", "X[1,2]+1" };
                Check("3,2", Expr.Reshape(eX, 3, 2), new[] { 3, 2 }, rows);
                Check("6", Expr.Reshape(eX, 6), new[] { 6 }, rows);
                Check("set", Expr.Reshape(eX, Set.Make(1, 6)), new[] { 1, 6 }, rows);
                Check("flatten", Expr.Flatten(eX), new[] { 6 }, rows);
                // Six elements cannot be reshaped to four. ThrowsAny also accepts types derived
                // from DimensionError.
                Assert.ThrowsAny<DimensionError>(() => Expr.Reshape(eX, 4));
            }
        }

        /// <summary>
        /// Index, Slice, Pick and Transpose on dense and sparse expressions.
        /// </summary>
        [Fact]
        public void IndexSlicePickTransposeOfExpression()
        {
            using (Model M = new Model("e9"))
            {
                Variable x = M.Variable("x", 3), X = M.Variable("X", new[] { 2, 3 });
                Expression ex = Expr.Add(x, 1.0), eX = Expr.Add(X, 1.0);
                Check("index", ex.Index(1), new[] { 1 }, "x[1]+1");
                // An int[] index keeps the number of dimensions, giving shape (1, 1).
                Check("index[]", eX.Index(new[] { 1, 2 }), new[] { 1, 1 }, "X[1,2]+1");
                Check("slice", ex.Slice(1, 3), new[] { 2 }, "x[1]+1", "x[2]+1");
                // Slice bounds include first and exclude last in each dimension: rows 0 to 1 and
                // columns 1 to 2.
                Check("slice[]", eX.Slice(new[] { 0, 1 }, new[] { 2, 3 }), new[] { 2, 2 }, "X[0,1]+1", "X[0,2]+1", "X[1,1]+1", "X[1,2]+1");
                Check("pick", ex.Pick(new[] { 2, 0 }), new[] { 2 }, "x[2]+1", "x[0]+1");
                // Each row of the int[,] is one full index.
                Check("pick[,]", eX.Pick(new int[,] { { 1, 0 }, { 0, 2 } }), new[] { 2 }, "X[1,0]+1", "X[0,2]+1");
                Check("T", eX.Transpose(), new[] { 3, 2 }, "X[0,0]+1", "X[1,0]+1", "X[0,1]+1", "X[1,1]+1", "X[0,2]+1", "X[1,2]+1");
                // A 1-d expression of 3 elements transposes to shape (1, 3).
                Check("T 1d", ex.Transpose(), new[] { 1, 3 }, "x[0]+1", "x[1]+1", "x[2]+1");
                Check("T 1,n", Expr.Reshape(ex, 1, 3).Transpose(), new[] { 3, 1 }, "x[0]+1", "x[1]+1", "x[2]+1");
                Check("T n,1", Expr.Reshape(ex, 3, 1).Transpose(), new[] { 1, 3 }, "x[0]+1", "x[1]+1", "x[2]+1");
                // sparse operands: es = [x0, 0, 2x1]; S.E = [[X00+1,0,2X02+2],[0,3X11+3,0]]
                Expression es = Expr.Mul(Matrix.Sparse(3, 3, new[] { 0, 2 }, new[] { 0, 1 }, new[] { 1.0, 2.0 }), x);
                // Element 1 of es is absent, so the slice starts with "0".
                Check("es slice", es.Slice(1, 3), new[] { 2 }, "0", "2x[1]");
                Check("es pick", es.Pick(new[] { 2, 1, 0 }), new[] { 3 }, "2x[1]", "0", "x[0]");
                // The transpose reads S.E column by column: X00 + 1 and 0, then 0 and 3X11 + 3,
                // then 2X02 + 2 and 0.
                Check("es T", Expr.MulElm(S, eX).Transpose(), new[] { 3, 2 }, "X[0,0]+1", "0", "0", "3X[1,1]+3", "2X[0,2]+2", "0");
            }
        }

        /// <summary>
        /// Reads Eval's raw arrays, the shape and size queries, and the ToString text.
        /// </summary>
        [Fact]
        public void InspectEvalShapeSizeNonzerosAndText()
        {
            using (Model M = new Model("e10"))
            {
                Variable x = M.Variable("x", 2);
                Expression e = Expr.Add(Expr.Mul(2.0, x), 1.0); // 2x+1
                FlatExpr f = e.Eval();
                // There is one term per row, so Ptrb steps by one. Subj indexes into x.
                Assert.Equal(new long[] { 0, 1, 2 }, f.Ptrb);
                Assert.Equal(new long[] { 0, 1 }, f.Subj);
                Assert.Equal(new double[] { 2, 2 }, f.Cof);
                Assert.Equal(new double[] { 1, 1 }, f.Bfix);
                // A dense expression has no Inst array; row r is element r.
                Assert.Null(f.Inst);
                Assert.Same(x, Assert.Single(f.X));
                Assert.Equal(2L, f.Nnz);
                Assert.Equal(new[] { 2 }, Dims(f.Shape));
                Assert.Equal(new[] { 2 }, Dims(e.Shape()));
                Assert.Same(M, e.GetModel());
                // A constant has no variables and so belongs to no model.
                Assert.Null(Expr.ConstTerm(1.0).GetModel());
                // sparse: only instance 2 of (3): size counts instances, nonzeros the terms
                Expr es = (Expr)Expr.Mul(Matrix.Sparse(3, 2, new[] { 2, 2 }, new[] { 0, 1 }, new[] { 1.0, 1.0 }), x);
                Assert.Equal((1L, 2L), (es.Size(), es.NumNonzeros()));
                Assert.Equal(new long[] { 2 }, es.Eval().Inst);
                Assert.Equal("Expr(ndim=(2),\n     [  + 2 x[0]  + 1,\n        + 2 x[1]  + 1 ])", e.ToString());
                // The sparse form prints each stored instance's index before its terms.
                Assert.Equal("Expr(ndim=(3),\n     [ ([ 2 ]) ->  +  x[0]  +  x[1]  ])", es.ToString());
            }
        }

        /// <summary>
        /// Errors for mismatched shapes, indices and models. ThrowsAny also passes for derived
        /// types, such as the Utils errors.
        /// </summary>
        [Fact]
        public void ErrorPaths()
        {
            using (Model M = new Model("m1"))
            using (Model M2 = new Model("m2"))
            {
                Variable x = M.Variable("x", 3), z = M.Variable("z", 2), X = M.Variable("X", new[] { 2, 3 });
                Variable w = M2.Variable("w", 3);
                Expression ex = Expr.Add(x, 1.0);
                // shapes that don't match
                Assert.ThrowsAny<DimensionError>(() => Expr.Add(x, z));
                Assert.ThrowsAny<DimensionError>(() => Expr.Sub(ex, Expr.Add(z, 1.0)));
                Assert.ThrowsAny<DimensionError>(() => Expr.Add(new Variable[] { x, z }));
                Assert.ThrowsAny<DimensionError>(() => Expr.Add(new Expression[] { ex, z.AsExpr() }));
                // Ad has 3 columns, but z + 1 has 2 elements.
                Assert.ThrowsAny<DimensionError>(() => Expr.Mul(Ad, Expr.Add(z, 1.0)));
                // X has 3 columns, but the vector has 2 elements.
                Assert.ThrowsAny<DimensionError>(() => Expr.Mul(X, new double[] { 1, 2 }));
                Assert.ThrowsAny<DimensionError>(() => Expr.Dot(new double[] { 1, 2 }, x));
                // X transposed is 3x2, not 2x3 like Ad.
                Assert.ThrowsAny<DimensionError>(() => Expr.MulElm(Ad, Expr.Add(X.Transpose(), 0.0)));
                // X has 3 columns, but Ad has 2 rows.
                Assert.ThrowsAny<DimensionError>(() => Expr.MulDiag(X, Ad));
                Assert.ThrowsAny<DimensionError>(() => Expr.Outer(new double[] { 1, 2 }, Expr.Add(X, 0.0)));
                // x is 1-d, so it has no dimension 1.
                Assert.ThrowsAny<DimensionError>(() => Expr.Sum(x, 1));
                // X has 3 columns, but z + 1 is a 1-d operand of 2 elements.
                Assert.ThrowsAny<DimensionError>(() => Expr.Vstack(X, Expr.Add(z, 1.0)));
                Assert.ThrowsAny<LengthError>(() => Expr.Mul(Ad, z)); // Mul(Matrix, Variable) reports a LengthError
                // an index out of range, a bad slice
                Assert.ThrowsAny<IndexError>(() => ex.Index(3));
                Assert.ThrowsAny<IndexError>(() => ex.Pick(new[] { 0, 3 }));
                // A slice whose first index exceeds its last is an IndexError. A two-index slice
                // of a 1-d expression is a LengthError.
                Assert.ThrowsAny<IndexError>(() => ex.Slice(2, 1));
                Assert.ThrowsAny<LengthError>(() => ex.Slice(new[] { 0, 0 }, new[] { 1, 1 }));
                // variables of two models
                Assert.ThrowsAny<ModelError>(() => Expr.Add(x, w));
                Assert.ThrowsAny<ModelError>(() => Expr.Sub(ex, w));
            }
        }
    }
}
