using System;
using System.IO;
using System.Linq;
using evnerel.fusion;
using Xunit;

namespace evnerel.Tests
{
    public class SemidefiniteTests
    {
        const double Tol = 1e-5;

        static void Near(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; ++i) Assert.True(Math.Abs(expected[i] - actual[i]) < Tol, $"[{i}] expected {expected[i]}, got {actual[i]}");
        }

        // Picks flat (row-major) positions of a variable of any shape.
        static Variable PickFlat(Variable v, int[] flat)
        {
            Set s = v.GetShape();
            int[,] idx = new int[flat.Length, s.Nd];
            for (int k = 0; k < flat.Length; ++k)
                for (int d = s.Nd - 1, f = flat[k]; d >= 0; f /= s.Dim(d), --d) idx[k, d] = f % s.Dim(d);
            return v.Pick(idx);
        }

        // max lambda s.t. A - lambda*I is PSD, written as min -lambda. A = [[2, 5], [1, 2]] is not symmetric:
        // InPSDCone uses (A + A')/2 = [[2, 3], [3, 2]] (eigenvalues -1, 5), IsTrilPSD the lower triangle [[2, 1], [1, 2]] (1, 3).
        // Level is the (symmetrized) matrix A - lambda*I = [[3, 3], [3, 3]] or [[1, 1], [1, 1]]; both have the eigenvector
        // (1, -1)/sqrt2 for lambda, so the dual is its outer product [[.5, -.5], [-.5, .5]].
        [Theory, InlineData(false, -1.0, 3.0), InlineData(true, 1.0, 1.0)]
        public void SmallestEigenvalueThroughPsdConstraint(bool tril, double lambda, double level)
        {
            using (Model M = new Model("eig"))
            {
                Variable lam = M.Variable("lam", 1, Domain.Unbounded());
                Expression lamI = Expr.Reshape(Expr.Mul(new double[,] { { 1 }, { 0 }, { 0 }, { 1 } }, lam), 2, 2);
                Expression e = Expr.Sub(new double[,] { { 2, 5 }, { 1, 2 } }, lamI);
                Constraint c = M.Constraint("psd", e, tril ? Domain.IsTrilPSD(2) : Domain.InPSDCone(2));
                M.Objective(ObjectiveSense.Minimize, Expr.Mul(-1.0, lam));
                M.Solve();
                Assert.Equal(lambda, lam.Level()[0], 5);
                Near(new[] { level, level, level, level }, c.Level());
                Near(new[] { 0.5, -0.5, -0.5, 0.5 }, c.Dual());
                Near(new[] { -0.5, 0.5 }, c.Slice(new[] { 1, 0 }, new[] { 2, 2 }).Dual());
                Near(new[] { -0.5, 0.5, 0.5, -0.5 }, Constraint.Stack(c.Slice(new[] { 1, 0 }, new[] { 2, 2 }), c.Slice(new[] { 0, 0 }, new[] { 1, 2 })).Dual());
            }
        }

        // A PSD constraint on X - A with a PSD variable X and A = [[2, 5], [1, 2]], min trace X.
        // IsTrilPSD: [[X00-2, .], [X10-1, X11-2]] PSD; X00 = X11 = 2 forces X10 = 1: X = [[2, 1], [1, 2]], trace 4.
        // InPSDCone: X - [[2, 3], [3, 2]] = Z PSD and X PSD; the eigenvalue -1 of A_sym along (1, -1)/sqrt2 must be
        // lifted, so Z = [[.5, -.5], [-.5, .5]], X = [[2.5, 2.5], [2.5, 2.5]], trace 5.
        [Theory, InlineData(true, 4.0, 2.0, 1.0), InlineData(false, 5.0, 2.5, 2.5)]
        public void PsdConstraintOnPsdVariable(bool tril, double trace, double diag, double off)
        {
            using (Model M = new Model("psdvar"))
            {
                Variable X = M.Variable("X", 2, Domain.InPSDCone());
                M.Constraint(Expr.Sub(X, new double[,] { { 2, 5 }, { 1, 2 } }), tril ? Domain.IsTrilPSD() : Domain.InPSDCone());
                M.Objective(ObjectiveSense.Minimize, Expr.Dot(new double[,] { { 1, 0 }, { 0, 1 } }, X));
                M.Solve();
                Assert.Equal(trace, M.PrimalObjValue(), 5);
                Near(new[] { diag, off, off, diag }, X.Level());
            }
        }

