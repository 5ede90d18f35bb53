/*
 * Tests views of variables: each test creates variables in a Model disposed by its using block,
 * derives views such as index, pick, slice, diagonal, transpose, reshape, stack and repeat, and
 * checks them. Check and Dims come in through the static import of ExprTests. The solving tests
 * fix values only through equality constraints posed on views, then call Solve, then read Level. A
 * right value read back therefore shows that a view maps correctly when a constraint is written
 * through it and when a value is read back through it. The last test expects specific exception
 * types for bad indices, slices, shapes and models.
 */
using System;
using evnerel.fusion;
using Xunit;
using static evnerel.Tests.ExprTests;

namespace evnerel.Tests
{
    // A view is checked twice: Eval() of AsExpr() names the origin elements it maps to, and a solved
    // model whose constraints go through views (instantiating them) is read back through views (levels).
    public class VariableViewTests
    {
        /// <summary>
        /// Compares arrays element by element with an absolute tolerance of 1e-5; the failure
        /// message names the index and both values.
        /// </summary>
        static void Near(double[] expected, double[] actual)
        {
            // Comparing lengths first keeps the loop below from running past the end of actual
            // when it is shorter than expected.
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; ++i) Assert.True(Math.Abs(expected[i] - actual[i]) < 1e-5, $"[{i}] expected {expected[i]}, got {actual[i]}");
        }

        [Fact]
        public void IndexPickSliceDiagTransposeNameTheOriginElements()
        {
            using (Model M = new Model("d1"))
            {
                // x is 1-d of 4, X is 3x3 and T is 2x2x2, so the multi-index forms of Index and
                // Pick can be checked for two and three dimensions.
                Variable x = M.Variable("x", 4), X = M.Variable("X", new[] { 3, 3 }), T = M.Variable("T", new[] { 2, 2, 2 });
                // A single index yields a one-element view of shape [1], not a scalar.
                Check("index", x.Index(2).AsExpr(), new[] { 1 }, "x[2]");
                Check("index 2", X.Index(1, 2).AsExpr(), new[] { 1 }, "X[1,2]");
                Check("index 3", T.Index(1, 0, 1).AsExpr(), new[] { 1 }, "T[1,0,1]");
                // Pick keeps the order of its arguments, so [3,0] lists x[3] before x[0].
                Check("pick", x.Pick(new[] { 3, 0 }).AsExpr(), new[] { 2 }, "x[3]", "x[0]");
                // With one array per dimension, the i-th entries form one index: (0,1) and (2,0).
                Check("pick 2", X.Pick(new[] { 0, 2 }, new[] { 1, 0 }).AsExpr(), new[] { 2 }, "X[0,1]", "X[2,0]");
                // In the int[,] form each row is one full index: {2,2} and {1,0}.
                Check("pick [,]", X.Pick(new int[,] { { 2, 2 }, { 1, 0 } }).AsExpr(), new[] { 2 }, "X[2,2]", "X[1,0]");
                Check("pick 3", T.Pick(new[] { 0, 1 }, new[] { 1, 1 }, new[] { 0, 1 }).AsExpr(), new[] { 2 }, "T[0,1,0]", "T[1,1,1]");
                // A slice includes its first index and excludes its last, so 1..3 gives x[1] and
                // x[2].
                Check("slice", x.Slice(1, 3).AsExpr(), new[] { 2 }, "x[1]", "x[2]");
                // Rows 1–2 and columns 0–1 of X, listed in row-major order of the view.
                Check("slice[]", X.Slice(new[] { 1, 0 }, new[] { 3, 2 }).AsExpr(), new[] { 2, 2 }, "X[1,0]", "X[1,1]", "X[2,0]", "X[2,1]");
                // Offsets compose: the inner start [0,1] taken relative to the outer start [1,0]
                // lands on X[1,1], and the 2x2 block runs to X[2,2].
                Check("slice of slice", X.Slice(new[] { 1, 0 }, new[] { 3, 3 }).Slice(new[] { 0, 1 }, new[] { 2, 3 }).AsExpr(), new[] { 2, 2 }, "X[1,1]", "X[1,2]", "X[2,1]", "X[2,2]");
                Check("diag", X.Diag().AsExpr(), new[] { 3 }, "X[0,0]", "X[1,1]", "X[2,2]");
                // A positive k selects X[i,i+k] above the main diagonal, giving 3−1 = 2 elements.
                Check("diag 1", X.Diag(1).AsExpr(), new[] { 2 }, "X[0,1]", "X[1,2]");
                Check("diag -1", X.Diag(-1).AsExpr(), new[] { 2 }, "X[1,0]", "X[2,1]");
                // The antidiagonal runs from X[0,2] to X[2,0]; Antidiag(1) moves toward the
                // top-left corner and Antidiag(-1) moves toward the bottom-right.
                Check("antidiag", X.Antidiag().AsExpr(), new[] { 3 }, "X[0,2]", "X[1,1]", "X[2,0]");
                Check("antidiag 1", X.Antidiag(1).AsExpr(), new[] { 2 }, "X[0,1]", "X[1,0]");
                Check("antidiag -1", X.Antidiag(-1).AsExpr(), new[] { 2 }, "X[1,2]", "X[2,1]");
                Check("diag slice", X.Diag().Slice(1, 3).AsExpr(), new[] { 2 }, "X[1,1]", "X[2,2]");
                // The 2x3 slice becomes 3x2, and its first row holds column 0 of X: X[0,0] and
                // X[1,0].
                Check("T", X.Slice(new[] { 0, 0 }, new[] { 2, 3 }).Transpose().AsExpr(), new[] { 3, 2 }, "X[0,0]", "X[1,0]", "X[0,1]", "X[1,1]", "X[0,2]", "X[1,2]");
                // Transposing a 1-d variable gives the row shape [1,4].
                Check("T 1d", x.Transpose().AsExpr(), new[] { 1, 4 }, "x[0]", "x[1]", "x[2]", "x[3]");
                // Same as above, for a variable built with an int[] shape.
                Check("T 1d nd", M.Variable("y", new[] { 3 }).Transpose().AsExpr(), new[] { 1, 3 }, "y[0]", "y[1]", "y[2]");
            }
        }

