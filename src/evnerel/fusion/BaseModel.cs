/*
 * Wraps one solver task per model and turns model-building calls into task calls: appending
 * variables, constraints, cones and bar variables, setting bounds, objective and names, then
 * solving and copying results into SolutionStruct objects. All models share one lazily created
 * Env, and env_counter counts how often it is handed out minus how many models are disposed. Most
 * mutating methods set Synched to false, and only a successful Task_solve sets it back to true
 * after refreshing Sol_itr, Sol_bas and Sol_itg. EvnerelException from the task is mostly rethrown
 * as UnexpectedError, while optimizer Errors become OptimizeError. Solver log output goes through
 * a LogWr bound to the model and on to an optional TextWriter.
 */
using System;
using System.IO;

namespace evnerel.fusion
{
    public class BaseModel : IDisposable
    {
        /*
         * Task management
         * ****************************/
        private static Env _global_env;
        /// <summary>
        /// Incremented on every globalEnv call, including the license helpers below, and
        /// decremented once per disposed model that still held a task.
        /// </summary>
        private static int env_counter;

        /// <summary>
        /// The underlying solver task; null after Dispose or when construction failed, so every
        /// Task_ method assumes it is still set.
        /// </summary>
        private Task task;
        private String modelname;
        /// <summary>
        /// Interior-point solution copied out by Task_solve; null when the last solve did not
        /// define one or when the solve failed.
        /// </summary>
        protected internal SolutionStruct Sol_itr;
        protected internal SolutionStruct Sol_bas;
        protected internal SolutionStruct Sol_itg;
        private DataCallback user_callback;
        private Progress user_progress;
        private TextWriter logwriter;
        /// <summary>
        /// True only after Task_solve completed all of its extraction; the methods that change
        /// variables, bounds, rows or the objective reset it to false.
        /// </summary>
        protected internal bool Synched;
        private long cumtime;

        /// <summary>
        /// Receives the solver log text for this model; when no writer is set, the text is dropped,
        /// otherwise it is written and flushed right away.
        /// </summary>
        protected internal void WriteStream(String msg)
        {
            if (logwriter != null)
            {
                logwriter.Write(msg);
                logwriter.Flush();
            }
        }