        // min <C, X> s.t. <I, X> = 1, X PSD, with C = [[2, 2], [0, 2]] (<C, X> = 2 X00 + 2 X01 + 2 X11, the same as
        // the symmetric [[2, 1], [1, 2]]): the smallest eigenvalue 1, X = [[.5, -.5], [-.5, .5]], y = 1, and the
        // dual of X is C_sym - y*I = [[1, 1], [1, 1]].
        [Fact]
        public void PsdVariableInObjectiveAndLinearConstraint()
        {
            using (Model M = new Model("sdp"))
            {
                Variable X = M.Variable("X", 2, Domain.InPSDCone());
                Constraint tr = M.Constraint(Expr.Dot(new double[,] { { 1, 0 }, { 0, 1 } }, X), Domain.EqualsTo(1.0));
                M.Objective(ObjectiveSense.Minimize, Expr.Dot(new double[,] { { 2, 2 }, { 0, 2 } }, X));
                M.Solve();
                Assert.Equal(1.0, M.PrimalObjValue(), 5);
                Near(new[] { 0.5, -0.5, -0.5, 0.5 }, X.Level());
                Near(new[] { 1.0 }, tr.Dual());
                Near(new[] { 1.0, 1.0, 1.0, 1.0 }, X.Dual());
                Near(new[] { -0.5, 0.5 }, Var.Vstack(X.Index(0, 1), X.Index(1, 1)).Level());
                M.Objective(ObjectiveSense.Minimize, Var.Repeat(X, 2).Index(2, 1));    // X01 through a repeat
                M.Solve();
                Assert.Equal(-0.5, M.PrimalObjValue(), 5);
            }
        }

        static readonly double[] B1 = { 4, 1, 2, 1, 5, 3, 2, 3, 6 }, B2 = { 3, 0, 1, 0, 2, 0, 1, 0, 3 };

        public static TheoryData<string, int, Func<Model, Variable>> PsdForms => new TheoryData<string, int, Func<Model, Variable>>
        {
            { "n", 1, m => m.Variable(3, Domain.InPSDCone()) },
            { "domain n", 1, m => m.Variable("X", Domain.IsTrilPSD(3)) },
            { "n, m", 2, m => m.Variable(3, 2, Domain.InPSDCone()) },
            { "name, n, m, sized domain", 2, m => m.Variable("X", 3, 2, Domain.InPSDCone(3, 2)) },
            { "domain n, m", 2, m => m.Variable(Domain.InPSDCone(3, 2)) },
            { "Set", 2, m => m.Variable("X", Set.Make(2, 3, 3), Domain.InPSDCone()) },
            { "int[]", 2, m => m.Variable("X", new[] { 2, 3, 3 }, Domain.IsTrilPSD()) },
        };

        // Fix the lower triangle of each 3x3 block to B1 (and B2): the level is the full symmetric matrix, block by block.
        [Theory, MemberData(nameof(PsdForms))]
        public void PsdVariableMatchedToGivenMatrices(string form, int count, Func<Model, Variable> make)
        {
            using (Model M = new Model(form))
            {
                Variable X = make(M);
                // a PSD variable made after X is named in a constraint's text (one native entry per block of X)
                Variable Y = M.Variable("Y", 2, Domain.InPSDCone());
                Assert.Contains("; Y >", M.Constraint(Expr.Dot(new double[,] { { 1, 0 }, { 0, 1 } }, Y), Domain.EqualsTo(1.0)).ToString());
                double[] full = count == 1 ? B1 : B1.Concat(B2).ToArray();
                int[] lower = Enumerable.Range(0, 9 * count).Where(f => f % 3 <= f % 9 / 3).ToArray();
                M.Constraint(PickFlat(X, lower), Domain.EqualsTo(lower.Select(f => full[f]).ToArray()));
                M.Solve();
                Near(full, X.Level());
            }
        }

        public static TheoryData<string, int, Func<Model, Variable>> LinPsdForms => new TheoryData<string, int, Func<Model, Variable>>
        {
            { "n", 1, m => m.Variable(3, Domain.IsLinPSD()) },
            { "name, n, sized domain", 1, m => m.Variable("X", 3, Domain.IsLinPSD(3)) },
            { "n, m", 2, m => m.Variable(3, 2, Domain.IsLinPSD()) },
            { "name, n, m, sized domain", 2, m => m.Variable("X", 3, 2, Domain.IsLinPSD(3, 2)) },
            { "domain n, m", 2, m => m.Variable(Domain.IsLinPSD(3, 2)) },
            { "Set", 2, m => m.Variable("X", Set.Make(6, 2), Domain.IsLinPSD()) },
            { "int[]", 2, m => m.Variable("X", new[] { 6, 2 }, Domain.IsLinPSD()) },
        };

