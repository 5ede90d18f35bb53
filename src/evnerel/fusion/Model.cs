using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion

{
  /// <summary>
  /// Represents a conic optimization problem to be passed to an optimizer. 
  /// </summary>
  public class Model : BaseModel
  {
    #region Fields
    /// <summary>
    /// Number of native task variables handed out so far by Task_alloc_vars; the next reserved
    /// block starts at this index.
    /// </summary>
    private int Task_vars_used;
    /// <summary>
    /// Number of native variables appended to the task. It can be ahead of Task_vars_used because
    /// Task_alloc_vars appends in chunks of at least 1000; Solve and WriteTask set it back to
    /// Task_vars_used after trimming the task.
    /// </summary>
    private int Task_vars_allocated;
    /// <summary>
    /// Maps a constraint name to its index in Cons; only non-empty names are entered, so unnamed
    /// constraints can only be reached by index.
    /// </summary>
    private StringIntMap Con_map;
    /// <summary>
    /// Count of valid entries at the front of Cons; slots from here on are spare capacity.
    /// </summary>
    private int Cons_used;
    /// <summary>
    /// Constraints in creation order; AddConstraint grows the array and GetConstraint reads it by
    /// the index stored in Con_map.
    /// </summary>
    private ModelConstraint[] Cons;
    /// <summary>
    /// Count of valid entries at the front of Vars, and also the index the next added variable will
    /// get, which the variable factories write into the native maps before calling AddVariable.
    /// </summary>
    protected internal int Vars_used;
    /// <summary>
    /// Variables in creation order, indexed by the values stored in Var_map, Natvarmap_Var and
    /// Natbarvarmap_Var.
    /// </summary>
    protected internal ModelVariable[] Vars;
    /// <summary>
    /// Parallel to Initsol_xx: true where SetSolution_xx set a value explicitly, so Flush_initsol
    /// keeps that value instead of overwriting it.
    /// </summary>
    private bool[] Initsol_xx_flag;
    /// <summary>
    /// Initial primal values indexed by native variable; stays null until Ensure_initsol_xx runs,
    /// and while null Flush_initsol does nothing.
    /// </summary>
    private double[] Initsol_xx;
    /// <summary>
    /// Number of valid entries in Natbarvarmap_Var, one per semidefinite block created by a
    /// variable or constraint factory.
    /// </summary>
    protected internal int Natbarvarmap_num;
    /// <summary>
    /// For each semidefinite block, the index in Vars of the variable that owns it; grown by
    /// Natbarvarmap_ensure.
    /// </summary>
    protected internal int[] Natbarvarmap_Var;
    /// <summary>
    /// Maps a variable name to its index in Vars; as with Con_map, only non-empty names are
    /// entered.
    /// </summary>
    private StringIntMap Var_map;
    /// <summary>
    /// Number of valid entries in the two native variable maps below.
    /// </summary>
    private int Natvarmap_num;
    /// <summary>
    /// For each native variable, the element position inside its owning model variable;
    /// NativeVarToStr passes it to ElementName.
    /// </summary>
    private long[] Natvarmap_idx;
    /// <summary>
    /// For each native variable, the index in Vars of the model variable it belongs to.
    /// </summary>
    private int[] Natvarmap_Var;
    /// <summary>
    /// Solution type that SolutionType.Default resolves to in Get_sol_cache and the status getters;
    /// if it is itself Default, the integer, basic, interior fallback order applies.
    /// </summary>
    private SolutionType Solutionptr;
    /// <summary>
    /// Lowest status a cached solution must reach before Get_sol_cache returns it without throwing
    /// SolutionError.
    /// </summary>
    private AccSolutionStatus Acceptable_sol;
    private string Model_name;
    #endregion

    #region Constructors
    /// <summary>
    /// Copy constructor used by Clone. Each variable and constraint is cloned with the new model as
    /// owner, and the name maps and native maps are copied entry by entry, so indexes stored in one
    /// model stay valid in the other. Arrays are sized exactly to the source's used counts, so the
    /// next addition to the clone goes through the grow paths.
    /// </summary>
    private Model(Model m)
      : base(m)
    {
      // The clone's name is the source name with "(clone)" appended, e.g. "portfolio" becomes
      // "portfolio(clone)".
      Model_name = new StringBuffer().A(m.Model_name).A("(clone)").ToString();
      Acceptable_sol = m.Acceptable_sol;
      Solutionptr = m.Solutionptr;

      // Sized to the used count only; with zero variables this is an empty array, and AddVariable
      // then grows it to 100 on the first addition.
      Vars = new ModelVariable[m.Vars_used];
      for (int i = 0, ilim = m.Vars_used; i < ilim; ++i)
        Vars[i] = m.Vars[i].Clone(this);
      Vars_used = m.Vars_used;

      // The copied map keeps the same name-to-index pairs, which stay correct because Vars keeps
      // the source order.
      Var_map = m.Var_map.Clone();

      // Both task counters are copied so that Task_alloc_vars in the clone continues from the same
      // native positions as in the source.
      Task_vars_allocated = m.Task_vars_allocated;
      Task_vars_used = m.Task_vars_used;

      // Constraints are cloned the same way as variables, in the same order, so Con_map indexes
      // remain valid.
      Cons = new ModelConstraint[m.Cons_used];
      for (int i = 0, ilim = m.Cons_used; i < ilim; ++i)
        Cons[i] = m.Cons[i].Clone(this);
      Cons_used = m.Cons_used;

      // The constraint name map is copied after Cons is filled, matching how the variable map is
      // handled.
      Con_map = m.Con_map.Clone();

      /* the native information */
      Natvarmap_Var = new int[m.Natvarmap_num];
      // Only the first Natvarmap_num entries are meaningful, so only those are copied; the exact
      // sizing means Natvarmap_ensure will double or extend these arrays on the next native
      // variable.
      for (int i = 0, ilim = m.Natvarmap_num; i < ilim; ++i)
        Natvarmap_Var[i] = m.Natvarmap_Var[i];
      // The element positions are copied in a separate loop into a long array of the same length
      // as Natvarmap_Var.
      Natvarmap_idx = new long[m.Natvarmap_num];
      for (int i = 0, ilim = m.Natvarmap_num; i < ilim; ++i)
        Natvarmap_idx[i] = m.Natvarmap_idx[i];
      Natvarmap_num = m.Natvarmap_num;

      // Semidefinite block owners are copied the same way; with zero blocks this is an empty array
      // that Natbarvarmap_ensure grows when needed.
      Natbarvarmap_Var = new int[m.Natbarvarmap_num];
      for (int i = 0, ilim = m.Natbarvarmap_num; i < ilim; ++i)
        Natbarvarmap_Var[i] = m.Natbarvarmap_Var[i];
      Natbarvarmap_num = m.Natbarvarmap_num;

      // Initial solution values are not carried over; the clone starts with none until
      // SetSolution_xx is called on it.
      Initsol_xx = null;
      Initsol_xx_flag = null;
    }

    /// <summary>
    /// Construct an empty model with no name.
    /// </summary>
    public Model()
      : base("", "")
    {
      // An unnamed model keeps the empty string rather than null, so GetName never returns null
      // for it.
      Model_name = "";
      // By default a solution must be at least near optimal for Get_sol_cache to return it without
      // throwing.
      Acceptable_sol = AccSolutionStatus.NearOptimal;
      Solutionptr = SolutionType.Default;

      // The native maps start with room for 1024 native variables; Natbarvarmap_Var starts empty
      // and is grown on first use.
      Natvarmap_Var = new int[1024];
      Natvarmap_idx = new long[1024];
      Natvarmap_num = 0;
      Natbarvarmap_Var = new int[0];
      Natbarvarmap_num = 0;

      // No native variables are reserved yet; the first Task_alloc_vars call appends a chunk to
      // the task.
      Task_vars_allocated = 0;
      Task_vars_used = 0;

      // No initial solution exists until SetSolution_xx creates one through Ensure_initsol_xx.
      Initsol_xx = null;
      Initsol_xx_flag = null;

      // Variable and constraint lists start with 1024 slots; AddVariable and AddConstraint double
      // them when full.
      Vars = new ModelVariable[1024];
      Vars_used = 0;
      Var_map = new StringIntMap();

      Cons = new ModelConstraint[1024];
      Cons_used = 0;
      Con_map = new StringIntMap();
    }

    /// <summary>
    /// Construct an empty model with the name <param name="name" />.
    /// </summary>
    /// <param name="name">Name of the model</param>
    public Model(string name)
      : base(name, "")
    {
      // Same initial state as the parameterless constructor, except that the given name is stored
      // and passed to the base.
      Model_name = name;
      Acceptable_sol = AccSolutionStatus.NearOptimal;
      Solutionptr = SolutionType.Default;

      Natvarmap_Var = new int[1024];
      Natvarmap_idx = new long[1024];
      Natvarmap_num = 0;
      Natbarvarmap_Var = new int[0];
      Natbarvarmap_num = 0;

      Initsol_xx = null;
      Initsol_xx_flag = null;

      Vars = new ModelVariable[1024];
      Vars_used = 0;
      Var_map = new StringIntMap();

      Task_vars_allocated = 0;
      Task_vars_used = 0;

      Cons = new ModelConstraint[1024];
      Cons_used = 0;
      Con_map = new StringIntMap();
    }
    #endregion

    #region Static

    /* Static utility methods ------------------------------------------*/
    public static void Putlicensewait(bool wait)
    {
      // Forwards to the environment-level setting inherited from BaseModel; being static, it can
      // be called before any Model is created.
      Model.Env_putlicensewait(wait);
    }

    /// <summary>
    /// Static wrapper that passes the licence file path to BaseModel's environment setting.
    /// </summary>
    public static void Putlicensepath(string licfile)
    {
      BaseModel.Env_putlicensepath(licfile);
    }

    /// <summary>
    /// Static wrapper that passes the licence code array to BaseModel's environment setting.
    /// </summary>
    public static void Putlicensecode(int[] code)
    {
      BaseModel.Env_putlicensecode(code);
    }

    /// <summary>
    /// Map from logical variable elements to native variables
    /// </summary>
    private static void Inst(Variable[] vs, int first, int last, long[] subj, int dstptr,
      int[] tmpvaridxs, int[] tmpbarvarsubi, int[] tmpbarvarsubj)
    {
      // Prefix sums of the variable sizes, so vs[v] owns flat indexes offsets[v] to
      // offsets[v+1]-1; for sizes 3, 5, 2 this gives 0, 3, 8, 10.
      long[] offsets = new long[vs.Length + 1];
      for (int v = 0, vlen = vs.Length; v < vlen; ++v) offsets[v + 1] = offsets[v] + vs[v].Size();
      // One, two or three variables are resolved by direct comparisons against offsets; more
      // variables use a binary search per term.
      switch (vs.Length)
      {
        case 1:
          // With a single variable, the whole range first..last is handed to that variable's range
          // form of Inst in one call, with no index shift.
          vs[0].Inst(subj, first, last, 0, dstptr, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
          break;
        case 2:
          // Each term goes to vs[0] or vs[1] with its index made local to that variable, and the
          // result is written at dstptr + row - first so output is packed from dstptr. With sizes
          // 3 and 5, subj 4 goes to vs[1] as element 1.
          for (int row = first, rowlimit = last; row < rowlimit; ++row)
          {
            if (subj[row] < offsets[1]) vs[0].Inst(subj[row], dstptr + row - first, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
            else vs[1].Inst(subj[row] - offsets[1], dstptr + row - first, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
          }
          break;
        case 3:
          // Same scheme with two boundaries; with sizes 3, 5, 2, subj 9 fails both tests and goes
          // to vs[2] as element 1.
          for (int row = first, rowlimit = last; row < rowlimit; ++row)
          {
            if (subj[row] < offsets[1]) vs[0].Inst(subj[row], dstptr + row - first, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
            else if (subj[row] < offsets[2]) vs[1].Inst(subj[row] - offsets[1], dstptr + row - first, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
            else vs[2].Inst(subj[row] - offsets[2], dstptr + row - first, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
          }
          break;
        default:
          for (int row = first, rowlimit = last; row < rowlimit; ++row)
          {

            // The initial value of mid is replaced by the search result before use.
            int mid = offsets.Length / 2;
            int vmin = 0, vmax = offsets.Length - 1;
            int v = 0;
            // Binary search for the v with offsets[v] <= subj < offsets[v+1]. With offsets 0, 3,
            // 8, 10, 12 and subj 11: v=2 gives 11 >= 10 so vmin=2; v=3 gives 8? no, 10 <= 11 < 12,
            // so the search stops at v=3.
            while (vmin < vmax)
            {
              v = (vmin + vmax) / 2;
              if (subj[row] < offsets[v]) vmax = v;
              else if (subj[row] >= offsets[v + 1]) vmin = v;
              else
              { vmin = v; vmax = v; }
            }
            mid = v;
            // The term becomes element subj - offsets[mid] of variable vs[mid], written at the
            // packed output position.
            vs[mid].Inst(subj[row] - offsets[mid], dstptr + row - first, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
          }
          break;
      }
    }

    private static void Inst(Variable[] vs, long[] subj,
      int[] tmpvaridxs, int[] tmpbarvarsubi, int[] tmpbarvarsubj)
    {
      // Whole-array form: every term of subj is mapped, and results fill the output arrays from
      // position 0.
      Inst(vs, 0, subj.Length, subj, 0, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
    }

    #endregion

    #region Disposal

    /// <summary>
    /// Release resources held by the model
    /// </summary>
    public override void Dispose()
    {
      // Only references in the used part are cleared and both counts reset to zero; the arrays
      // keep their length before the base class releases its own resources.
      for (int v = 0, vlen = Vars_used; v < vlen; ++v)
        Vars[v] = null;
      Vars_used = 0;

      for (int c = 0, clen = Cons_used; c < clen; ++c)
        Cons[c] = null;
      Cons_used = 0;

      base.Dispose();
    }

    #endregion

    #region Low-level callbacks
    /// <summary>
    /// Set name for native variable. This is a callback called by ModelVariable. Inheriting classes
    /// can override this to communicate variable names to their solvers.
    /// </summary>
    /// <param name="index">Variable in question</param>
    /// <param name="name">Name to be given to it</param>
    protected internal virtual void Varname(int index, string name)
    {
      // Default behaviour passes the name straight to the task; subclasses can override to route
      // names elsewhere.
      Task_var_name(index, name);
    }


    /// <summary>
    /// This function maps a native variable index to its string name.
    /// The names of the variable should be written to the string buffer <paramref name="sb" />.
    /// </summary>
    /// <param name="nidx">Native index of the variable.</param>
    /// <param name="sb">Buffer that will contain the string description.</param>
    protected internal virtual void NativeVarToStr(int nidx, StringBuffer sb)
    {
      // Valid native indexes are 0 to Natvarmap_num-1; anything else raises IndexError rather than
      // reading past the mapped range.
      if (nidx < 0 || nidx >= Natvarmap_num)
        throw new IndexError("Native variable index out of bounds");

      // The owning variable is found through Natvarmap_Var and asked to write the name of the
      // element recorded in Natvarmap_idx.
      Vars[Natvarmap_Var[nidx]].ElementName(Natvarmap_idx[nidx], sb);
    }

    /// <summary>
    /// Reserves one native variable, bounds it according to relkey, records v and linearidx as its
    /// owner and element, and returns the native index.
    /// </summary>
    protected internal virtual int Append_linearvar(ModelVariable v, long linearidx, RelationKey relkey, double bound)
    {
      // The new native index comes from the shared allocator, so it follows whatever was reserved
      // last.
      int ptr = Task_alloc_vars(1);
      // Fixed, upper, lower or free bound is set on the single variable; a relkey outside these
      // four leaves the bounds as the task created them.
      switch (relkey)
      {
        case RelationKey.EqualsTo: Task_var_putboundslice_fx(ptr, ptr + 1, new double[1] { bound }); break;
        case RelationKey.LessThan: Task_var_putboundslice_up(ptr, ptr + 1, new double[1] { bound }); break;
        case RelationKey.GreaterThan: Task_var_putboundslice_lo(ptr, ptr + 1, new double[1] { bound }); break;
        case RelationKey.IsFree: Task_var_putboundslice_fr(ptr, ptr + 1); break;
      }

      // The map entry is written at the native index ptr, and the count is then advanced by one.
      Natvarmap_ensure(1);
      Natvarmap_idx[ptr] = linearidx;
      Natvarmap_Var[ptr] = (int)v.Varid;
      ++Natvarmap_num;

      return ptr;
    }

    /// <summary>
    /// Same as Append_linearvar, but the single native variable gets both a lower bound lb and an
    /// upper bound ub.
    /// </summary>
    protected internal virtual int Append_rangedvar(ModelVariable v, long linearidx, double lb, double ub)
    {
      int ptr = Task_alloc_vars(1);
      // Ranged bounds are set as one-element slices covering just ptr.
      Task_var_putboundslice_ra(ptr, ptr + 1, new double[1] { lb }, new double[1] { ub });

      Natvarmap_ensure(1);
      Natvarmap_idx[ptr] = linearidx;
      Natvarmap_Var[ptr] = (int)v.Varid;
      ++Natvarmap_num;

      return ptr;
    }
    #endregion

    #region Main
    // Task stuff /*---------------------------------------------*/
    /// <summary>
    /// Get the backing native model
    /// </summary>
    /// <returns>Backing native model</returns>
    public virtual Task GetTask()
    {
      // Returns the backing task object as provided by the base class.
      return Task_get();
    }

    /// <summary>
    /// Every used variable and then every used constraint is asked to flush its names; WriteTask
    /// calls this before writing.
    /// </summary>
    public virtual void FlushNames()
    {
      for (int v = 0, vlen = Vars_used; v < vlen; ++v)
        Vars[v].FlushNames();

      for (int c = 0, clen = Cons_used; c < clen; ++c)
        Cons[c].FlushNames();
    }

    /// <summary>
    /// Writes the task to a file after names are flushed and spare native variables are dropped.
    /// </summary>
    public virtual void WriteTask(string filename)
    {
      // Names are pushed to the task first so that the written file carries them.
      FlushNames();
      // The task is cut back to the native variables actually used, dropping the unused tail of
      // the last chunk appended by Task_alloc_vars; the allocated count is reset to match so the
      // next reservation appends again.
      Task_setnumvar(Task_vars_used);
      Task_vars_allocated = Task_vars_used;

      Task_write(filename);
    }

    // Solver parameters /*--------------------------------------*/
    /// <summary>
    /// Get solver information item of type long
    /// </summary>
    /// <param name="name">Name of the information item</param>
    /// <returns>Value of the information item</returns>
    public virtual long GetSolverLIntInfo(string name)
    {
      // Reads a long information item by name from the task.
      return Task_get_liinf(name);
    }

    /// <summary>
    /// Get solver information item of type int
    /// </summary>
    /// <param name="name">Name of the information item</param>
    /// <returns>Value of the information item</returns>
    public virtual int GetSolverIntInfo(string name)
    {
      // Reads an int information item by name from the task.
      return Task_get_iinf(name);
    }

    /// <summary>
    /// Get solver information item of type double
    /// </summary>
    /// <param name="name">Name of the information item</param>
    /// <returns>Value of the information item</returns>
    public virtual double GetSolverDoubleInfo(string name)
    {
      // Reads a double information item by name from the task.
      return Task_get_dinf(name);
    }

    /// <summary>
    /// Assigns a function to serve as the progress callback for the
    /// model during optimization. The function will be passed a handle,
    /// which indexes into this model.
    /// </summary>
    /// <param name="h">function to serve as callback</param>
    public virtual void SetCallbackHandler(Progress h)
    {
      // Registers the progress callback on the task.
      Task_setCallbackHandler(h);
    }

    public virtual void SetDataCallbackHandler(DataCallback h)
    {
      // Registers the data callback on the task.
      Task_setDataCallbackHandler(h);
    }

    // I/O  /*---------------------------------------------------*/
    public virtual void SetLogHandler(System.IO.TextWriter h)
    {
      // Log output is routed to the given writer through the task.
      Task_setLogHandler(h);
    }



    // Solver parameters /*--------------------------------------*/
    /// <summary>
    /// Set a solver parameter which takes a floating point value.
    /// </summary>
    /// <param name="name">Parameter name</param>
    /// <param name="floatval">New parameter value</param>
    public virtual void SetSolverParam(string name, double floatval)
    {
      // Parameter lookup and conversion are left to Parameters.SetParameter, which receives this
      // model and the double value.
      Parameters.SetParameter(this, name, floatval);
    }

    /// <summary>
    /// Set a solver parameter which takes a integer value.
    /// </summary>
    /// <param name="name">Parameter name</param>
    /// <param name="intval">New parameter value</param>
    public virtual void SetSolverParam(string name, int intval)
    {
      // Same as the double form, passing an int value.
      Parameters.SetParameter(this, name, intval);
    }

    /// <summary>
    /// Set a solver parameter which takes a string value.
    /// </summary>
    /// <param name="name">Parameter name</param>
    /// <param name="strval">New parameter value</param>
    public virtual void SetSolverParam(string name, string strval)
    {
      // Same as the double form, passing a string value.
      Parameters.SetParameter(this, name, strval);
    }

    // Solution  /*--------------------------------------------- */
    /// <summary>
    /// Request the optimizer to stop at next convenient point.
    /// </summary>
    public virtual void BreakSolver()
    {
      // Asks the task to stop an optimization in progress.
      Task_break_solve();
    }


    /// <summary>
    /// Solve the optimization problem.
    /// </summary>
    public virtual void Solve()
    {
      // As in WriteTask, the task is trimmed to the used native variables before solving, so spare
      // chunk entries do not take part in the problem.
      Task_setnumvar(Task_vars_used);
      Task_vars_allocated = Task_vars_used;


      // Initial values are pushed for all three solution types before the solve, each filled from
      // that type's cached solution where one is acceptable.
      Flush_initsol(SolutionType.Interior);
      Flush_initsol(SolutionType.Integer);
      Flush_initsol(SolutionType.Basic);

      // The solve itself runs only after the trimming and initial-value steps above.
      Task_solve();
    }

    /// <summary>
    /// Write contents of solutions to the task
    /// </summary>
    public virtual void FlushSolutions()
    {
      // Pushes the initial values for all three solution types without solving.
      Flush_initsol(SolutionType.Interior);
      Flush_initsol(SolutionType.Integer);
      Flush_initsol(SolutionType.Basic);
    }

    /// <summary>
    /// Merges the user's initial values with the cached solution of the given type and writes the
    /// result to the task; does nothing when no initial values were ever set.
    /// </summary>
    private void Flush_initsol(SolutionType which)
    {
      if (Initsol_xx != null)
      {
        try
        {
          // Unflagged entries are filled from the cached primal values, so values not set by the
          // user come from the last acceptable solution of this type.
          SolutionStruct s = Get_sol_cache(which, true);
          // A cached solution without primal values makes every unflagged entry zero.
          if (s.Xx != null)
          {
            for (int i = 0, ilim = Initsol_xx.Length; i < ilim; ++i)
              if (!Initsol_xx_flag[i])
                Initsol_xx[i] = s.Xx[i];
          }
          else
          {
            // Flagged entries keep the user's values in every branch; only unflagged ones are
            // reset.
            for (int i = 0, ilim = Initsol_xx.Length; i < ilim; ++i)
              if (!Initsol_xx_flag[i])
                Initsol_xx[i] = 0.0;
          }
        }
        catch (SolutionError)
        {
          // Get_sol_cache throws SolutionError when the solution is missing or below
          // Acceptable_sol; in that case unflagged entries become zero instead of stopping the
          // flush.
          for (int i = 0, ilim = Initsol_xx.Length; i < ilim; ++i)
            if (!Initsol_xx_flag[i])
              Initsol_xx[i] = 0.0;
        }
        // The whole array, from native index 0 to its length, is written as the initial point for
        // this solution type.
        Task_putxx_slice(which, 0, Initsol_xx.Length, Initsol_xx);
      }
    }


    /// <summary>
    /// Get solution status to currently selected solution.
    /// </summary>
    public virtual SolutionStatus GetDualSolutionStatus()
    {
      // With Solutionptr set to Default, the integer solution is preferred, then basic, then
      // interior.
      SolutionStruct sol = null;
      if (Solutionptr == SolutionType.Default)
      {
        if (Sol_itg != null) sol = Sol_itg;
        else if (Sol_bas != null) sol = Sol_bas;
        else sol = Sol_itr;
      }
      else if (Solutionptr == SolutionType.Interior)
      { sol = Sol_itr; }
      else if (Solutionptr == SolutionType.Basic)
      { sol = Sol_bas; }
      else if (Solutionptr == SolutionType.Integer)
      { sol = Sol_itg; }

      // Undefined means no cached solution of the chosen type exists.
      if (sol == null)
        return SolutionStatus.Undefined;
      // Unknown is reported when the base class's Synched flag is false, even if a cached solution
      // exists.
      if (!Synched)
        return SolutionStatus.Unknown;
      // Only here is the cached dual status itself returned.
      return sol.Dstatus;
    }

    /// <summary>
    /// Get solution status to currently selected solution.
    /// </summary>
    public virtual SolutionStatus GetPrimalSolutionStatus()
    {
      // Unlike the dual variant, any selection other than Default, Basic or Integer falls to the
      // interior solution.
      SolutionStruct sol = null;
      if (Solutionptr == SolutionType.Default)
      {
        if (Sol_itg != null) sol = Sol_itg;
        else if (Sol_bas != null) sol = Sol_bas;
        else sol = Sol_itr;
      }
      else if (Solutionptr == SolutionType.Basic)
      { sol = Sol_bas; }
      else if (Solutionptr == SolutionType.Integer)
      { sol = Sol_itg; }
      else
      { sol = Sol_itr; }


      // Same result order as the dual variant: Undefined for no solution, Unknown when not
      // synched, else the primal status.
      if (sol == null)
        return SolutionStatus.Undefined;
      if (!Synched)
        return SolutionStatus.Unknown;
      return sol.Pstatus;
    }

    /// <summary>
    /// Get dual (maximization) objective value of the current solution.
    /// </summary>
    public virtual double DualObjValue()
    {
      // Uses the default selection with the dual acceptance check, so an unacceptable or missing
      // solution throws SolutionError instead of returning a value.
      return Get_sol_cache(SolutionType.Default, false).Dobj;

    }

    /// <summary>
    /// Get primal (minimization) objective value of the current solution.
    /// </summary>
    public virtual double PrimalObjValue()
    {
      // Uses the default selection with the primal acceptance check before reading the primal
      // objective.
      return Get_sol_cache(SolutionType.Default, true).Pobj;
    }

    #region Access solutions

    /// <summary>
    /// Resolves which_ to a cached solution and returns it if nothrow is set or its primal or dual
    /// status is acceptable; otherwise throws SolutionError describing the shortfall.
    /// </summary>
    protected internal virtual SolutionStruct Get_sol_cache(SolutionType which_, bool primal, bool nothrow)
    {
      SolutionStruct sol = null;
      // An explicit type wins; Default is replaced by the selection made through SelectedSolution.
      SolutionType which = which_;
      if (which == SolutionType.Default)
        which = Solutionptr;

      // Still Default after that means no selection was made, so the integer, basic, interior
      // order applies; when Sol_itg and Sol_bas are both null the interior solution is used.
      if (which == SolutionType.Default)
      {
        if (Sol_itg != null) sol = Sol_itg;
        else if (Sol_bas != null) sol = Sol_bas;
        else sol = Sol_itr;
      }
      else if (which == SolutionType.Interior)
      { sol = Sol_itr; }
      else if (which == SolutionType.Basic)
      { sol = Sol_bas; }
      else if (which == SolutionType.Integer)
      { sol = Sol_itg; }

      // A missing solution throws even when nothrow is set; nothrow only skips the acceptance
      // test.
      if (sol == null)
        throw new SolutionError("Solution not available");
      // The acceptance test uses the primal or the dual status depending on the primal argument.
      if (
        nothrow ||
        (primal && sol.IsPrimalAcceptable(Acceptable_sol)) ||
        ((!primal) && sol.IsDualAcceptable(Acceptable_sol)))
      { return sol; }

      // The error text names the actual status and the required level, e.g. "Solution status is
      // Feasible but at least NearOptimal is expected"; a value missing from either chain adds no
      // name.
      StringBuffer m = new StringBuffer();
      SolutionStatus stat = sol.Pstatus;
      if (!primal) stat = sol.Dstatus;
      m.A("Solution status is ");
      if (stat == SolutionStatus.Undefined) m.A("Undefined");
      else if (stat == SolutionStatus.Unknown) m.A("Unknown");
      else if (stat == SolutionStatus.Optimal) m.A("Optimal");
      else if (stat == SolutionStatus.NearOptimal) m.A("NearOptimal");
      else if (stat == SolutionStatus.Feasible) m.A("Feasible");
      else if (stat == SolutionStatus.NearFeasible) m.A("NearFeasible");
      else if (stat == SolutionStatus.Certificate) m.A("Certificate");
      else if (stat == SolutionStatus.NearCertificate) m.A("NearCertificate");
      else if (stat == SolutionStatus.IllposedCert) m.A("IllposedCert");
      m.A(" but at least ");
      if (Acceptable_sol == AccSolutionStatus.Anything) m.A("Anything");
      else if (Acceptable_sol == AccSolutionStatus.Optimal) m.A("Optimal");
      else if (Acceptable_sol == AccSolutionStatus.NearOptimal) m.A("NearOptimal");
      else if (Acceptable_sol == AccSolutionStatus.Feasible) m.A("Feasible");
      else if (Acceptable_sol == AccSolutionStatus.Certificate) m.A("Certificate");
      m.A(" is expected");
      throw new SolutionError(m.ToString());
    }

    protected internal virtual SolutionStruct Get_sol_cache(SolutionType which_, bool primal)
    {
      // Convenience form that always applies the acceptance test.
      return Get_sol_cache(which_, primal, false);
    }

    /// <summary>
    /// Stores initial primal values for the native variables listed in subj and flags them so
    /// Flush_initsol keeps them.
    /// </summary>
    protected internal virtual void SetSolution_xx(int[] subj, double[] val)
    {
      // Sizes the arrays to the current native count; each subj entry must be below Natvarmap_num.
      Ensure_initsol_xx();
      for (int i = 0, ilim = subj.Length; i < ilim; ++i)
      {
        // A repeated index in subj keeps the last value given for it.
        Initsol_xx[subj[i]] = val[i];
        Initsol_xx_flag[subj[i]] = true;
      }
    }

    /// <summary>
    /// Creates or grows the initial value arrays to Natvarmap_num, preserving existing values and
    /// flags; it never shrinks them.
    /// </summary>
    protected internal virtual void Ensure_initsol_xx()
    {
      if (Initsol_xx == null)
      {
        // First use: all values start at zero and all flags false.
        Initsol_xx = new double[Natvarmap_num];
        Initsol_xx_flag = new bool[Natvarmap_num];
      }
      else if (Initsol_xx.Length < Natvarmap_num)
      {
        // Growth copies old values and flags; entries for native variables added since are zero
        // and unflagged.
        double[] xx = Initsol_xx;
        bool[] flag = Initsol_xx_flag;
        Initsol_xx = new double[Natvarmap_num];
        Initsol_xx_flag = new bool[Natvarmap_num];
        Tools.Arraycopy(xx, 0, Initsol_xx, 0, xx.Length);
        for (int i = 0, ilim = xx.Length; i < ilim; ++i) Initsol_xx_flag[i] = flag[i];
      }
    }

    /// <summary>
    /// This and the accessors below each return one array of the resolved cached solution; xc and
    /// xx are checked against the primal status, every other one against the dual status, and a
    /// missing or unacceptable solution throws SolutionError.
    /// </summary>
    protected internal virtual double[][] GetSolution_bars(SolutionType which)
    {
      return Get_sol_cache(which, false).Bars;
    }

    protected internal virtual double[][] GetSolution_barx(SolutionType which)
    {
      return Get_sol_cache(which, false).Barx;
    }
    protected internal virtual double[] GetSolution_y(SolutionType which)
    {
      return Get_sol_cache(which, false).Y;
    }

    protected internal virtual double[] GetSolution_xc(SolutionType which)
    {
      return Get_sol_cache(which, true).Xc;
    }

    protected internal virtual double[] GetSolution_snx(SolutionType which)
    {
      return Get_sol_cache(which, false).Snx;
    }

    protected internal virtual double[] GetSolution_suc(SolutionType which)
    {
      return Get_sol_cache(which, false).Suc;
    }

    protected internal virtual double[] GetSolution_slc(SolutionType which)
    {
      return Get_sol_cache(which, false).Slc;
    }

    protected internal virtual double[] GetSolution_sux(SolutionType which)
    {
      return Get_sol_cache(which, false).Sux;
    }

    protected internal virtual double[] GetSolution_slx(SolutionType which)
    {
      return Get_sol_cache(which, false).Slx;
    }

    protected internal virtual double[] GetSolution_xx(SolutionType which)
    {
      return Get_sol_cache(which, true).Xx;
    }

    /// <summary>
    /// Select type of solution.
    /// </summary>
    /// <param name="soltype">Type of solution to be used</param>
    public virtual void SelectedSolution(SolutionType soltype)
    {
      // Changes how Default resolves in later solution lookups; no solution is fetched here.
      Solutionptr = soltype;
    }

    /// <summary>
    /// Get status of the solution which is accepted as optimal.
    /// </summary>
    public virtual AccSolutionStatus GetAcceptedSolutionStatus()
    {
      // Returns the current acceptance level used by Get_sol_cache.
      return Acceptable_sol;
    }

    /// <summary>
    /// Set status of an accepted solution.
    /// </summary>
    /// <param name="what">New status</param>
    public virtual void AcceptedSolutionStatus(AccSolutionStatus what)
    {
      // Takes effect on later lookups, including those made by Flush_initsol during Solve.
      Acceptable_sol = what;
    }

    /// <summary>
    /// Get status of solution.
    /// </summary>
    /// <param name="which">Type of solution to be returned</param>
    public virtual ProblemStatus GetProblemStatus(SolutionType which)
    {
      // Default here goes straight to the integer, basic, interior order and does not consult
      // Solutionptr.
      SolutionStruct s = null;

      if (which == SolutionType.Default)
      {
        if (Sol_itg != null) s = Sol_itg;
        else if (Sol_bas != null) s = Sol_bas;
        else s = Sol_itr;
      }
      else if (which == SolutionType.Interior)
      { s = Sol_itr; }
      else if (which == SolutionType.Basic)
      { s = Sol_bas; }
      else if (which == SolutionType.Integer)
      { s = Sol_itg; }

      // Missing solution gives Unknown rather than an exception.
      if (s == null) return ProblemStatus.Unknown;
      return s.Probstatus;
    }

    /// <summary>
    /// Get status of dual solution.
    /// </summary>
    /// <param name="which">Type of solution</param>
    public virtual SolutionStatus GetDualSolutionStatus(SolutionType which)
    {
      // Dual status without the acceptance test; see GetSolutionStatus.
      return GetSolutionStatus(which, false);
    }

    /// <summary>
    /// Get status of primal solution.
    /// </summary>
    public virtual SolutionStatus GetPrimalSolutionStatus(SolutionType which)
    {
      // Primal status without the acceptance test; see GetSolutionStatus.
      return GetSolutionStatus(which, true);
    }

    /// <summary>
    /// Reads a status while ignoring Acceptable_sol; unlike the parameterless getters it does not
    /// consult Synched.
    /// </summary>
    protected internal virtual SolutionStatus GetSolutionStatus(SolutionType which, bool primal)
    {
      try
      {
        SolutionStruct sol;
        // nothrow is true, so the only SolutionError left is a missing solution, which the catch
        // turns into Undefined.
        sol = Get_sol_cache(which, primal, true);
        if (primal)
        { return sol.Pstatus; }
        else
        { return sol.Dstatus; }
      }
      catch (SolutionError)
      {
        return SolutionStatus.Undefined;
      }
    }

    #endregion
    #endregion

    #region Objective
    /// <summary>
    /// Sets the task objective from a scalar expression: linear terms go into the objective vector
    /// and terms on semidefinite blocks are collected into one bar-matrix per block.
    /// </summary>
    private void Objective_(string name, ObjectiveSense sense, Expression expr)
    {
      // The name is sent to the task before validation, so it is set even if the checks below
      // throw.
      Task_putobjectivename(name);
      // The objective must be a single element; any other size raises LengthError.
      if (expr.GetShape().Size != 1) throw new LengthError("Objective expression must be of size 1.");
      // Only Minimize and Maximize are accepted.
      if (sense != ObjectiveSense.Minimize && sense != ObjectiveSense.Maximize)
        throw new LengthError("Objective sense required.");

      FlatExpr flatexpr = expr.Eval();
      // Variables owned by another model are rejected; variables whose GetModel returns null pass
      // the check.
      for (int i = 0, ilim = flatexpr.X.Length; i < ilim; ++i)
        if (flatexpr.X[i].GetModel() != null && flatexpr.X[i].GetModel() != this)
          throw new ModelError("Expression belong to different models");

      int[] objsubj = null, barobjsubi = null, barobjsubj = null;
      int linnz = 0, barnz = 0;
      double[] objcof = null;
      int[] tmp_barvaridxs = null;

      // One slot per term of the flat expression, used by Inst to hold the mapped indexes.
      int numterms = flatexpr.Subj.Length;
      barobjsubi = new int[numterms];
      barobjsubj = new int[numterms];
      tmp_barvaridxs = new int[numterms];
      // Inst fills barobjsubi with the native index, or a negative block code for semidefinite
      // terms, and barobjsubj and tmp_barvaridxs with the matrix row and column of those terms.
      Inst(flatexpr.X, flatexpr.Subj, barobjsubi, barobjsubj, tmp_barvaridxs);

      {
        barnz = 0;
        // barnz ends up counting terms with a non-negative index and linnz the terms with a
        // negative block code.
        for (int i = 0; i < numterms; ++i) if (barobjsubi[i] >= 0) ++barnz;
        linnz = numterms - barnz;
        if (barnz > 0) objsubj = new int[barnz];
      }

      // With no negative codes, every term is linear and the mapped indexes and coefficients are
      // passed through unchanged.
      if (linnz == 0)
      {
        objsubj = barobjsubi;
        objcof = flatexpr.Cof;
      }
      else
      {
        // Otherwise only terms with a non-negative index in the range Ptrb[0] to Ptrb[1] are
        // copied into the linear part, in their original order.
        int lin = 0;
        objcof = new double[barnz];
        objsubj = new int[barnz];
        for (long j = flatexpr.Ptrb[0]; j < flatexpr.Ptrb[1]; ++j)
          if (barobjsubi[(int)j] >= 0)
          {
            objsubj[lin] = barobjsubi[(int)j];
            objcof[lin] = flatexpr.Cof[(int)j];
            ++lin;
          }
      }

      // The constant part comes from Bfix[0]; without Bfix the constant is zero.
      double bfix = 0.0;
      if (flatexpr.Bfix != null) bfix = flatexpr.Bfix[0];
      // The boolean tells the task whether to maximize; the linear part is set before any
      // semidefinite terms are attached.
      Task_putobjective(sense == ObjectiveSense.Maximize, objsubj, objcof, bfix);

      // Semidefinite terms, if any, are grouped by block and merged into one bar-matrix per block.
      if (linnz > 0)
      {
        long nsemiitems = 0;
        for (long j = flatexpr.Ptrb[0]; j < flatexpr.Ptrb[1]; ++j)
        {
          if (barobjsubi[(int)j] < 0) ++nsemiitems;
        }
        if (nsemiitems > 0)/* append semidefinite objective region */
        {
          // perm holds the term positions with a negative code, in original order.
          long[] perm = new long[nsemiitems];
          long[] ptrb = flatexpr.Ptrb;
          int q = 0;
          for (long p = ptrb[0]; p < ptrb[1]; ++p)
          {
            if (barobjsubi[(int)p] < 0) { perm[q] = p; ++q; }
          }
          // Sorting perm by block code makes the terms of each block adjacent.
          Sort.Argsort(perm, barobjsubi,
            0,
            nsemiitems);
          // Each pass handles one run of terms with equal block code, from semibeg up to but not
          // including semiend.
          for (int semibeg = 0; semibeg < nsemiitems; )
          {
            int semiend = semibeg;
            ++semiend;
            /* find next barvar */
            for (; semiend < nsemiitems && barobjsubi[(int)perm[(int)semiend]] == barobjsubi[(int)perm[(int)semiend - 1]]; semiend++)
              ;
            // Within a run, terms are sorted by row and then column so duplicates of the same
            // entry become adjacent.
            Sort.Argsort(perm, barobjsubj, tmp_barvaridxs, semibeg, semiend); // sort semibeg .. semiend-1

            // Counts distinct (row, column) pairs in the run, which sizes the entry arrays.
            int nlimbarents = 1;
            for (int q1 = semibeg + 1, q2 = semiend; q1 < q2; ++q1)
            {
              long p1 = perm[q1], p2 = perm[q1 - 1];
              if (barobjsubj[(int)p1] != barobjsubj[(int)p2] || tmp_barvaridxs[(int)p1] != tmp_barvaridxs[(int)p2])
                ++nlimbarents;
            }
            int tluiop = 0;
            int[] barentsi = new int[nlimbarents]; int[] barentsj = new int[nlimbarents];
            double[] barentscof = new double[nlimbarents];
            barentsi[0] = barobjsubj[(int)perm[semibeg]];
            barentsj[0] = tmp_barvaridxs[(int)perm[semibeg]];
            // Diagonal coefficients are taken whole and off-diagonal ones halved, matching the
            // halving done in Build_conA and Sdptrilcon. Two terms 3 and 2 on entry (1,0) become
            // one entry worth 0.5*3 + 0.5*2 = 2.5.
            if (barentsi[0] == barentsj[0])
              barentscof[0] = flatexpr.Cof[(int)perm[semibeg]];
            else
              barentscof[0] = 0.5 * flatexpr.Cof[(int)perm[semibeg]];

            // Starts a new entry whenever row or column changes, otherwise adds to the current one
            // with the same halving rule.
            for (int q1 = semibeg + 1, q2 = semiend; q1 < q2; ++q1)
            {
              long p1 = perm[q1], p2 = perm[q1 - 1];
              if (barobjsubj[(int)p1] != barobjsubj[(int)p2] || tmp_barvaridxs[(int)p1] != tmp_barvaridxs[(int)p2])
              { ++tluiop; barentsi[tluiop] = barobjsubj[(int)p1]; barentsj[tluiop] = tmp_barvaridxs[(int)p1]; }
              if (barentsi[tluiop] == barentsj[tluiop])
                barentscof[tluiop] += flatexpr.Cof[(int)p1];
              else
                barentscof[tluiop] += 0.5 * flatexpr.Cof[(int)p1];
            }
            // Negative codes encode a block as -(block+1), so -1 is block 0 and -3 is block 2.
            int bardim = -(barobjsubi[(int)perm[semibeg]] + 1);
            // The block's dimension sizes the bar-matrix appended for it.
            int numbarvar = Task_barvardim(bardim);
            int barmidx = Task_append_barmatrix(numbarvar, barentsi, barentsj, barentscof);
            // The new matrix becomes the objective coefficient of that block.
            Task_putbarcj(bardim, barmidx);

            semibeg = semiend;
          }
        }
      }
    }

    /* Objective routines ---------*/
    public virtual void Objective(double c)
    { Objective_("", ObjectiveSense.Minimize, Expr.ConstTerm(c)); }

    /// <summary>
    /// These overloads wrap a constant or a variable as an Expression and forward to Objective_;
    /// forms without a sense minimize and forms without a name pass the empty string.
    /// </summary>
    public virtual void Objective(ObjectiveSense sense, double c)
    { Objective_("", sense, Expr.ConstTerm(c)); }

    public virtual void Objective(ObjectiveSense sense, Variable v)
    { Objective_("", sense, v.AsExpr()); }

    public virtual void Objective(ObjectiveSense sense, Expression expr)
    { Objective_("", sense, expr); }

    public virtual void Objective(string name, double c)
    { Objective_(name, ObjectiveSense.Minimize, Expr.ConstTerm(c)); }

    public virtual void Objective(string name, ObjectiveSense sense, double c)
    { Objective_(name, sense, Expr.ConstTerm(c)); }

    public virtual void Objective(string name, ObjectiveSense sense, Variable v)
    { Objective_(name, sense, v.AsExpr()); }

    public virtual void Objective(string name, ObjectiveSense sense, Expression expr)
    { Objective_(name, sense, expr); }
    #endregion

    #region Constraint factories

    #region Variable second-order cone transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Variable v, QConeDomain qdom)
    { return Constraint_("", (Set)null, v.AsExpr(), qdom); }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Variable v, QConeDomain qdom)
    { return Constraint_(name, (Set)null, v.AsExpr(), qdom); }

    /// <summary>
    /// Create constraint with a given shape, variable and domain.
    /// </summary>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Set shape, Variable v, QConeDomain qdom)
    { return Constraint_("", shape, v.AsExpr(), qdom); }

    /// <summary>
    /// Create constraint with a given name, shape, variable and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Set shape, Variable v, QConeDomain qdom)
    { return Constraint_(name, shape, v.AsExpr(), qdom); }
    #endregion

    #region Variable ranged transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Variable v, RangeDomain rdom)
    {
      // Variable forms convert the variable with AsExpr and reuse the expression path; a null
      // shape lets Constraint_ take the shape from the domain or the expression.
      return Constraint_("", (Set)null, v.AsExpr(), rdom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Variable v, RangeDomain rdom)
    {
      return Constraint_(name, (Set)null, v.AsExpr(), rdom);
    }

    /// <summary>
    /// Create constraint with a given shape, variable and domain.
    /// </summary>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Set shape, Variable v, RangeDomain rdom)
    {
      return Constraint_("", shape, v.AsExpr(), rdom);
    }

    /// <summary>
    /// Create constraint with a given name, shape, variable and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Set shape, Variable v, RangeDomain rdom)
    {
      return Constraint_(name, shape, v.AsExpr(), rdom);
    }
    #endregion

    #region Variable linear transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Variable v, LinearDomain ldom)
    {
      return Constraint_("", (Set)null, v.AsExpr(), ldom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Variable v, LinearDomain ldom)
    {
      return Constraint_(name, (Set)null, v.AsExpr(), ldom);
    }

    /// <summary>
    /// Create constraint with a given shape, variable and domain.
    /// </summary>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Set shape, Variable v, LinearDomain ldom)
    {
      return Constraint_("", shape, v.AsExpr(), ldom);
    }

    /// <summary>
    /// Create constraint with a given name, shape, variable and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Set shape, Variable v, LinearDomain ldom)
    {
      return Constraint_(name, shape, v.AsExpr(), ldom);
    }
    #endregion

    #region Symmetric variable linear transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="lpsddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Variable v, LinPSDDomain lpsddom)
    {
      // Semidefinite-domain forms take no shape; the shape comes from the domain or the expression
      // inside Constraint_.
      return Constraint_("", v.AsExpr(), lpsddom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="lpsddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Variable v, LinPSDDomain lpsddom)
    {
      return Constraint_(name, v.AsExpr(), lpsddom);
    }
    #endregion

    #region Symmetric variable semidefinite transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="psddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Variable v, PSDDomain psddom)
    {
      return Constraint_("", v.AsExpr(), psddom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="v">Variable for which the element should be fetched</param>
    /// <param name="psddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Variable v, PSDDomain psddom)
    {
      return Constraint_(name, v.AsExpr(), psddom);
    }
    #endregion
    #region Expression second-order cone transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Expression expr, QConeDomain qdom)
    {
      // Expression forms forward directly; the overload of Constraint_ is chosen by the domain
      // type.
      return Constraint_("", (Set)null, expr, qdom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Expression expr, QConeDomain qdom)
    {
      return Constraint_(name, (Set)null, expr, qdom);
    }

    /// <summary>
    /// Create constraint with a given shape, expression and domain.
    /// </summary>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Set shape, Expression expr, QConeDomain qdom)
    {
      return Constraint_("", shape, expr, qdom);
    }

    /// <summary>
    /// Create constraint with a given name, shape, expression and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="qdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Set shape, Expression expr, QConeDomain qdom)
    {
      return Constraint_(name, shape, expr, qdom);
    }
    #endregion

    #region Expression ranged transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Expression expr, RangeDomain rdom)
    {
      return Constraint_("", (Set)null, expr, rdom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Expression expr, RangeDomain rdom)
    {
      return Constraint_(name, (Set)null, expr, rdom);
    }

    /// <summary>
    /// Create constraint with a given shape, expression and domain.
    /// </summary>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Set shape, Expression expr, RangeDomain rdom)
    {
      return Constraint_("", shape, expr, rdom);
    }

    /// <summary>
    /// Create constraint with a given name, shape, expression and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="rdom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Set shape, Expression expr, RangeDomain rdom)
    {
      return Constraint_(name, shape, expr, rdom);
    }
    #endregion

    #region Expression linear transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Expression expr, LinearDomain ldom)
    {
      return Constraint_("", (Set)null, expr, ldom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Expression expr, LinearDomain ldom)
    {
      return Constraint_(name, (Set)null, expr, ldom);
    }

    /// <summary>
    /// Create constraint with a given shape, expression and domain.
    /// </summary>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Set shape, Expression expr, LinearDomain ldom)
    {
      return Constraint_("", shape, expr, ldom);
    }

    /// <summary>
    /// Create constraint with a given name, shape, expression and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="shape">Shape of the constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="ldom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Set shape, Expression expr, LinearDomain ldom)
    {
      return Constraint_(name, shape, expr, ldom);
    }
    #endregion

    #region Symmetric expression SDP transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="lpsddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Expression expr, LinPSDDomain lpsddom)
    {
      return Constraint_("", expr, lpsddom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="lpsddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Expression expr, LinPSDDomain lpsddom)
    {
      return Constraint_(name, expr, lpsddom);
    }
    #endregion

    #region Symmetric expression SDP transform
    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="psddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(Expression expr, PSDDomain psddom)
    {
      return Constraint_("", expr, psddom);
    }

    /// <summary>
    /// Create new constraint from a given element and domain.
    /// </summary>
    /// <param name="name">Name of the new constraint</param>
    /// <param name="expr">Expression to used for constraint</param>
    /// <param name="psddom">Domain associated with the constraint</param>
    /// <returns>Constraint object</returns>
    public virtual Constraint Constraint(string name, Expression expr, PSDDomain psddom)
    {
      return Constraint_(name, expr, psddom);
    }
    #endregion
    #endregion

    #region Variable factories

    #region Linear
    /// <summary>
    /// With no shape, Variable_ requires the domain to carry one and throws DimensionError
    /// otherwise.
    /// </summary>
    public virtual Variable Variable(LinPSDDomain lpsddom)
    {
      return Variable_("", (Set)null, lpsddom);
    }

    public virtual Variable Variable(int n, int m, LinPSDDomain lpsddom)
    {
      // The first dimension is the length of a packed lower triangle, n(n+1)/2; n=3 with m=4 gives
      // shape (6, 4), i.e. four 3x3 blocks.
      return Variable_("", Set.Make(n * (n + 1) / 2, m), lpsddom);
    }

    public virtual Variable Variable(int n, LinPSDDomain lpsddom)
    {
      // Single block: n=3 gives shape (6).
      return Variable_("", Set.Make(n * (n + 1) / 2), lpsddom);
    }

    public virtual Variable Variable(string name, LinPSDDomain lpsddom)
    {
      return Variable_(name, (Set)null, lpsddom);
    }

    public virtual Variable Variable(string name, int n, int m, LinPSDDomain lpsddom)
    {
      return Variable_(name, Set.Make(n * (n + 1) / 2, m), lpsddom);
    }

    public virtual Variable Variable(string name, int n, LinPSDDomain lpsddom)
    {
      return Variable_(name, Set.Make(n * (n + 1) / 2), lpsddom);
    }

    public virtual Variable Variable(string name, Set shp, LinPSDDomain lpsddom)
    {
      return Variable_(name, shp, lpsddom);
    }

    /* --- */
    public virtual Variable Variable(string name, int[] sizea, LinPSDDomain lpsddom)
    {
      return Variable_(name, Set.Make(sizea), lpsddom);
    }
    #endregion

    #region Symmetric
    public virtual Variable Variable(PSDDomain psddom)
    { return Variable_("", (Set)null, psddom); }

    /// <summary>
    /// Semidefinite shape is (m, n, n): m blocks of n x n.
    /// </summary>
    public virtual Variable Variable(int n, int m, PSDDomain psddom)
    { return Variable_("", Set.Make(m, n, n), psddom); }

    /// <summary>
    /// A single block uses the two-dimensional shape (n, n).
    /// </summary>
    public virtual Variable Variable(int n, PSDDomain psddom)
    { return Variable_("", Set.Make(n, n), psddom); }


    public virtual Variable Variable(string name, PSDDomain psddom)
    { return Variable_(name, (Set)null, psddom); }

    public virtual Variable Variable(string name, int n, int m, PSDDomain psddom)
    { return Variable_(name, Set.Make(m, n, n), psddom); }

    public virtual Variable Variable(string name, int n, PSDDomain psddom)
    { return Variable_(name, Set.Make(n, n), psddom); }

    public virtual Variable Variable(string name, Set shp, PSDDomain psddom)
    { return Variable_(name, shp, psddom); }

    /* --- */
    public virtual Variable Variable(string name, int[] sizea, PSDDomain psddom)
    { return Variable_(name, Set.Make(sizea), psddom); }
    #endregion

    #region Symmetric vech
    /// <summary>
    /// Create new-dimensional vector of symmetric variables.
    /// </summary>
    /// <param name="size">Number of variables to be created</param>
    /// <param name="symdom">Domain associated with variable</param>
    /// <returns>Symmetric variable object</returns>
    public virtual SymmetricVariable Variable(int size, SymmetricLinearDomain symdom)
    {
      // Builds a symmetric variable of order size; its dimension is checked against the domain in
      // Variable_.
      return Variable_("", size, symdom);
    }

    /// <summary>
    /// Create new-dimensional vector of symmetric variables.
    /// </summary>
    /// <param name="name">Name of the variables</param>
    /// <param name="size">Number of variables to be created</param>
    /// <param name="symdom">Domain associated with variable</param>
    /// <returns>Symmetric variable object</returns>
    public virtual SymmetricVariable Variable(string name, int size, SymmetricLinearDomain symdom)
    {
      return Variable_(name, size, symdom);
    }
    #endregion

    #region QCone
    public virtual Variable Variable(QConeDomain qdom)
    {
      return Variable_("", (Set)null, qdom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(RangeDomain rdom)
    {
      // Ranged domains go through Ranged_variable, which sets lower and upper bounds together.
      return Ranged_variable("", (Set)null, rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(LinearDomain ldom)
    {
      return Variable_("", (Set)null, ldom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(int[] sizea, RangeDomain rdom)
    {
      return Ranged_variable("", Set.Make(sizea), rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(int[] sizea, LinearDomain ldom)
    {
      return Variable_("", Set.Make(sizea), ldom);
    }
    #endregion

    /* --- */
    #region QCone
    public virtual Variable Variable(Set shp, QConeDomain qdom)
    {
      return Variable_("", shp, qdom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(Set shp, RangeDomain rdom)
    {
      return Ranged_variable("", shp, rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(Set shp, LinearDomain ldom)
    {
      return Variable_("", shp, ldom);
    }
    #endregion

    /* ---- */
    #region QCone
    public virtual Variable Variable(int size, QConeDomain qdom)
    {
      return Variable_("", Set.Make(size), qdom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(int size, RangeDomain rdom)
    {
      return Ranged_variable("", Set.Make(size), rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(int size, LinearDomain ldom)
    {
      return Variable_("", Set.Make(size), ldom);
    }
    #endregion

    #region Unbounded
    public virtual Variable Variable(int[] sizea)
    {
      // Without a domain, the variable is created with Domain.Unbounded().
      return Variable_("", Set.Make(sizea), Domain.Unbounded());
    }

    public virtual Variable Variable(int size)
    {
      return Variable_("", Set.Make(size), Domain.Unbounded());
    }

    public virtual Variable Variable()
    {
      // Parameterless form creates one unbounded scalar.
      return Variable_("", Set.Make(1), Domain.Unbounded());
    }
    #endregion

    /* --- */
    #region QCone
    public virtual Variable Variable(string name, QConeDomain qdom)
    {
      return Variable_(name, (Set)null, qdom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(string name, RangeDomain rdom)
    {
      return Ranged_variable(name, (Set)null, rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(string name, LinearDomain ldom)
    {
      return Variable_(name, (Set)null, ldom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(string name, int[] sizea, RangeDomain rdom)
    {
      return Ranged_variable(name, Set.Make(sizea), rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(string name, int[] sizea, LinearDomain ldom)
    {
      // Goes through the public virtual overload rather than Variable_ directly, so an override of
      // that overload also applies here.
      return this.Variable(name, Set.Make(sizea), ldom);
    }
    #endregion

    /* --- */
    #region QCone
    public virtual Variable Variable(string name, Set shp, QConeDomain qdom)
    {
      return Variable_(name, shp, qdom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(string name, Set shp, RangeDomain rdom)
    {
      return Ranged_variable(name, shp, rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(string name, Set shp, LinearDomain ldom)
    {
      return Variable_(name, shp, ldom);
    }
    #endregion

    /* --- */
    #region QCone
    public virtual Variable Variable(string name, int size, QConeDomain qdom)
    {
      return Variable_(name, Set.Make(size), qdom);
    }
    #endregion

    #region Ranged
    public virtual Variable Variable(string name, int size, RangeDomain rdom)
    {
      return Ranged_variable(name, Set.Make(size), rdom);
    }
    #endregion

    #region Linear
    public virtual Variable Variable(string name, int size, LinearDomain ldom)
    {
      return Variable_(name, Set.Make(size), ldom);
    }
    #endregion

    #region Unbounded
    public virtual Variable Variable(string name, int[] sizea)
    {
      return Variable_(name, Set.Make(sizea), Domain.Unbounded());
    }

    public virtual Variable Variable(string name, int size)
    {
      return Variable_(name, Set.Make(size), Domain.Unbounded());
    }

    public virtual Variable Variable(string name)
    {
      return Variable_(name, Set.Make(1), Domain.Unbounded());
    }
    #endregion

    #region Implementation
    /// <summary>
    /// Creates a symmetric ranged variable of order dim with bounds from the domain, rolling back
    /// the task if construction fails.
    /// </summary>
    private Variable Ranged_variable(string name, int dim_, SymmetricRangeDomain dom)
    {
      SymRangedVariable new_var = null;
      // Duplicate names are rejected; empty names are never checked or registered.
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      int dim = dim_;
      // An explicit dim must match a domain that has its own dimension; with no explicit dim the
      // domain's dimension is used, or 1.
      if (dim > 0)
      { if (dom.Dim > 0 && dom.Dim != dim) { throw new DimensionError("Mismatching shape and domain"); } }
      else
      { dim = dom.Dim > 0 ? dom.Dim : 1; }

      // Task sizes before the change, used by the finally block to roll back.
      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int[] idxs = null;
        // Packed triangle size: dim 3 gives 6 native variables.
        int num = dim * (dim + 1) / 2;

        /* append new dim variables and contstraints */
        int corevaridx = 0;
        /* declare the task variables... */
        if (dom.Sparse_flag)
        {
          corevaridx = Task_alloc_vars(num);

          Natvarmap_ensure(num);
          Natvarmap_num += num;

          // Lower bounds are gathered into a buffer that doubles when full, starting at 1024
          // slots.
          double[] x = new double[1024];
          int xptr = 0;
          // The inner loop stops before j = i, so only strictly lower entries are read, at packed
          // index i(i+1)/2 + j; for dim 3 these are 1, 3 and 4.
          for (int i = 0, ilen = (int)dim; i < ilen; ++i)
          {
            for (int j = 0, jlim = i; j < jlim; ++j)
            {
              if (xptr >= x.Length)
              {
                double[] newx = new double[x.Length * 2];
                Array.Copy(x, 0, newx, 0, x.Length);
                x = newx;
              }
              x[xptr] = dom.Get_lb_item(i * (i + 1) / 2 + j);
              ++xptr;
            }
          }
          // The buffer is cut to the number of values collected.
          if (x.Length > xptr)
          {
            double[] newx = new double[xptr];
            Array.Copy(x, 0, newx, 0, xptr);
            x = newx;
          }
          double[] bounds = x;


          // Upper bounds are gathered the same way and from the same packed positions.
          int yptr = 0;
          double[] y = new double[1024];
          for (int i = 0, ilen = dim; i < ilen; ++i)
          {
            for (int j = 0, jlim = i; j < jlim; ++j)
            {
              if (yptr >= y.Length)
              {
                double[] newy = new double[y.Length * 2];
                Array.Copy(y, 0, newy, 0, y.Length);
                y = newy;
              }
              y[yptr] = dom.Get_ub_item(i * (i + 1) / 2 + j);
              ++yptr;
            }
          }
          if (y.Length > yptr)
          {
            double[] newy = new double[yptr];
            Array.Copy(y, 0, newy, 0, yptr);
            y = newy;
          }
          double[] boundsu = y;

          // Ranged bounds are applied over the num native variables starting at corevaridx.
          Task_var_putboundslice_ra(corevaridx,
            corevaridx + num,
            bounds, boundsu);
          // idxs lists the native indexes corevaridx to corevaridx+num-1 for the new variable
          // object.
          idxs = new int[num];
          for (int i = 0, ilim = num; i < ilim; ++i)
            idxs[i] = corevaridx + i;
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            // Element positions 0 to num-1 are recorded for the new native variables.
            Natvarmap_idx[i + corevaridx] = i;
          }
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            // All new native variables point to slot Vars_used, which AddVariable assigns to this
            // variable below.
            Natvarmap_Var[i + corevaridx] = Vars_used;
          }
        }
        // NumVariables() equals Vars_used, so the object gets the same index the maps already use.
        new_var = new SymRangedVariable(this, name, dom, dim, idxs, NumVariables());
        // Cardinal domains make the new variable integer.
        if (dom.Cardinal_flag)
        {
          new_var.MakeInteger();
        }
      }
      finally
      {
        // new_var is still null only if something above threw, and then the task is cut back to
        // the saved sizes.
        if (new_var == null)
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
      }
      // Registered only after the try block succeeds; the exception otherwise propagates past this
      // point.
      AddVariable(name, new_var);
      return new_var;
    }

    /// <summary>
    /// Creates a ranged variable of any shape: num native variables get ranged bounds from the
    /// domain, unless the domain is sparse.
    /// </summary>
    private Variable Ranged_variable(string name, Set shp, RangeDomain dom)
    {
      ModelVariable new_var = null;
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      Set shape;
      // An explicit shape must match the domain; with none, the domain's shape is used, or a
      // scalar IntSet(1).
      if (shp != null)
      {
        if (!dom.Match_shape(shp)) throw new DimensionError("Mismatching shape and domain");
        shape = shp;
      }
      else
      {
        shape = dom.Shape;
        if (shape == null) shape = new IntSet(1);
      }

      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int[] idxs = null;
        int num = (int)shape.Size;

        /* append new dim variables and contstraints */
        int corevaridx = 0;
        /* declare the task variables... */
        if (!dom.Sparse_flag)
        {
          corevaridx = Task_alloc_vars(num);
          Natvarmap_ensure(num);
          Natvarmap_num += num;
          // Bounds are read per element: element i gets Get_lb_item(i) and Get_ub_item(i); with
          // num 4 the native variables corevaridx to corevaridx+3 get element positions 0 to 3.
          double[] x = new double[num];
          for (int i = 0, ilim = num; i < ilim; ++i)
            x[i] = dom.Get_lb_item(i);
          double[] y = new double[num];
          for (int i = 0, ilim = num; i < ilim; ++i)
            y[i] = dom.Get_ub_item(i);
          Task_var_putboundslice_ra(corevaridx,
            corevaridx + num,
            x, y);
          idxs = new int[num];
          for (int i = 0, ilim = num; i < ilim; ++i)
            idxs[i] = corevaridx + i;
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            Natvarmap_idx[i + corevaridx] = i;
          }
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            Natvarmap_Var[i + corevaridx] = Vars_used;
          }
        }
        // The index passed matches Vars_used, as written into Natvarmap_Var above.
        new_var = new RangedVariable(this, name, shape, dom, idxs, NumVariables());
        if (dom.Cardinal_flag)
        {
          new_var.MakeInteger();
        }
      }
      finally
      {
        // Rollback to the saved task sizes when construction did not finish.
        if (new_var == null)
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
      }
      AddVariable(name, new_var);
      return new_var;
    }

    /// <summary>
    /// Creates a variable constrained to a quadratic or rotated quadratic cone along one axis of
    /// its shape, with free native variables and cones appended over them.
    /// </summary>
    private Variable Variable_(string name, Set shp, QConeDomain dom)
    {
      ModelVariable new_var = null, qcone_var = null;
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());


      // Shape precedence: explicit shape, then the domain's shape, then a scalar.
      Set shape = (shp != null) ? shp : (dom.Shape != null) ? dom.Shape : new IntSet(1);
      // The domain must match the shape and its axis must be one of the shape's dimensions.
      if (!dom.Match_shape(shape) || dom.GetAxis() >= shape.Nd)
        throw new DimensionError("Mismatching shape and domain");

      // With a domain shape the domain's axis is used; otherwise the last dimension is the cone
      // axis.
      int axis_dim = (dom.Shape != null) ? dom.GetAxis() : shape.Nd - 1;
      // num_cones is the extent along the cone axis and num_dim the product of the other extents.
      // For shape (4, 3) with axis 1: num_cones 3, num_dim 4, postbw 4, prebw 1.
      int num_cones = shape.Dim(axis_dim);
      int num_dim = 1;
      for (int i = 0, ilim = shape.Nd; i < ilim; ++i)
        if (axis_dim != i) num_dim *= shape.Dim(i);
      // postbw is the product of extents before the axis and prebw of those after it; both go to
      // the cone-appending call.
      int postbw = 1;
      for (int i = 0; i < axis_dim; ++i) postbw *= shape.Dim(i);
      int prebw = 1;
      for (int i = axis_dim + 1, ilim = shape.Nd; i < ilim; ++i)
        prebw *= shape.Dim(i);
      // A quadratic cone needs at least 2 members along the axis, a rotated one at least 3.
      if ((dom.Key == QConeKey.InQCone && num_cones < 2)
        ||
        (dom.Key == QConeKey.InRotatedQCone && num_cones < 3))
        throw new DimensionError("Invalid size for cone");

      // Saved task sizes for rollback in the finally block.
      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {

        /* append the actual conic variable */
        int shapesize = (int)shape.Size;
        // One native variable per element of the shape, reserved as one block starting at baseidx.
        int baseidx = Task_alloc_vars(shapesize);
        Natvarmap_ensure(shapesize);
        Natvarmap_num += shapesize;
        int newlimit = baseidx + shapesize;

        // Element positions 0 to shapesize-1 are recorded for the block.
        for (int bi = 0, blimit = newlimit - baseidx; bi < blimit; ++bi)
          Natvarmap_idx[bi + baseidx] = bi;

        // Cone members are free variables; the cone itself provides the restriction.
        Task_var_putboundslice_fr(baseidx, newlimit);
        // An integer domain marks the whole block integer.
        if (dom.Int_flag)
          Task_var_putintlist(Tools.Range(baseidx, newlimit));


        int corevaridx = 0;
        {
          // coreidxs covers num_dim * num_cones native indexes from baseidx, which is the full
          // shape size.
          int ptr = 0; int lim = num_dim * num_cones;
          int[] coreidxs = new int[(lim > ptr) ? lim - ptr : 0];
          for (int i = ptr; i < lim; ++i)
          {
            coreidxs[ptr] = i + baseidx;
            ++ptr;
          }

          if (dom.Key == QConeKey.InQCone)
          {
            // The cones are laid over the block starting at baseidx, with num_dim, postbw and
            // prebw describing how members are spaced.
            corevaridx = Task_append_quadcone(num_cones, baseidx, num_dim, postbw, prebw);
          }
          else
          {
            corevaridx = Task_append_rquadcone(num_cones, baseidx, num_dim, postbw, prebw);
          }
          // NumVariables() gives the index this variable will take in Vars.
          qcone_var = new ConicVariable(this, name, dom, shape, coreidxs, num_cones, corevaridx, num_dim, NumVariables());
        }

        // Owner entries are written after the cone is appended, each pointing at slot Vars_used.
        for (int bi = 0, blimit = shapesize; bi < blimit; ++bi)
          Natvarmap_Var[bi + baseidx] = Vars_used;

        new_var = qcone_var;
      }
      finally
      {
        // On failure the native map count is set to the saved task variable count and the block
        // count to the saved bar variable count before the task rollback.
        if (new_var == null)
        {
          Natvarmap_num = old_vars_used;
          Natbarvarmap_num = old_barvars;
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
        }
      }

      // Registered only on success.
      AddVariable(name, new_var);
      return new_var;
    }

    /// <summary>
    /// Creates a symmetric variable with linear bounds on its packed lower triangle; native
    /// variables exist only for non-sparse domains.
    /// </summary>
    private SymmetricVariable Variable_(string name, int dim_, SymmetricLinearDomain dom)
    {
      SymLinearVariable new_var = null;
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      // Same dimension rule as the ranged symmetric variable: explicit dim must agree with a
      // domain dimension, else the domain's or 1.
      int dim = dim_;
      if (dim > 0)
      { if (dom.Dim > 0 && dom.Dim != dim) { throw new DimensionError("Mismatching shape and domain"); } }
      else
      { dim = dom.Dim > 0 ? dom.Dim : 1; }

      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int[] idxs = null;
        RelationKey rel = dom.Key;
        // Packed triangle size, e.g. dim 4 gives 10 native variables.
        int num = dim * (dim + 1) / 2;

        /* append new dim variables and contstraints */
        int corevaridx = 0;
        /* declare the task variables... */
        if (!dom.Sparse_flag)
        {
          corevaridx = Task_alloc_vars(num);
          Natvarmap_ensure(num);
          Natvarmap_num += num;
          // Free domains skip building bounds.
          if (rel == RelationKey.IsFree)
            Task_var_putboundslice_fr(corevaridx, corevaridx + num);
          else
          {
            // Bounds come from the domain's full row-major layout at i*dim + j for j <= i; for dim
            // 2 these are positions 0, 2 and 3.
            double[] bounds = new double[num];
            int ptr = 0; int lim = dim;
            for (int i = 0; i < lim; ++i)
            {
              int dmlim = i + 1;
              for (int j = 0; j < dmlim; ++j)
              {
                bounds[ptr] = dom.Get_rhs_item(i * dim + j);
                ++ptr;
              }
            }
            // Upper, lower or fixed bounds are applied; any other key leaves them unset.
            switch (rel)
            {
              case RelationKey.LessThan:
                Task_var_putboundslice_up(corevaridx, corevaridx + num, bounds);
                break;
              case RelationKey.GreaterThan:
                Task_var_putboundslice_lo(corevaridx, corevaridx + num, bounds);
                break;
              case RelationKey.EqualsTo:
                Task_var_putboundslice_fx(corevaridx, corevaridx + num, bounds);
                break;
            }
          }

          {
            int ptr = 0; int lim = num;
            int[] _idxs = new int[(lim > ptr) ? lim - ptr : 0];
            for (int i = ptr; i < lim; ++i)
            {
              _idxs[ptr] = corevaridx + i;
              ++ptr;
            }
            idxs = _idxs;
          }
          // Element positions 0 to num-1 for the new native variables.
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            Natvarmap_idx[i + corevaridx] = i;
          }
        }
        new_var = new SymLinearVariable(this, name, dom, dim, idxs, NumVariables());
        if (dom.Cardinal_flag) { new_var.MakeInteger(); }
        // Owner entries are written after the object is built, pointing at slot Vars_used.
        if (!dom.Sparse_flag)
        {
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            Natvarmap_Var[i + corevaridx] = Vars_used;
          }
        }
      }
      finally
      {
        // Rollback when construction did not finish.
        if (new_var == null)
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
      }
      AddVariable(name, new_var);
      return new_var;
    }

    /// <summary>
    /// Creates a plain variable with linear bounds per element; non-sparse domains get one native
    /// variable per element.
    /// </summary>
    private Variable Variable_(string name, Set shp, LinearDomain dom)
    {
      ModelVariable new_var = null, cvar = null;
      if (name.Length > 0 && HasVariable(name))
        throw new NameError(new StringBuffer().A("Duplicate variable name '").A(name).A("'").ToString());

      Set shape;
      // Shape resolution matches Ranged_variable: explicit shape must match the domain, else the
      // domain's shape, else a scalar.
      if (shp != null)
      {
        if (!dom.Match_shape(shp)) throw new DimensionError("Mismatching shape and domain");
        shape = shp;
      }
      else
      {
        shape = dom.Shape;
        if (shape == null) shape = new IntSet(1);
      }

      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int[] idxs = null;
        RelationKey rel = dom.Key;
        int num = (int)shape.Size;

        /* append new dim variables and contstraints */
        int corevaridx = 0;
        /* declare the task variables... */
        if (!dom.Sparse_flag)
        {
          corevaridx = Task_alloc_vars(num);
          Natvarmap_ensure(num);
          Natvarmap_num += num;
          // Free domains skip building bounds.
          if (rel == RelationKey.IsFree)
            Task_var_putboundslice_fr(corevaridx, corevaridx + num);
          else
          {
            // Bound i comes from Get_rhs_item(i), one per element.
            double[] bounds = new double[num];
            int ptr = 0; int lim = num;
            for (int i = 0; i < lim; ++i)
            {
              bounds[ptr] = dom.Get_rhs_item(i);
              ++ptr;
            }
            // Upper, lower or fixed bounds are applied; any other key leaves them unset.
            switch (rel)
            {
              case RelationKey.LessThan:
                Task_var_putboundslice_up(corevaridx, corevaridx + num, bounds);
                break;
              case RelationKey.GreaterThan:
                Task_var_putboundslice_lo(corevaridx, corevaridx + num, bounds);
                break;
              case RelationKey.EqualsTo:
                Task_var_putboundslice_fx(corevaridx, corevaridx + num, bounds);
                break;
            }
          }

          {
            // idxs lists the contiguous native indexes of the new variable.
            int ptr = 0; int lim = num;
            int[] _idxs = new int[(lim > ptr) ? lim - ptr : 0];
            for (int i = ptr; i < lim; ++i)
            {
              _idxs[ptr] = corevaridx + i;
              ++ptr;
            }
            idxs = _idxs;
          }
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            Natvarmap_idx[i + corevaridx] = i;
          }

        }
        // The object keeps the domain, shape and native indexes; its index in Vars is
        // NumVariables().
        cvar = new LinearVariable(this, name, dom, shape, idxs, NumVariables());
        new_var = cvar;
        // Cardinal domains make the variable integer after construction.
        if (dom.Cardinal_flag) cvar.MakeInteger();
        // Owner entries point at slot Vars_used, which AddVariable assigns below.
        if (!dom.Sparse_flag)
        {
          for (int i = 0, ilim = num; i < ilim; ++i)
          {
            Natvarmap_Var[i + corevaridx] = Vars_used;
          }
        }
      }
      finally
      {
        if (new_var == null)
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
      }
      AddVariable(name, new_var);
      return new_var;
    }

    /// <summary>
    /// Creates one or more semidefinite blocks whose packed lower triangle length is the first
    /// dimension of the shape; no rollback is set up here.
    /// </summary>
    private Variable Variable_(string name, Set shp, LinPSDDomain dom)
    {
      Set shape = null;
      // Without an explicit shape the domain must supply one.
      if (shp == null)
      {
        if (dom.Shape == null) throw new DimensionError("Missing shape for variable");
        shape = dom.Shape;
      }
      else
      {
        if (dom.Shape == null)
        {
          shape = shp;
        }
        else
        {
          // An explicit shape must agree with a domain shape in rank and in the first two extents.
          if (shp.Nd != dom.Shape.Nd || shp.Dim(0) != dom.Shape.Dim(0) || shp.Dim(1) != dom.Shape.Dim(1))
          { throw new DimensionError("Ambiguous dimensions for variable"); }
          shape = shp;
        }
      }
      // The first extent must be a triangular number n(n+1)/2.
      int conesize = shape.Dim(0);
      // Inverts the triangular number: 6 gives (sqrt(49) - 1)/2 = 3, which checks; 5 gives about
      // 2.70, truncated to 2, and 2*3/2 = 3 is not 5, so DimensionError is thrown.
      int sqrsize = (int)((Math.Sqrt(1 + 8 * conesize) - 1) / 2);
      if (sqrsize * (sqrsize + 1) / 2 != conesize) throw new DimensionError("Invalid size for semidefinite variable");
      // The product of the remaining extents is the number of blocks appended.
      int permutedsize = 1;
      for (int i = 1, ilim = shape.Nd; i < ilim; ++i) permutedsize *= shape.Dim(i);

      /* append new barvar */
      int idx = Task_append_barvar(sqrsize, permutedsize);

      /* build varmap */
      LinearPSDVariable v = new LinearPSDVariable(this, name, sqrsize, shape, idx, NumVariables());
      // One owner entry per new block, each pointing at slot Vars_used.
      Natbarvarmap_ensure(permutedsize);
      for (int i = 0; i < permutedsize; ++i)
        Natbarvarmap_Var[Natbarvarmap_num + i] = Vars_used;
      Natbarvarmap_num += permutedsize;

      AddVariable(name, v);
      return v;
    }

    /// <summary>
    /// Creates m semidefinite blocks of order N from a shape (N, N) or (m, N, N) given by argument
    /// or by domain.
    /// </summary>
    private SymmetricVariable Variable_(string name, Set shp, PSDDomain dom)
    {
      /* find a suitable shape */
      int N, m;
      if (shp != null)
      {
        // Only rank 2 or 3 is accepted, and the last two extents must be equal.
        if (shp.Nd != 2 && shp.Nd != 3)
          throw new DimensionError("Invalid shape for semidefinite variables");
        if (shp.Nd == 2 && shp.Dim(0) != shp.Dim(1))
          throw new DimensionError("Invalid shape for semidefinite variables");
        if (shp.Nd == 3 && shp.Dim(1) != shp.Dim(2))
          throw new DimensionError("Invalid shape for semidefinite variables");

        // Dim(1) is N in both ranks, since the last two extents are equal.
        N = shp.Dim(1);
        m = shp.Nd == 2 ? 1 : shp.Dim(0);

        // A domain that has its own shape must match the given one exactly.
        if (dom.Shape != null &&
          (dom.Shape.Nd != shp.Nd ||
            (shp.Nd == 2 &&
                (dom.Shape.Dim(0) != N ||
                 dom.Shape.Dim(1) != N))
            ||
            (shp.Nd == 3 &&
                (dom.Shape.Dim(0) != m ||
                 dom.Shape.Dim(1) != N ||
                 dom.Shape.Dim(2) != N)))
          ) throw new DomainError("Domain and shape do not match");
      }
      else
      {
        // Without an explicit shape, the domain must have one of rank 2 or 3.
        if (dom.Shape == null)
          throw new DomainError("Either domain size of shape must be defined");
        if (dom.Shape.Nd != 2 && dom.Shape.Nd != 3)
          throw new DomainError("Invalid domain shape");
        N = dom.Shape.Dim(1);
        m = dom.Shape.Nd == 2 ? 1 : dom.Shape.Dim(0);
      }

      // Appends m blocks of order N to the task.
      int idx = Task_append_barvar(N, m);

      PSDVariable v = new PSDVariable(this, name, N, idx, m, NumVariables());
      // One owner entry per block, each pointing at slot Vars_used, then the count advances by m.
      Natbarvarmap_ensure(m);
      for (int i = 0; i < m; ++i)
        Natbarvarmap_Var[Natbarvarmap_num + i] = Vars_used;
      Natbarvarmap_num += m;

      AddVariable(name, v);
      return v;
    }

    #endregion
    #endregion

    #region Constraint implementations

    /// <summary>
    /// Ranged transform.
    /// </summary>
    private Constraint Constraint_(string name, Set shp, Expression expr, RangeDomain dom)
    {
      // Builds a ranged constraint: each element of the expression becomes one row bounded by the
      // domain's lower and upper values, shifted by the constant term.
      ModelConstraint new_con = null;
      if (name.Length > 0 && HasConstraint(name))
        throw new NameError(new StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());

      // The shape comes from the argument or, when null, from the expression, and must match the
      // domain.
      Set shape = (shp != null) ? shp : expr.GetShape();
      if (!dom.Match_shape(shape)) throw new DimensionError("Mismatching shape and domain");

      FlatExpr flatexpr = expr.Eval();
      // Variables from another model are rejected before anything is added to the task.
      for (int i = 0, ilim = flatexpr.X.Length; i < ilim; ++i)
        if (flatexpr.X[i].GetModel() != null && flatexpr.X[i].GetModel() != this)
          throw new ModelError("Expression belong to different models");

      // Build_conA turns the flat expression into one sparse row per element of the shape, plus
      // bar-matrix terms and a dense constant vector.
      ConNZStruct cnz = Build_conA(
        flatexpr.Ptrb,
        shape.Size,
        flatexpr.Inst,
        flatexpr.Subj,
        flatexpr.Cof,
        flatexpr.Bfix,
        flatexpr.X);
      // One row per entry of the row pointer array minus one, i.e. the shape size.
      int numcon = cnz.Ptrb.Length - 1;

      // Saved task sizes for rollback in the finally block.
      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int newcon = Task_append_con(numcon);
        int newconend = newcon + numcon;

        // Named constraints also name each row as name[i], e.g. c[0], c[1].
        if (name.Length > 0)
        {
          StringBuffer tmpname = new StringBuffer();
          for (int i = 0, ilim = numcon; i < ilim; ++i)
          {
            tmpname.Clear().A(name).A("[").A(i).A("]");
            Task_con_name(i + newcon, tmpname.ToString());
          }
        }
        // Linear coefficients are written only when there are any.
        if (cnz.Subj != null && cnz.Subj.Length > 0)
          Task_putarowslice(newcon,
            newconend,
            cnz.Ptrb, cnz.Subj, cnz.Cof);

        // Bar terms carry row offsets relative to the new block of rows, so newcon is added to
        // each.
        if (cnz.Barsubi != null)
        {
          for (int k = 0, klim = cnz.Barsubi.Length; k < klim; ++k)
          {
            Task_putbaraij(cnz.Barsubi[k] + newcon,
            cnz.Barsubj[k],
            cnz.Barmidx[k]);
          }
        }
        {
          double[] x = new double[numcon];
          double[] xu = new double[numcon];

          // The constant is moved to the bounds: expression x + 2 in [0, 5] becomes x in [-2, 3].
          if (cnz.Bfix != null)
          {
            for (int i = 0, ilim = numcon; i < ilim; ++i)
            {
              x[i] = dom.Get_lb_item(i) - cnz.Bfix[i];
              xu[i] = dom.Get_ub_item(i) - cnz.Bfix[i];
            }
          }
          else
          {
            for (int i = 0, ilim = numcon; i < ilim; ++i)
            {
              x[i] = dom.Get_lb_item(i);
              xu[i] = dom.Get_ub_item(i);
            }
          }
          // idxs records the task rows owned by the new constraint.
          int[] idxs = Tools.Range(newcon, newconend);
          Task_con_putboundslice_ra(newcon, newconend,
            x, xu);
          new_con = new RangedConstraint(this, name, shape, dom, idxs,
            cnz.Ptrb, cnz.Subj, cnz.Cof, cnz.Bfix, cnz.Barsubi, cnz.Barsubj, cnz.Barmidx);
        }
        // Registration happens inside the try, so a failure here also triggers the rollback.
        AddConstraint(name, new_con);
      }
      finally
      {
        if (new_con == null)
        {
          // Rollback also resets the native map count to the saved task variable count and the
          // block count to the saved bar variable count.
          this.Natvarmap_num = old_vars_used;
          Natbarvarmap_num = old_barvars;
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
        }
      }
      return new_con;
    }

    /// <summary>
    /// QCone transform.
    /// </summary>
    private Constraint Constraint_(string name, Set shp, Expression expr, QConeDomain dom)
    {
      // Builds a cone constraint: each expression element gets a fixed row linking it to a new
      // free auxiliary variable, and the auxiliaries are placed in quadratic or rotated quadratic
      // cones.
      ModelConstraint new_con = null;
      if (name.Length > 0 && HasConstraint(name)) throw new NameError(new StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());

      // Shape precedence: explicit shape, then the domain's shape, then the expression's.
      Set shape = (shp != null) ? shp : (dom.Shape != null ? dom.Shape : expr.GetShape());
      // The shape must match a domain shape when present, and must equal the expression's shape
      // when that is known.
      if (((dom.Shape != null) && !dom.Match_shape(shape)) || (expr.GetShape() != null && !shape.Compare(expr.GetShape())))
        throw new DimensionError("Mismatching shape and domain");


      // Cone layout is computed as in the cone variable factory: the axis is the domain's or the
      // last dimension, with num_cones, num_dim, postbw and prebw derived from the shape.
      int axis_dim = (dom.Shape != null) ? dom.GetAxis() : shape.Nd - 1;
      int num_cones = shape.Dim(axis_dim);
      int num_dim = 1;
      for (int i = 0, ilim = shape.Nd; i < ilim; ++i)
      { if (axis_dim != i) { num_dim *= shape.Dim(i); } }
      int postbw = 1;
      for (int i = 0; i < axis_dim; ++i) { postbw *= shape.Dim(i); }

      int prebw = 1;
      for (int i = axis_dim + 1, ilim = shape.Nd; i < ilim; ++i) { prebw *= shape.Dim(i); }

      // The expression is flattened only after the shape checks pass.
      FlatExpr flatexpr = expr.Eval();
      for (int i = 0, ilim = flatexpr.X.Length; i < ilim; ++i)
        if (flatexpr.X[i].GetModel() != null && flatexpr.X[i].GetModel() != this)
          throw new ModelError("Expression belong to different models");

      ConNZStruct cnz = Build_conA(
        flatexpr.Ptrb,
        shape.Size,
        flatexpr.Inst,
        flatexpr.Subj,
        flatexpr.Cof,
        flatexpr.Bfix,
        flatexpr.X);
      // One row per element of the shape.
      int numcon = cnz.Ptrb.Length - 1;

      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int newcon = Task_append_con(numcon);
        int newconend = newcon + numcon;
        // Linear coefficients of the expression go into the new rows.
        if (cnz.Subj != null && cnz.Subj.Length > 0)
          Task_putarowslice(newcon,
            newconend,
            cnz.Ptrb, cnz.Subj, cnz.Cof);

        if (cnz.Barsubi != null)
        {
          for (int k = 0, klim = cnz.Barsubi.Length; k < klim; ++k)
          {
            Task_putbaraij(cnz.Barsubi[k] + newcon,
            cnz.Barsubj[k],
            cnz.Barmidx[k]);
          }
        }

        // Each row is fixed at minus the constant; together with the -1 auxiliary term added
        // below, row k reads expression_k - t_k = -bfix_k, so t_k equals the whole expression
        // element.
        double[] flatbounds = new double[num_dim * num_cones];
        if (flatexpr.Bfix != null)
        {
          for (int i = 0, ilim = num_dim * num_cones; i < ilim; ++i)
          {
            flatbounds[i] = -cnz.Bfix[i];
          }
        }
        Task_con_putboundslice_fx(newcon,
          newconend,
          flatbounds);

        // One auxiliary variable per row, reserved as one contiguous block starting at ptr.
        int ptr = Task_alloc_vars(num_dim * num_cones);
        Natvarmap_ensure(num_dim * num_cones);
        Natvarmap_num += num_dim * num_cones;
        int ptrend = ptr + num_dim * num_cones;
        int[] rowidxs = Tools.Range(newcon, newconend);
        int[] colidxs = Tools.Range(ptr, ptrend);

        double[] ones = new double[num_dim * num_cones];
        for (int i = 0, ilim = ones.Length; i < ilim; ++i)
          ones[i] = -1.0;
        // Row newcon+k gets coefficient -1 on auxiliary ptr+k, pairing rows and auxiliaries one to
        // one.
        Task_putaijlist(rowidxs, colidxs, ones, num_dim * num_cones);
        // Auxiliaries are free; only the cone restricts them.
        Task_var_putboundslice_fr(ptr, ptrend);

        int bacon = -1;

        // The cone is laid over the auxiliary block, using the layout computed from the shape.
        if (dom.Key == QConeKey.InQCone)
        {
          bacon = Task_append_quadcone(num_cones, ptr,
            num_dim,
            postbw, prebw);
        }
        else
        {
          bacon = Task_append_rquadcone(num_cones, ptr,
            num_dim,
            postbw, prebw);
        }

        // The constraint object keeps the rows, the auxiliary range ptr to ptrend, the cone data
        // and the sparse rows from Build_conA.
        new_con = new ConicConstraint(this, name, dom, shape, Tools.Range(newcon, newconend), ptr, ptrend,
          num_cones, bacon,
          num_dim,
          cnz.Ptrb, cnz.Subj, cnz.Cof, cnz.Bfix, cnz.Barsubi, cnz.Barsubj, cnz.Barmidx);
        // Registered inside the try, so the object is only returned when registration succeeds.
        AddConstraint(name, new_con);
        return new_con;
      }
      finally
      {
        // Rollback mirrors the ranged constraint.
        if (new_con == null)
        {
          Natvarmap_num = old_vars_used;
          Natbarvarmap_num = old_barvars;
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
        }
      }
    }

    /// <summary>
    /// Linear transform.
    /// </summary>
    private Constraint Constraint_(string name, Set shp, Expression expr, LinearDomain dom)
    {
      // Builds a linear constraint: one row per expression element with an upper, lower, fixed or
      // free bound from the domain.
      ModelConstraint new_con = null;
      if (name.Length > 0 && HasConstraint(name)) throw new NameError(new StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());

      // Shape precedence and checks are the same as for the cone constraint.
      Set shape = (shp != null) ? shp : (dom.Shape != null ? dom.Shape : expr.GetShape());
      if (((dom.Shape != null) && !dom.Match_shape(shape)) || (expr.GetShape() != null && !shape.Compare(expr.GetShape())))
        throw new DimensionError("Mismatching shape and domain");

      FlatExpr flatexpr = expr.Eval();
      for (int i = 0, ilim = flatexpr.X.Length; i < ilim; ++i)
        if (flatexpr.X[i].GetModel() != null && flatexpr.X[i].GetModel() != this)
          throw new ModelError("Expression belong to different models");

      ConNZStruct cnz = Build_conA(flatexpr.Ptrb,
        shape.Size,
        flatexpr.Inst,
        flatexpr.Subj,
        flatexpr.Cof,
        flatexpr.Bfix,
        flatexpr.X);
      // One row per element of the shape.
      int numcon = cnz.Ptrb.Length - 1;

      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int newcon = Task_append_con(numcon);
        int newconend = newcon + numcon;

        if (cnz.Subj != null && cnz.Subj.Length > 0)
          Task_putarowslice(newcon,
            newconend,
            cnz.Ptrb, cnz.Subj, cnz.Cof);
        // Bar terms are placed relative to the first new row.
        if (cnz.Barsubi != null)
        {
          for (int k = 0, klim = cnz.Barsubi.Length; k < klim; ++k)
          {
            Task_putbaraij(cnz.Barsubi[k] + newcon,
            cnz.Barsubj[k],
            cnz.Barmidx[k]);
          }
        }

        // idxs records the task rows owned by the constraint.
        int[] idxs = Tools.Range(newcon, newconend);


        // The constant moves to the right-hand side: x + 3 <= 10 gives the bound 7.
        double[] bounds = new double[newconend - newcon];
        if (cnz.Bfix == null)
        {
          for (int i = 0, ilim = bounds.Length; i < ilim; ++i)
            bounds[i] = dom.Get_rhs_item(i);
        }
        else
        {
          for (int i = 0, ilim = bounds.Length; i < ilim; ++i)
            bounds[i] = dom.Get_rhs_item(i) - cnz.Bfix[i];
        }
        RelationKey rel = dom.Key;
        // Free, upper and lower keys map directly; every other key, including EqualsTo, fixes the
        // rows.
        if (rel == RelationKey.IsFree) Task_con_putboundslice_fr(newcon, newconend);
        else if (rel == RelationKey.LessThan) Task_con_putboundslice_up(newcon, newconend, bounds);
        else if (rel == RelationKey.GreaterThan) Task_con_putboundslice_lo(newcon, newconend, bounds);
        else Task_con_putboundslice_fx(newcon, newconend, bounds);

        // The constraint object keeps the domain, shape, rows and the sparse data from Build_conA.
        new_con = new LinearConstraint(this, name, dom, shape, idxs,
          cnz.Ptrb, cnz.Subj, cnz.Cof, cnz.Bfix, cnz.Barsubi, cnz.Barsubj, cnz.Barmidx);
        AddConstraint(name, new_con);
        return new_con;
      }
      finally
      {
        // Rollback mirrors the other constraint builders.
        if (new_con == null)
        {
          Natvarmap_num = old_vars_used;
          Natbarvarmap_num = old_barvars;
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
        }
      }
    }

    /// <summary>
    /// Build constraint given an expression transform.
    /// </summary>
    private ConNZStruct Build_conA(long[] eptrb, long esize, long[] einst_, long[] esubj, double[] ecof, double[] ebfix, Variable[] ex)
    {
      // Turns a flat expression into row data: eptrb gives the term range of each stored element,
      // einst_ (or the identity) gives the row each element fills out of esize rows, and esubj
      // indexes into ex. Returns merged linear terms per row, one bar-matrix per row and block,
      // and a dense constant vector.
      int[] tmp_barvaridxs = null;
      long[] nptrb = new long[esize + 1];
      int[] nsubj = null;
      double[] ncof = null;

      long[] conidxs;
      // Without einst_, stored element i is row i.
      if (null != einst_)
        conidxs = einst_;
      else
      {
        conidxs = new long[eptrb.Length - 1];
        for (int i = 0, ilim = conidxs.Length; i < ilim; ++i)
          conidxs[i] = i;
      }
      int[] tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj;
      long[] sortidxs;
      int linnz = 0, barnz = 0;
      {
        // One slot per term for the native index or negative block code, and for the matrix row
        // and column of semidefinite terms.
        tmpvaridxs = new int[esubj.Length];
        tmpbarvarsubi = new int[esubj.Length];
        tmpbarvarsubj = new int[esubj.Length];
        tmp_barvaridxs = new int[esubj.Length];
        // Inst maps every term through the variables in ex.
        Inst(ex, esubj, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);


        // sortidxs is a permutation of term positions; the arrays themselves are never reordered.
        sortidxs = Tools.Range((long)esubj.Length);
        // With many terms per row (more than 3x the pointer length) each row is sorted separately;
        // otherwise every term is tagged with its element index and one sort by (element, index)
        // is done. Either way terms end up ordered by index within each element, negative block
        // codes first.
        if (tmpvaridxs.Length > 3 * eptrb.Length)
        {
          for (int i = 0, ilim = eptrb.Length - 1; i < ilim; ++i)
          {
            Sort.Argsort(sortidxs, tmpvaridxs, eptrb[i], eptrb[i + 1], true);

            for (long k = eptrb[i], klim = eptrb[i + 1]; k < klim; ++k)
              tmp_barvaridxs[(int)k] = i;
          }
        }
        else
        {
          for (int i = 0, ilim = eptrb.Length - 1; i < ilim; ++i)
            for (long k = eptrb[i], klim = eptrb[i + 1]; k < klim; ++k)
              tmp_barvaridxs[(int)k] = i;
          Sort.Argsort(sortidxs, tmp_barvaridxs, tmpvaridxs, 0, sortidxs.Length, true);
        }

        // count the number of nonzeros
        linnz = 0;
        // Counting: each semidefinite term adds to barnz, and a linear term adds to linnz only
        // when its (element, index) pair differs from the previous sorted term.
        barnz = 0;
        if (sortidxs.Length > 0)
        {
          // The first sorted term is counted on its own, as there is no previous term to compare.
          if (tmpvaridxs[(int)sortidxs[0]] >= 0) ++linnz;
          else ++barnz;
          for (int j = 1, jlim = esubj.Length; j < jlim; ++j)
          {
            if (tmpvaridxs[(int)sortidxs[j]] < 0) ++barnz;
            else if ((
              tmp_barvaridxs[(int)sortidxs[j]] != tmp_barvaridxs[(int)sortidxs[j - 1]])
              ||
              (tmpvaridxs[(int)sortidxs[j]] != tmpvaridxs[(int)sortidxs[j - 1]]))
              ++linnz;
          }
        }
      }



      // When every term is linear with no duplicates, the mapped indexes and coefficients are used
      // as they are.
      if (linnz == esubj.Length)
      {
        nsubj = tmpvaridxs;
        ncof = ecof;

        // If there is one stored element per row, the input pointers are reused.
        if (conidxs.Length == esize)
        {
          nptrb = eptrb;
        }
        else
        {
          // Otherwise the pointers are expanded to all esize rows, giving empty ranges to rows
          // with no element. With esize 4, conidxs {1, 3} and eptrb {0, 2, 5}, the result is {0,
          // 0, 2, 2, 5}.
          int ptr = 0;
          for (int i = 0, ilim = nptrb.Length - 1; i < ilim; ++i)
          {
            if ((ptr < conidxs.Length)
              &&
              (i == conidxs[ptr]))
            {
              ++ptr;
              nptrb[i + 1] = eptrb[ptr];
            }
            else
            {
              nptrb[i + 1] = nptrb[i];
            }
          }
        }
      }
      else
      {
        // Otherwise duplicates are merged into new arrays sized by linnz, one row at a time.
        nsubj = new int[linnz];
        ncof = new double[linnz];
        int ptr = 0;
        for (int i = 0, ilim = nptrb.Length - 1; i < ilim; ++i)
        {
          if ((ptr < conidxs.Length)
            &&
            (i == conidxs[ptr]))
          {

            long beg = eptrb[ptr];
            long end = eptrb[ptr + 1];
            // Negative codes sort first within an element, so skipping them leaves only linear
            // terms.
            while ((beg < end) && (tmpvaridxs[(int)sortidxs[(int)(beg)]] < 0))
              ++beg;

            if (end > beg)
            {
              int nzptr = 0;
              // Consecutive terms with the same index are summed: terms x5:2, x3:1, x5:4 sort to
              // x3, x5, x5 and become (3, 1), (5, 6).
              nsubj[(int)nptrb[i]] = tmpvaridxs[(int)sortidxs[(int)(beg)]];
              ncof[(int)nptrb[i]] = ecof[(int)sortidxs[(int)(beg)]];
              for (long q = beg + 1, qlim = end; q < qlim; ++q)
              {
                if (tmpvaridxs[(int)sortidxs[(int)(q - 1)]] != tmpvaridxs[(int)sortidxs[(int)(q)]])
                {
                  ++nzptr;
                  nsubj[(int)(nzptr + nptrb[i])] = tmpvaridxs[(int)sortidxs[(int)(q)]];
                  ncof[(int)(nzptr + nptrb[i])] = ecof[(int)sortidxs[(int)(q)]];
                }
                else
                  ncof[(int)(nzptr + nptrb[i])] += ecof[(int)sortidxs[(int)(q)]];
              }
              // The next row starts right after the merged entries of this one.
              nptrb[i + 1] = nptrb[i] + nzptr + 1;
            }
            else
            {
              // A stored element with only semidefinite terms gets an empty linear range.
              nptrb[i + 1] = nptrb[i];
            }
            ++ptr;
          }
          else
          {
            nptrb[i + 1] = nptrb[i];
          }
        }
      }
      // The bar-matrix outputs stay null when there are no semidefinite terms.
      int[] bidxs = null;
      int[] bdims = null;
      int[] idxs = null;
      int ptr_ = 0;
      /* semidefinites */
      if (barnz > 0)
      {
        /* count */
        for (int i = 0, ilim = eptrb.Length - 1; i < ilim; ++i)
        {
          // First pass counts distinct block codes per element, which gives the number of
          // bar-matrices to build.
          long vptr = eptrb[i];
          while ((vptr < eptrb[i + 1]) && (tmpvaridxs[(int)sortidxs[(int)(vptr)]] < 0))
            ++vptr;
          if (vptr > eptrb[i])
          {
            ++ptr_;
            for (long p = eptrb[i] + 1, pend = vptr; p < pend; ++p)
            {
              if (tmpvaridxs[(int)sortidxs[(int)(p - 1)]] != tmpvaridxs[(int)sortidxs[(int)(p)]]) ++ptr_;
            }
          }
        }
        // The three outputs are parallel: row, block index and appended matrix index per
        // bar-matrix.
        if (ptr_ > 0)
        {
          bidxs = new int[ptr_];
          bdims = new int[ptr_];
          idxs = new int[ptr_];

          int ptr = 0;
          for (int i = 0, ilim = eptrb.Length - 1; i < ilim; ++i)
          {
            long beg = eptrb[i];

            // Second pass walks each run of terms on the same block within one element.
            while (beg < eptrb[i + 1] && tmpvaridxs[(int)(sortidxs[(int)(beg)])] < 0)
            {
              long nextbeg = beg;
              int curvaridx = tmpvaridxs[(int)(sortidxs[(int)(beg)])];

              ++beg;
              for (; beg < eptrb[i + 1]; ++beg)
              {
                if (tmpvaridxs[(int)sortidxs[(int)(beg)]] != curvaridx)
                  break;
              }
              // Decodes the block index from the negative code, as in Objective_.
              int bardim = -(curvaridx + 1);
              int psdnum = Task_barvardim(bardim);
              // evnerel assumes the matrix to be lower triangular.
              for (long j = nextbeg, jlim = beg; j < jlim; ++j)
              {
                // Upper entries are swapped into the lower triangle, and any off-diagonal
                // coefficient is halved; ecof, the array passed in, is scaled in place.
                long subij = sortidxs[(int)(j)];
                if (tmpbarvarsubi[(int)(subij)] < tmpbarvarsubj[(int)(subij)])
                {
                  int t = tmpbarvarsubi[(int)(subij)];
                  tmpbarvarsubi[(int)(subij)] = tmpbarvarsubj[(int)(subij)]; tmpbarvarsubj[(int)(subij)] = t;
                  ecof[(int)subij] = 0.5 * ecof[(int)subij];
                }
                else if (tmpbarvarsubi[(int)(subij)] > tmpbarvarsubj[(int)(subij)])
                {
                  ecof[(int)subij] = 0.5 * ecof[(int)subij];
                }
              }
              // A run of one term needs no sorting.
              if (beg - nextbeg > 1) // nontrivial?
              {
                // Shorter runs, fewer than twice the block dimension, use a comparison sort by
                // (row, column); longer ones use bucket sorts over the range 0 to psdnum, by
                // column and then by row.
                if (beg - nextbeg < 2 * psdnum)
                {
                  // direct sort is faster
                  Sort.Argsort(sortidxs, tmpbarvarsubi, tmpbarvarsubj, nextbeg, beg, true);
                }
                else
                {
                  Sort.Argbucketsort(sortidxs, tmpbarvarsubj, nextbeg, beg,
                  0, psdnum);
                  Sort.Argbucketsort(sortidxs, tmpbarvarsubi, nextbeg, beg,
                    0, psdnum);
                }
              }

              // count the number of nonzeros
              int numnz = 1;
              // Counts distinct (row, column) entries after sorting, which sizes the merged
              // arrays.
              for (long j = nextbeg + 1, jlim = beg; j < jlim; ++j)
              {
                if ((tmpbarvarsubj[(int)sortidxs[(int)(j)]] != tmpbarvarsubj[(int)sortidxs[(int)(j - 1)]])
                  ||
                  (tmpbarvarsubi[(int)sortidxs[(int)(j)]] != tmpbarvarsubi[(int)sortidxs[(int)(j - 1)]]))
                  ++numnz;
              }
              {
                // Builds the merged entries, summing coefficients of repeated (row, column) pairs.
                int[] barentsi = new int[numnz]; int[] barentsj = new int[numnz];
                double[] barentscof = new double[numnz];


                int ptr2 = 0;
                barentsi[0] = tmpbarvarsubi[(int)sortidxs[(int)(nextbeg)]];
                barentsj[0] = tmpbarvarsubj[(int)sortidxs[(int)(nextbeg)]];
                barentscof[0] = ecof[(int)sortidxs[(int)(nextbeg)]];
                for (long j = nextbeg + 1, jlim = beg; j < jlim; ++j)
                {
                  if ((tmpbarvarsubj[(int)sortidxs[(int)(j)]] != tmpbarvarsubj[(int)sortidxs[(int)(j - 1)]])
                    ||
                    (tmpbarvarsubi[(int)sortidxs[(int)(j)]] != tmpbarvarsubi[(int)sortidxs[(int)(j - 1)]]))
                  {
                    ++ptr2;
                    barentsi[ptr2] = tmpbarvarsubi[(int)sortidxs[(int)(j)]];
                    barentsj[ptr2] = tmpbarvarsubj[(int)sortidxs[(int)(j)]];
                    barentscof[ptr2] = ecof[(int)sortidxs[(int)(j)]];
                  }
                  else
                  {
                    barentscof[ptr2] += ecof[(int)sortidxs[(int)(j)]];
                  }
                }


                // The bar-matrix is recorded against the actual row of this element, not its
                // position in eptrb.
                bidxs[ptr] = (int)conidxs[i];
                bdims[ptr] = bardim;
                idxs[ptr] = Task_append_barmatrix(psdnum, barentsi, barentsj, barentscof);
                ++ptr;
              }
            }
          }
        }
      }
      // Constants are scattered to their rows; rows without a stored element keep zero. With
      // conidxs {1, 3} and ebfix {7, 9} this gives {0, 7, 0, 9}.
      double[] exbfix = new double[esize];

      if (ebfix != null) for (int k = 0, klim = conidxs.Length; k < klim; ++k)
        {
          exbfix[(int)conidxs[(int)k]] = ebfix[(int)k];
        }
      return new ConNZStruct(nptrb, nsubj, ncof, exbfix,
        bidxs, bdims, idxs);
    }

    /// <summary>
    /// Builds a constraint requiring each column of packed lower triangle values to equal a new
    /// semidefinite block: rows hold the expression, and each row is linked to one entry of a new
    /// block with coefficient -1 or -0.5.
    /// </summary>
    private Constraint Constraint_(string name, Expression expr, LinPSDDomain dom)
    {
      ModelConstraint new_con = null;
      if (name.Length > 0 && HasConstraint(name)) throw new NameError(new StringBuffer().A("Duplicate constraint name '").A(name).A("'").ToString());

      // The shape comes from the domain when it has one, otherwise from the expression, and both
      // must agree.
      Set shape = (dom.Shape != null) ? dom.Shape : expr.GetShape();
      if ((dom.Shape != null && !dom.Shape.Compare(shape))
        ||
        (expr.GetShape() != null && !shape.Compare(expr.GetShape())))
        throw new DimensionError("Mismatching shape and domain");

      // The first extent must be a triangular number, checked the same way as in the linear PSD
      // variable factory.
      int conesize = shape.Dim(0);
      int sqrsize = (int)((Math.Sqrt(1 + 8 * conesize) - 1) / 2);
      if (sqrsize * (sqrsize + 1) / 2 != conesize) throw new DimensionError("Invalid size for semidefinite variable");
      int permutedsize = 1;
      for (int i = 1, ilim = shape.Nd; i < ilim; ++i) permutedsize *= shape.Dim(i);

      // The expression is flattened and checked for foreign variables before building rows.
      FlatExpr flatexpr = expr.Eval();
      for (int i = 0, ilim = flatexpr.X.Length; i < ilim; ++i)
        if (flatexpr.X[i].GetModel() != null && flatexpr.X[i].GetModel() != this)
          throw new ModelError("Expression belong to different models");
      ConNZStruct cnz = Build_conA(
        flatexpr.Ptrb,
        shape.Size,
        flatexpr.Inst,
        flatexpr.Subj,
        flatexpr.Cof,
        flatexpr.Bfix,
        flatexpr.X);
      // One row per element of the shape.
      int numcon = cnz.Ptrb.Length - 1;

      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        int newcon = Task_append_con(numcon);
        int newconend = newcon + numcon;

        if (cnz.Subj != null && cnz.Subj.Length > 0)
          Task_putarowslice(newcon,
            newconend,
            cnz.Ptrb, cnz.Subj, cnz.Cof);

        if (cnz.Barsubi != null)
        {
          for (int k = 0, klim = cnz.Barsubi.Length; k < klim; ++k)
          {
            Task_putbaraij(cnz.Barsubi[k] + newcon,
            cnz.Barsubj[k],
            cnz.Barmidx[k]);
          }
        }

        // Rows are fixed at minus the constant so that, with the block term below, the block entry
        // equals the full expression element.
        double[] ebfix = new double[conesize * permutedsize];
        if (flatexpr.Bfix != null)
        {
          for (int i = 0, ilim = conesize * permutedsize; i < ilim; ++i)
          {
            ebfix[i] = -cnz.Bfix[i];
          }
        }
        Task_con_putboundslice_fx(newcon,
          newconend,
          ebfix);

        // Appends one block of order sqrsize per column, permutedsize in all.
        int idx = Task_append_barvar(sqrsize, permutedsize);

        // One-entry matrices reused for every lower-triangle position: -1 on the diagonal, -0.5
        // off it, halved like off-diagonal entries elsewhere.
        int[] superi = new int[] { 0 };
        int[] superj = new int[] { 0 };
        double[] supervalues = new double[] { -1.0 };
        int ptr_ = 0;
        // Triangle positions are visited column by column: (i, i), (i+1, i), and so on.
        for (int i = 0, ilim = sqrsize; i < ilim; ++i)
        {
          superj[0] = i;
          for (int j = i, jlim = sqrsize; j < jlim; ++j)
          {
            superi[0] = j;
            supervalues[0] = -((j == i) ? 1.0 : 0.5);
            int superidx = Task_append_barmatrix(sqrsize,
              superi, superj, supervalues);
            // Row newcon + ptr_ * permutedsize + k links triangle position ptr_ to block k; with
            // sqrsize 2 and three blocks, positions (0,0), (1,0), (1,1) use rows 0-2, 3-5 and 6-8.
            for (int k = 0, klim = permutedsize; k < klim; ++k)
            {
              Task_putbaraij(newcon + ptr_ * permutedsize + k,
                idx + k,
                superidx);
            }
            ++ptr_;
          }
        }
        new_con = new LinearPSDConstraint(this, name, shape, Tools.Range(newcon, newconend), conesize, idx, permutedsize,
          cnz.Ptrb, cnz.Subj, cnz.Cof, cnz.Bfix, cnz.Barsubi, cnz.Barsubj, cnz.Barmidx);
        // Reserves permutedsize block slots and advances the count after the constraint object
        // exists.
        Natbarvarmap_ensure(permutedsize);
        Natbarvarmap_num += permutedsize;
        AddConstraint(name, new_con);
      }
      finally
      {
        // Rollback mirrors the other constraint builders.
        if (new_con == null)
        {
          Natvarmap_num = old_vars_used;
          Natbarvarmap_num = old_barvars;
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
        }
      }
      return new_con;
    }

    /// <summary>
    /// IsSymPSD goes through Nonsym_psdconstraint, which symmetrizes the expression; IsTrilPSD
    /// reads only the lower triangle; any other key throws UnexpectedError.
    /// </summary>
    private Constraint Constraint_(string name, Expression expr, PSDDomain dom)
    {
      if (dom.Key == PSDKey.IsSymPSD)
        return Nonsym_psdconstraint(name, expr, dom);
      else if (dom.Key == PSDKey.IsTrilPSD)
      {
        // The expression is flattened and checked for foreign variables before any shape test.
        FlatExpr flatexpr = expr.Eval();
        for (int i = 0, ilim = flatexpr.X.Length; i < ilim; ++i)
          if (flatexpr.X[i].GetModel() != null && flatexpr.X[i].GetModel() != this)
            throw new ModelError("Expression belong to different models");

        // The expression must be one square matrix or a stack of square matrices.
        if ((flatexpr.Shape.Nd != 2 || flatexpr.Shape.Dim(0) != flatexpr.Shape.Dim(1)) &&
          (flatexpr.Shape.Nd != 3 || flatexpr.Shape.Dim(1) != flatexpr.Shape.Dim(2)))
          throw new DomainError("Invalid expression shape for semidefinite constraint");

        // dimall is the number of blocks and sqrdim their order; 2 blocks of 3x3 give 12
        // lower-triangle elements.
        int dimall = flatexpr.Shape.Nd == 2 ? 1 : flatexpr.Shape.Dim(0);
        int sqrdim = flatexpr.Shape.Nd == 2 ? flatexpr.Shape.Dim(0) : flatexpr.Shape.Dim(1);
        int ntrilelems = dimall * sqrdim * (sqrdim + 1) / 2;

        // A domain with a shape must match the expression's shape exactly.
        if (dom.Shape != null)
        {
          if (dom.Shape.Nd != flatexpr.Shape.Nd ||
            (dom.Shape.Nd == 2 && (dom.Shape.Dim(0) != sqrdim || dom.Shape.Dim(1) != sqrdim)) ||
            (dom.Shape.Nd == 3 && (dom.Shape.Dim(0) != dimall || dom.Shape.Dim(1) != sqrdim || dom.Shape.Dim(2) != sqrdim)))
            throw new DomainError("Expression shape does not match domain");
        }


        // Flat row-major positions of lower-triangle elements: block k, entry (i, j) is k*n*n +
        // i*n + j; for n 3 this is 0, 3, 4, 6, 7, 8. They are passed to Sdptrilcon as the
        // permutation, so only these elements are read.
        long[] trilidxs = new long[ntrilelems];
        int ptr = 0;
        for (int k = 0, klim = dimall; k < klim; ++k)
        {
          for (int i = 0, ilim = sqrdim; i < ilim; ++i)
          {
            for (int j = 0, jlim = i + 1; j < jlim; ++j)
            {
              trilidxs[ptr] = k * sqrdim * sqrdim + i * sqrdim + j;
              ++ptr;
            }
          }
        }
        double[] _tmp;
        // Without constants a zero vector of one entry per element is used.
        if (null == flatexpr.Bfix) _tmp = new double[flatexpr.Ptrb.Length - 1];
        else _tmp = flatexpr.Bfix;

        return Sdptrilcon(name, sqrdim,
          dimall,
          flatexpr.Ptrb,
          flatexpr.Inst,
          trilidxs,
          flatexpr.Subj,
          flatexpr.Cof,
          _tmp, flatexpr.X);
      }
      else
      { throw new UnexpectedError("Invalid domain"); }
    }

    /// <summary>
    /// Builds a semidefinite constraint on the symmetric part of each block: entries (i, j) and (j,
    /// i) are combined into one lower-triangle row with halved coefficients.
    /// </summary>
    private Constraint Nonsym_psdconstraint(string name, Expression expr, PSDDomain dom)
    {
      FlatExpr flatexpr = expr.Eval();

      // Each block must be square; a rank other than 2 or 3 is not rejected here.
      if ((flatexpr.Shape.Nd == 2 && flatexpr.Shape.Dim(0) != flatexpr.Shape.Dim(1)))
        throw new DomainError("Invalid expression shape for semidefinite constraint");
      if ((flatexpr.Shape.Nd == 3 && flatexpr.Shape.Dim(1) != flatexpr.Shape.Dim(2)))
        throw new DomainError("Invalid expression shape for semidefinite constraint");

      // Dim(1) is the block order in both ranks because the blocks are square.
      int dim = flatexpr.Shape.Dim(1);
      int dimall = flatexpr.Shape.Nd == 2 ? 1 : flatexpr.Shape.Dim(0);

      /* check Shape */
      int ntrilelems = dimall * dim * (dim + 1) / 2;
      // A domain with a shape must match rank, order and block count.
      if (dom.Shape != null)
      {
        if (dom.Shape.Nd != flatexpr.Shape.Nd) throw new DomainError("Expression shape does not match domain");
        if (dom.Shape.Nd == 2)
        {
          if (dom.Shape.Dim(0) != dim || dom.Shape.Dim(1) != dim) throw new DomainError("Expression shape does not match domain");
        }
        if (dom.Shape.Nd == 3)
        {
          if (dom.Shape.Dim(1) != dim || dom.Shape.Dim(2) != dim || dom.Shape.Dim(0) != dimall) throw new DomainError("Expression shape does not match domain");
        }
      }

      // Dense case: every element of every block is present in the flat expression.
      if (flatexpr.Inst == null)
      {
        long[] elements = new long[ntrilelems];
        long[] inst = new long[ntrilelems + 1];
        double[] ecof = new double[flatexpr.Subj.Length];
        long[] tmp_subj = new long[flatexpr.Subj.Length];

        int ptr = 0;

        long[] perm = new long[ntrilelems];
        for (int i = 0, ilim = ntrilelems; i < ilim; ++i)
          perm[i] = i;

        double[] ecofb = null;
        {
          // inst first holds term counts per lower-triangle element, then becomes pointers by
          // prefix sum; for n 2 the counts are len(0,0), len(1,0) + len(0,1) and len(1,1).
          for (int k = 0, klim = dimall; k < klim; ++k)
            for (int i = 0, ilim = dim; i < ilim; ++i)
              for (int j = 0, jlim = i + 1; j < jlim; ++j)
              {
                long symelem = k * dim * dim + i * dim + j;
                long symelem2 = k * dim * dim + j * dim + i;
                if (i == j)
                  inst[ptr + 1] = flatexpr.Ptrb[(int)symelem + 1] - flatexpr.Ptrb[(int)symelem];
                else
                  inst[ptr + 1] = flatexpr.Ptrb[(int)symelem + 1] - flatexpr.Ptrb[(int)symelem]
                    +
                    flatexpr.Ptrb[(int)symelem2 + 1] - flatexpr.Ptrb[(int)symelem2];
                elements[ptr] = symelem;
                ++ptr;
              }
          // Prefix sum turns counts into start positions.
          for (int i = 0, ilim = ntrilelems; i < ilim; ++i)
            inst[i + 1] += inst[i];
        }

        // Constants are averaged: off-diagonal element (i, j) gets 0.5 * (b_ij + b_ji), diagonal
        // elements keep theirs.
        if (flatexpr.Bfix != null)
        {
          ecofb = new double[elements.Length];
          int ptr2 = 0;
          for (int k = 0, klim = dimall; k < klim; ++k)
            for (int i = 0, ilim = dim; i < ilim; ++i)
              for (int j = 0, jlim = i + 1; j < jlim; ++j)
              {
                long symelem = k * dim * dim + i * dim + j;
                long symelem2 = k * dim * dim + j * dim + i;

                if (i == j)
                {
                  ecofb[ptr2] = flatexpr.Bfix[(int)symelem];
                }
                else
                {
                  ecofb[ptr2] = 0.5 * (flatexpr.Bfix[(int)symelem] + flatexpr.Bfix[(int)symelem2]);
                }

                ++ptr2;
              }
        }

        // Terms are copied into place; diagonal elements copy their terms whole, off-diagonal ones
        // append the terms of (i, j) and (j, i) with halved coefficients.
        int ptr3 = 0;

        for (int k = 0, klim = dimall; k < klim; ++k)
          for (int i = 0, ilim = dim; i < ilim; ++i)
            for (int j = 0, jlim = i + 1; j < jlim; ++j)
            {
              int symelem = k * dim * dim + i * dim + j;
              int symelem2 = k * dim * dim + j * dim + i;

              if (i == j)
              {
                Tools.Arraycopy(flatexpr.Subj, flatexpr.Ptrb[symelem], tmp_subj, inst[ptr3],
                  flatexpr.Ptrb[symelem + 1] - flatexpr.Ptrb[symelem]);
                Tools.Arraycopy(flatexpr.Cof, flatexpr.Ptrb[symelem], ecof, inst[ptr3],
                  flatexpr.Ptrb[symelem + 1] - flatexpr.Ptrb[symelem]);
              }
              else
              {
                long len = flatexpr.Ptrb[symelem + 1] - flatexpr.Ptrb[symelem];
                long len2 = flatexpr.Ptrb[symelem2 + 1] - flatexpr.Ptrb[symelem2];
                Tools.Arraycopy(flatexpr.Subj, flatexpr.Ptrb[symelem], tmp_subj, inst[ptr3], len);
                Tools.Arraycopy(flatexpr.Subj, flatexpr.Ptrb[symelem2], tmp_subj, inst[ptr3] + len,
                  len2);
                for (long ll = 0, llim = len; ll < llim; ++ll)
                {
                  ecof[(int)(inst[ptr3] + ll)] = 0.5 * flatexpr.Cof[(int)(flatexpr.Ptrb[symelem] + ll)];
                }
                for (long ll = 0, llim = len2; ll < llim; ++ll)
                {
                  ecof[(int)(inst[ptr3] + len + ll)] = 0.5 * flatexpr.Cof[(int)(flatexpr.Ptrb[symelem2] + ll)];
                }
              }
              ++ptr3;
            }
        // Here inst is the pointer array, elements gives each row's flat position, and perm is the
        // identity.
        return Sdptrilcon(name, dim, dimall, inst, elements, perm, tmp_subj, ecof, ecofb, flatexpr.X);
      }
      else
      {
        // Sparse case: Inst lists which flat positions have terms.
        int tdim = dim * dim;
        long[] einst_ = Tools.Arraycopy(flatexpr.Inst);
        for (int i = 0, ilim = einst_.Length; i < ilim; ++i)
        {
          // Decodes block k, row j and column l; for n 3, position 14 is block 1, row 1, column 2,
          // and since column > row it is mapped to its mirror 16.
          long k = flatexpr.Inst[i] / tdim;
          long j = (flatexpr.Inst[i] / dim) % dim;
          long l = (flatexpr.Inst[i] % dim);
          if (l > j)
          {
            einst_[i] = k * tdim + l * dim + j;
          }
          else
          {
            einst_[i] = flatexpr.Inst[i];
          }

          // Off-diagonal elements have their coefficients and constant halved in place in the flat
          // expression's arrays.
          if (j != l)
          {
            for (long p = flatexpr.Ptrb[i], pend = flatexpr.Ptrb[i + 1]; p < pend; ++p)
            {
              flatexpr.Cof[(int)p] /= 2;
            }
            if (flatexpr.Bfix != null) flatexpr.Bfix[i] /= 2.0;
          }
        }

        long[] perm = new long[einst_.Length];
        for (int i = 0, lim = einst_.Length; i < lim; ++i)
        {
          perm[i] = i;
        }

        // Two ArgTransposeSort passes reorder perm; the count below treats perm as ordering einst_
        // ascending.
        long[] trans = new long[dimall * dim + 1];
        Sort.ArgTransposeSort(perm, trans,
          dimall, dim, dim, einst_);
        Sort.ArgTransposeSort(perm, trans,
          dimall * dim, dim, 1, einst_);
        // count number of unique elements
        int num = 0;
        // Counts distinct target positions; (1,2) and (2,1) both map to the same lower entry and
        // count once.
        if (perm.Length > 0)
        {
          ++num;
          for (int i = 1, ilim = perm.Length; i < ilim; ++i)
          {
            if (einst_[(int)perm[i]] > einst_[(int)perm[i - 1]]) ++num;
          }
        }
        // With no collisions the data goes to Sdptrilcon as it is, with perm giving the order.
        if (einst_.Length == num)
          return Sdptrilcon(name, dim, dimall, flatexpr.Ptrb,
            einst_,
            perm,
            flatexpr.Subj,
            flatexpr.Cof,
            flatexpr.Bfix,
            flatexpr.X);
        else
        {
          // Otherwise elements mapping to the same lower position are merged by concatenating
          // their term lists.
          long[] eptrb = new long[num + 1];
          long[] einst = new long[num];
          long[] _subj = new long[flatexpr.Subj.Length]; double[] _cof = new double[flatexpr.Subj.Length];
          double[] _bfix = new double[num];

          int bptr = 0;
          long bsubjptr = 0;
          for (int i = 0, ilim = perm.Length; i < ilim; ++i)
          {
            if (i > 0 && einst_[(int)perm[i]] != einst_[(int)(perm[i - 1])])
            {
              ++bptr;
            }
            long len = flatexpr.Ptrb[(int)(perm[i] + 1)] - flatexpr.Ptrb[(int)(perm[i])];
            Tools.Arraycopy(flatexpr.Subj, flatexpr.Ptrb[(int)(perm[i])], _subj, bsubjptr, len);
            Tools.Arraycopy(flatexpr.Cof, flatexpr.Ptrb[(int)(perm[i])], _cof, bsubjptr, len);
            bsubjptr += len;
            // The pointer for the current merged element is advanced after each piece, so the last
            // piece sets its end.
            eptrb[bptr + 1] = bsubjptr;
            einst[bptr] = einst_[(int)perm[i]];
          }
          // Constants of merged elements are summed, matching the halving done above.
          if (null != flatexpr.Bfix)
          {
            int _bptr = 0;
            for (int i = 0, ilim = perm.Length; i < ilim; ++i)
            {
              if (i > 0 && einst_[(int)perm[i]] != einst_[(int)(perm[i - 1])])
              {
                ++_bptr;
              }
              _bfix[_bptr] += flatexpr.Bfix[(int)perm[i]];
            }
          }

          // Merged elements are already in order, so the identity permutation is passed.
          return Sdptrilcon(name, dim, dimall, eptrb, einst,
            Tools.Range((long)einst.Length),
            _subj, _cof, _bfix, flatexpr.X);
        }
      }
    }

    /// <summary>
    /// Constraint creation for the lower triangular part of one or more symmetric blocks.
    /// Assumes flat expression is already built.
    /// </summary>
    /// <param name="name">Constraint name</param>
    /// <param name="n">Dimension of each block</param>
    /// <param name="m">Number of blocks</param>
    private Constraint Sdptrilcon(string name, int n, int m,
      long[] ptrb, long[] inst, long[] perm,
      long[] vsubj, double[] vcof, double[] bfix, Variable[] v)
    {
      // Creates one row per lower-triangle element of m blocks of order n, fills the rows selected
      // by perm with linear and bar-matrix terms, and links every row to a new block entry so the
      // block equals the expression.
      PSDConstraint newcon = null;
      // find a sorting permutation by columns and super columns
      // sort by super column
      long cnt = 0;
      // cnt is the total number of terms over the elements selected by perm.
      for (int i = 0, ilim = perm.Length; i < ilim; ++i) cnt += ptrb[(int)(perm[i] + 1)] - ptrb[(int)(perm[i])];
      /* buffer for subsets of var. instance mappings */
      int[] tmp_es = new int[cnt]; int[] tmp_ei = new int[cnt]; int[] tmp_ej = new int[cnt]; double[] tmp_cof = new double[cnt];

      // tmp_ptr gives the term range of each selected element in the compacted buffers, in perm
      // order.
      long[] tmp_ptr = new long[perm.Length + 1];
      int tmpe_ptr = 0;
      for (int i = 0, ilim = perm.Length; i < ilim; ++i)
      {
        // The range form of Inst writes results starting at tmpe_ptr, so the buffers fill
        // contiguously.
        Inst(v, (int)ptrb[(int)(perm[i])], (int)ptrb[(int)(perm[i] + 1)],
          vsubj, tmpe_ptr,
          tmp_es, tmp_ei, tmp_ej);
        // Coefficients are copied alongside the mapped indexes.
        Array.Copy(vcof, ptrb[(int)(perm[i])], tmp_cof, tmpe_ptr, ptrb[(int)(perm[i] + 1)] - ptrb[(int)(perm[i])]);
        tmpe_ptr += (int)(ptrb[(int)(perm[i] + 1)] - ptrb[(int)(perm[i])]);
        tmp_ptr[i + 1] = tmpe_ptr;
      }
      // From here on vcof refers to the compacted copy.
      vcof = tmp_cof;

      int nc = m * (n * (n + 1) / 2); // number of new rows
                                      // NOTE: row indexes refer to elements in the triangular lower part of
                                      //       the symmetric matrix. For example, for 3x4 blocks (n=3, m=4)
                                      //       there would be 24 rows, the row elements with refer to the
                                      //       kth block and element (i,j) with i >= j as k * 6 + i * (i+1)/2 + j.

      long tot_offdiagelim = 0;
      // Negative mapped indexes are terms on semidefinite blocks.
      for (long k = 0; k < cnt; ++k)
        if (tmp_es[(int)(k)] < 0) ++tot_offdiagelim;

      // nsuc is the number of linear terms; when zero, no linear rows are written.
      long nsuc = cnt - tot_offdiagelim;
      long[] sorti = Tools.Range(cnt);
      // Within each element, terms are sorted by mapped index, so negative codes come first.
      for (int i = 0, ilim = perm.Length; i < ilim; ++i)
        CommonTools.ArgQsort(sorti, tmp_es, (int[])null, tmp_ptr[i], tmp_ptr[i + 1]);
      /* compute 'num', number of new nonzeros */
      long num = 0;
      // Counts distinct linear indexes per element to size the merged arrays.
      for (int i = 0, ilim = perm.Length; i < ilim; ++i)
      {
        long graphl = tmp_ptr[i], graphlend = tmp_ptr[i + 1];
        while (graphl < graphlend && tmp_es[(int)(sorti[(int)(graphl)])] < 0) ++graphl;
        if (graphl >= graphlend)
          continue;
        ++num;
        ++graphl;
        while (graphl < graphlend)
        {
          if (tmp_es[(int)(sorti[(int)(graphl - 1)])] < tmp_es[(int)(sorti[(int)(graphl)])])
            ++num;
          ++graphl;
        }
      }

      // Target row of each selected element: block * n(n+1)/2 + i(i+1)/2 + j. For n 3, flat
      // position 16 is block 1, i 2, j 1, giving 6 + 3 + 1 = 10.
      long[] nptb = new long[perm.Length];
      if (inst != null)
        for (int i = 0, ilim = perm.Length; i < ilim; ++i)
        {
          long cblk = inst[(int)(perm[i])] / (n * n) * (n * (n + 1) / 2);
          long cij = inst[(int)(perm[i])] % (n * n) / (n);
          long ckk = inst[(int)(perm[i])] % (n);
          nptb[i] = cblk + cij * (cij + 0L + 1L) / 2L + ckk;
        }
      else

        for (int i = 0, ilim = perm.Length; i < ilim; ++i)
        {
          long cblk = perm[i] / (n * n) * (n * (n + 1) / 2);
          long cij = perm[i] % (n * n) / (n);
          long ckk = perm[i] % (n);
          nptb[i] = cblk + cij * (cij + 0L + 1L) / 2L + ckk;
        }
      // Saved task sizes for rollback.
      int old_vars_used = Task_vars_used;
      int old_cons = Task_numcon();
      int old_cones = Task_numcone();
      int old_barvars = Task_numbarvar();
      try
      {
        /* obtain additional rows */
        int new_con_begin = Task_append_con(nc);
        int new_con_end = new_con_begin + nc;
        // Row pointers cover all nc rows, including rows that get no terms.
        long[] nptrb = new long[nc + 1];
        int[] nsubj = new int[num];
        double[] ncof = new double[num];
        // Linear rows are built only when some linear term exists.
        if (nsuc > 0)
        {
          long globl = 0;
          // Rows are matched against nptb in order, so selected elements must arrive sorted by
          // target row; unmatched rows get an empty range.
          for (long row = 0; row < nc; ++row)
          {
            long cureptr = nptrb[(int)(row)];
            if ((globl < nptb.Length) &&
              (row == nptb[(int)(globl)]))
            {
              long curebegin = tmp_ptr[(int)(globl + 1)];
              long bptr = tmp_ptr[(int)(globl)];
              while (bptr < curebegin && tmp_es[(int)(sorti[(int)(bptr)])] < 0) ++bptr;
              if (bptr < curebegin)
              {
                nsubj[(int)cureptr] = tmp_es[(int)(sorti[(int)(bptr)])];
                ncof[(int)(cureptr)] = vcof[(int)(sorti[(int)(bptr)])];
                ++bptr;
                while (bptr < curebegin)
                {
                  // Terms with the same index as the current entry are summed into it.
                  if (tmp_es[(int)(sorti[(int)(bptr)])] == nsubj[(int)cureptr])
                  {
                    ncof[(int)cureptr] += vcof[(int)(sorti[(int)(bptr)])];
                  }
                  else
                  {
                    ++cureptr;
                    nsubj[(int)cureptr] = tmp_es[(int)(sorti[(int)(bptr)])];
                    ncof[(int)(cureptr)] = vcof[(int)(sorti[(int)(bptr)])];
                  }
                  ++bptr;
                }
                ++cureptr;
              }
              ++globl;
            }
            nptrb[(int)(row + 1)] = (cureptr);
          }
          Task_putarowslice(new_con_begin,
            new_con_end,
            nptrb, nsubj, ncof);
        }

        /* rhs */
        double[] nbfix = new double[nc];
        // Constants go to target rows negated; rows with no selected element keep zero.
        if (bfix != null) for (int k = 0; k < perm.Length; ++k)
          {
            nbfix[(int)(nptb[(int)(k)])] = -bfix[(int)(perm[k])];
          }
        // Every new row is fixed at its constant.
        Task_con_putboundslice_fx(new_con_begin,
          new_con_end,
          nbfix);

        /* semidefinite variable terms */
        if (nsuc < cnt)
        {
          // For each element, runs of equal block code among the semidefinite terms become one
          // bar-matrix each.
          for (int k = 0, klim = perm.Length; k < klim; ++k)
          {
            long pstart = tmp_ptr[k];
            long pend = tmp_ptr[k + 1];
            long fiptr = pstart;
            while (fiptr < pend && tmp_es[(int)(sorti[(int)(fiptr)])] < 0)
              ++fiptr;
            if (pstart < fiptr)
            {
              /* construct barmatrix */
              while (pstart < fiptr)
              {
                long ofiptr = pstart;
                int fijidx = tmp_es[(int)(sorti[(int)(pstart)])];
                while (pstart < fiptr && tmp_es[(int)(sorti[(int)(pstart)])] == fijidx) ++pstart;
                int symdim = -(fijidx + 1);

                // Sorting by (row, column) makes repeated entries adjacent.
                CommonTools.ArgQsort(sorti, tmp_ei, tmp_ej, ofiptr, pstart);
                int nent = 1;
                for (long pp1 = ofiptr + 1, pp2 = pstart; pp1 < pp2; ++pp1)
                  if (tmp_ei[(int)(sorti[(int)(pp1)])] != tmp_ei[(int)(sorti[(int)(pp1 - 1)])]
                    ||
                    tmp_ej[(int)(sorti[(int)(pp1)])] != tmp_ej[(int)(sorti[(int)(pp1 - 1)])])
                    ++nent;
                int[] ei = new int[nent]; int[] ej = new int[nent];
                double[] cof = new double[nent];

                // Entries are merged; lasti starts at -1 so the first term always opens a new
                // entry.
                int entptr = -1; int lasti = -1; int lastj = 0;
                for (long pp1 = ofiptr, pp2 = pstart; pp1 < pp2; ++pp1)
                  if (tmp_ei[(int)(sorti[(int)(pp1)])] == lasti
                    &&
                    tmp_ej[(int)(sorti[(int)(pp1)])] == lastj)
                  {
                    cof[entptr] += vcof[(int)(sorti[(int)(pp1)])];
                  }
                  else
                  {
                    ++entptr;
                    ei[entptr] = tmp_ei[(int)(sorti[(int)(pp1)])];
                    ej[entptr] = tmp_ej[(int)(sorti[(int)(pp1)])];
                    cof[entptr] = vcof[(int)(sorti[(int)(pp1)])];
                    lasti = ei[entptr];
                    lastj = ej[entptr];
                  }
                int dim_elim = Task_barvardim(symdim);
                // Off-diagonal entries are halved, matching the other builders.
                for (int q = 0; q < nent; ++q) if (ei[q] != ej[q]) cof[q] *= 0.5;
                int psdref = Task_append_barmatrix(dim_elim,
                  ei, ej, cof);
                // The bar-matrix is attached to the element's target row for its block.
                Task_putbaraij((int)(nptb[k] + new_con_begin),
                  symdim,
                  psdref);
              }
            }
          }
        }

        // Appends m blocks of order n that the rows will be tied to.
        int new_sdp = Task_append_barvar(n, m);
        /* link each lower triangular element to the new semidefinite variable */
        int[] superi = new int[1];
        int[] superj = new int[1];
        double[] superv = new double[1];
        // Each lower entry (sq, sqj) gets a one-entry matrix with -1 on the diagonal or -0.5 off
        // it.
        for (int sq = 0, sqlim = n; sq < sqlim; ++sq)
        {
          for (int sqj = 0, sqjlim = sq + 1; sqj < sqjlim; ++sqj)
          {
            superi[0] = sq;
            superj[0] = sqj;
            superv[0] = -((sq == sqj) ? 1.0 : 0.5);
            int superidx = Task_append_barmatrix(n,
              superi, superj, superv);
            for (int k = 0, klim = m; k < klim; ++k)
            {
              // Block k's entry uses row k*n(n+1)/2 + sq(sq+1)/2 + sqj, so each row reads
              // expression - X = -constant, i.e. the block entry equals the expression element.
              int readidx = k * n * (n + 1) / 2 + sq * (sq + 1) / 2 + sqj;

              Task_putbaraij(new_con_begin + readidx,
                new_sdp + k,
                superidx);
            }
          }
        }
        // The constraint shape is (n, n) for one block and (m, n, n) otherwise.
        Set dsshape = null;
        if (m == 1) dsshape = new NDSet(n, n);
        else dsshape = new NDSet(m, n, n);
        // The object keeps the rows, the new blocks and the merged linear data; no bar-matrix data
        // is passed.
        newcon = new PSDConstraint(this, name, dsshape, Tools.Range(new_con_begin, new_con_end),
          n, new_sdp, m, nptrb, nsubj, ncof, nbfix, null, null, null);
        // Reserves m block slots and advances the count.
        Natbarvarmap_ensure(m);
        Natbarvarmap_num += m;
        AddConstraint(name, newcon);
      }
      finally
      {
        // Rollback of counters and task sizes if the constraint was not created.
        if (newcon == null)
        {
          Natbarvarmap_num = old_barvars;
          Natvarmap_num = old_vars_used;
          Task_cleanup(old_vars_used, old_cons, old_cones, old_barvars);
        }
      }
      return newcon;
    }
    #endregion


    #region Constraint and Variable utilities

    /// <summary>
    /// Appends a constraint and records its name; the index it gets is Cons_used before the
    /// increment.
    /// </summary>
    private void AddConstraint(string name, ModelConstraint v)
    {
      if (Cons_used >= Cons.Length)
      {
        // Growth: full arrays longer than 100 double, smaller ones go to 100; so 0 becomes 100 and
        // 1024 becomes 2048.
        int newsize = (Cons.Length > 100) ? Cons.Length * 2 : 100;
        ModelConstraint[] newcons = Cons;
        Cons = new ModelConstraint[newsize];
        for (int i = 0, ilim = Cons_used; i < ilim; ++i) Cons[i] = newcons[i];
      }
      Cons[Cons_used] = v;
      // Unnamed constraints are not entered in the name map.
      if (name.Length > 0) Con_map.SetItem(name, Cons_used);
      ++Cons_used;
    }

    /// <summary>
    /// Appends a variable; the index it gets is Vars_used before the increment, matching the owner
    /// entries the factories wrote into the native maps.
    /// </summary>
    private void AddVariable(string name, ModelVariable v)
    {
      if (Vars_used >= Vars.Length)
      {
        // Same growth rule as AddConstraint.
        int newsize = (Vars.Length > 100) ? Vars.Length * 2 : 100;
        ModelVariable[] newvars = Vars;
        Vars = new ModelVariable[newsize];
        for (int i = 0, ilim = Vars_used; i < ilim; ++i) Vars[i] = newvars[i];
      }
      Vars[Vars_used] = v;
      // Unnamed variables are not entered in the name map.
      if (name.Length > 0) Var_map.SetItem(name, Vars_used);
      ++Vars_used;
    }
    #endregion

    #region Getters

    /// <summary>
    /// Get the number of constraints currently declared in the model.
    /// </summary>
    /// <returns>Number of constraints</returns>
    public virtual long NumConstraints()
    {
      // Counts model constraint objects, not task rows.
      return Cons_used;
    }

    /// <summary>
    /// Get the number of variables currently declared in the model.
    /// </summary>
    /// <returns>Number of variables</returns>
    public virtual long NumVariables()
    {
      // Counts model variable objects, not native task variables.
      return Vars_used;
    }


    /// <summary>
    /// Test for constraint existance.
    /// </summary>
    /// <param name="name">Name of the constraint to look for</param>
    /// <returns>True if constraint already declared inside the the model</returns>		
    public virtual bool HasConstraint(string name)
    {
      // Only non-empty names are ever stored, so an empty name is found only if the map itself
      // treats it so.
      return Con_map.HasItem(name);
    }

    /// <summary>
    /// Test for variable existance
    /// </summary>
    /// <param name="name">Name of the variable to look for</param>
    /// <returns>True if variable already declared inside the model</returns>		
    public virtual bool HasVariable(string name)
    {
      return Var_map.HasItem(name);
    }


    /// <summary>
    /// Get constraint given an index, or null in case the index is incorrect.
    /// </summary>
    /// <param name="index">Index of the constraint to look for</param>
    /// <returns>Found constraint or null</returns>
    public virtual Constraint GetConstraint(int index)
    {
      // Out-of-range indexes return null rather than throwing.
      if (index < 0 || index >= Cons_used) return null;
      return Cons[index];
    }


    /// <summary>
    /// Get constraint by name. In case no constraint with the corresponding name exists,
    /// return null.
    /// </summary>
    /// <param name="name">Name of the constraint to look for</param>
    /// <returns>Found constraint or null</returns>
    public virtual Constraint GetConstraint(string name)
    {
      // Unknown names return null.
      if (!Con_map.HasItem(name)) return null;
      return Cons[Con_map.GetItem(name)];
    }


    /// <summary>
    /// Get variable instance by index. In case the index is out of bounds, 
    /// null is returned.
    /// </summary>
    /// <param name="index">Index of the variable to look for</param>
    /// <returns>Found varaible or null</returns>
    public virtual Variable GetVariable(int index)
    {
      // Out-of-range indexes return null rather than throwing.
      if (index < 0 || index >= Vars_used) return null;
      return Vars[index];
    }


    /// <summary>
    /// Get variable by name. In case no variable with the corresponding name exists,
    /// return null.
    /// </summary>
    /// <param name="name">Name of the variable to look for</param>
    /// <returns>Found variable or null</returns>
    public virtual Variable GetVariable(string name)
    {
      // Unknown names return null.
      if (!Var_map.HasItem(name)) return null;
      return Vars[Var_map.GetItem(name)];
    }


    /// <summary>
    /// Get the model name.
    /// </summary>
    /// <returns>Given model name</returns>
    public virtual string GetName()
    {
      return Model_name;
    }



    /// <summary>
    /// Create a clone of the model, with copies of its variables and constraints.
    /// </summary>
    /// <returns>Cloned model</returns>
    public virtual Model Clone()
    {
      // Delegates to the private copy constructor, which clones every variable and constraint.
      return new Model(this);
    }
    #endregion

    #region Private utilities

    /// <summary>
    /// Makes room for num more block owner entries: the array doubles, or grows to the exact need
    /// if doubling is not enough; from length 0 with num 2 it grows to 2.
    /// </summary>
    private void Natbarvarmap_ensure(int num)
    {
      if (Natbarvarmap_num + num > Natbarvarmap_Var.Length)
      {
        int newsize = 2 * Natbarvarmap_Var.Length;
        if (newsize < Natbarvarmap_num + num) newsize = Natbarvarmap_num + num;

        int[] newvars = new int[newsize];
        // Only the used entries are copied to the new array.
        for (int i = 0, ilim = Natbarvarmap_num; i < ilim; ++i) newvars[i] = Natbarvarmap_Var[i];

        Natbarvarmap_Var = newvars;
      }
    }

    /// <summary>
    /// Same rule for the native variable maps: with length 1024, 1000 used and 100 needed, both
    /// arrays grow to 2048.
    /// </summary>
    private void Natvarmap_ensure(int num)
    {
      if (Natvarmap_num + num > Natvarmap_idx.Length)
      {
        int newsize = 2 * Natvarmap_idx.Length;
        if (newsize < Natvarmap_num + num) newsize = Natvarmap_num + num;

        long[] newidx = new long[newsize];
        // Both arrays are grown together so they keep the same length.
        Tools.Arraycopy(Natvarmap_idx, 0, newidx, 0, Natvarmap_num);
        int[] newvars = new int[newsize];
        for (int i = 0, ilim = Natvarmap_num; i < ilim; ++i) newvars[i] = Natvarmap_Var[i];

        Natvarmap_idx = newidx;
        Natvarmap_Var = newvars;
      }
    }

    /// <summary>
    /// Reserves num contiguous native variables and returns the first index, appending to the task
    /// only when the spare tail is too short.
    /// </summary>
    private int Task_alloc_vars(int num)
    {
      if (Task_vars_allocated - Task_vars_used < num)
      {
        // The task grows by 1000 when the shortfall is under 1000, else by exactly num. With 1000
        // allocated, 990 used and num 30, the shortfall is 20, so 1000 are appended, 990 is
        // returned and 1020 are used.
        int _ = (num + Task_vars_used - Task_vars_allocated < 1000) ? 1000 : num;
        Task_append_var(_);
        Task_vars_allocated += _;
      }
      // The reserved block always starts at the previous used count, so successive calls give
      // adjacent blocks.
      int _pos = Task_vars_used;
      Task_vars_used += num;
      return _pos;
    }
    #endregion
  }
}
