/*
 * Drives the low-level Env and Task wrapper directly. Small linear, conic and semidefinite
 * problems are built with append and put calls, optimized, and their interior solutions compared
 * with values worked out by hand. Other tests write solution items, status keys, semidefinite
 * structure and parameters into a task and read them back, compute the violations of a given
 * point, send the log to a callback stream, and check the wrapper's argument checks and native
 * error codes. Each test holds its Env and Task in using blocks, so they are disposed even when an
 * assertion fails.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

namespace evnerel.Tests
{
    public class TaskTests
    {
        const double Tol = 1e-5;
        /// <summary>
        /// Stands for infinity in the bound arrays, where it fills whichever side the bound key
        /// leaves open, as with the up and lo keys below.
        /// </summary>
        const double Inf = 1e30;

        static void Near(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; ++i) Assert.True(Math.Abs(expected[i] - actual[i]) < Tol, $"[{i}] expected {expected[i]}, got {actual[i]}");
        }

        /// <summary>
        /// Gathers every message that a linked stream delivers through the streamCB override, so
        /// tests can check whether text arrived.
        /// </summary>
        class Collect : Stream
        {
            public readonly StringBuilder Text = new StringBuilder();
            public override void streamCB(string msg) { Text.Append(msg); }
        }

        // max 3x0 + 2x1 s.t. x0 + x1 <= 4, x0 + 2x1 <= 8, 0 <= x0 <= 3, x1 >= 0.
        // Vertices: (3,1) -> 11, (0,4) -> 8, (3,0) -> 9: optimum x = (3,1), obj 11.
        // Duals (maximization: y = slc - suc, slc/suc <= 0): x1 is basic so 2 = y0*1 + y1*2 with y1 = 0 (row 1 slack), y0 = 2.
        [Fact]
        public void LinearProblemByRowsSolves()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                task.appendvars(2);
                task.appendcons(2);
                task.putclist(new[] { 0, 1 }, new[] { 3.0, 2.0 });
                // Row i takes entries ptrb[i] to ptre[i]-1 of the index and value lists, so row 0
                // gets x0 and x1 with coefficient 1 and row 1 only x0; the next call then adds the
                // 2 on x1 in row 1.
                task.putarowlist(new[] { 0, 1 }, new long[] { 0, 2 }, new long[] { 2, 3 }, new[] { 0, 1, 0 }, new[] { 1.0, 1.0, 1.0 });
                task.putaijlist(new[] { 1 }, new[] { 1 }, new[] { 2.0 });
                // Both rows have only an upper bound; x0 is ranged in [0, 3] and x1 has only its
                // lower bound 0.
                task.putboundslice(accmode.con, 0, 2, new[] { boundkey.up, boundkey.up }, new[] { -Inf, -Inf }, new[] { 4.0, 8.0 });
                task.putboundslice(accmode.var, 0, 2, new[] { boundkey.ra, boundkey.lo }, new[] { 0.0, 0.0 }, new[] { 3.0, Inf });
                task.putobjsense(objsense.maximize);
                Assert.Equal(rescode.ok, task.optimize());

                // soltype.itr is the interior-point solution, the one every check in this test
                // reads.
                task.getsolsta(soltype.itr, out solsta sta);
                Assert.Equal(solsta.optimal, sta);
                var xx = new double[2]; task.getxx(soltype.itr, xx);
                Near(new[] { 3.0, 1.0 }, xx);
                var y = new double[2]; task.gety(soltype.itr, y);
                Near(new[] { 2.0, 0.0 }, y);
                task.getprimalobj(soltype.itr, out double pobj);
                Assert.Equal(11.0, pobj, 5);
            }
        }

        // min x0 + 2x1 + 1 s.t. x0 + x1 >= 2, -1 <= x0 - x1 <= 1, 0 <= x0 <= 10, x1 >= 0; A given by columns.
        // Cheapest is x0 large, capped by x0 - x1 <= 1: x0 + x1 = 2, x0 - x1 = 1 -> x = (1.5, 0.5), obj 1.5 + 1 + 1 = 3.5.
        // Both x interior, so A'y = c: y0 + y1 = 1, y0 - y1 = 2 -> y = (1.5, -0.5).
        [Fact]
        public void InputdataByColumnsSolves()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                // A is given by columns: column 0 holds entries 0..1 (rows 0 and 1, both 1) and
                // column 1 holds entries 2..3 (1 and -1), so row 0 is x0 + x1 and row 1 is x0 -
                // x1; the 1.0 after c is the constant objective term.
                task.inputdata(2, 2, new[] { 1.0, 2.0 }, 1.0,
                    new[] { 0, 2 }, new[] { 2, 4 }, new[] { 0, 1, 0, 1 }, new[] { 1.0, 1.0, 1.0, -1.0 },
                    new[] { boundkey.lo, boundkey.ra }, new[] { 2.0, -1.0 }, new[] { Inf, 1.0 },
                    new[] { boundkey.ra, boundkey.lo }, new[] { 0.0, 0.0 }, new[] { 10.0, Inf });
                task.optimize();

                // inputdata made both rows itself, since appendcons was never called.
                Assert.Equal(2, task.getnumcon());
                var xx = new double[2]; task.getxx(soltype.itr, xx);
                Near(new[] { 1.5, 0.5 }, xx);
                var y = new double[2]; task.gety(soltype.itr, y);
                Near(new[] { 1.5, -0.5 }, y);
                task.getprimalobj(soltype.itr, out double pobj);
                Assert.Equal(3.5, pobj, 5);
            }
        }

        // min t s.t. x1 + x2 = 2, (t, x1, x2) in Q3: by symmetry x1 = x2 = 1, t = |(1,1)| = sqrt(2).
        [Fact]
        public void QuadraticConeSolves()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                task.appendvars(3);
                task.appendcons(1);
                task.putclist(new[] { 0 }, new[] { 1.0 });
                // The single row is x1 + x2, fixed to 2; all three variables are free, so only the
                // cone bounds them.
                task.putarowlist(new[] { 0 }, new long[] { 0 }, new long[] { 2 }, new[] { 1, 2 }, new[] { 1.0, 1.0 });
                task.putboundslice(accmode.con, 0, 1, new[] { boundkey.fx }, new[] { 2.0 }, new[] { 2.0 });
                task.putboundslice(accmode.var, 0, 3, new[] { boundkey.fr, boundkey.fr, boundkey.fr }, new[] { -Inf, -Inf, -Inf }, new[] { Inf, Inf, Inf });
                // The quadratic cone on members 0, 1, 2 requires x0 >= sqrt(x1^2 + x2^2), so the
                // cone's first member is the bound.
                task.appendcone(conetype.quad, 0.0, new[] { 0, 1, 2 });
                task.optimize();

                task.getsolsta(soltype.itr, out solsta sta);
                Assert.Equal(solsta.optimal, sta);
                var xx = new double[3]; task.getxx(soltype.itr, xx);
                Near(new[] { Math.Sqrt(2.0), 1.0, 1.0 }, xx);
            }
        }

        // min <C, X> s.t. trace(X) = 1, X PSD 2x2, C = [[2,1],[1,2]]: the optimum is C's smallest eigenvalue 1,
        // X = v v' with v = (1,-1)/sqrt2, i.e. [[.5,-.5],[-.5,.5]], packed lower triangle by columns (.5, -.5, .5).
        [Fact]
        public void SemidefiniteVariableSolves()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                // A single semidefinite variable of order 2, handled through its lower triangle.
                task.appendbarvars(new[] { 2 });
                task.appendcons(1);
                // Each C triplet is (variable, row, column, value) in the lower triangle: (0,0) =
                // 2, (1,0) = 1 and (1,1) = 2.
                task.putbarcblocktriplet(3, new[] { 0, 0, 0 }, new[] { 0, 1, 1 }, new[] { 0, 0, 1 }, new[] { 2.0, 1.0, 2.0 });
                // Constraint 0 puts 1 on both diagonal entries of variable 0, making the row its
                // trace, which is fixed to 1 below.
                task.putbarablocktriplet(2, new[] { 0, 0 }, new[] { 0, 0 }, new[] { 0, 1 }, new[] { 0, 1 }, new[] { 1.0, 1.0 });
                task.putconbound(0, boundkey.fx, 1.0, 1.0);
                task.optimize();

                // A 2x2 variable packs into 2*3/2 = 3 entries.
                var barx = new double[3]; task.getbarxj(soltype.itr, 0, barx);
                Near(new[] { 0.5, -0.5, 0.5 }, barx);
                task.getprimalobj(soltype.itr, out double pobj);
                Assert.Equal(1.0, pobj, 5);
            }
        }

        // What was put is read back: barA_10 = E0 + 3 E2 and barA_01 = 2 E1 by index lists, C_1 = 4 E1, block
        // triplets of their own, a string parameter and the variable types. The (i, j) pairs are found by their index.
        [Fact]
        public void SemidefiniteStructureParametersAndTypesReadBack()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                task.appendvars(2);
                task.appendcons(2);
                task.appendbarvars(new[] { 2, 3 });
                // Symmetric matrices are given by lower-triangle triplets; putbaraij and putbarcj
                // then name them by index and sum them with weights.
                task.appendsparsesymmat(2, new[] { 0, 1 }, new[] { 0, 0 }, new[] { 1.0, 0.5 });
                task.appendsparsesymmat(3, new[] { 2 }, new[] { 2 }, new[] { 1.0 });
                task.appendsparsesymmat(2, new[] { 1 }, new[] { 1 }, new[] { 2.0 });
                task.putbaraij(1, 0, new long[] { 0, 2 }, new[] { 1.0, 3.0 });
                task.putbaraij(0, 1, new long[] { 1 }, new[] { 2.0 });
                task.putbarcj(1, new long[] { 1 }, new[] { 4.0 });
                // Block triplets are stored apart from the indexed entries, so the count below
                // still sees only the two putbaraij pairs.
                task.putbarablocktriplet(2, new[] { 0, 1 }, new[] { 1, 0 }, new[] { 2, 1 }, new[] { 0, 1 }, new[] { 0.5, 1.5 });
                task.putbarcblocktriplet(1, new[] { 0 }, new[] { 1 }, new[] { 0 }, new[] { 2.5 });
                task.putnastrparam("MSK_SPAR_DATA_FILE_NAME", "lo1.opf");
                task.putvartypelist(new[] { 1 }, new[] { variabletype.type_int });

                task.getnumbaranz(out long nz);
                Assert.Equal(2, nz);
                var idx = new long[2];
                // One index is returned per nonzero (i, j) pair, in an order the test does not
                // rely on, so the (1, 0) entry is found by its row.
                task.getbarasparsity(out long numnz, idx);
                Assert.Equal(2, numnz);
                task.getbaraidxij(idx[0], out int i0, out int j0);
                task.getbaraidxij(idx[1], out int i1, out int j1);
                long at10 = i0 == 1 ? idx[0] : idx[1];
                Assert.Equal(new[] { (0, 1), (1, 0) }, new[] { (i0, j0), (i1, j1) }.OrderBy(p => p).ToArray());
                var sub = new long[2]; var w = new double[2];
                // Returns the number of terms and fills the matrix indices and weights as they
                // were put.
                Assert.Equal(2, task.getbaraidx(at10, out int i, out int j, sub, w));
                Assert.Equal((1, 0), (i, j));
                Assert.Equal(new long[] { 0, 2 }, sub);
                Assert.Equal(new[] { 1.0, 3.0 }, w);
                var cidx = new long[1];
                task.getbarcsparsity(out long numc, cidx);
                task.getbarcidx(cidx[0], out int cj, out long cnum, sub, w);
                // Only C_1 was set, with a single term: matrix 1 at weight 4.
                Assert.Equal((1L, 1, 1L, 1L, 4.0), (numc, cj, cnum, sub[0], w[0]));

                Assert.Equal(2, task.getnumbarablocktriplets());
                int[] si = new int[2], sj = new int[2], sk = new int[2], sl = new int[2]; var v = new double[2];
                Assert.Equal(2, task.getbarablocktriplet(si, sj, sk, sl, v));
                // The triplets come back in the order put, as subi, subj, subk, subl: (0,1,2,0)
                // and (1,0,1,1).
                Assert.Equal(new[] { 0, 1, 1, 0, 2, 1, 0, 1 }, si.Concat(sj).Concat(sk).Concat(sl).ToArray());
                Assert.Equal(new[] { 0.5, 1.5 }, v);
                Assert.Equal(1, task.getnumbarcblocktriplets());
                // The A triplet arrays are reused as buffers, and only their first slot holds the
                // single C triplet.
                Assert.Equal(1, task.getbarcblocktriplet(sj, sk, sl, v));
                Assert.Equal((0, 1, 0, 2.5), (sj[0], sk[0], sl[0], v[0]));

                // The parameter was set by its full name above; its length is the 7 characters of
                // lo1.opf.
                Assert.Equal(7, task.getstrparamlen(sparam.data_file_name));
                Assert.Equal("lo1.opf", task.getstrparam(sparam.data_file_name, out int len));
                Assert.Equal(7, len);
                // A string parameter that was never set reads back as empty.
                Assert.Equal("", task.getstrparam(sparam.bas_sol_file_name, out len));
                Assert.Equal(variabletype.type_int, task.getvartype(1));
                var types = new variabletype[2];
                task.getvartypelist(new[] { 1, 0 }, types);
                // Types come back in the order requested; variable 0 was never set and is
                // continuous.
                Assert.Equal(new[] { variabletype.type_int, variabletype.type_cont }, types);
            }
        }

        /// <summary>
        /// Builds a one-variable task with objective coefficient 1 on x, x in [1, 2], and its log
        /// sent to the given collector; the caller owns the returned task and disposes it.
        /// </summary>
        static Task LoggedTask(Env env, Collect log)
        {
            var task = new Task(env, 0, 0);
            task.set_Stream(streamtype.log, log);
            task.appendvars(1);
            task.putclist(new[] { 0 }, new[] { 1.0 });
            task.putboundslice(accmode.var, 0, 1, new[] { boundkey.ra }, new[] { 1.0 }, new[] { 2.0 });
            return task;
        }

        // A linked log stream receives the optimizer log and the solution summary; unlinking (null) stops it.
        // Tasks solved side by side each receive their own log.
        [Fact]
        public void LogStreamReceivesTextUntilUnlinked()
        {
            using (var env = new Env())
            {
                // Four tasks share one Env and each solves 25 times in parallel; before is updated
                // after every round, so each single solve must add text to its own collector.
                System.Threading.Tasks.Parallel.For(0, 4, k =>
                {
                    var own = new Collect();
                    using (var t = LoggedTask(env, own))
                        for (int round = 0, before = 0; round < 25; round++, before = own.Text.Length)
                        {
                            t.optimize();
                            Assert.True(own.Text.Length > before, $"task {k}, solve {round}: no log");
                        }
                });
            }
            var log = new Collect();
            using (var env = new Env())
            using (var task = LoggedTask(env, log))
            {
                task.optimize();
                Assert.NotEqual(0, log.Text.Length);

                int before = log.Text.Length;
                task.solutionsummary(streamtype.log);
                Assert.True(log.Text.Length > before);

                // Passing null unlinks the stream, after which a solution summary adds nothing to
                // the collector.
                task.set_Stream(streamtype.log, null);
                before = log.Text.Length;
                task.solutionsummary(streamtype.log);
                Assert.Equal(before, log.Text.Length);
            }
        }

        /// <summary>
        /// Signatures of the whole-array and slice accessors, which let one test drive every
        /// solution item.
        /// </summary>
        delegate void Whole(Task t, double[] v);
        delegate void Slice(Task t, int first, int last, double[] v);

        /// <summary>
        /// Returns whether the item is sized by constraints (xc, y, slc, suc) rather than by
        /// variables, together with its put, put-slice, get and get-slice calls bound to the
        /// interior solution; any other item takes the snx accessors.
        /// </summary>
        static (bool con, Whole put, Slice putslice, Whole get, Slice getslice) Item(solitem it)
        {
            const soltype s = soltype.itr;
            switch (it)
            {
                case solitem.xc: return (true, (t, v) => t.putxc(s, v), (t, f, l, v) => t.putxcslice(s, f, l, v), (t, v) => t.getxc(s, v), (t, f, l, v) => t.getxcslice(s, f, l, v));
                case solitem.y: return (true, (t, v) => t.puty(s, v), (t, f, l, v) => t.putyslice(s, f, l, v), (t, v) => t.gety(s, v), (t, f, l, v) => t.getyslice(s, f, l, v));
                case solitem.slc: return (true, (t, v) => t.putslc(s, v), (t, f, l, v) => t.putslcslice(s, f, l, v), (t, v) => t.getslc(s, v), (t, f, l, v) => t.getslcslice(s, f, l, v));
                case solitem.suc: return (true, (t, v) => t.putsuc(s, v), (t, f, l, v) => t.putsucslice(s, f, l, v), (t, v) => t.getsuc(s, v), (t, f, l, v) => t.getsucslice(s, f, l, v));
                case solitem.xx: return (false, (t, v) => t.putxx(s, v), (t, f, l, v) => t.putxxslice(s, f, l, v), (t, v) => t.getxx(s, v), (t, f, l, v) => t.getxxslice(s, f, l, v));
                case solitem.slx: return (false, (t, v) => t.putslx(s, v), (t, f, l, v) => t.putslxslice(s, f, l, v), (t, v) => t.getslx(s, v), (t, f, l, v) => t.getslxslice(s, f, l, v));
                case solitem.sux: return (false, (t, v) => t.putsux(s, v), (t, f, l, v) => t.putsuxslice(s, f, l, v), (t, v) => t.getsux(s, v), (t, f, l, v) => t.getsuxslice(s, f, l, v));
                default: return (false, (t, v) => t.putsnx(s, v), (t, f, l, v) => t.putsnxslice(s, f, l, v), (t, v) => t.getsnx(s, v), (t, f, l, v) => t.getsnxslice(s, f, l, v));
            }
        }

        // 2 constraints, 3 variables: put the whole item, overwrite [1, n) by a slice, read back whole, as a slice,
        // and through getsolutionslice of the same solitem. The dual objective cfix + l'slc - u'suc + l'slx - u'sux over finite
        // bounds (rows >= -1, variables in [-2, 3]) of the put values (1, 7[, 8]): slc 0.5 - 8, suc 0.5, slx 0.5 - 32, sux 0.5 - 48.
        [Theory]
        [InlineData(solitem.xc, 0.5)] [InlineData(solitem.y, 0.5)] [InlineData(solitem.slc, -7.5)] [InlineData(solitem.suc, 0.5)]
        [InlineData(solitem.xx, 0.5)] [InlineData(solitem.slx, -31.5)] [InlineData(solitem.sux, -47.5)] [InlineData(solitem.snx, 0.5)]
        public void SolutionItemWrittenAndReadBack(solitem it, double dobj)
        {
            var (con, put, putslice, get, getslice) = Item(it);
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                task.appendvars(3);
                task.appendcons(2);
                task.putcfix(0.5);
                task.putboundslice(accmode.con, 0, 2, new[] { boundkey.lo, boundkey.lo }, new[] { -1.0, -1 }, new[] { Inf, Inf });
                task.putboundslice(accmode.var, 0, 3, new[] { boundkey.ra, boundkey.ra, boundkey.ra }, new[] { -2.0, -2, -2 }, new[] { 3.0, 3, 3 });
                // Constraint items hold 2 entries and variable items 3; the slice [1, n) then
                // overwrites every entry but the first.
                int n = con ? 2 : 3;
                put(task, new[] { 1.0, 2.0, 3.0 }[..n]);
                putslice(task, 1, n, new[] { 7.0, 8.0 }[..(n - 1)]);
                var expected = new[] { 1.0, 7.0, 8.0 }[..n];

                var whole = new double[n]; get(task, whole);
                Assert.Equal(expected, whole);
                // Slices read first inclusive and last exclusive, so [0, 2) gives the first two
                // entries.
                var part = new double[2]; getslice(task, 0, 2, part);
                Assert.Equal(expected[..2], part);
                var viaItem = new double[n - 1]; task.getsolutionslice(soltype.itr, it, 1, n, viaItem);
                Assert.Equal(expected[1..], viaItem);
                // The dual objective from getsolutioninfo must equal the one from getdualobj; rows
                // have no upper bound, so suc adds nothing to cfix.
                task.getdualobj(soltype.itr, out double d);
                task.getsolutioninfo(soltype.itr, out _, out _, out _, out _, out _, out _, out double dinfo, out _, out _, out _, out _);
                Assert.Equal(new[] { dobj, dobj }, new[] { d, dinfo });
            }
        }

        [Fact]
        public void StatusKeysWrittenAndReadBack()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                task.appendvars(3);
                task.appendcons(2);
                // putskc sets (low, upr) and the slice [1, 2) then replaces the second key with
                // fix; the variable slice [0, 2) likewise replaces the first two keys and leaves
                // upr.
                task.putskc(soltype.bas, new[] { stakey.low, stakey.upr });
                task.putskx(soltype.bas, new[] { stakey.bas, stakey.low, stakey.upr });
                task.putskcslice(soltype.bas, 1, 2, new[] { stakey.fix });
                task.putskxslice(soltype.bas, 0, 2, new[] { stakey.supbas, stakey.inf });

                var skc = new stakey[2]; task.getskc(soltype.bas, skc);
                Assert.Equal(new[] { stakey.low, stakey.fix }, skc);
                var skx = new stakey[3]; task.getskx(soltype.bas, skx);
                Assert.Equal(new[] { stakey.supbas, stakey.inf, stakey.upr }, skx);
                var skxs = new stakey[2]; task.getskxslice(soltype.bas, 1, 3, skxs);
                Assert.Equal(new[] { stakey.inf, stakey.upr }, skxs);
                var skcs = new stakey[1]; task.getskcslice(soltype.bas, 0, 1, skcs);
                Assert.Equal(new[] { stakey.low }, skcs);
            }
        }

        // Known point for x0 + x1 <= 3, 0 <= x0 <= 2, x1 >= 0, c = (1, 1):
        // xx = (4, -0.5), xc = 3.5 = A xx. Row: 3.5 - 3 = 0.5. Vars: 4 - 2 = 2, 0 - (-0.5) = 0.5. c'x = 3.5.
        [Fact]
        public void ViolationsOfKnownPoint()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                task.appendvars(2);
                task.appendcons(1);
                task.putclist(new[] { 0, 1 }, new[] { 1.0, 1.0 });
                task.putarowlist(new[] { 0 }, new long[] { 0 }, new long[] { 2 }, new[] { 0, 1 }, new[] { 1.0, 1.0 });
                task.putboundslice(accmode.con, 0, 1, new[] { boundkey.up }, new[] { -Inf }, new[] { 3.0 });
                task.putboundslice(accmode.var, 0, 2, new[] { boundkey.ra, boundkey.lo }, new[] { 0.0, 0.0 }, new[] { 2.0, Inf });
                // The point is put directly without solving, with xc given A xx = 3.5.
                task.putxx(soltype.itr, new[] { 4.0, -0.5 });
                task.putxc(soltype.itr, new[] { 3.5 });

                var vc = new double[1]; task.getpviolcon(soltype.itr, new[] { 0 }, vc);
                Near(new[] { 0.5 }, vc);
                // Violations come back in the order of the index list: x1 first, then x0.
                var vx = new double[2]; task.getpviolvar(soltype.itr, new[] { 1, 0 }, vx);
                Near(new[] { 0.5, 2.0 }, vx);
                task.getsolutioninfo(soltype.itr, out double pobj, out double pviolcon, out double pviolvar, out _, out _, out _,
                    out _, out _, out _, out _, out _);
                // pviolvar is 2, the larger of the two variable violations.
                Near(new[] { 0.5, 2.0 }, new[] { pviolcon, pviolvar });
                Assert.Equal(3.5, pobj, 5); // the objective of the given point, as getprimalobj computes it
            }
        }

        // The wrappers' own checks (null / short arrays) and a native error code surfacing as evnerel.Error.
        [Fact]
        public void ErrorPaths()
        {
            using (var env = new Env())
            using (var task = new Task(env, 0, 0))
            {
                task.appendvars(3);
                task.appendcons(2);

                // A null array passed to the wrapper raises NullArrayException.
                Assert.Throws<NullArrayException>(() => task.putclist(null, new[] { 1.0 }));
                Assert.Throws<NullArrayException>(() => task.putxx(soltype.itr, null));
                Assert.Throws<NullArrayException>(() => task.inputdata(0, 0, new[] { 1.0 }, 0, null, new[] { 0 }, new int[0], new double[0],
                    new boundkey[0], new double[0], new double[0], new[] { boundkey.fr }, new[] { 0.0 }, new[] { 0.0 }));

                // Arrays of disagreeing lengths raise ArrayLengthException: two indices for one
                // value, two xx values for three variables, one y value for the slice [0, 2).
                Assert.Throws<ArrayLengthException>(() => task.putclist(new[] { 0, 1 }, new[] { 1.0 }));
                Assert.Throws<ArrayLengthException>(() => task.putxx(soltype.itr, new double[2]));
                Assert.Throws<ArrayLengthException>(() => task.putyslice(soltype.itr, 0, 2, new double[1]));
                Assert.Throws<ArrayLengthException>(() => task.inputdata(0, 0, new[] { 1.0 }, 0, new[] { 0, 0 }, new[] { 0, 0 }, new int[0], new double[0],
                    new boundkey[0], new double[0], new double[0], new[] { boundkey.fr, boundkey.fr }, new[] { 0.0, 0.0 }, new[] { 0.0, 0.0 }));
                // The upper bounds are one value short of the three-variable slice.
                Assert.Throws<ArrayLengthException>(() => task.putboundslice(accmode.var, 0, 3, new boundkey[3], new double[3], new double[2]));

                // Index 5 is beyond the three variables, so the native code err_index comes
                // through in Error, whose message starts with the code name and carries more text.
                var e = Assert.Throws<Error>(() => task.putclist(new[] { 5 }, new[] { 1.0 }));
                Assert.Equal(rescode.err_index, e.Code);
                Assert.StartsWith("err_index: ", e.Message);
                Assert.True(e.Message.Length > "err_index: ".Length);

                // The task was never optimized and has no integer solution, so reading one fails
                // with err_undef_solution.
                var u = Assert.Throws<Error>(() => task.getxx(soltype.itg, new double[3]));
                Assert.Equal(rescode.err_undef_solution, u.Code);
            }
        }
    }
}
