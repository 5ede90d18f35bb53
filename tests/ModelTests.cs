using System;
using System.Collections.Generic;
using System.IO;
using evnerel.fusion;
using Xunit;

namespace evnerel.Tests
{
    // Model jobs for linear and integer models, through the stand-in.
    // Dual convention (MOSEK's, as the stand-in documents it): y = slc - suc and c - A'y = slx - sux;
    // the slacks are >= 0 for a minimization and <= 0 for a maximization. Constraint.Dual() reads y,
    // Variable.Dual() reads slx - sux.
    public class ModelTests
    {
        internal const double Tol = 1e-5;

        internal static void Near(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], actual[i], Tol);
        }

        // maximize 3 x0 + 5 x1 s.t. x0 <= 4, 2 x1 <= 12, 3 x0 + 2 x1 <= 18, x >= 0.
        // Optimum x = (2, 6), objective 36; shadow prices y = (0, 1.5, 1): A'y = (0 + 3, 3 + 2) = c.
        internal static Model Lp(out Variable x, out Constraint c)
        {
            var M = new Model("lp");
            x = M.Variable("x", 2, Domain.GreaterThan(0.0));
            c = M.Constraint("c", Expr.Mul(Matrix.Dense(new double[,] { { 1, 0 }, { 0, 2 }, { 3, 2 } }), x),
                             Domain.LessThan(new[] { 4.0, 12, 18 }));
            M.Objective("obj", ObjectiveSense.Maximize, Expr.Dot(new[] { 3.0, 5 }, x));
            return M;
        }

        // maximize 10 b0 + 13 b1 + 7 b2 s.t. 4 b0 + 6 b1 + 3 b2 <= 9, b binary.
        // Feasible pairs: {0,2} weight 7 value 17, {1,2} weight 9 value 20; {0,1} weighs 10. Optimum b = (0, 1, 1), 20.
        // The relaxation takes b0 = b2 = 1 and b1 = 2/6: 17 + 13/3 = 21.3333.
        internal static Model Knapsack(out Variable b)
        {
            var M = new Model("knap");
            b = M.Variable("b", 3, Domain.Binary());
            M.Constraint("w", Expr.Dot(new[] { 4.0, 6, 3 }, b), Domain.LessThan(9.0));
            M.Objective(ObjectiveSense.Maximize, Expr.Dot(new[] { 10.0, 13, 7 }, b));
            return M;
        }

        [Fact]
        public void ModelIsNamedInTheTaskAndDisposedOnce()
        {
            using (var M = new Model("lo1"))
            {
                Assert.Equal("lo1", M.GetName());
                Assert.Equal("lo1", M.GetTask().gettaskname());
            }
            var N = new Model();
            Assert.Equal("", N.GetName());
            N.Dispose();
            N.Dispose();
            Assert.Null(N.GetTask());
        }

        [Fact]
        public void LicenceCodeOfWrongLengthIsRefused()
        {
            Assert.Throws<ArrayLengthException>(() => Model.Putlicensecode(new int[3]));
        }

        // minimize x0 - z0 - z1 + w0 + w1 + sum(X) + y s.t. y - x0 >= -10 with
        // x >= 1, z <= 2, w = (3, 4), X (2x2) >= [[0, 1], [2, 3]], y free:
        // x = 1, z = 2, w = (3, 4), X at its bounds, y = x - 10 = -9; objective 1 - 4 + 7 + 6 - 9 = 1.
        // Row dual 1 (c_y = 1 = y_row); reduced costs slx - sux = c - A'y: x 1 + 1 = 2, z -1, w 1, X 1.
        internal static Model Bounds(out Variable x, out Variable z, out Variable w, out Variable X, out Variable y, out Constraint r)
        {
            var M = new Model("bounds");
            x = M.Variable("x", Domain.GreaterThan(1.0));
            z = M.Variable("z", 2, Domain.LessThan(2.0));
            w = M.Variable("w", 2, Domain.EqualsTo(new[] { 3.0, 4 }));
            X = M.Variable("X", new[] { 2, 2 }, Domain.GreaterThan(new double[,] { { 0, 1 }, { 2, 3 } }));
            y = M.Variable("y");
            r = M.Constraint("r", Expr.Sub(y, x), Domain.GreaterThan(-10.0));
            M.Objective(ObjectiveSense.Minimize, Expr.Add(new Expression[] {
                x.AsExpr(), Expr.Neg(Expr.Sum(z)), Expr.Sum(w), Expr.Sum(X), y.AsExpr() }));
            return M;
        }

        [Fact]
        public void LinearDomainVariablesTakeTheirBounds()
        {
            using (var M = Bounds(out var x, out var z, out var w, out var X, out var y, out var r))
            {
                M.Solve();
                Near(new[] { 1.0 }, x.Level());
                Near(new[] { 2.0, 2 }, z.Level());
                Near(new[] { 3.0, 4 }, w.Level());
                Near(new[] { 0.0, 1, 2, 3 }, X.Level());
                Near(new[] { -9.0 }, y.Level());
                Assert.Equal(1.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void RangedVariableAndItsBoundViews()
        {
            // maximize r0 - r1 with 1 <= r0 <= 3, -1 <= r1 <= 2: r = (3, -1), objective 4.
            // Max convention: c = slx - sux with slacks <= 0, so r0 has sux = -1, r1 has slx = -1; Dual() = (1, -1).
            // The upper view's dual is sux = (-1, 0), the lower view's slx = (0, -1), also through their slices.
            using (var M = new Model())
            {
                var r = M.Variable("r", 2, Domain.InRange(new[] { 1.0, -1 }, new[] { 3.0, 2 }));
                M.Objective(ObjectiveSense.Maximize, Expr.Sub(r.Index(0), r.Index(1)));
                M.Solve();
                Near(new[] { 3.0, -1 }, r.Level());
                Near(new[] { 1.0, -1 }, r.Dual());
                var up = ((RangedVariable)r).UpperBoundVar();
                Assert.Equal(2, up.GetShape().GetSize());
                Near(new[] { 3.0, -1 }, up.Level());
                Near(new[] { -1.0 }, ((RangedVariable)r).LowerBoundVar().Index(1).Level());
                Near(new[] { -1.0, 0 }, up.Dual());
                Near(new[] { 0.0, -1 }, ((RangedVariable)r).LowerBoundVar().Dual());
                Near(new[] { 0.0 }, up.Slice(1, 2).Dual());
                Near(new[] { 0.0 }, ((RangedVariable)r).LowerBoundVar().Index(0).Dual());
                Assert.Equal(4.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void IntegerVariablesAreBranchedAndCanBeSwitched()
        {
            using (var M = Knapsack(out var b))
            {
                M.Solve();
                Near(new[] { 0.0, 1, 1 }, b.Level());
                Assert.Equal(20.0, M.PrimalObjValue(), Tol);
                b.MakeContinuous();
                M.Solve();
                Near(new[] { 1.0, 1.0 / 3, 1 }, b.Level());
                Assert.Equal(21.0 + 1.0 / 3, M.PrimalObjValue(), Tol);
                b.MakeInteger();
                M.Solve();
                Assert.Equal(20.0, M.PrimalObjValue(), Tol);
            }
            // minimize n s.t. 2 n >= 3, n integral >= 0: n = 2 (the relaxation gives 1.5).
            using (var M = new Model())
            {
                var n = M.Variable("n", Domain.Integral(Domain.GreaterThan(0.0)));
                M.Constraint(Expr.Mul(2.0, n), Domain.GreaterThan(3.0));
                M.Objective(ObjectiveSense.Minimize, n);
                M.Solve();
                Near(new[] { 2.0 }, n.Level());
            }
        }

        [Fact]
        public void SparseVariableMakesOnlyTheElementsUsed()
        {
            // minimize s1 + 2 s3 s.t. s1 + s3 >= 3, s >= 1: s3 = 1, s1 = 2, objective 4.
            // Elements never used have no native variable and report their bound, 1, and dual 0; s3 has dual 2 - 1.
            using (var M = new Model())
            {
                var s = M.Variable("s", 5, Domain.Sparse(Domain.GreaterThan(1.0)));
                var r = (RangedVariable)M.Variable("r", 2, Domain.Sparse(Domain.InRange(1.0, 2.0)));
                var c = M.Constraint("c", Expr.Add(s.Index(1), s.Index(3)), Domain.GreaterThan(3.0));
                M.Objective(ObjectiveSense.Minimize, Expr.Add(s.Index(1), Expr.Mul(2.0, s.Index(3))));
                M.Solve();
                Near(new[] { 1.0, 2, 1, 1, 1 }, s.Level());
                Near(new[] { 0.0, 0, 0, 1, 0 }, s.Dual());
                foreach (var v in new[] { s.Index(2), r, r.Index(1), r.UpperBoundVar(), r.LowerBoundVar(), r.UpperBoundVar().Index(0), r.LowerBoundVar().Index(0) })
                    Assert.All(v.Dual(), d => Assert.Equal(0.0, d));
                Assert.Equal(4.0, M.PrimalObjValue(), Tol);
                Assert.Equal(2, M.GetTask().getnumvar());
                string text = c.ToString();
                Assert.Contains("s[1]", text);
                Assert.Contains("s[3]", text);
            }
            // a sparse-matrix bound on an element past the int range of row * columns (50000 x 50000)
            using (var M = new Model())
            {
                var b = M.Variable("b", Domain.LessThan(Matrix.Sparse(50000, 50000, new[] { 49999 }, new[] { 49999 }, new[] { 2.0 })).Sparse());
                M.Objective(ObjectiveSense.Maximize, b.Index(49999, 49999));
                M.Solve();
                Assert.Equal(2.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void LinearConstraintsOfEachKind()
        {
            // minimize x + 2 y (free) s.t. lo: x + y >= 2, fx: x - y = 0, up: x <= 5.
            // x = y = 1, objective 3. c - A'y = 0: 1 = y_lo + y_fx + y_up, 2 = y_lo - y_fx, y_up = 0
            // => y_lo = 1.5, y_fx = -0.5.
            using (var M = new Model())
            {
                var x = M.Variable("x");
                var y = M.Variable("y");
                var lo = M.Constraint("lo", Expr.Add(x, y), Domain.GreaterThan(2.0));
                var fx = M.Constraint("fx", Expr.Sub(x, y), Domain.EqualsTo(0.0));
                var up = M.Constraint("up", x, Domain.LessThan(5.0));
                M.Objective(ObjectiveSense.Minimize, Expr.Add(x, Expr.Mul(2.0, y)));
                M.Solve();
                Near(new[] { 1.0 }, x.Level());
                Near(new[] { 1.0 }, y.Level());
                Near(new[] { 2.0 }, lo.Level());
                Near(new[] { 0.0 }, fx.Level());
                Near(new[] { 1.0 }, up.Level());
                Near(new[] { 1.5 }, lo.Dual());
                Near(new[] { -0.5 }, fx.Dual());
                Near(new[] { 0.0 }, up.Dual());
                Assert.Equal(3.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void RangedConstraintAndItsBoundViews()
        {
            // minimize -x0 - x1 s.t. r: 1 <= x0 + 2 x1 <= 4, -1 <= x0 - x1 <= 1, x >= 0.
            // Both rows at their upper bound: x = (2, 1), objective -3, activities (4, 1).
            // c - A'y = 0: -1 = y0 + y1, -1 = 2 y0 - y1 => y = (-2/3, -1/3); y = slc - suc => suc = (2/3, 1/3), slc = 0.
            using (var M = new Model())
            {
                var x = M.Variable("x", 2, Domain.GreaterThan(0.0));
                var r = M.Constraint("r", Expr.Mul(Matrix.Dense(new double[,] { { 1, 2 }, { 1, -1 } }), x),
                                     Domain.InRange(new[] { 1.0, -1 }, new[] { 4.0, 1 }));
                M.Objective(ObjectiveSense.Minimize, Expr.Neg(Expr.Sum(x)));
                M.Solve();
                Near(new[] { 2.0, 1 }, x.Level());
                Near(new[] { 4.0, 1 }, r.Level());
                Near(new[] { -2.0 / 3, -1.0 / 3 }, r.Dual());
                var rc = (RangedConstraint)r;
                Near(new[] { 2.0 / 3, 1.0 / 3 }, rc.UpperBoundCon().Dual());
                Near(new[] { 0.0, 0 }, rc.LowerBoundCon().Dual());
                Near(new[] { 4.0, 1 }, rc.UpperBoundCon().Level());
                Near(new[] { 1.0 / 3 }, rc.UpperBoundCon().Slice(1, 2).Dual());
                Near(new[] { 1.0 / 3, 2.0 / 3 }, Constraint.Stack(rc.UpperBoundCon().Index(1), rc.UpperBoundCon().Index(0)).Dual());
                Assert.Equal(-3.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void ConstraintAddShiftsTheRows()
        {
            // maximize x + z, c: x <= 4, r: 0 <= z <= 4, h = 0.5 fixed.
            using (var M = new Model())
            {
                var x = M.Variable("x", Domain.GreaterThan(0.0));
                var z = M.Variable("z", Domain.GreaterThan(0.0));
                var h = M.Variable("h", Domain.EqualsTo(0.5));
                var c = M.Constraint("c", x, Domain.LessThan(4.0));
                var r = M.Constraint("r", z, Domain.InRange(0.0, 4.0));
                M.Objective(ObjectiveSense.Maximize, Expr.Add(x, z));
                Assert.Same(c, c.Add(1.0));       // x + 1 <= 4
                Assert.Same(r, r.Add(1.0));       // 0 <= z + 1 <= 4
                M.Solve();
                Near(new[] { 3.0 }, x.Level());
                Near(new[] { 3.0 }, z.Level());
                // Max convention: y = 1 on both rows; the constant added is no part of a dual.
                Near(new[] { 1.0 }, c.Dual());
                Near(new[] { 1.0 }, r.Dual());
                c.Add(new[] { 1.0 });             // x + 2 <= 4
                c.Add(h);                         // x + 2 + h <= 4
                c.Add(Expr.Mul(2.0, h));          // x + 2 + 3 h <= 4  =>  x = 2 - 1.5 = 0.5
                M.Solve();
                Near(new[] { 0.5 }, x.Level());
                Assert.Equal(3.5, M.PrimalObjValue(), Tol);
                c.Add(Expr.Add(x, h));            // 2 x + 2 + 4 h <= 4
                c.Add(Expr.Mul(-3.0, h));         // 2 x + 2 + h <= 4  =>  x = 0.75
                M.Solve();
                Near(new[] { 0.75 }, x.Level());
            }
            // Lp with d: x0 + x1 <= 7; row 1 lies inside the stack's first block, d is read at offset 3 of the rows.
            using (var M = Lp(out var x, out var c))
            {
                var d = M.Constraint("d", Expr.Sum(x), Domain.LessThan(7.0));
                var e = Expr.Add(Expr.Mul(Matrix.Sparse(4, 2, new[] { 3 }, new[] { 0 }, new[] { 1.0 }), x), new[] { 1.0, 2, 0, 0 });
                Constraint.Stack(c, Constraint.Stack(new[] { d })).Add(e);
                M.Solve();
                Near(new[] { 1.0, 5 }, x.Level());    // x0 <= 3, x1 <= 5, 2 x0 + x1 <= 7
                // x0 + x1 more on every row, d's terms after c's: 2 x0 + x1 <= 3 (binding), x0 + 3 x1 <= 10
                Constraint.Stack(c, d).Add(Expr.Mul(Matrix.Ones(4, 2), x));
                M.Solve();
                Near(new[] { 0.0, 3 }, x.Level());
            }
            // PSD terms: X fixed to [[2, 1], [1, 3]]; min t + sum(Y) s.t. t + <I, X> >= 11, Y + X >= 0: t = 6, Y = -X.
            using (var M = new Model())
            {
                var X = M.Variable("X", 2, Domain.InPSDCone());
                M.Constraint(X.Pick(new[,] { { 0, 0 }, { 1, 0 }, { 1, 1 } }), Domain.EqualsTo(new[] { 2.0, 1, 3 }));
                var t = M.Variable("t");
                var Y = M.Variable("Y", new[] { 2, 2 }, Domain.Unbounded());
                var c = M.Constraint("c", t, Domain.GreaterThan(11.0));
                var d = M.Constraint("d", Y, Domain.GreaterThan(0.0));
                M.Objective(ObjectiveSense.Minimize, Expr.Add(t, Expr.Sum(Y)));
                c.Add(Expr.Dot(new double[,] { { 1, 0 }, { 0, 1 } }, X));
                d.Add(X);
                M.Solve();
                Near(new[] { 6.0 }, t.Level());
                Near(new[] { -2.0, -1, -1, -3 }, Y.Level());
                // a row past the first gets its PSD terms sorted and merged: f[1] is X01 + X11 + X10 + X00
                var f = M.Constraint("f", Var.Vstack(t, t), Domain.GreaterThan(0.0));
                f.Add(Expr.Vstack(Expr.Add(X.Index(0, 0), X.Index(1, 1)), Expr.Add(new[] { X.Index(0, 1).AsExpr(), X.Index(1, 1).AsExpr(), X.Index(1, 0).AsExpr(), X.Index(0, 0).AsExpr() })));
                string path = Path.Combine(Path.GetTempPath(), "evnerel-" + Guid.NewGuid().ToString("N") + ".opf");
                M.WriteTask(path);
                try { Assert.Contains("(0,0,1) (1,0,1) (1,1,1)\n", File.ReadAllText(path)); }
                finally { File.Delete(path); }
            }
            // A constant added to a slice of a ranged constraint shifts the slice's own rows: 0 <= z1 + 1 <= 4.
            using (var M = new Model())
            {
                var z = M.Variable("z", 2, Domain.GreaterThan(0.0));
                var r = M.Constraint("r", z, Domain.InRange(0.0, 4.0));
                M.Objective(ObjectiveSense.Maximize, Expr.Sum(z));
                r.Slice(1, 2).Add(1.0);
                M.Solve();
                Near(new[] { 4.0, 3 }, z.Level());
            }
        }

        [Fact]
        public void ConstraintSliceIndexAndStack()
        {
            using (var M = Lp(out var x, out var c))
            {
                M.Solve();
                Near(new[] { 12.0, 18 }, c.Slice(1, 3).Level());
                Assert.Contains("3 x[0]", c.Slice(1, 3).ToString());
                Near(new[] { 1.0 }, c.Index(2).Dual());
                Near(new[] { 1.0 }, c.Slice(1, 3).Dual(1, 2));
                Near(new[] { 0.0, 1.5, 1 }, Constraint.Stack(c.Index(0), c.Slice(1, 3)).Dual());
                Near(new[] { 18.0, 12, 2 }, Constraint.Stack(c.Index(2), c.Index(1), c.Index(0)).Level());
                Assert.Equal(3, Constraint.Stack(new[] { c.Index(1), c.Index(1), c.Index(0) }).Size());
            }
            // maximize <W, X> s.t. X <= [[1, 2], [3, 4]] as a 2x2 constraint: every row binds with dual W = [[5, 6], [7, 8]].
            using (var M = new Model())
            {
                var X = M.Variable("X", new[] { 2, 2 }, Domain.Unbounded());
                var C = M.Constraint("C", X, Domain.LessThan(new double[,] { { 1, 2 }, { 3, 4 } }));
                M.Objective(ObjectiveSense.Maximize, Expr.Dot(new double[,] { { 5, 6 }, { 7, 8 } }, X));
                M.Solve();
                Near(new[] { 3.0, 4 }, C.Slice(new[] { 1, 0 }, new[] { 2, 2 }).Level());
                Near(new[] { 6.0, 8 }, C.Slice(new[] { 0, 1 }, new[] { 2, 2 }).Dual());
                Near(new[] { 7.0 }, C.Slice(new[] { 0, 0 }, new[] { 2, 1 }).Dual(new[] { 1, 0 }, new[] { 2, 1 }));
                Near(new[] { 3.0 }, C.Index(new[] { 1, 0 }).Level());
                var S = Constraint.Stack(C.Slice(new[] { 1, 0 }, new[] { 2, 2 }), C);
                Near(new[] { 3.0, 4, 1, 2, 3, 4 }, S.Level());
                Near(new[] { 7.0, 8, 5, 6, 7, 8 }, S.Dual());
            }
        }

        public static TheoryData<string, Action<Model, Variable>, double> Objectives => new TheoryData<string, Action<Model, Variable>, double>
        {
            // 1 <= x <= 3
            { "constant", (M, x) => M.Objective(7.0), 7 },
            { "named constant, maximize", (M, x) => M.Objective("o", ObjectiveSense.Maximize, 7.0), 7 },
            { "variable, maximize", (M, x) => M.Objective(ObjectiveSense.Maximize, x), 3 },
            { "named variable, minimize", (M, x) => M.Objective("o", ObjectiveSense.Minimize, x), 1 },
            { "expression 2x - 1, maximize", (M, x) => M.Objective(ObjectiveSense.Maximize, Expr.Sub(Expr.Mul(2.0, x), 1.0)), 5 },
            { "named expression x + 10, minimize", (M, x) => M.Objective("o", ObjectiveSense.Minimize, Expr.Add(x, 10.0)), 11 },
        };

        [Theory, MemberData(nameof(Objectives))]
        public void ObjectiveForms(string form, Action<Model, Variable> objective, double optimum)
        {
            using (var M = new Model())
            {
                var x = M.Variable("x", Domain.InRange(1.0, 3.0));
                objective(M, x);
                M.Solve();
                Assert.True(Math.Abs(M.PrimalObjValue() - optimum) < Tol, form);
            }
        }

        class Breaker : Progress
        {
            public Model M;
            public int Calls;
            public override int progressCB(callbackcode caller)
            {
                if (Calls++ == 0) M.BreakSolver();
                return 0;
            }
        }

        [Fact]
        public void BreakSolverFromACallbackStopsTheSolve()
        {
            using (var M = Lp(out var x, out var c))
            {
                var breaker = new Breaker { M = M };
                M.SetCallbackHandler(breaker);
                M.Solve();
                Assert.NotEqual(SolutionStatus.Optimal, M.GetPrimalSolutionStatus());
                Assert.Throws<SolutionError>(() => x.Level());
                int calls = breaker.Calls;
                M.Solve();                      // the break request does not outlive the solve it stopped
                Assert.True(breaker.Calls > calls + 1);
                Assert.Equal(SolutionStatus.Optimal, M.GetPrimalSolutionStatus());
                Assert.Equal(36.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void SetLevelWritesAWarmStartIntoTheTask()
        {
            using (var M = Lp(out var x, out var c))
            {
                x.SetLevel(new[] { 1.0, 2 });
                M.FlushSolutions();
                var xx = new double[2];
                M.GetTask().getxxslice(soltype.itr, 0, 2, xx);
                Near(new[] { 1.0, 2 }, xx);
                M.GetTask().getxxslice(soltype.itg, 0, 2, xx);
                Near(new[] { 1.0, 2 }, xx);
                x.Index(0).SetLevel(new[] { 4.0 });
                M.FlushSolutions();
                M.GetTask().getxxslice(soltype.itr, 0, 2, xx);
                Near(new[] { 4.0, 2 }, xx);
                Var.Repeat(x, 1, 3).SetLevel(new[] { 5.0, 5, 5, 6, 6, 6 });
                M.FlushSolutions();
                M.GetTask().getxxslice(soltype.itr, 0, 2, xx);
                Near(new[] { 5.0, 6 }, xx);
                M.Solve();
                Near(new[] { 2.0, 6 }, x.Level());
            }
        }
    }
}