        /// <summary>
        /// Appends one variable and returns its index, which is the variable count before the
        /// append. IsFree ignores bnd, LessThan sets only an upper bound, GreaterThan only a lower
        /// one, and any other key fixes the variable at bnd. For example, with 4 existing
        /// variables, Alloc_linearvar("x", RelationKey.LessThan, 5) returns 4 and bounds x above by
        /// 5.
        /// </summary>
        public int Alloc_linearvar(String name, RelationKey relkey, double bnd)
        {
            Synched = false;
            try
            {
                // Read before appendvars so that the returned index is the one the new variable
                // receives.
                int varidx = task.getnumvar();
                task.appendvars(1);
                if (name != null)
                    task.putvarname(varidx, name);
                switch (relkey)
                {
                    case RelationKey.IsFree:
                        task.putbound(accmode.var, varidx, boundkey.fr, 0, 0);
                        break;
                    case RelationKey.LessThan:
                        task.putbound(accmode.var, varidx, boundkey.up, 0, bnd);
                        break;
                    case RelationKey.GreaterThan:
                        task.putbound(accmode.var, varidx, boundkey.lo, bnd, 0);
                        break;
                    default:
                        // Every RelationKey other than the three above lands here and fixes the
                        // variable, with both bounds equal to bnd.
                        task.putbound(accmode.var, varidx, boundkey.fx, bnd, bnd);
                        break;
                }
                return varidx;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Appends one variable with a ranged bound lb &lt;= x &lt;= ub and returns its index; lb
        /// and ub are passed through without being compared.
        /// </summary>
        public int Alloc_rangedvar(String name, double lb, double ub)
        {
            Synched = false;
            try
            {
                int varidx = task.getnumvar();
                task.appendvars(1);
                if (name != null)
                    task.putvarname(varidx, name);
                task.putbound(accmode.var, varidx, boundkey.ra, lb, ub);
                return varidx;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        // Make new environment or increment the ref count
        protected internal static Env globalEnv()
        {
            try
            {
                if (_global_env == null)
                    _global_env = new Env();
                env_counter++;
                return _global_env;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }

        }

        /// <summary>
        /// Goes through globalEnv, so setting license data also raises env_counter and creates the
        /// shared Env if it does not exist yet.
        /// </summary>
        protected internal static void Env_putlicensecode(int[] code)
        {
            globalEnv().putlicensecode(code);
        }

        protected internal static void Env_putlicensepath(String licfile)
        {
            globalEnv().putlicensepath(licfile);
        }

        protected internal static void Env_putlicensewait(bool wait)
        {
            globalEnv().putlicensewait(wait ? 1 : 0);
        }
        /// <summary>
        /// Installed as the task's progress callback; Task_break_solve raises its flag and
        /// Task_solve lowers it again before each optimize.
        /// </summary>
        private BreakCallback breaksolve = new BreakCallback();

        // Constructors
        protected internal BaseModel(String name, String licpath)
        {
            modelname = name;
            task = new Task(globalEnv(), 0, 0);
            bool constructed = false;
            try
            {
                // Set before the stream is attached, so the log settings are in place when logging
                // starts.
                task.putintparam(iparam.log_expand, 0);
                if (name != null)
                    task.puttaskname(name);
                this.logwriter = null;
                // Routes the task's log stream to this model through a LogWr; no writer is
                // attached yet, so WriteStream discards the text until Task_setLogHandler is
                // called.
                task.set_Stream(streamtype.log, new LogWr(this));
                task.ProgressCB = breaksolve;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    task.Dispose();
                    task = null;
                }
            }
        }

        /// <summary>
        /// Copy constructor: builds a new task from the other model's task and clones each of its
        /// solutions that is not null. The log writer and user callbacks are not copied, and
        /// Synched starts as false. The same cleanup-on-failure pattern as the main constructor
        /// applies.
        /// </summary>
        protected internal BaseModel(BaseModel that)
        {
            this.modelname = that.modelname;
            task = new Task(that.task);
            bool constructed = false;

            // Each solution is cloned instead of shared, so a later solve on either model does not
            // touch the other model's copy.
            this.Sol_itr = (that.Sol_itr != null) ? that.Sol_itr.Clone() : null;
            this.Sol_bas = (that.Sol_bas != null) ? that.Sol_bas.Clone() : null;
            this.Sol_itg = (that.Sol_itg != null) ? that.Sol_itg.Clone() : null;
            try
            {
                task.putintparam(iparam.log_expand, 0);
                this.logwriter = null;
                task.set_Stream(streamtype.log, new LogWr(this));
                task.ProgressCB = breaksolve;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    task.Dispose();
                    task = null;
                }
            }
        }

        /// <summary>
        /// Resolves the info name through SolverInfo and reads that double info item from the task;
        /// an unknown name raises NameError before the task is asked.
        /// </summary>
        protected internal double Task_get_dinf(String name)
        {
            dinfitem item;
            if (!SolverInfo.getdouinf(name, out item))
                throw new NameError("Invalid double info name");
            return task.getdouinf(item);
        }

        protected internal int Task_get_iinf(String name)
        {
            iinfitem item;
            if (!SolverInfo.getintinf(name, out item))
                throw new NameError("Invalid integer info name");
            return task.getintinf(item);
        }

        protected internal long Task_get_liinf(String name)
        {
            liinfitem item;
            if (!SolverInfo.getlintinf(name, out item))
                throw new NameError("Invalid long integer info name");
            return task.getlintinf(item);
        }

        /// <summary>
        /// The parameter name is resolved by the task itself from the string; these overloads do
        /// not reset Synched.
        /// </summary>
        protected internal void Task_put_param(String name, String value)
        {
            task.putnastrparam(name, value);
        }

        protected internal void Task_put_param(String name, double value)
        {
            task.putnadouparam(name, value);
        }

        protected internal void Task_put_param(String name, int value)
        {
            task.putnaintparam(name, value);
        }

        protected internal void Task_setLogHandler(TextWriter h)
        {
            logwriter = h;
        }

        /// <summary>
        /// Stores the callback and registers it with the task's progress hook.
        /// </summary>
        protected void Task_setDataCallbackHandler(DataCallback callback)
        {
            user_callback = callback;
            task.set_Progress(callback);
        }


        protected void Task_setCallbackHandler(Progress callback)
        {
            this.user_progress = callback;
            task.set_Progress(callback);
        }

        /// <summary>
        /// Replaces rows first to last-1 in one call. ptrb_ needs last-first+1 entries, and row
        /// first+i uses the subj/cof entries from ptrb_[i] up to ptrb_[i+1]. For example, first=3,
        /// last=5 and ptrb_={0,2,5} give row 3 entries 0..1 and row 4 entries 2..4.
        /// </summary>
        protected internal void Task_putarowslice(int first, int last,
                long[] ptrb_, int[] subj, double[] cof)
        {
            Synched = false;
            try
            {
                int barsize = last - first;
                long[] ptrb = new long[barsize];
                long[] ptre = new long[barsize];
                int[] subi = new int[barsize];
                for (int i = 0; i < barsize; ++i)
                {
                    subi[i] = i + first;
                    ptrb[i] = ptrb_[i];
                    // End pointer of row i is the begin pointer of row i+1, which is why ptrb_ has
                    // one more entry than there are rows.
                    ptre[i] = ptrb_[i + 1];
                }
                task.putarowlist(subi, ptrb, ptre, subj, cof);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Sets individual coefficients (subi[k], subj[k]) = cof[k] for the first num triples. Any
        /// input array whose length differs from num is copied into a new array of exactly num
        /// entries, so longer buffers can be passed with only a prefix in use.
        /// </summary>
        protected internal void Task_putaijlist(int[] subi_, int[] subj_,
                double[] cof_, long num)
        {
            Synched = false;

            int[] subi;
            if (subi_.Length != num)
            {
                subi = new int[(int)num];
                System.Array.Copy(subi_, 0, subi, 0, (int)num);
            }
            else
                subi = subi_;
            int[] subj;
            if (subj_.Length != num)
            {
                subj = new int[(int)num];
                System.Array.Copy(subj_, 0, subj, 0, (int)num);
            }
            else
                subj = subj_;
            double[] cof;
            if (cof_.Length != num)
            {
                cof = new double[(int)num];
                System.Array.Copy(cof_, 0, cof, 0, (int)num);
            }
            else
                cof = cof_;
            try
            {
                task.putaijlist(subi, subj, cof);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Adds a sparse symmetric matrix of dimension dim to the task and returns its index
        /// narrowed to int; later putbaraij/putbarcj calls refer to matrices by this index.
        /// </summary>
        protected internal int Task_append_barmatrix(int dim, int[] subi, int[] subj, double[] cof)
        {
            return (int)task.appendsparsesymmat(dim, subi, subj, cof);
        }

        /// <summary>
        /// Sets the bar coefficient of row i and bar variable j to the single stored matrix k_ with
        /// weight 1.0.
        /// </summary>
        protected internal void Task_putbaraij(int i, int j, int k_)
        {

            long[] idxs = new long[]{k_};
            double[] cof = new double[]{1.0};
            task.putbaraij(i, j, idxs, cof);
        }

        /// <summary>
        /// Sets the bar coefficient of row i and bar variable j to the sum of the listed matrices,
        /// each with weight 1.0; the indices are widened to long for the task call.
        /// </summary>
        protected internal void Task_putbaraij(int i, int j, int[] k_)
        {
            long[] idxs = new long[k_.Length];
            for (int p = 0; p < k_.Length; p++)
                idxs[p] = k_[p];
            double[] cof = new double[k_.Length];
            for (int p = 0; p < k_.Length; p++)
                cof[p] = 1.0;
            task.putbaraij(i, j, idxs, cof);

        }

        /// <summary>
        /// Sets the objective's bar coefficient for bar variable j to matrix k_ with weight 1.0.
        /// </summary>
        protected internal void Task_putbarcj(int j, int k_)
        {

            long[] idxs = new long[]{k_};
            double[] cof = new double[]{1.0};
            task.putbarcj(j, idxs, cof);
        }


        protected internal void Task_putbarcj(int j, int[] k_)
        {
            long[] idxs = new long[k_.Length];
            for (int p = 0; p < k_.Length; p++)
                idxs[p] = k_[p];
            double[] cof = new double[k_.Length];
            for (int p = 0; p < k_.Length; p++)
                cof[p] = 1.0;
            task.putbarcj(j, idxs, cof);
        }

        /// <summary>
        /// A null name is stored as the empty string so that the task always receives a string.
        /// </summary>
        protected internal void Task_putobjectivename(String name)
        {
            try
            {
                if (name != null)
                    task.putobjname(name);
                else
                    task.putobjname("");
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Rewrites the linear objective over every variable. Entries not in subj get 0, and
        /// repeated indices in subj are added up. For example, subj={1,1} and cof={2,3} give
        /// c[1]=5, with every other entry 0. The constant term cfix and the sense are then set.
        /// </summary>
        protected internal void Task_putobjective(bool maximize,
                int[] subj, double[] cof,
                double cfix)
        {
            Synched = false;
            try
            {
                double[] c = new double[task.getnumvar()];
                // Paired with c as the index list for putclist, so that the call covers all
                // variables and clears any cost left over from earlier calls.
                int[] subll = Utils.Tools.Range(c.Length);
                for (int k = 0; k < subj.Length; ++k)
                    c[subj[k]] += cof[k];
                task.putclist(subll, c);
                task.putcfix(cfix);
                task.putobjsense(maximize ? objsense.maximize : objsense.minimize);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Shrinks the variable count to num by removing variables num..m-1; when num is equal to
        /// or larger than the current count, nothing happens.
        /// </summary>
        protected void Task_setnumvar(int num)
        {
            try
            {
                int m = task.getnumvar();
                if (m > num)
                {
                    int[] sub = Utils.Tools.Range(num, m);
                    task.removevars(sub);
                }
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Brings the task back to counts taken earlier. Cones, constraints and bar variables above
        /// the given counts are removed. Extra variables are kept but fixed at 0, so variable
        /// indices already handed out stay valid. Cones are handled first, then variables,
        /// constraints and bar variables.
        /// </summary>
        protected internal void Task_cleanup(int inumvar, int inumcon,
                int inumcone, int inumbarvar)
        {
            try
            {
                int numvar = task.getnumvar();
                int numcon_ = task.getnumcon();
                int numcone = task.getnumcone();
                int numbarvar = task.getnumbarvar();

                if (inumcone < numcone)
                {
                    // cleanup cones
                    int[] sub = Utils.Tools.Range(inumcone, numcone);
                    task.removecones(sub);
                }

                if (inumvar < numvar)
                {
                    // cleanup variables
                    double[] bound = new double[numvar - inumvar];
                    boundkey[] bkx = new boundkey[numvar - inumvar];
                    for (int i = 0; i < numvar - inumvar; ++i)
                        bkx[i] = boundkey.fx;
                    task.putvarboundslice(inumvar, numvar, bkx, bound, bound);
                }
                if (inumcon < numcon_)
                {
                    // cleanup constraints
                    int[] sub = Utils.Tools.Range(inumcon, numcon_);
                    task.removecons(sub);

                }
                if (inumbarvar < numbarvar)
                {
                    int[] inds = Utils.Tools.Range(inumbarvar, numbarvar);
                    task.removebarvars(inds);
                }

            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Turns on solution output and the ignoring of incompatible items before writing. These
        /// two parameters stay set on the task after the call returns.
        /// </summary>
        protected internal void Task_write(String filename)
        {
            try
            {
                task.putintparam(iparam.opf_write_solutions, (int)onoffkey.on);
                task.putintparam(iparam.write_ignore_incompatible_items, (int)onoffkey.on);
                task.writedata(filename);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Returns the live task rather than a copy, so changes made through it bypass the Synched
        /// bookkeeping.
        /// </summary>
        protected internal Task Task_get()
        {
            return task;
        }

        /// <summary>
        /// Translates the task's solution status into separate primal and dual statuses and its
        /// problem status into ProblemStatus. Integer solutions always get Unknown for the dual
        /// side. Near-feasible problem statuses share the ProblemStatus of their exact
        /// counterparts, and anything not listed becomes Unknown.
        /// </summary>
        private void convertSolutionStatus(soltype soltype, SolutionStruct sol, solsta status, prosta prostatus)
        {
            switch (status)
            {
                case solsta.optimal: sol.Pstatus = SolutionStatus.Optimal; sol.Dstatus = SolutionStatus.Optimal; break;
                case solsta.near_optimal: sol.Pstatus = SolutionStatus.NearOptimal; sol.Dstatus = SolutionStatus.NearOptimal; break;
                case solsta.integer_optimal: sol.Pstatus = SolutionStatus.Optimal; sol.Dstatus = SolutionStatus.Unknown; break;
                case solsta.near_integer_optimal: sol.Pstatus = SolutionStatus.NearOptimal; sol.Dstatus = SolutionStatus.Unknown; break;
                case solsta.prim_and_dual_feas: sol.Pstatus = SolutionStatus.Feasible; sol.Dstatus = SolutionStatus.Feasible; break;
                case solsta.near_prim_and_dual_feas: sol.Pstatus = SolutionStatus.NearFeasible; sol.Dstatus = SolutionStatus.NearFeasible; break;
                case solsta.prim_feas: sol.Pstatus = SolutionStatus.Feasible; sol.Dstatus = SolutionStatus.Unknown; break;
                case solsta.near_prim_feas: sol.Pstatus = SolutionStatus.NearFeasible; sol.Dstatus = SolutionStatus.Unknown; break;
                case solsta.dual_feas: sol.Pstatus = SolutionStatus.Unknown; sol.Dstatus = SolutionStatus.Feasible; break;
                case solsta.near_dual_feas: sol.Pstatus = SolutionStatus.Unknown; sol.Dstatus = SolutionStatus.NearFeasible; break;
                // A primal infeasibility certificate is carried by the dual side, so only Dstatus
                // is set here; dual_infeas_cer below does the reverse.
                case solsta.prim_infeas_cer: sol.Pstatus = SolutionStatus.Unknown; sol.Dstatus = SolutionStatus.Certificate; break;
                case solsta.near_prim_infeas_cer: sol.Pstatus = SolutionStatus.Unknown; sol.Dstatus = SolutionStatus.NearCertificate; break;
                case solsta.dual_infeas_cer: sol.Pstatus = SolutionStatus.Certificate; sol.Dstatus = SolutionStatus.Unknown; break;
                case solsta.near_dual_infeas_cer: sol.Pstatus = SolutionStatus.NearCertificate; sol.Dstatus = SolutionStatus.Unknown; break;
                case solsta.prim_illposed_cer: sol.Pstatus = SolutionStatus.Unknown; sol.Dstatus = SolutionStatus.IllposedCert; break;
                case solsta.dual_illposed_cer: sol.Pstatus = SolutionStatus.IllposedCert; sol.Dstatus = SolutionStatus.Unknown; break;
                default: sol.Pstatus = SolutionStatus.Unknown; sol.Dstatus = SolutionStatus.Unknown; break;
            }

            switch (prostatus)
            {
                case prosta.unknown: sol.Probstatus = ProblemStatus.Unknown; break;
                case prosta.prim_and_dual_feas: sol.Probstatus = ProblemStatus.PrimalAndDualFeasible; break;
                case prosta.prim_feas: sol.Probstatus = ProblemStatus.PrimalFeasible; break;
                case prosta.dual_feas: sol.Probstatus = ProblemStatus.DualFeasible; break;
                case prosta.prim_infeas: sol.Probstatus = ProblemStatus.PrimalInfeasible; break;
                case prosta.dual_infeas: sol.Probstatus = ProblemStatus.DualInfeasible; break;
                case prosta.prim_and_dual_infeas: sol.Probstatus = ProblemStatus.PrimalAndDualInfeasible; break;
                case prosta.ill_posed: sol.Probstatus = ProblemStatus.IllPosed; break;
                case prosta.near_prim_and_dual_feas: sol.Probstatus = ProblemStatus.PrimalAndDualFeasible; break;
                case prosta.near_prim_feas: sol.Probstatus = ProblemStatus.PrimalFeasible; break;
                case prosta.near_dual_feas: sol.Probstatus = ProblemStatus.DualFeasible; break;
                case prosta.prim_infeas_or_unbounded: sol.Probstatus = ProblemStatus.PrimalInfeasibleOrUnbounded; break;
                default: sol.Probstatus = ProblemStatus.Unknown; break;
            }
        }

        /// <summary>
        /// Only raises the flag on breaksolve; the running optimize call is expected to check it
        /// through the progress callback.
        /// </summary>
        protected internal void Task_break_solve()
        {
            breaksolve.BreakFlag(true);
        }

        /// <summary>
        /// Runs the optimizer and then copies every defined solution type into a new
        /// SolutionStruct. Any earlier solutions are dropped first, so a type that is not defined
        /// after this solve reads as null. If anything throws before success is set, the finally
        /// block clears all three solutions and Synched stays false.
        /// </summary>
        protected internal void Task_solve()
        {
            bool success = false;
            Synched = false;

            try
            {
                try
                {
                    // Cleared before optimizing so that a break requested during an earlier solve
                    // does not stop this one.
                    breaksolve.BreakFlag(false);

                    task.optimize();
                    task.solutionsummary(streamtype.log);
                }
                catch (Error e)
                {
                    throw new OptimizeError(e.ToString());
                }
                catch (Warning) { }

                // Sizes are read after optimize and are used to allocate the result arrays for
                // every solution type below.
                int numcon_ = task.getnumcon();
                int numvar = task.getnumvar();
                int numcone = task.getnumcone();
                int numbarvar = task.getnumbarvar();
                int bas, itg, itr;
                // A nonzero output means that solution type is defined after this solve.
                task.solutiondef(soltype.bas, out bas);
                task.solutiondef(soltype.itr, out itr);
                task.solutiondef(soltype.itg, out itg);

                bool has_bas = bas != 0;
                bool has_itr = itr != 0;
                bool has_itg = itg != 0;

                Sol_itr = null;
                Sol_bas = null;
                Sol_itg = null;


                prosta prostatus;
                solsta status;

                if (has_itr)
                {
                    Sol_itr = new SolutionStruct(numvar, numcon_, numcone, numbarvar);
                    task.getsolution(soltype.itr, out prostatus, out status,
                        null,
                        null,
                        null,
                        Sol_itr.Xc, Sol_itr.Xx, Sol_itr.Y, Sol_itr.Slc, Sol_itr.Suc, Sol_itr.Slx, Sol_itr.Sux, Sol_itr.Snx);
                    // Each bar variable of dimension dim is stored in dim*(dim+1)/2 values, the
                    // number of entries on and below the diagonal of a dim by dim symmetric
                    // matrix; dim=3 gives 6 values.
                    if (numbarvar > 0)
                    {
                        for (int i = 0; i < numbarvar; i++)
                        {
                            int dim = task.getdimbarvarj(i);
                            Sol_itr.Barx[i] = new double[dim * (dim + 1) / 2];
                            Sol_itr.Bars[i] = new double[dim * (dim + 1) / 2];
                        }
                        // Every buffer is allocated first; the second loop then fills them from
                        // the task.
                        for (int i = 0; i < numbarvar; i++)
                        {
                            task.getbarxj(soltype.itr, i, Sol_itr.Barx[i]);
                            task.getbarsj(soltype.itr, i, Sol_itr.Bars[i]);
                        }
                    }

                    task.getprimalobj(soltype.itr, out Sol_itr.Pobj);
                    task.getdualobj(soltype.itr, out Sol_itr.Dobj);
                    convertSolutionStatus(soltype.itr, Sol_itr, status, prostatus);
                }

                if (has_bas)
                {
                    Sol_bas = new SolutionStruct(numvar, numcon_, numcone, numbarvar);
                    task.getsolution(soltype.bas, out prostatus, out status,
                        null,
                        null,
                        null,
                        Sol_bas.Xc, Sol_bas.Xx, Sol_bas.Y, Sol_bas.Slc, Sol_bas.Suc, Sol_bas.Slx, Sol_bas.Sux, Sol_bas.Snx);
                    if (numbarvar > 0)
                    {
                        for (int i = 0; i < numbarvar; i++)
                        {
                            int dim = task.getdimbarvarj(i);
                            Sol_bas.Barx[i] = new double[dim * (dim + 1) / 2];
                            Sol_bas.Bars[i] = new double[dim * (dim + 1) / 2];
                        }
                        for (int i = 0; i < numbarvar; i++)
                        {
                            task.getbarxj(soltype.bas, i, Sol_bas.Barx[i]);
                            task.getbarsj(soltype.bas, i, Sol_bas.Bars[i]);
                        }
                    }

                    task.getprimalobj(soltype.bas, out Sol_bas.Pobj);
                    task.getdualobj(soltype.bas, out Sol_bas.Dobj);
                    convertSolutionStatus(soltype.bas, Sol_bas, status, prostatus);
                }

                // The integer solution carries only primal values: the dual arrays are passed as
                // null and no dual objective is read, so Sol_itg.Dobj keeps its default.
                if (has_itg)
                {
                    Sol_itg = new SolutionStruct(numvar, numcon_, numcone, numbarvar);
                    task.getsolution(soltype.itg, out prostatus, out status,
                        null,
                        null,
                        null,
                        Sol_itg.Xc, Sol_itg.Xx, null, null, null, null, null, null);
                    if (numbarvar > 0)
                    {
                        for (int i = 0; i < numbarvar; i++)
                        {
                            int dim = task.getdimbarvarj(i);
                            Sol_itg.Barx[i] = new double[dim * (dim + 1) / 2];
                            Sol_itg.Bars[i] = new double[dim * (dim + 1) / 2];
                        }
                        for (int i = 0; i < numbarvar; i++)
                        {
                            task.getbarxj(soltype.itg, i, Sol_itg.Barx[i]);
                            task.getbarsj(soltype.itg, i, Sol_itg.Bars[i]);
                        }
                    }

                    task.getprimalobj(soltype.itg, out Sol_itg.Pobj);
                    convertSolutionStatus(soltype.itg, Sol_itg, status, prostatus);
                }

                // Both flags are set only after all three extractions have succeeded.
                success = true;
                Synched = true;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
            finally
            {
                if (!success)
                {
                    Sol_itr = null;
                    Sol_bas = null;
                    Sol_itg = null;
                }
            }
        }

        /// <summary>
        /// Dimension of bar variable index; a bar solution block of this variable holds
        /// dim*(dim+1)/2 values.
        /// </summary>
        protected internal int Task_barvardim(int index)
        {
            return task.getdimbarvarj(index);
        }

        protected internal int Task_numbarvar()
        {
            try
            {
                return task.getnumbarvar();
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        protected internal int Task_numcon()
        {
            try
            {
                return task.getnumcon();
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        protected internal int Task_numvar()
        {
            try
            {
                return task.getnumvar();
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        protected internal int Task_numcone()
        {
            try
            {
                return task.getnumcone();
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        /// <summary>
        /// Names constraint idx; exceptions are rewrapped as UnexpectedError like the other name
        /// setters.
        /// </summary>
        protected internal void Task_con_name(int idx, String name)
        {
            try
            {
                task.putconname(idx, name);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        protected internal void Task_var_name(int idx, String name)
        {
            try
            {
                task.putvarname(idx, name);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        protected internal void Task_cone_name(int idx, String name)
        {
            try
            {
                task.putconename(idx, name);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        protected internal void Task_barvar_name(int idx, String name)
        {
            try
            {
                task.putbarvarname(idx, name);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        /// <summary>
        /// Sets the linear objective over all variables from sub/cof, with every unlisted variable
        /// set to 0. Unlike Task_putobjective, a repeated index keeps only its last coefficient,
        /// and the objective sense is left as it is.
        /// </summary>
        protected internal void Task_putc(int[] sub,
                double[] cof, double cfix)
        {
            Synched = false;
            try
            {
                int num_var = task.getnumvar();
                int[] subc = new int[num_var];
                double[] cc = new double[num_var];
                for (int i = 0; i < num_var; ++i)
                    subc[i] = i;

                for (int k = 0; k < sub.Length; ++k)
                    cc[sub[k]] = cof[k];

                task.putclist(subc, cc);
                task.putcfix(cfix);
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        /// <summary>
        /// Applies one bound key to every index from first to last-1. When both bound arrays are
        /// null, as the free-bound callers pass, one zero-filled array of last-first entries serves
        /// as both lower and upper.
        /// </summary>
        private void task_putboundslice(accmode acc, int first, int last,
            double[] lb, double[] ub, boundkey bk)
        {
            Synched = false;
            int barsize = last - first;
            boundkey[] bk_ = new boundkey[barsize];
            for (int i = 0; i < barsize; ++i)
                bk_[i] = bk;
            if (lb == null && ub == null)
            {
                lb = new double[barsize];
                // The same array is used for both sides because a free bound does not use the
                // values.
                ub = lb;
            }
            try
            {
                task.putboundslice(acc, first, last,
                                   bk_, lb, ub);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }

        }

        /// <summary>
        /// List form of the helper above: each bound array that is null is replaced on its own by
        /// zeros, and the one key bk is applied to every index in idxs.
        /// </summary>
        private void task_putboundlist(accmode acc, int[] idxs, double[] bl, double[] bu, boundkey bk)
        {
            Synched = false;

            int barsize = idxs.Length;
            if (bl == null)
                bl = new double[barsize];
            if (bu == null)
                bu = new double[barsize];
            boundkey[] bk_ = new boundkey[barsize];
            for (int i = 0; i < barsize; ++i)
                bk_[i] = bk;
            try
            {
                task.putboundlist(acc, idxs, bk_, bl, bu);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }

        }

        /// <summary>
        /// Fixes constraints first to last-1; the same rhs array is passed as both lower and upper
        /// bound.
        /// </summary>
        protected internal void Task_con_putboundslice_fx(int first, int last,
                double[] rhs)
        {
            Synched = false;
            task_putboundslice(accmode.con, first, last, rhs,
                               rhs, boundkey.fx);
        }

        /// <summary>
        /// Lower-bound form for constraints; rhs fills both bound arrays and the key boundkey.lo is
        /// set on every row of the slice.
        /// </summary>
        protected internal void Task_con_putboundslice_lo(int first, int last,
                double[] rhs)
        {
            Synched = false;
            task_putboundslice(accmode.con, first, last, rhs,
                               rhs, boundkey.lo);
        }

        protected internal void Task_con_putboundslice_up(int first, int last,
                double[] rhs)
        {
            Synched = false;
            task_putboundslice(accmode.con, first, last, rhs,
                               rhs, boundkey.up);
        }

        protected internal void Task_con_putboundslice_ra(int first, int last,
                double[] lb, double[] ub)
        {
            Synched = false;
            task_putboundslice(accmode.con, first, last, lb,
                               ub, boundkey.ra);
        }

        /// <summary>
        /// Makes constraints first to last-1 free, with zero-filled bound values supplied by the
        /// helper.
        /// </summary>
        protected internal void Task_con_putboundslice_fr(int first, int last)
        {
            Synched = false;
            task_putboundslice(accmode.con, first, last, null, null, boundkey.fr);
        }

        /// <summary>
        /// Fixes variables first to last-1 to the rhs values, which are passed as both bounds.
        /// </summary>
        protected internal void Task_var_putboundslice_fx(int first, int last,
                double[] rhs)
        {
            Synched = false;
            task_putboundslice(accmode.var, first, last, rhs,
                               rhs, boundkey.fx);
        }

        protected internal void Task_var_putboundslice_lo(int first, int last,
                double[] rhs)
        {
            Synched = false;
            task_putboundslice(accmode.var, first, last, rhs,
                               rhs, boundkey.lo);
        }

        protected internal void Task_var_putboundslice_up(int first, int last,
                double[] rhs)
        {
            Synched = false;
            task_putboundslice(accmode.var, first, last, rhs,
                               rhs, boundkey.up);
        }

        protected internal void Task_var_putboundslice_ra(int first, int last,
                double[] lb, double[] ub)
        {
            Synched = false;
            task_putboundslice(accmode.var, first, last, lb,
                               ub, boundkey.ra);
        }

        /// <summary>
        /// Makes variables first to last-1 free; no bound values are needed from the caller.
        /// </summary>
        protected internal void Task_var_putboundslice_fr(int first, int last)
        {
            Synched = false;
            task_putboundslice(accmode.var, first, last, null, null, boundkey.fr);
        }

        /// <summary>
        /// Fixes each listed constraint to its matching rhs value. Unlike the slice forms, these
        /// list setters rely on the helper alone to clear Synched.
        /// </summary>
        protected internal void Task_con_putboundlist_fx(int[] idxs,
                double[] rhs)
        {
            task_putboundlist(accmode.con, idxs, rhs,
                              rhs, boundkey.fx);
        }

        protected internal void Task_con_putboundlist_lo(int[] idxs,
                double[] rhs)
        {
            task_putboundlist(accmode.con, idxs,
                              rhs, rhs, boundkey.lo);
        }

        protected internal void Task_con_putboundlist_up(int[] idxs,
                double[] rhs)
        {
            task_putboundlist(accmode.con, idxs,
                              rhs, rhs, boundkey.up);
        }

        protected internal void Task_con_putboundlist_ra(int[] idxs,
                double[] lb, double[] ub)
        {
            task_putboundlist(accmode.con, idxs,
                              lb, ub, boundkey.ra);
        }

        /// <summary>
        /// Appends num variables and returns the index of the first one, so the new ones are
        /// idx..idx+num-1.
        /// </summary>
        protected internal int Task_append_var(int num)
        {
            try
            {
                int idx = task.getnumvar();
                task.appendvars(num);
                return idx;
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        /// <summary>
        /// Appends num bar variables that all have dimension size, and returns the index of the
        /// first one.
        /// </summary>
        protected internal int Task_append_barvar(int size, int num)
        {
            try
            {
                int idx = task.getnumbarvar();
                int[] sizes = new int[num];
                for (int p = 0; p < num; p++)
                    sizes[p] = size;
                task.appendbarvars(sizes);
                return idx;
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        /// <summary>
        /// Appends num empty constraints and returns the index of the first one.
        /// </summary>
        protected internal int Task_append_con(int num)
        {
            try
            {
                int idx = task.getnumcon();
                task.appendcons(num);
                return idx;
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        /// <summary>
        /// Appends d0*d1 cones of type ct with conesize members each, and returns the index of the
        /// first new cone. For block i0 and offset i1, member i is the variable first +
        /// d1*(i0*conesize + i) + i1. For example, conesize=3, d0=2, d1=2 and first=10 give cones
        /// {10,12,14}, {11,13,15}, {16,18,20} and {17,19,21}.
        /// </summary>
        private int task_append_qcone(conetype ct, int conesize, int first, int num, int d0, int d1)
        {
            try
            {
                int idx = task.getnumcone();
                int[] members = new int[conesize];
                for (int i0 = 0; i0 < d0; ++i0)
                {
                    // Sets the members of the first cone in block i0; each later cone in the block
                    // shifts every member by one.
                    for (int i = 0; i < conesize; ++i)
                        members[i] = (d1 * (i + i0 * conesize)) + first;
                    for (int i1 = 0; i1 < d1; ++i1)
                    {
                        // The members array is reused across calls and shifted in place right
                        // after each append.
                        task.appendcone(ct, 0.0, members);
                        for (int i = 0; i < conesize; ++i)
                            ++members[i];
                    }
                }
                return idx;
            }
            catch (EvnerelException e)
            {
                throw new UnexpectedError(e.ToString());
            }
        }

        protected internal int Task_append_quadcone(int conesize, int first,
                int num, int d0, int d1)
        {
            return task_append_qcone(conetype.quad, conesize, first, num, d0,
                                     d1);
        }

        protected internal int Task_append_rquadcone(int conesize, int first,
                int num, int d0, int d1)
        {
            return task_append_qcone(conetype.rquad, conesize, first, num, d0,
                                     d1);
        }

        /// <summary>
        /// Marks each listed variable as integer with one putvartypelist call.
        /// </summary>
        protected internal void Task_var_putintlist(int[] idxs)
        {
            try
            {
                variabletype[] vl = new variabletype[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    vl[i] = variabletype.type_int;
                task.putvartypelist(idxs, vl);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        /// <summary>
        /// Marks each listed variable as continuous; idxs may hold any subset of variables.
        /// </summary>
        protected internal void Task_var_putcontlist(int[] idxs)
        {
            try
            {
                variabletype[] vl = new variabletype[idxs.Length];
                for (int i = 0; i < idxs.Length; ++i)
                    vl[i] = variabletype.type_cont;
                task.putvartypelist(idxs, vl);
            }
            catch (EvnerelException e) { throw new UnexpectedError(e.ToString()); }
        }

        /// <summary>
        /// Writes primal values xx for variables first to last-1 into the chosen solution of the
        /// task; the local Sol_ copies are not updated. Any SolutionType other than the three
        /// listed does nothing.
        /// </summary>
        protected internal void Task_putxx_slice(SolutionType which, int first,
                int last, double[] xx)
        {
            switch (which)
            {
                case SolutionType.Interior:
                    task.putxxslice(soltype.itr, first, last, xx);
                    break;
                case SolutionType.Integer:
                    task.putxxslice(soltype.itg, first, last, xx);
                    break;
                case SolutionType.Basic:
                    task.putxxslice(soltype.bas, first, last, xx);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears the field before disposing the task, so a second Dispose call, or one after a
        /// failed construction, skips the whole block, including the env_counter decrement.
        /// </summary>
        public virtual void Dispose()
        {
            if (task != null)
            {
                Task tmptask = task;
                task = null;
                env_counter--;
                tmptask.Dispose();
            }
        }
    }
}