        // Each block is a 3x3 matrix packed by columns: (X00, X10, X20, X11, X21, X22); element (i, k) of the (6, m)
        // shape is entry i of block k, flat position i*m + k. Block 0 fixes the diagonal (1, 4, 9) and X20 = X21 = 0,
        // so X10 <= sqrt(1*4) = 2; block 1 the diagonal (4, 9, 1), so X10 <= 6. Maximizing the X10 sum gives 2 or 8.
        // The slack S of each block is PSD with S10 = -1/2 (sign flipped for Maximize) and S*X = 0: as in the
        // constraint test below.
        [Theory, MemberData(nameof(LinPsdForms))]
        public void LinearPsdVariablePackedByColumns(string form, int count, Func<Model, Variable> make)
        {
            using (Model M = new Model(form))
            {
                Variable X = make(M);
                Variable Y = M.Variable("Y", 2, Domain.InPSDCone());
                Assert.Contains("; Y >", M.Constraint(Expr.Dot(new double[,] { { 1, 0 }, { 0, 1 } }, Y), Domain.EqualsTo(1.0)).ToString());
                double[] opt = count == 1 ? new double[] { 1, 2, 0, 4, 0, 9 } : new double[] { 1, 4, 2, 6, 0, 0, 4, 9, 0, 0, 9, 1 };
                int[] fixd = Enumerable.Range(0, 6 * count).Where(f => f / count != 1).ToArray();
                int[] x10 = Enumerable.Range(count, count).ToArray();
                M.Constraint(PickFlat(X, fixd), Domain.EqualsTo(fixd.Select(f => opt[f]).ToArray()));
                M.Objective(ObjectiveSense.Maximize, Expr.Sum(PickFlat(X, x10)));
                M.Solve();
                Assert.Equal(count == 1 ? 2.0 : 8.0, M.PrimalObjValue(), 5);
                Near(opt, X.Level());
                Near(x10.Select(f => opt[f]).ToArray(), PickFlat(X, x10).Level());
                Near(new[] { 1.0, opt[count] }, Var.Vstack(PickFlat(X, new[] { 0 }), PickFlat(X, new[] { count })).Level());
                Near(LinPsdDual.Where((y, f) => f % 2 == 0 || count == 2).Select(y => -y).ToArray(), X.Dual());
            }
        }

        static readonly double[] LinPsdDual = { 1, 0.75, -0.5, -0.5, 0, 0, 0.25, 1 / 3.0, 0, 0, 0, 0 };

        // The same two blocks as a linear-PSD constraint on a free (6, 2) variable v, written as min -(v[2] + v[3]).
        // Level is the packed matrices. Dual: the rows give Y10 = -1/2 for each block and Y must be orthogonal to the
        // singular X, so Y = a*w*w' with w = (2, -1, 0), a = 1/4, and w = (3, -2, 0), a = 1/12.
        [Fact]
        public void LinearPsdConstraintOnTwoBlocks()
        {
            using (Model M = new Model("lpsd"))
            {
                Variable v = M.Variable("v", new[] { 6, 2 }, Domain.Unbounded());
                double[] opt = { 1, 4, 2, 6, 0, 0, 4, 9, 0, 0, 9, 1 };
                int[] fixd = Enumerable.Range(0, 12).Where(f => f / 2 != 1).ToArray();
                M.Constraint(PickFlat(v, fixd), Domain.EqualsTo(fixd.Select(f => opt[f]).ToArray()));
                Constraint c = M.Constraint("c", v, Domain.IsLinPSD(3, 2));
                M.Objective(ObjectiveSense.Minimize, Expr.Mul(-1.0, Expr.Sum(PickFlat(v, new[] { 2, 3 }))));
                M.Solve();
                Assert.Equal(-8.0, M.PrimalObjValue(), 5);
                Near(opt, c.Level());
                Near(c.Level(), Constraint.Stack(c.Slice(new[] { 0, 0 }, new[] { 3, 2 }), c.Slice(new[] { 3, 0 }, new[] { 6, 2 })).Level());
                Near(LinPsdDual, c.Dual());
                // the row of entry 0 of block 1 is v[0,1] (x1), named c[block,entry]
                Assert.Contains("c[1,0] :  + 1 v[0,1] ", c.ToString());
                Variable Y = M.Variable("Y", 2, Domain.InPSDCone());
                Assert.Contains("; Y >", M.Constraint(Expr.Dot(new double[,] { { 1, 0 }, { 0, 1 } }, Y), Domain.EqualsTo(1.0)).ToString());
                // a second linear-PSD constraint, its cones after those of c and Y, prints its own rows
                Constraint d = M.Constraint("d", Expr.Add(v.Slice(new[] { 0, 0 }, new[] { 3, 1 }), new double[,] { { 1 }, { 2 }, { 3 } }), Domain.IsLinPSD(2, 1));
                Assert.Contains("d[0,2] :  + 1 v[2,0]  + 3 ", d.ToString());
                string path = Path.Combine(Path.GetTempPath(), "evnerel-" + Guid.NewGuid().ToString("N") + ".opf");
                M.WriteTask(path);
                try { Assert.Matches(@"c\[1,0\] fx .*: 1\*x1\n", File.ReadAllText(path)); }
                finally { File.Delete(path); }
            }
        }

