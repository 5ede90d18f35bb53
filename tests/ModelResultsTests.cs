/*
 * Solves models from the ModelTests factories Lp, Bounds and Knapsack, imported with Near and Tol
 * through using static, and checks what a Model reports afterwards: levels, duals and objective
 * values, solution and problem statuses, and how the accepted and selected solution settings
 * decide which results can be read. It also covers solver parameters and information items looked
 * up by name, the log handler and callbacks, writing the task to a file, cloning, and lookups of
 * variables and constraints. Several tests end by checking that the Lp still solves to x = (2, 6),
 * objective 36, after the calls under test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using evnerel.fusion;
using Xunit;
using static evnerel.Tests.ModelTests;

namespace evnerel.Tests
{
    // Results, solver control and utilities of a Model, on the models of ModelTests.
    public class ModelResultsTests
    {
        [Fact]
        public void LevelsAndDualsOfTheLp()
        {
            using (var M = Lp(out var x, out var c))
            {
                M.Solve();
                // The row levels 2, 12 and 18 are the constraint expressions evaluated at the
                // optimum x = (2, 6).
                Near(new[] { 2.0, 6 }, x.Level());
                Near(new[] { 2.0, 12, 18 }, c.Level());
                Near(new[] { 0.0, 1.5, 1 }, c.Dual());      // shadow prices, see Lp
                Near(new[] { 0.0, 0 }, x.Dual());           // both x basic: c - A'y = 0
            }
        }

        [Fact]
        public void VariableDualsFollowTheBoundKind()
        {
            // see ModelTests.Bounds: reduced costs x 2 (lower), z -1 (upper), w 1 (fixed), X 1, y 0 (free); row dual 1
            using (var M = Bounds(out var x, out var z, out var w, out var X, out var y, out var r))
            {
                // Variable duals are read per element, so the two-element z and w and the
                // four-element X give one value per entry, each with the sign the comment above
                // gives for its bound kind.
                M.Solve();
                Near(new[] { 2.0 }, x.Dual());
                Near(new[] { -1.0, -1 }, z.Dual());
                Near(new[] { 1.0, 1 }, w.Dual());
                Near(new[] { 1.0, 1, 1, 1 }, X.Dual());
                Near(new[] { 0.0 }, y.Dual());
                Near(new[] { 1.0 }, r.Dual());
            }
        }

        [Fact]
        public void ObjectiveValuesIncludeTheConstant()
        {
            // the Lp objective plus 10: primal = dual = 46; dual objective of a maximization is
            // sum of -u_i suc_i + cfix = 12 * 1.5 + 18 * 1 + 10 = 46.
            using (var M = Lp(out var x, out var c))
            {
                // The new objective is the Lp one, 3*2 + 5*6 = 36 at the optimum, plus the
                // constant 10.
                M.Objective(ObjectiveSense.Maximize, Expr.Add(Expr.Dot(new[] { 3.0, 5 }, x), 10.0));
                M.Solve();
                Assert.Equal(46.0, M.PrimalObjValue(), Tol);
                Assert.Equal(46.0, M.DualObjValue(), Tol);
            }
        }

        [Fact]
        public void StatusesOfAnInfeasibleModel()
        {
            // x >= 2 and x <= 1: primal infeasible. A Farkas certificate has y = -t on the row and slx = t, t > 0
            // (A'y + slx = 0, c does not enter), dual objective 2 slx - 1 suc = t (suc = -y, no cfix).
            using (var M = new Model())
            {
                var x = M.Variable("x", Domain.GreaterThan(2.0));
                var c = M.Constraint("c", x, Domain.LessThan(1.0));
                M.Objective(ObjectiveSense.Minimize, x);
                // Before any solve the statuses are Undefined and Unknown and levels throw
                // SolutionError.
                Assert.Equal(SolutionStatus.Undefined, M.GetPrimalSolutionStatus());
                Assert.Equal(ProblemStatus.Unknown, M.GetProblemStatus(SolutionType.Default));
                Assert.Throws<SolutionError>(() => x.Level());
                M.Solve();
                // After the solve the problem is infeasible for both the default and the interior
                // solution; the primal side is Unknown while the dual holds the certificate.
                Assert.Equal(ProblemStatus.PrimalInfeasible, M.GetProblemStatus(SolutionType.Default));
                Assert.Equal(ProblemStatus.PrimalInfeasible, M.GetProblemStatus(SolutionType.Interior));
                Assert.Equal(SolutionStatus.Unknown, M.GetPrimalSolutionStatus());
                Assert.Equal(SolutionStatus.Certificate, M.GetDualSolutionStatus());
                // The default accepted status does not include certificates, so neither the level
                // nor the dual can be read yet.
                Assert.Throws<SolutionError>(() => x.Level());
                Assert.Throws<SolutionError>(() => c.Dual());
                M.AcceptedSolutionStatus(AccSolutionStatus.Certificate);
                Assert.Equal(AccSolutionStatus.Certificate, M.GetAcceptedSolutionStatus());
                // With certificates accepted the duals are y = -t < 0 and slx = t > 0, and the
                // dual objective equals t.
                Assert.True(c.Dual()[0] < -Tol);
                Assert.True(x.Dual()[0] > Tol);
                Assert.Equal(-c.Dual()[0], x.Dual()[0], Tol);
                Assert.Equal(x.Dual()[0], M.DualObjValue(), Tol);
                // The primal solution is Unknown, not a certificate, so its level stays unreadable
                // until Anything is accepted; then the scalar x yields one value.
                Assert.Throws<SolutionError>(() => x.Level());
                M.AcceptedSolutionStatus(AccSolutionStatus.Anything);
                Assert.Single(x.Level());
            }
            // min -x0, x0 - x1 <= 1, x0 >= 2, x1 >= 0: unbounded along the ray (t, t), on which x0 - x1 = 0.
            using (var M = new Model())
            {
                var x = M.Variable("x", 2, Domain.GreaterThan(new[] { 2.0, 0 }));
                var c = M.Constraint("c", Expr.Dot(new[] { 1.0, -1 }, x), Domain.LessThan(1.0));
                M.Objective(ObjectiveSense.Minimize, Expr.Dot(new[] { -1.0, 0 }, x));
                M.Solve();
                // Unboundedness is reported as DualInfeasible; once certificates are accepted, the
                // level read back is the ray scaled by some t > 0, checked against the shape the
                // comment above gives.
                Assert.Equal(ProblemStatus.DualInfeasible, M.GetProblemStatus(SolutionType.Default));
                M.AcceptedSolutionStatus(AccSolutionStatus.Certificate);
                double t = x.Level()[0];
                Assert.True(t > Tol);
                Near(new[] { t, t }, x.Level());
                Near(new[] { 0.0 }, c.Level());
            }
        }

        [Fact]
        public void SolutionSelectionAndStatusesOfAnIntegerModel()
        {
            using (var M = Knapsack(out var b))
            {
                M.Solve();
                // The knapsack model has 3 variables, all integer, and 1 constraint.
                Assert.Equal(new[] { 3, 3, 1 }, new[] { M.GetSolverIntInfo("mioNumvar"), M.GetSolverIntInfo("mioNumint"), M.GetSolverIntInfo("mioNumcon") });
                // For an integer model the default solution is the integer one: primal Optimal,
                // dual Unknown, and the interior solution Undefined.
                Assert.Equal(ProblemStatus.PrimalFeasible, M.GetProblemStatus(SolutionType.Default));
                Assert.Equal(SolutionStatus.Optimal, M.GetPrimalSolutionStatus());
                Assert.Equal(SolutionStatus.Unknown, M.GetDualSolutionStatus());
                Assert.Equal(SolutionStatus.Undefined, M.GetPrimalSolutionStatus(SolutionType.Interior));
                Assert.Equal(SolutionStatus.Optimal, M.GetPrimalSolutionStatus(SolutionType.Integer));
                // SelectedSolution redirects later status and level calls: with Interior selected
                // the status is Undefined and Level throws, and selecting Integer makes b = (0, 1,
                // 1) readable.
                M.SelectedSolution(SolutionType.Interior);
                Assert.Equal(SolutionStatus.Undefined, M.GetPrimalSolutionStatus());
                Assert.Throws<SolutionError>(() => b.Level());
                M.SelectedSolution(SolutionType.Integer);
                Near(new[] { 0.0, 1, 1 }, b.Level());
                M.Constraint(Expr.Sum(b), Domain.LessThan(3.0));   // a change makes the statuses Unknown until the next solve
                Assert.Equal(SolutionStatus.Unknown, M.GetPrimalSolutionStatus());
            }
        }

        /// <summary>
        /// Each case pairs a label with a call that must raise ParameterError: unknown names for
        /// all three value types, negative or non-integral thread counts, text that is not a
        /// number, a tolerance above 1, an unknown optimizer name and an int for an enumerated
        /// parameter.
        /// </summary>
        public static TheoryData<string, Action<Model>> BadParameters => new TheoryData<string, Action<Model>>
        {
            { "unknown name, int", M => M.SetSolverParam("noSuchParam", 1) },
            { "unknown name, double", M => M.SetSolverParam("noSuchParam", 1.0) },
            { "unknown name, string", M => M.SetSolverParam("noSuchParam", "1") },
            { "negative thread count", M => M.SetSolverParam("numThreads", -1) },
            { "fractional thread count", M => M.SetSolverParam("numThreads", 2.5) },
            { "thread count not a number", M => M.SetSolverParam("numThreads", "two") },
            { "tolerance above 1", M => M.SetSolverParam("intpntTolPfeas", 2.0) },
            { "unknown optimizer", M => M.SetSolverParam("optimizer", "nonsense") },
            { "enum parameter as int", M => M.SetSolverParam("optimizer", 4) },
        };

        [Theory, MemberData(nameof(BadParameters))]
        public void BadParameterNamesAndValuesThrowParameterError(string what, Action<Model> set)
        {
            // Record.Exception returns null when nothing is thrown, so the is test fails then as
            // well as for other exception types, and the label becomes the failure message.
            using (var M = new Model())
                Assert.True(Record.Exception(() => set(M)) is ParameterError, what);
        }

        [Fact]
        public void ParametersOfEachTypeAreAccepted()
        {
            using (var M = Lp(out var x, out var c))
            {
                // An integer parameter accepts an int, an integral double or its text, a double
                // parameter a double or its text, and an enumerated one its name; the solve still
                // reaches 36.
                M.SetSolverParam("numThreads", 2);
                M.SetSolverParam("numThreads", 2.0);          // integer parameter given as a double
                M.SetSolverParam("numThreads", "2");
                M.SetSolverParam("intpntTolPfeas", 1e-9);
                M.SetSolverParam("intpntTolPfeas", "1e-9");
                M.SetSolverParam("optimizer", "intpnt");
                M.SetSolverParam("logIntpnt", 0);
                M.Solve();
                Assert.Equal(36.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void SolverInformationItemsByName()
        {
            using (var M = Lp(out var x, out var c))
            {
                M.Solve();
                Assert.Equal(2, M.GetSolverIntInfo("optNumvar"));
                Assert.Equal(3, M.GetSolverIntInfo("optNumcon"));
                Assert.Equal(36.0, M.GetSolverDoubleInfo("solItrPrimalObj"), Tol);
                Assert.True(M.GetSolverDoubleInfo("optimizerTime") >= 0);
                Assert.Equal(0, M.GetSolverLIntInfo("mioIntpntIter"));
                // NameError covers an unknown name, a name that differs only in letter case, and a
                // known name asked for with the wrong type: optNumvar is an int item, not a long
                // one.
                Assert.Throws<NameError>(() => M.GetSolverDoubleInfo("noSuchInfo"));
                Assert.Throws<NameError>(() => M.GetSolverIntInfo("optnumvar"));
                Assert.Throws<NameError>(() => M.GetSolverLIntInfo("optNumvar"));
            }
        }

        [Fact]
        public void LogHandlerReceivesTheSolverLogUntilRemoved()
        {
            using (var M = Lp(out var x, out var c))
            {
                var log = new StringWriter();
                // A StringWriter collects the log; after SetLogHandler(null) the second solve adds
                // nothing, so the length recorded after the first solve must hold.
                M.SetLogHandler(log);
                M.Solve();
                int length = log.ToString().Length;
                Assert.True(length > 0);
                M.SetLogHandler(null);
                M.Solve();
                Assert.Equal(length, log.ToString().Length);
            }
        }

        class Recorder : Progress
        {
            /// <summary>
            /// Records each callback code in order and returns 0, with which the solve still
            /// completes, as the objective check in the test shows.
            /// </summary>
            public List<callbackcode> Codes = new List<callbackcode>();
            public override int progressCB(callbackcode caller) { Codes.Add(caller); return 0; }
        }

        class DataRecorder : DataCallback
        {
            /// <summary>
            /// Numvar starts at -1 so that a missing end_optimizer call cannot pass the comparison
            /// with 2.
            /// </summary>
            public int Calls, Numvar = -1;
            public int[] Lengths;
            public override int callback(callbackcode caller, double[] dinf, int[] iinf, long[] liinf)
            {
                Calls++;
                // Each call overwrites the lengths, so only those of the last call are asserted.
                Lengths = new[] { dinf.Length, iinf.Length, liinf.Length };
                // The int information array is indexed by the opt_numvar item to read the variable
                // count at end_optimizer.
                if (caller == callbackcode.end_optimizer) Numvar = iinf[(int)iinfitem.opt_numvar];
                return 0;
            }
        }

        [Fact]
        public void ProgressAndDataCallbacksAreCalledDuringSolve()
        {
            using (var M = Lp(out var x, out var c))
            {
                var progress = new Recorder();
                var data = new DataRecorder();
                M.SetCallbackHandler(progress);
                M.SetDataCallbackHandler(data);
                M.Solve();
                // The first progress code is begin_optimizer and the last end_optimizer, and the
                // data callback fires once per progress event, so the counts match.
                Assert.Equal(callbackcode.begin_optimizer, progress.Codes[0]);
                Assert.Equal(callbackcode.end_optimizer, progress.Codes[progress.Codes.Count - 1]);
                Assert.Equal(progress.Codes.Count, data.Calls);
                // These are the lengths of the double, int and long information arrays passed to
                // the data callback.
                Assert.Equal(new[] { 92, 79, 13 }, data.Lengths);
                Assert.Equal(2, data.Numvar);
                Assert.Equal(36.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void WriteTaskWritesTheNamedTask()
        {
            // A unique temporary name keeps test runs apart, and the finally block deletes the
            // file even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), "evnerel-" + Guid.NewGuid().ToString("N") + ".opf");
            using (var M = Lp(out var x, out var c))
            {
                try
                {
                    Assert.Equal(1000, M.GetTask().getnumvar());   // scalar variables are allocated in blocks of 1000
                    M.WriteTask(path);
                    string text = File.ReadAllText(path);
                    // Elements are written under the model's names with a bracketed index, so the
                    // file contains x[1] and c[2].
                    Assert.Contains("x[1]", text);
                    Assert.Contains("c[2]", text);
                    Assert.Equal(2, M.GetTask().getnumvar());   // the unused block tail was removed first
                }
                finally { File.Delete(path); }
                // A path under a directory that does not exist makes WriteTask throw
                // UnexpectedError, after which the model still solves to 36.
                Assert.Throws<UnexpectedError>(() => M.WriteTask(Path.Combine(path, "no", "such", "dir.opf")));
                M.Solve();
                Assert.Equal(36.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void CloneIsIndependentAndSolvesAlike()
        {
            // In the clone 3 x0 + 2 x1 + 3 <= 18: x = (1, 6), objective 33; the original keeps (2, 6), 36.
            using (var M = Lp(out var x, out var c))
            using (var M2 = M.Clone())
            {
                // The clone is named lp(clone) and owns its own variables and constraints, which
                // are found again by name.
                Assert.Equal("lp(clone)", M2.GetName());
                // Add with one constant per row of c changes only the third row of the clone; the
                // original, solved afterwards, is unaffected.
                M2.GetConstraint("c").Add(new[] { 0.0, 0, 3 });
                M2.Solve();
                M.Solve();
                Assert.NotSame(x, M2.GetVariable("x"));
                Near(new[] { 1.0, 6 }, M2.GetVariable("x").Level());
                Assert.Equal(33.0, M2.PrimalObjValue(), Tol);
                Near(new[] { 2.0, 6 }, x.Level());
                Assert.Equal(36.0, M.PrimalObjValue(), Tol);
            }
        }

        [Fact]
        public void LookupsAndCounts()
        {
            using (var M = Lp(out var x, out var c))
            {
                // u is unnamed and declared second, so index 1 finds it; indexes follow
                // declaration order and each declared variable counts once whatever its size.
                var u = M.Variable(Domain.GreaterThan(0.0));
                Assert.Same(x, M.GetVariable("x"));
                Assert.Same(x, M.GetVariable(0));
                Assert.Same(u, M.GetVariable(1));
                // Variables and constraints are looked up separately: a constraint's name finds no
                // variable and the reverse, and unknown names or out-of-range indexes give null
                // rather than throwing.
                Assert.Null(M.GetVariable("c"));
                Assert.Null(M.GetVariable(2));
                Assert.Same(c, M.GetConstraint("c"));
                Assert.Same(c, M.GetConstraint(0));
                Assert.Null(M.GetConstraint("x"));
                Assert.Null(M.GetConstraint(-1));
                Assert.True(M.HasVariable("x") && M.HasConstraint("c"));
                Assert.False(M.HasVariable("c") || M.HasConstraint("x") || M.HasVariable(""));
                Assert.Equal(2, M.NumVariables());
                Assert.Equal(1, M.NumConstraints());
            }
        }

        [Fact]
        public void RefusedDeclarationsLeaveTheModelIntact()
        {
            using (var M = Lp(out var x, out var c))
            using (var other = new Model())
            {
                // A variable of a separate model, which M must refuse in a constraint with
                // ModelError.
                var o = other.Variable();
                // The names x and c are taken, so any further declaration under them fails with
                // NameError whatever the domain.
                Assert.Throws<NameError>(() => M.Variable("x", 1, Domain.Unbounded()));
                Assert.Throws<NameError>(() => M.Variable("x", Domain.InRange(0.0, 1.0)));
                Assert.Throws<NameError>(() => M.Constraint("c", x, Domain.LessThan(1.0)));
                Assert.Throws<NameError>(() => M.Constraint("c", x, Domain.InRange(0.0, 1.0)));
                // A domain whose size differs from the element count raises DimensionError, for
                // variables (3 elements, 2 bounds) and constraints (2 rows, 3 bounds).
                Assert.Throws<DimensionError>(() => M.Variable("v", 3, Domain.LessThan(new[] { 1.0, 2 })));
                Assert.Throws<DimensionError>(() => M.Variable("v", 3, Domain.InRange(new[] { 0.0, 0 }, new[] { 1.0, 1 })));
                Assert.Throws<DimensionError>(() => M.Constraint("d", x, Domain.EqualsTo(new[] { 1.0, 2, 3 })));
                Assert.Throws<DimensionError>(() => M.Constraint("d", x, Domain.InRange(new[] { 0.0, 0, 0 }, new[] { 1.0, 1, 1 })));
                // x has two elements, so it cannot serve as an objective.
                Assert.Throws<LengthError>(() => M.Objective(ObjectiveSense.Maximize, x));
                Assert.Throws<LengthError>(() => M.Objective(ObjectiveSense.Undefined, x.Index(0)));
                Assert.Throws<ModelError>(() => M.Constraint(o, Domain.LessThan(1.0)));
                Assert.Throws<SolutionError>(() => x.Level());
                Assert.Throws<SolutionError>(() => c.Dual());
                Assert.Throws<SolutionError>(() => M.PrimalObjValue());
                // The unchanged counts show none of the refused calls added anything, and the
                // solve still reaches the Lp optimum.
                Assert.Equal(1, M.NumVariables());
                Assert.Equal(1, M.NumConstraints());
                M.Solve();
                Near(new[] { 2.0, 6 }, x.Level());
                Assert.Equal(36.0, M.PrimalObjValue(), Tol);
            }
        }
    }
}
