using System;
using evnerel.fusion;
using Xunit;

namespace evnerel.Tests
{
    public class ConicTests
    {
        /// <summary>
        /// This is an absolute tolerance per element, not a relative one.
        /// </summary>
        const double Tol = 1e-5;
        static readonly double R3 = 1.0 / Math.Sqrt(3.0);

        static void Near(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            // The message names the element index so a failing vector element is easy to find.
            for (int i = 0; i < expected.Length; ++i) Assert.True(Math.Abs(expected[i] - actual[i]) < Tol, $"[{i}] expected {expected[i]}, got {actual[i]}");
        }

        // min t, (t, x1, x2, x3) in Q4, x1 + x2 + x3 = 1: x = 1/3 each, t = |x| = 1/sqrt(3).
        // Dual: y on the sum row = 1/sqrt(3); the cone dual is c - A'y = (1, -y, -y, -y), which lies on the boundary of Q4.
        [Fact]
        public void QuadraticConeVariableMinimizesNorm()
        {
            using (Model M = new Model("qv"))
            {
                Variable q = M.Variable("q", Domain.InQCone(4));
                // Slice(1, 4) takes members 1..3, so the cone's first member t stays outside the
                // sum row.
                Constraint sum = M.Constraint(Expr.Sum(q.Slice(1, 4)), Domain.EqualsTo(1.0));
                M.Objective(ObjectiveSense.Minimize, q.Index(0));
                M.Solve();
                // The third argument of Assert.Equal is a count of decimal places, about 1e-5
                // here.
                Assert.Equal(R3, M.PrimalObjValue(), 5);
                Near(new[] { R3, 1 / 3.0, 1 / 3.0, 1 / 3.0 }, q.Level());
                // The dual is (1, -y, -y, -y) with y = 1/sqrt(3), so its tail norm is
                // sqrt(3)/sqrt(3) = 1 = its head. That places it on the boundary.
                Near(new[] { 1.0, -R3, -R3, -R3 }, q.Dual());
                Near(new[] { R3 }, sum.Dual());
            }
        }

        // Same problem with the cone on an expression: rows t - s0 = 0, x_i - s_i = 0, s in Q4.
        // Level is the expression value (t, x); the dual of the cone rows is the slack's cone dual (1, -1/sqrt3, ...).
        [Fact]
        public void QuadraticConeConstraintOnExpression()
        {
            using (Model M = new Model("qc"))
            {
                Variable t = M.Variable("t", 1, Domain.Unbounded());
                Variable x = M.Variable("x", 3, Domain.Unbounded());
                M.Constraint(Expr.Sum(x), Domain.EqualsTo(1.0));
                // Vstack of t (size 1) and x (size 3) gives the 4-element expression that the
                // unsized InQCone() takes its size from.
                Constraint qc = M.Constraint("qc", Expr.Vstack(t, x), Domain.InQCone());
                M.Objective(ObjectiveSense.Minimize, t);
                M.Solve();
                Assert.Equal(R3, t.Level()[0], 5);
                Near(new[] { R3, 1 / 3.0, 1 / 3.0, 1 / 3.0 }, qc.Level());
                Near(new[] { 1.0, -R3, -R3, -R3 }, qc.Dual());
            }
        }

        // 2*x1*x2 >= x3^2 with x3 = 2: x1*x2 >= 2, so min x1 + x2 = 2*sqrt(2) at x1 = x2 = sqrt(2).
        // Once as a rotated-cone variable with x3 fixed by a linear constraint, once as a constraint on (x1, x2, 2).
        [Theory, InlineData(false), InlineData(true)]
        public void RotatedConeWithFixedThirdMember(bool asConstraint)
        {
            using (Model M = new Model("rq"))
            {
                Variable x;
                if (asConstraint)
                {
                    x = M.Variable("x", 2, Domain.Unbounded());
                    // The constant 2.0 becomes the third member. With 2*x1*x2 >= 2^2, this gives
                    // x1*x2 >= 2.
                    M.Constraint(Expr.Vstack(x.Index(0), x.Index(1), 2.0), Domain.InRotatedQCone(3));
                }
                else
                {
                    Variable r = M.Variable("r", 3, Domain.InRotatedQCone());
                    M.Constraint(r.Index(2), Domain.EqualsTo(2.0));
                    x = r.Slice(0, 2);
                }
                M.Objective(ObjectiveSense.Minimize, Expr.Sum(x));
                M.Solve();
                Assert.Equal(2 * Math.Sqrt(2), M.PrimalObjValue(), 5);
                double[] l = x.Level(); // the objective is flat along x1*x2 = 2, so the stand-in pins x only to ~3e-5
                // The 1e-4 bound is looser than Tol because the comment above allows about 3e-5
                // along the flat direction.
                Assert.True(Math.Abs(l[0] - Math.Sqrt(2)) < 1e-4 && Math.Abs(l[1] - Math.Sqrt(2)) < 1e-4, $"{l[0]}, {l[1]}");
            }
        }