        // Three stacked 2x2 blocks, shape (3, 2, 2), on a sparse expression holding only the 9 lower-triangle entries of v,
        // fixed to [[1, .], [0, 1]], [[2, .], [2, 2]], [[3, .], [0, 4]]: the level is each block symmetrized, and
        // element (k, i, j) is entry (i, j) of block k.
        [Fact]
        public void StackedPsdConstraintOnSparseExpression()
        {
            using (Model M = new Model("stack"))
            {
                Variable v = M.Variable("v", new[] { 3, 2, 2 }, Domain.Unbounded());
                M.Constraint(Var.Flatten(v), Domain.EqualsTo(new double[] { 1, 0, 0, 1, 2, 0, 2, 2, 3, 0, 0, 4 }));
                long[] lower = { 0, 2, 3, 4, 6, 7, 8, 10, 11 };
                Expression e = Expr.MulElm(NDSparseArray.Make(new[] { 3, 2, 2 }, lower, lower.Select(f => 1.0).ToArray()), v);
                Constraint c = M.Constraint("c", e, Domain.InPSDCone(2, 3));
                M.Solve();
                Near(new double[] { 1, 0, 0, 1, 2, 1, 1, 2, 3, 0, 0, 4 }, c.Level());
                Near(new double[] { 3, 0, 0, 4 }, c.Slice(new[] { 2, 0, 0 }, new[] { 3, 2, 2 }).Level());
            }
        }

        // Symmetric (vech) variable: S[i,j] and S[j,i] are one native variable with the bound of the lower element.
        // min sum of all four entries: S >= 0.5 gives 0.5 + 2*0.5 + 0.5 = 2 (duals 1 on the diagonal, 2 off it);
        // integral, each entry >= 1, gives 4; the bound matrix [[1, 9], [2, 3]] uses 1, 2, 3, giving 1 + 2*2 + 3 = 8.
        [Fact]
        public void SymmetricVariableUsesLowerTriangleBounds()
        {
            using (Model M = new Model("sym"))
            {
                SymmetricVariable S = M.Variable("S", 2, Domain.Symmetric(Domain.GreaterThan(0.5)));
                M.Objective(ObjectiveSense.Minimize, Expr.Sum(S));
                M.Solve();
                Assert.Equal(2.0, M.PrimalObjValue(), 5);
                Near(new[] { 0.5, 0.5, 0.5, 0.5 }, S.Level());
                Near(new[] { 1.0, 2.0, 2.0, 1.0 }, S.Dual());
            }
            using (Model M = new Model("symint"))
            {
                SymmetricVariable S = M.Variable("S", 2, Domain.GreaterThan(0.5).Integral().Symmetric());
                M.Objective(ObjectiveSense.Minimize, Expr.Sum(S));
                M.Solve();
                Near(new[] { 1.0, 1.0, 1.0, 1.0 }, S.Level());
            }
            using (Model M = new Model("symmat"))
            {
                SymmetricVariable S = M.Variable(2, Domain.Symmetric(Domain.GreaterThan(new double[,] { { 1, 9 }, { 2, 3 } })));
                M.Objective(ObjectiveSense.Minimize, Expr.Sum(S));
                M.Solve();
                Assert.Equal(8.0, M.PrimalObjValue(), 5);
                Near(new[] { 1.0, 2.0, 2.0, 3.0 }, S.Level());
            }
            // sparse: the elements are made on first use, keyed and bounded by the lower element
            using (Model M = new Model("symsparse"))
            {
                SymmetricVariable S = M.Variable(2, Domain.Symmetric(Domain.Sparse(Domain.GreaterThan(new double[,] { { 1, 9 }, { 2, 3 } }))));
                M.Objective(ObjectiveSense.Minimize, Expr.Sum(S));
                M.Solve();
                Assert.Equal(8.0, M.PrimalObjValue(), 5);
                Near(new[] { 1.0, 2.0, 2.0, 1.0 }, S.Dual());
                Near(new[] { 2.0, 2.0 }, Var.Vstack(S.Index(0, 1), S.Index(1, 0)).Dual());
            }
            using (Model M = new Model("symsparsecon"))
            {
                SymmetricVariable S = M.Variable(2, Domain.Symmetric(Domain.Sparse(Domain.GreaterThan(new double[,] { { 1, 9 }, { 2, 3 } }))));
                M.Constraint(S.Index(1, 0), Domain.GreaterThan(4.0));
                M.Objective(ObjectiveSense.Minimize, Expr.Sum(S));
                M.Solve();
                Assert.Equal(12.0, M.PrimalObjValue(), 5);
                Near(new[] { 1.0, 4.0, 4.0, 3.0 }, S.Level());
                Near(new[] { 4.0, 4.0 }, Var.Vstack(S.Index(0, 1), S.Index(1, 0)).Level());
            }
        }