        [Fact]
        public void ViewsInstantiateAndReadTheOriginElements()
        {
            using (Model M = new Model("d1s"))
            {
                // X[i,j] = 3i+j+1 is fixed only through views that together cover all nine elements
                Variable X = M.Variable("X", new[] { 3, 3 });
                // The diagonal sets flat positions 0, 4 and 8.
                M.Constraint(X.Diag(), Domain.EqualsTo(new double[] { 1, 5, 9 }));
                // X[1,1] is set to 5 by both the diagonal and the antidiagonal, so the two
                // constraints agree.
                M.Constraint(X.Antidiag(), Domain.EqualsTo(new double[] { 3, 5, 7 }));
                // Row 0 of X transposed, columns 1–2, is X[1,0] and X[2,0], which are set to 4 and
                // 7.
                M.Constraint(X.Transpose().Slice(new[] { 0, 1 }, new[] { 1, 3 }), Domain.EqualsTo(new double[,] { { 4, 7 } }));
                M.Constraint(X.Pick(new[] { 0, 2 }, new[] { 1, 1 }), Domain.EqualsTo(new double[] { 2, 8 }));
                M.Constraint(X.Index(1, 2), Domain.EqualsTo(6.0));
                M.Solve();
                // Level is read in row-major order of the view it is called on.
                Near(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, X.Level());
                // Through the transpose, the levels come out column by column: 1,4,7 is column 0
                // of X.
                Near(new double[] { 1, 4, 7, 2, 5, 8, 3, 6, 9 }, X.Transpose().Level());
                Near(new double[] { 4, 5, 7, 8 }, X.Slice(new[] { 1, 0 }, new[] { 3, 2 }).Level());
                Near(new double[] { 2, 6 }, X.Diag(1).Level());
                // Antidiag(-1) is X[1,2] and X[2,1], whose values are 6 and 8.
                Near(new double[] { 6, 8 }, X.Antidiag(-1).Level());
                // The antidiagonal reads 3,5,7; slicing it from 1 to 3 keeps 5 and 7.
                Near(new double[] { 5, 7 }, X.Antidiag().Slice(1, 3).Level());
                // The picked indices (2,1) and (0,0) hold 8 and 1.
                Near(new double[] { 8, 1 }, X.Pick(new int[,] { { 2, 1 }, { 0, 0 } }).Level());
                Near(new double[] { 5 }, X.Index(1, 1).Level());
                // The slice is [[4,5],[7,8]], and its transpose [[4,7],[5,8]] is read row by row.
                Near(new double[] { 4, 7, 5, 8 }, X.Slice(new[] { 1, 0 }, new[] { 3, 2 }).Transpose().Level());
            }
        }