        // Shape (3, 2) with Axis(0): the two columns are cones of size 3. Fix q[1,0] = 3, q[2,0] = 4, q[1,1] = 0, q[2,1] = 1:
        // min q[0,0] + q[0,1] = 5 + 1 = 6. (With the default axis 1 the three rows would be cones of size 2 and the minimum 0.)
        [Theory, InlineData(false), InlineData(true)]
        public void ConeAxisPicksTheConeDimension(bool asConstraint)
        {
            using (Model M = new Model("axis"))
            {
                Variable q = asConstraint
                    ? M.Variable("q", new[] { 3, 2 }, Domain.Unbounded())
                    : M.Variable("q", Set.Make(3, 2), Domain.Axis(Domain.InQCone(3, 2), 0));
                // The method form Domain.InQCone(3, 2).Axis(0) must give the same cones as the
                // static Domain.Axis(..., 0) in the variable branch.
                if (asConstraint) M.Constraint(q, Domain.InQCone(3, 2).Axis(0));
                // Rows 1..2 of both columns form [[q10, q11], [q20, q21]], which is set to [[3,
                // 0], [4, 1]].
                M.Constraint(q.Slice(new[] { 1, 0 }, new[] { 3, 2 }), Domain.EqualsTo(new double[,] { { 3, 0 }, { 4, 1 } }));
                M.Objective(ObjectiveSense.Minimize, Expr.Sum(q.Slice(new[] { 0, 0 }, new[] { 1, 2 })));
                M.Solve();
                Assert.Equal(6.0, M.PrimalObjValue(), 5);
                // Levels are row-major: q00=5, q01=1, q10=3, q11=0, q20=4, q21=1. Column 0 gives 5
                // = sqrt(9+16) and column 1 gives 1 = sqrt(0+1).
                Near(new[] { 5.0, 1.0, 3.0, 0.0, 4.0, 1.0 }, q.Level());
            }
        }

        // Integral cone (t, x1, x2) with x1 + x2 = 3: the relaxation gives t = 3/sqrt(2) ~ 2.12; integers give
        // |(1, 2)| = sqrt(5) ~ 2.24, so the smallest integral t is 3 (branch and bound).
        [Fact]
        public void IntegralConeVariableIsBranchedOn()
        {
            using (Model M = new Model("iq"))
            {
                // Integral() on a cone domain makes every member integer, t included.
                Variable q = M.Variable("q", 3, Domain.InQCone().Integral());
                M.Constraint(Expr.Sum(q.Slice(1, 3)), Domain.EqualsTo(3.0));
                M.Objective(ObjectiveSense.Minimize, q.Index(0));
                M.Solve();
                Assert.Equal(3.0, q.Level()[0], 5);
                double[] l = q.Level();
                Assert.Equal(1.0, Math.Abs(l[1] - l[2]), 5); // {1, 2} in either order
            }
        }

        /// <summary>
        /// A quadratic cone needs at least 2 members and a rotated cone at least 3. The member
        /// count is taken along the chosen axis.
        /// </summary>
        public static TheoryData<string, Action<Model>> BadCones => new TheoryData<string, Action<Model>>
        {
            { "quadratic cone of size 1", m => m.Variable(1, Domain.InQCone()) },
            { "rotated cone of size 2", m => m.Variable(2, Domain.InRotatedQCone()) },
            { "rotated cones of size 2 along axis 0", m => m.Variable(Set.Make(2, 4), Domain.InRotatedQCone(2, 4).Axis(0)) },
            { "variable shape differs from the domain", m => m.Variable("v", 3, Domain.InQCone(4)) },
            { "axis beyond the shape", m => m.Variable(Set.Make(3), Domain.InQCone(3).Axis(1)) },
            { "expression shape differs from the domain", m => m.Constraint(m.Variable(4), Domain.InQCone(3)) },
        };

        [Theory, MemberData(nameof(BadCones))]
        public void MismatchedConesAreRefused(string what, Action<Model> make)
        {
            using (Model M = new Model())
                Assert.True(Record.Exception(() => make(M)) is DimensionError, what);
        }
    }
}