        public static TheoryData<string, Type, Action<Model>> BadShapes => new TheoryData<string, Type, Action<Model>>
        {
            { "PSD variable 2x3", typeof(DimensionError), m => m.Variable("X", Set.Make(2, 3), Domain.InPSDCone()) },
            { "PSD variable 2x3x4", typeof(DimensionError), m => m.Variable("X", new[] { 2, 3, 4 }, Domain.InPSDCone()) },
            { "PSD variable without any size", typeof(DomainError), m => m.Variable(Domain.InPSDCone()) },
            { "PSD variable 3x3, domain 2x2", typeof(DomainError), m => m.Variable(3, Domain.InPSDCone(2)) },
            { "PSD variable 2 of 3x3, domain 3 of 3x3", typeof(DomainError), m => m.Variable(3, 2, Domain.InPSDCone(3, 3)) },
            { "linear PSD variable of 4 (not n(n+1)/2)", typeof(DimensionError), m => m.Variable("X", Set.Make(4), Domain.IsLinPSD()) },
            { "linear PSD variable without any size", typeof(DimensionError), m => m.Variable(Domain.IsLinPSD()) },
            { "linear PSD variable 3x3, domain 2x2", typeof(DimensionError), m => m.Variable(3, Domain.IsLinPSD(2)) },
            { "PSD constraint on 2x3", typeof(DomainError), m => m.Constraint(m.Variable(new[] { 2, 3 }), Domain.InPSDCone()) },
            { "tril PSD constraint on 2x3", typeof(DomainError), m => m.Constraint(m.Variable(new[] { 2, 3 }), Domain.IsTrilPSD()) },
            { "PSD constraint 2x2, domain 3x3", typeof(DomainError), m => m.Constraint(m.Variable(new[] { 2, 2 }), Domain.InPSDCone(3)) },
            { "tril PSD constraint 2x2, domain 3x3", typeof(DomainError), m => m.Constraint(m.Variable(new[] { 2, 2 }), Domain.IsTrilPSD(3)) },
            { "linear PSD constraint of 4", typeof(DimensionError), m => m.Constraint(m.Variable(4), Domain.IsLinPSD()) },
            { "linear PSD constraint of 6, domain 2x2", typeof(DimensionError), m => m.Constraint(m.Variable(6), Domain.IsLinPSD(2)) },
            { "symmetric variable 3, domain 2x2", typeof(DimensionError), m => m.Variable(3, Domain.Symmetric(Domain.GreaterThan(0.0, 2, 2))) },
        };

        [Theory, MemberData(nameof(BadShapes))]
        public void MismatchedSemidefiniteShapesAreRefused(string what, Type error, Action<Model> make)
        {
            using (Model M = new Model(what))
                Assert.IsAssignableFrom(error, Assert.ThrowsAny<FusionRuntimeException>(() => make(M)));
        }
    }
}