        [Fact]
        public void ReshapeFlattenCompress()
        {
            using (Model M = new Model("d2"))
            {
                Variable x = M.Variable("x", 6), X = M.Variable("X", new[] { 2, 3 }), w = M.Variable("w", 2);
                // Reshape keeps the row-major order of the elements and changes only the shape.
                Check("reshape 2,3", Var.Reshape(x, 2, 3).AsExpr(), new[] { 2, 3 }, "x[0]", "x[1]", "x[2]", "x[3]", "x[4]", "x[5]");
                Check("reshape int[]", Var.Reshape(x, new[] { 3, 1, 2 }).AsExpr(), new[] { 3, 1, 2 }, "x[0]", "x[1]", "x[2]", "x[3]", "x[4]", "x[5]");
                Check("reshape set", Var.Reshape(X, Set.Make(3, 2)).AsExpr(), new[] { 3, 2 }, "X[0,0]", "X[0,1]", "X[0,2]", "X[1,0]", "X[1,1]", "X[1,2]");
                Check("reshape 6", Var.Reshape(X, 6).AsExpr(), new[] { 6 }, "X[0,0]", "X[0,1]", "X[0,2]", "X[1,0]", "X[1,1]", "X[1,2]");
                Check("flatten", Var.Flatten(X).AsExpr(), new[] { 6 }, "X[0,0]", "X[0,1]", "X[0,2]", "X[1,0]", "X[1,1]", "X[1,2]");
                // Compress drops every dimension of size 1, so [2,1,3] becomes [2,3].
                Check("compress", Var.Compress(Var.Reshape(x, new[] { 2, 1, 3 })).AsExpr(), new[] { 2, 3 }, "x[0]", "x[1]", "x[2]", "x[3]", "x[4]", "x[5]");
                Check("compress 1", Var.Compress(Var.Reshape(w, new[] { 1, 2, 1 })).AsExpr(), new[] { 2 }, "w[0]", "w[1]");
                // When there is nothing to flatten or compress, the same variable instance comes
                // back.
                Assert.Same(x, Var.Flatten(x));
                Assert.Same(X, Var.Compress(X));
                M.Constraint(Var.Reshape(x, 2, 3), Domain.EqualsTo(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }));
                // w is reshaped to [2,1] and then compressed back to [2] before the constraint, so
                // the round trip must name w[0] and w[1].
                M.Constraint(Var.Compress(Var.Reshape(w, new[] { 2, 1 })), Domain.EqualsTo(new double[] { 7, 8 }));
                // Reshape(X,3,2) is [[X00,X01],[X02,X10],[X11,X12]], and its transpose is
                // [[X00,X02,X11],[X01,X10,X12]]. Matching it to [[1,3,5],[2,4,6]] gives X00=1,
                // X01=2, X02=3, X10=4, X11=5 and X12=6.
                M.Constraint(Var.Reshape(X, 3, 2).Transpose(), Domain.EqualsTo(new double[,] { { 1, 3, 5 }, { 2, 4, 6 } }));
                M.Solve();
                Near(new double[] { 1, 2, 3, 4, 5, 6 }, x.Level());
                Near(new double[] { 7, 8 }, w.Level());
                Near(new double[] { 1, 2, 3, 4, 5, 6 }, X.Level());
                // Reshape(x,3,2)^T is [[x0,x2,x4],[x1,x3,x5]]
                Near(new double[] { 1, 3, 5, 2, 4, 6 }, Var.Reshape(x, 3, 2).Transpose().Level());
                Near(new double[] { 1, 2, 3, 4, 5, 6 }, Var.Flatten(X).Level());
                Near(new double[] { 1, 2, 3, 4, 5, 6 }, Var.Compress(Var.Reshape(x, new[] { 1, 6, 1 })).Level());
            }
        }

        [Fact]
        public void StackAndRepeat()
        {
            using (Model M = new Model("d3"))
            {
                Variable x = M.Variable("x", 3), y = M.Variable("y", 3), z = M.Variable("z", 2), u = M.Variable("u", 3);
                Variable p = M.Variable("p", 1), q = M.Variable("q", 1), X = M.Variable("X", new[] { 2, 2 });
                // Vstack of 1-d variables concatenates them: 3 + 2 = 5 elements.
                Check("vstack", Var.Vstack(x, z).AsExpr(), new[] { 5 }, "x[0]", "x[1]", "x[2]", "z[0]", "z[1]");
                // The same variable may appear more than once in a stack.
                Check("vstack 3", Var.Vstack(new[] { z, p, z }).AsExpr(), new[] { 5 }, "z[0]", "z[1]", "p[0]", "z[0]", "z[1]");
                // Hstack of two 1-d variables makes them columns of a 3x2 view, so their elements
                // alternate in row-major order.
                Check("hstack", Var.Hstack(x, y).AsExpr(), new[] { 3, 2 }, "x[0]", "y[0]", "x[1]", "y[1]", "x[2]", "y[2]");
                // Stacking along a new third dimension puts each element of X next to its copy.
                Check("stack 2", Var.Stack(X, X, 2).AsExpr(), new[] { 2, 2, 2 }, "X[0,0]", "X[0,0]", "X[0,1]", "X[0,1]", "X[1,0]", "X[1,0]", "X[1,1]", "X[1,1]");
                // Each inner array is stacked side by side and the rows are stacked top to bottom:
                // {z,z} becomes a 2x2 block with z down both columns, and the 2x2 X goes under it,
                // giving 4x2.
                Check("stack [][]", Var.Stack(new Variable[][] { new[] { z, z }, new[] { X } }).AsExpr(), new[] { 4, 2 }, "z[0]", "z[0]", "z[1]", "z[1]", "X[0,0]", "X[0,1]", "X[1,0]", "X[1,1]");
                // Repeating along dimension 0 tiles the whole variable: z then z again.
                Check("repeat", Var.Repeat(z, 2).AsExpr(), new[] { 4 }, "z[0]", "z[1]", "z[0]", "z[1]");
                // Repeating along dimension 1 treats u as a column and copies it beside itself, so
                // each u[i] appears twice in a row.
                Check("repeat 1", Var.Repeat(u, 1, 2).AsExpr(), new[] { 3, 2 }, "u[0]", "u[0]", "u[1]", "u[1]", "u[2]", "u[2]");
                Check("hrepeat", Var.Hrepeat(X, 2).AsExpr(), new[] { 2, 4 }, "X[0,0]", "X[0,1]", "X[0,0]", "X[0,1]", "X[1,0]", "X[1,1]", "X[1,0]", "X[1,1]");
                // A RepeatVariable on dimension 0 tiles X vertically, the same layout that Vrepeat
                // constrains below.
                Check("new repeat", new RepeatVariable(X, 0, 2).AsExpr(), new[] { 4, 2 }, "X[0,0]", "X[0,1]", "X[1,0]", "X[1,1]", "X[0,0]", "X[0,1]", "X[1,0]", "X[1,1]");
                // Zero repeats, and a stack of no variables, both give an empty view.
                Assert.Equal(0L, Var.Repeat(z, 0).Size());
                Assert.Equal(0L, Var.Vstack(new Variable[0]).Size());
                M.Constraint(Var.Hstack(x, y), Domain.EqualsTo(new double[,] { { 1, 4 }, { 2, 5 }, { 3, 6 } }));
                M.Constraint(Var.Repeat(z, 2), Domain.EqualsTo(new double[] { 7, 8, 7, 8 }));
                M.Constraint(Var.Repeat(u, 1, 2), Domain.EqualsTo(new double[,] { { 9, 9 }, { 10, 10 }, { 11, 11 } }));
                // Stacking the rows {p} and {q} gives a 2x1 view.
                M.Constraint(Var.Stack(new Variable[][] { new[] { p }, new[] { q } }), Domain.EqualsTo(new double[,] { { 12 }, { 13 } }));
                M.Constraint(Var.Vrepeat(X, 2), Domain.EqualsTo(new double[,] { { 1, 2 }, { 3, 4 }, { 1, 2 }, { 3, 4 } }));
                M.Solve();
                Near(new double[] { 1, 2, 3 }, x.Level());
                Near(new double[] { 4, 5, 6 }, y.Level());
                Near(new double[] { 7, 8 }, z.Level());
                Near(new double[] { 9, 10, 11 }, u.Level());
                // p and q each hold one element, so each is read on its own.
                Near(new double[] { 12, 13 }, new[] { p.Level()[0], q.Level()[0] });
                Near(new double[] { 1, 2, 3, 4 }, X.Level());
                Near(new double[] { 1, 2, 3, 4, 5, 6 }, Var.Vstack(x, y).Level());
                Near(new double[] { 1, 4, 2, 5, 3, 6 }, Var.Hstack(x, y).Level());
                Near(new double[] { 7, 8, 7, 8 }, Var.Repeat(z, 2).Level());
                Near(new double[] { 9, 9, 10, 10, 11, 11 }, Var.Repeat(u, 1, 2).Level());
                Near(new double[] { 1, 2, 1, 2, 3, 4, 3, 4 }, Var.Hrepeat(X, 2).Level());
                // Hrepeat(X,2) is [[1,2,1,2],[3,4,3,4]]; row 1, columns 1–2 of it read 4 and 3.
                Near(new double[] { 4, 3 }, Var.Hrepeat(X, 2).Slice(new[] { 1, 1 }, new[] { 2, 3 }).Level());
            }
        }

        [Fact]
        public void DescribeVariable()
        {
            using (Model M = new Model("d4"))
            {
                // y has a lower bound of 0, which the text forms below report as ">= 0".
                Variable X = M.Variable("X", new[] { 2, 2 }), y = M.Variable("y", 3, Domain.GreaterThan(0.0));
                Assert.Equal(4L, X.Size());
                Assert.Equal(new[] { 2, 2 }, Dims(X.Shape()));
                Assert.Equal(new[] { 2, 2 }, Dims(X.GetShape()));
                Assert.Same(M, X.GetModel());
                Assert.Equal(new[] { 2 }, Dims(y.Slice(1, 3).Shape()));
                // The text gives the shape, then one line per element with its origin name and
                // bound.
                Assert.Equal("Variable( (2,2 ),\n  X[0,0]  is unbounded,\n  X[0,1]  is unbounded,\n  X[1,0]  is unbounded,\n  X[1,1]  is unbounded )", X.ToString());
                // A slice names its origin elements, y[1] and y[2], not positions within the view.
                Assert.Equal("Variable( (2 ),\n  y[1]  >= 0,\n  y[2]  >= 0 )", y.Slice(1, 3).ToString());
                // past 50 elements only the first and last 25 are listed
                string big = M.Variable("big", 60).ToString();
                // With 60 elements, big[0]–big[24] and big[35]–big[59] are listed, and the 10 in
                // between are reported as left out.
                Assert.Contains("big[24]  is unbounded... (10 elements left out),\n  big[35]", big);
                Assert.DoesNotContain("big[25]", big);
                // A repeated view lists one line per position, so each y[i] appears twice.
                Assert.Equal("Variable( (3,2 ),\n  y[0]  >= 0,\n  y[0]  >= 0,\n  y[1]  >= 0,\n  y[1]  >= 0,\n  y[2]  >= 0,\n  y[2]  >= 0 )", Var.Repeat(y, 1, 2).ToString());
                // An empty view prints as NilVariable.
                Assert.Equal("NilVariable", Var.Repeat(y, 0).ToString());
            }
        }

        [Fact]
        public void ErrorPaths()
        {
            // A second model exists so that views mixing variables from two models can be tested.
            using (Model M = new Model("m1"))
            using (Model M2 = new Model("m2"))
            {
                Variable x = M.Variable("x", 3), X = M.Variable("X", new[] { 2, 3 }), Y = M.Variable("Y", new[] { 3, 2 });
                Variable w = M2.Variable("w", 3);
                // an index out of range
                Assert.ThrowsAny<IndexError>(() => x.Index(3));
                Assert.ThrowsAny<IndexError>(() => x.Pick(new[] { 0, -1 }));
                Assert.ThrowsAny<IndexError>(() => X.Index(2, 0));
                // One index given for a 2-d variable is also an index error.
                Assert.ThrowsAny<IndexError>(() => X.Index(new[] { 1 }));
                // a bad slice
                Assert.ThrowsAny<SliceError>(() => x.Slice(2, 4));
                Assert.ThrowsAny<SliceError>(() => x.Slice(2, 1));
                Assert.ThrowsAny<SliceError>(() => X.Slice(new[] { 0, 0 }, new[] { 3, 1 }));
                Assert.ThrowsAny<SliceError>(() => Var.Vstack(x, x).Slice(4, 7));
                // shapes that don't match
                Assert.ThrowsAny<DimensionError>(() => Var.Reshape(x, 2, 2));
                // X is 2x3 and Y is 3x2, so their row counts differ.
                Assert.ThrowsAny<DimensionError>(() => Var.Hstack(X, Y));
                Assert.ThrowsAny<DimensionError>(() => Var.Vstack(X, x));
                // Diag needs a 2-d variable; x is 1-d.
                Assert.ThrowsAny<DimensionError>(() => x.Diag());
                // The two-element slice is checked against three values when the constraint is
                // added.
                Assert.ThrowsAny<DimensionError>(() => M.Constraint(x.Slice(0, 2), Domain.EqualsTo(new double[] { 1, 2, 3 })));
                // variables of two models
                Assert.ThrowsAny<ModelError>(() => Var.Vstack(x, w));
                Assert.ThrowsAny<ModelError>(() => Var.Stack(new Variable[][] { new[] { x }, new[] { w } }));
            }
        }
    }
}
