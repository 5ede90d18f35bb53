/*
 * Represents a symmetric Dim-by-Dim model variable over a range domain that stores only the lower
 * triangle. Each row-major index (i,j) is folded to its mirror with row >= column before lookup.
 * Native solver indexes come either from a preset packed array addressed by Tril_lin_idx, or from
 * a map keyed by the folded index whose entries Inst creates on first use through
 * Model.Append_rangedvar. The value, dual, integrality and naming methods all resolve indexes
 * through these two mappings, so (i,j) and (j,i) always reach the same solver variable. Creating
 * an entry clears Names_flushed, so the next FlushNames also names the new entries.
 */
namespace evnerel.fusion {
  using System;

public class  SymRangedVariable : ModelVariable, SymmetricVariable
{
    /// <summary>
    /// Side length of the square shape, so full row-major indexes run from 0 to Dim*Dim-1.
    /// </summary>
    protected internal int Dim;
    private bool Names_flushed;
    /// <summary>
    /// When non-null, holds the native index of each lower-triangle entry at its packed position
    /// Tril_lin_idx, which needs Dim*(Dim+1)/2 slots. The main constructor sets exactly one of this
    /// field and Idxmap.
    /// </summary>
    private int[] Nativeidxs;
    private RangeDomain Dom;
    /// <summary>
    /// Lazy mode only: maps a folded full index (a Tril_idx result) to the native variable id
    /// created for it.
    /// </summary>
    private evnerel.fusion.Utils.IntMap Idxmap;

    /// <summary>
    /// Deep copy
    /// </summary>
    protected  internal SymRangedVariable(SymRangedVariable v, Model m) :   base(v, m)
    {
      // The index array is cloned so the copy owns its own array; Dom is shared by reference.
      this.Nativeidxs = ((v.Nativeidxs)!=null?(int[])(((int[])v.Nativeidxs.Clone())):null);
      this.Idxmap     = v.Idxmap ==null ? null : v.Idxmap.Clone();
      this.Dom        = v.Dom;
      this.Dim        = v.Dim;
      this.Names_flushed  = v.Names_flushed;
    }
    
    protected  internal SymRangedVariable(Model model_, string name_, RangeDomain dom_, int dim, int[] nativeidxs_, long varid_) :
    base(model_, name_,Set.Make(dim, dim), varid_)
    
    {
        this.Dim          = dim;
        this.Nativeidxs   = nativeidxs_;
        // With no preset native indexes, variables are created on demand, so an empty map is
        // needed to record them.
        if (nativeidxs_==null) { this.Idxmap = new evnerel.fusion.Utils.IntMap(); } else { Idxmap = null; }
        this.Dom          = dom_;
        this.Names_flushed = false;
    }
    
    /// <summary>
    /// For a variable named X with Dim 3 this yields "RangedVariable('X',3,3) )"; the name part is
    /// omitted when Name is empty.
    /// </summary>
    public override string ToString()
    {
      evnerel.fusion.Utils.StringBuffer sb = new evnerel.fusion.Utils.StringBuffer(); sb.A("RangedVariable(");
      if (Name.Length>0) { sb.A("\'").A(Name).A("\',"); }
      sb.A(Shape_p.Dim(0));
      for (int d =  1; d < Shape_p.Nd; ++d) sb.A(",").A(Shape_p.Dim(d));
      sb.A(") )");
      return sb.ToString();
    }/* toString */
    
    
    /// <summary>
    /// Sends names to the model only once per batch of variables; an empty Name skips everything
    /// and leaves the flag false.
    /// </summary>
    protected  internal override void FlushNames() {
        if (!Names_flushed && Name.Length > 0) {
          if (Nativeidxs!=null) {
        // Visits all Dim*Dim full indexes but names only those with Tril_idx(i)==i (row >=
        // column), so each packed variable is named once; for Dim 2 that is indexes 0, 2 and 3.
        for (int i =  0; i < Dim * Dim; ++i)
            if (Tril_idx(i) == i) Model.Varname(Nativeidxs[(int)Tril_lin_idx(i)], new evnerel.fusion.Utils.StringBuffer().A(Name).A("[").A(Shape_p.Getname(i)).A("]").ToString());
      } else {
        // In lazy mode only the variables created so far are named, and since keys are already
        // folded, names always use the lower-triangle position.
        long[] keys = Idxmap.Keys();
        int[]   vals = Idxmap.Values();
        for (int i =  0; i < keys.Length; ++i)
            Model.Varname(vals[i], new evnerel.fusion.Utils.StringBuffer()
            .A(Name).A("[").A(Shape_p.Getname(keys[i])).A("]").ToString());
      }
      Names_flushed = true;
        }
    }
    
    
    /// <summary>
    /// Resolves index_[first_idx..last_idx), each shifted down by index_offset, into native ids
    /// written to dst_nindex from dst_offset onward; dst_nsubi and dst_nsubj are not used.
    /// </summary>
    public override void Inst(long[] index_,
        int first_idx, int last_idx,
        long index_offset,
        long dst_offset,int[] dst_nindex, int[] dst_nsubi,int[] dst_nsubj)
    {
      if (Nativeidxs != null) {
        for (int i =  first_idx; i < last_idx; ++i)
            dst_nindex[     dst_offset + i - first_idx] = Nativeidxs[(int)(this.Tril_lin_idx(index_[i] - index_offset))];
      } else {
        for (int i =  first_idx; i < last_idx; ++i)
        {
          long idx = Tril_lin_idx(index_[i] - index_offset);
          long idx2 = Tril_idx(index_[i] - index_offset);
          // The first request for either (i,j) or (j,i) creates the variable with the domain
          // bounds at the folded position; later requests for the mirror reuse it.
          if (!Idxmap.HasItem(idx2))
          {
            var id_ = Model.Append_rangedvar(this, idx2, Dom.Get_lb_item(idx2), Dom.Get_ub_item(idx2));
            
            Idxmap.SetItem(idx2,id_);
            dst_nindex[dst_offset + i - first_idx] = id_;
            // The new variable has no name yet, so FlushNames must run again.
            Names_flushed = false;
          }
          else
          {
            dst_nindex[dst_offset + i - first_idx] = Idxmap.GetItem(idx2);
          }
        }
      }
    }
    
    
    
    public override void Inst(long index_, 
        long offset, 
        int[] nindex,int[] nsubi,int[] nsubj)
    {
        // Rejects any index outside [0, Dim*Dim) with IndexError before folding.
        if (index_ < 0 || index_ >= Shape_p.Size) throw new evnerel.fusion.IndexError("Index out of bounds");
        long idx = Tril_lin_idx(index_);
        long idx2 = Tril_idx(index_);
        if (Nativeidxs !=null) {
            nindex[offset] = Nativeidxs[(int)idx]; 
        } else {
          if (!Idxmap.HasItem(idx2)) {
            SymRangedVariable this_ = this; var id_ = Model.Append_rangedvar(this_, idx, Dom.Get_lb_item(idx2), Dom.Get_ub_item(idx2));
            
            Idxmap.SetItem(idx2,id_);
            nindex[offset] = id_;
            Names_flushed = false;
        } else {
            nindex[offset] = Idxmap.GetItem(idx2);
          }
      }
    }
    
    
    
    /// <summary>
    /// Fills target[offset..offset+size) with upper-bound duals (sux) for a strided block. size is
    /// the product of nsize, so nsize {2,3} gives 6 entries, and the IndexCounter yields each full
    /// index from start.
    /// </summary>
    protected internal virtual void Dual_u(long start, int[] nsize, long[] strides, int offset, double[] target) {
        long size = 1;
        int nd = strides.Length;
        IndexCounter cnt = new IndexCounter(start, nsize, strides);
        
        double[] _su = this.Model.GetSolution_sux(SolutionType.Default);
        for (int i =  0; i < nd; ++i) size *= nsize[i];
      if (Nativeidxs!=null) {
        for (long i =  0; i < size; ++i) {
        int idx = Nativeidxs[(int)(this.Tril_lin_idx(cnt.Get()))];
        target[i + offset] = _su[idx];
        cnt.Inc();
        }
      } else {
        // The primal status is read once because it decides the fallback for entries that have no
        // solver variable.
        SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
        for (int i =  0; i < (int)size; ++i)  
        {
          long lidx = Tril_idx(cnt.Get());
          if (Idxmap.HasItem(lidx))
          {
            int idx = (int)Idxmap.GetItem(lidx);
            target[offset + i] = _su[idx];
          }
          else
          {
            // An unmapped entry has no solver slot to read, so the value comes from the status:
            // the domain's upper bound when the primal status is optimal, feasible or a near
            // variant of these, otherwise 0.0.
            if (psol == SolutionStatus.Optimal ||
                psol == SolutionStatus.NearOptimal ||
                psol == SolutionStatus.Feasible ||
                psol == SolutionStatus.NearFeasible)
            {
              target[offset + i] = Dom.Get_ub_item(lidx);
            }
            else
            {
              target[offset + i] = 0.0;
            }
          }
          cnt.Inc();
        }
      }
    }      
    
    
    
    /// <summary>
    /// List form of Dual_u: target[offset+i] receives the sux value for idxs[i], with the same
    /// fallback for entries not yet created.
    /// </summary>
    protected internal virtual void Dual_u(long[] idxs, int offset, double[] target) {
        
        double[] _su = Model.GetSolution_sux(SolutionType.Default);
        if (Nativeidxs != null) {
            for (int i =  0; i < idxs.Length; ++i) 
            { 
                int idx = (int)Nativeidxs[(int)Tril_lin_idx(idxs[i])];
                target[offset + i] 
                  = _su[idx];
            }
        } else {
            SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
            for (int i =  0; i < idxs.Length; ++i)  {
            long lidx = Tril_idx(idxs[i]);
                if (Idxmap.HasItem(lidx))
                {
                    int idx = Idxmap.GetItem(lidx);
                    target[offset + i] = _su[idx];
                }
                else
                {
                    if (psol == SolutionStatus.Optimal ||
                        psol == SolutionStatus.NearOptimal ||
                        psol == SolutionStatus.Feasible ||
                        psol == SolutionStatus.NearFeasible)
                    {
                      target[offset + i] = Dom.Get_ub_item( lidx);
                    }
                    else
                    {
                      target[offset + i] = 0.0;
                    }
                }
            }
        }
    }



    /// <summary>
    /// Same traversal as the strided Dual_u, but reads lower-bound duals (slx); entries without a
    /// solver variable still fall back on the upper bound or 0.0.
    /// </summary>
    protected internal virtual void Dual_l(long start, int[] nsize, long[] strides, int offset, double[] target) {
      long size = 1;
      int nd = strides.Length;
      IndexCounter cnt = new IndexCounter(start, nsize, strides);
    
      double[] _sl = this.Model.GetSolution_slx(SolutionType.Default);
      for (int i =  0; i < nd; ++i) size *= nsize[i];
      if (Nativeidxs != null) {
        for (long i =  0; i < size; ++i)  {
        int idx = (int)(this.Nativeidxs[(int)Tril_lin_idx(cnt.Get())]);
        target[i + offset] = _sl[idx];
        cnt.Inc();
        }
      } else {
        SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
        for (int i =  0; i < (int)size; ++i) 
        {
          long lidx = Tril_idx(cnt.Get());
          if (Idxmap.HasItem(lidx))
          {
            int idx = (int)Idxmap.GetItem(lidx);
            target[offset + i] = _sl[idx];
          }
          else
          {
            if (psol == SolutionStatus.Optimal ||
                psol == SolutionStatus.NearOptimal ||
                psol == SolutionStatus.Feasible ||
                psol == SolutionStatus.NearFeasible)
            {
              target[offset + i] = Dom.Get_ub_item(lidx);
            }
            else
            {
              target[offset + i] = 0.0;
            }
          }
          cnt.Inc();
        }
      }
    }

    /// <summary>
    /// List form of Dual_l; Tril_idx is recomputed at each use in the lazy branch.
    /// </summary>
    protected internal virtual void Dual_l(long[] idxs, int offset, double[] target) {
        double[] _sl = Model.GetSolution_slx(SolutionType.Default);
        if (Nativeidxs != null) {
            for (int i =  0; i < idxs.Length; ++i) 
            {
            int idx = (int)(this.Nativeidxs[(int)Tril_lin_idx(idxs[i])]);
                target[offset + i]    
                  =  _sl[idx];
            }
        } else {
            SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
            for (int i =  0; i < idxs.Length; ++i) {
                if (Idxmap.HasItem(Tril_idx(idxs[i])))
                {
                  int idx = Idxmap.GetItem(Tril_idx(idxs[i]));
                    target[offset + i] = _sl[idx];
                }
                else
                {
                    if (psol == SolutionStatus.Optimal ||
                        psol == SolutionStatus.NearOptimal ||
                        psol == SolutionStatus.Feasible ||
                        psol == SolutionStatus.NearFeasible)
                    {
                        target[offset + i] = Dom.Get_ub_item(Tril_idx(idxs[i]));
                    }
                    else
                    {
                        target[offset + i] = 0.0;
                    }
                }
            }
        }
    }



    
    /// <summary>
    /// Writes slx minus sux per entry, so slx 2.5 and sux 1.0 give 1.5. Values calls this when a
    /// dual result is requested.
    /// </summary>
    private void Dual_values(long start, int[] nsize, long[] strides, int offset, double[] target) {
      long size = 1;       int nd = strides.Length;
      IndexCounter cnt = new IndexCounter(start, nsize, strides);      
      double[] _sl = this.Model.GetSolution_slx(SolutionType.Default); double[] _su = this.Model.GetSolution_sux(SolutionType.Default);
      for (int i =  0; i < nd; ++i) size *= nsize[i];
    
      if (Nativeidxs != null) 
      { 
        for (long i =  0; i < size; ++i)  {
          int idx = (int)(this.Nativeidxs[(int)Tril_lin_idx(cnt.Get())]);
          target[i + offset] = _sl[idx] - _su[idx];
          cnt.Inc();
        }
      } else {
        // Unmapped entries use the same status-based fallback as the single-sided dual methods.
        SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
        for (int i =  0; i < (int)size; ++i) {
          if (Idxmap.HasItem(Tril_idx(cnt.Get())))
          {
            int idx = Idxmap.GetItem(Tril_idx(cnt.Get()));
            target[offset + i] = _sl[idx] - _su[idx];
          }
          else
          {
            if (psol == SolutionStatus.Optimal ||
                psol == SolutionStatus.NearOptimal ||
                psol == SolutionStatus.Feasible ||
                psol == SolutionStatus.NearFeasible)
            {
              target[offset + i] = Dom.Get_ub_item(Tril_idx(cnt.Get()));
            }
            else
            {
              target[offset + i] = 0.0;
            }
          }
          cnt.Inc();
        }
      }
    }
    
    /// <summary>
    /// List form of Dual_values with the same slx minus sux rule and fallback.
    /// </summary>
    private void Dual_values(long[] idxs, int offset, double[] target) {
      double[] _sl = Model.GetSolution_slx(SolutionType.Default);
      double[] _su = Model.GetSolution_sux(SolutionType.Default);
      if (Nativeidxs != null)
      {
        for (int i =  0; i < idxs.Length; ++i) 
        {
            int idx = (int)(this.Nativeidxs[(int)Tril_lin_idx(idxs[i])]);
            target[offset + i]  
              =  _sl[idx] 
              -  _su[idx];
        }
      }
      else
      {
        SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
        for (int i =  0; i < idxs.Length; ++i) {
          if (Idxmap.HasItem(Tril_idx(idxs[i])))
          {
            int idx = Idxmap.GetItem(Tril_idx(idxs[i]));
            target[offset + i] = _sl[idx] - _su[idx];
          }
          else
          {
            if (psol == SolutionStatus.Optimal ||
                psol == SolutionStatus.NearOptimal ||
                psol == SolutionStatus.Feasible ||
                psol == SolutionStatus.NearFeasible)
            {
              target[offset + i] = Dom.Get_ub_item(Tril_idx(idxs[i]));
            }
            else
            {
              target[offset + i] = 0.0;
            }
          }
        }
      }
    }
    
    
    
    /// <summary>
    /// Only primal values are stored; a call with primal false does nothing.
    /// </summary>
    public override void Set_values(long start, int[] nsize, long[] strides, int offset, double[] val, bool primal) {
      if (primal) {
            long size = 1; int nd = strides.Length;
            IndexCounter cnt = new IndexCounter(start, nsize, strides);
            for (int i =  0; i < nd; ++i) size *= nsize[i];
            
            if (Nativeidxs != null) {
              // Mirror indexes in the block map to the same native index, so both values go to one
              // solver slot.
              int[] indexes = new int[size];
              for (long x =  0; x < size; ++x) 
                indexes[x] = Nativeidxs[(int)Tril_lin_idx(cnt.Next())];
              
              double[] xtmp;
              // With a positive offset the block slice is copied out; with offset 0, val is passed
              // directly and may be longer than size.
              if (offset > 0) {
                xtmp = new double[size];
                for (long x =  0; x < size; ++x) xtmp[x] = val[offset + x];
              } else {
                xtmp = val;
              }
              this.Model.SetSolution_xx(indexes, xtmp);
            } else {
              int[] indexes = new int[size];          
              // Calling Inst here creates any missing variable, so every value has a solver index
              // to go to.
              for (long i =  0; i < size; ++i) Inst(cnt.Next(), i, indexes, null, null);
              double[] xtmp = new double[size];
              for (long i =  0; i < size; ++i) xtmp[i] = val[offset + i];
              this.Model.SetSolution_xx(indexes, xtmp);
            }
      }
    } /* Set values */
    
    /// <summary>
    /// val[i] is paired with idxs[i]; only primal values are stored.
    /// </summary>
    public override void Set_values(long[] idxs, double[] val, bool primal) {
      if (primal)
      {
        if (Nativeidxs != null) {
          double[] ux = new double[idxs.Length];
          // This local shadows the field of the same name, so the field must be reached through
          // this.
          int[] Nativeidxs = new int[idxs.Length];
          for (int i =  0; i < idxs.Length; ++i) {
            ux[i] = val[i];
            Nativeidxs[i] = this.Nativeidxs[(int)Tril_lin_idx(idxs[i])];
          }
          
          Model.SetSolution_xx(Nativeidxs, ux);
        } else {
          int[] indexes = new int[(int)idxs.Length];
          for (long i =  0; i < idxs.Length; ++i) 
            Inst(idxs[i], i, indexes, null, null);
          
          double[] slx = new double[(int)idxs.Length];
          for (int i =  0; i < idxs.Length; ++i) 
            slx[i] = val[(int)i];
          
          Model.SetSolution_xx(indexes, slx);
        }
      }
    }
    
    
    /// <summary>
    /// Primal requests read the xx solution through the index mapping; dual requests go to
    /// Dual_values.
    /// </summary>
    public override void Values(long start, int[] nsize, long[] strides, int offset, double[] target, bool primal)
    {
      if (primal) 
      {
        long size = 1;        int nd = strides.Length;
        IndexCounter cnt = new IndexCounter(start, nsize, strides);
        double[] x = Model.GetSolution_xx(SolutionType.Default);
        
        for (int i =  0; i < nd; ++i) size *= nsize[i];
        
        if (Nativeidxs != null)
        {
          for (long i =  0; i < size; ++i) 
          {
            target[i + offset] = x[this.Nativeidxs[(int)Tril_lin_idx(cnt.Get())]];
            cnt.Inc();
          } 
        }
        else
        {
          SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
          for (int i =  0; i < (int)size; ++i) {
            if (Idxmap.HasItem(Tril_idx(cnt.Get())))
            {
              target[offset + i] = x[Idxmap.GetItem(Tril_idx(cnt.Get()))];
            }
            else
            {
              // An entry never instantiated reports the domain's lower bound under an optimal or
              // feasible status (near variants included), otherwise 0.0.
              if (psol == SolutionStatus.Optimal || psol == SolutionStatus.Feasible || psol == SolutionStatus.NearOptimal || psol == SolutionStatus.NearFeasible)
              {
                target[offset + i] = this.Dom.Get_lb_item( Tril_idx(cnt.Get()));
              }
              else
              {
                target[offset + i] = 0.0;
              }
            }
            cnt.Inc();
          }
          
        }
      } else {
        Dual_values(start, nsize, strides, offset, target);
      }
    }
    
    
    public override void Values(long[] idxs, int offset, double[] target, bool primal)
    {
      if (primal)
      {
        double[] x = Model.GetSolution_xx(SolutionType.Default);
        if (Nativeidxs!=null) {
          for (int i =  0; i < idxs.Length; ++i) 
            target[offset + i] = x[Nativeidxs[(int)Tril_lin_idx(idxs[i])]];
        } else {
          SolutionStatus psol = this.Model.GetPrimalSolutionStatus();
          // The status is tested once; the lower-bound fallback applies only in this branch, and
          // the other branch writes 0.0 for unmapped entries.
          if (psol == SolutionStatus.Optimal || psol == SolutionStatus.NearOptimal || psol == SolutionStatus.Feasible || psol == SolutionStatus.NearFeasible)
          {
            for (int i =  0; i < idxs.Length; ++i)
            {
              long predvar  = (idxs[i]);
              if (Idxmap.HasItem(Tril_idx(predvar)))
              {
                target[offset + i] = x[Idxmap.GetItem(Tril_idx(predvar))];
              }
              else
              {
                target[offset + i] = this.Dom.Get_lb_item(predvar);
              }
            }
          }
          else
          {
            for (int i =  0; i < idxs.Length; ++i)
            {
              if (Idxmap.HasItem(Tril_idx(idxs[i])))
              {
                target[offset + i] = x[Idxmap.GetItem(Tril_idx(idxs[i]))];
              }
              else
              {
                target[offset + i] = 0.0;
              }
            }
          }
        }
      }
      else
      {
        Dual_values(idxs, offset, target);
      }
    } /* end Values */
    
    
    /// <summary>
    /// Folds a full index onto the lower triangle by swapping row and column when column &gt; row.
    /// With Dim 3, index 1 (0,1) becomes 3 (1,0), and index 3 is returned unchanged.
    /// </summary>
    private long Tril_idx(long idx) { 
      long i = (idx / (long)Dim);
      long j = (idx % (long)Dim);
      if (j > i) return (j * (long)Dim + i); else return idx;
    } /* tril_idx */


    /// <summary>
    /// Packed row-major position of the lower-triangle entry, using row*(row+1)/2 + column after
    /// ordering the pair. With Dim 3, index 5 (1,2) and index 7 (2,1) both give 4; (2,2) gives 5,
    /// the last of Dim*(Dim+1)/2 = 6 slots.
    /// </summary>
    private long Tril_lin_idx(long idx) { 
      long i = (idx / (long)Dim);
      long j = (idx % (long)Dim);
      if (j > i) return ((j * ((long)j+1)) / 2 + i); else  return ((i * (i+1)) / 2 + j);
    } /* tril_lin_idx */

    
    
    
    /// <summary>
    /// Maps each full index to its native id and marks those solver variables continuous. In lazy
    /// mode the range Inst creates missing variables first; with zero offsets, w2[i] matches
    /// idxs[i].
    /// </summary>
    public override void Make_continuous(long[] idxs) {
      if (Nativeidxs != null) {
        Model mod = GetModel();
        int[] nidxs = new int[idxs.Length];
        for (int i =  0; i < idxs.Length; ++i) nidxs[i] = Nativeidxs[(int)Tril_lin_idx(idxs[i])];
        mod.Task_var_putcontlist(nidxs);
        return;
      } else {
        int[] w2 = new int[(int)idxs.Length]; 
        Inst(idxs, 0, (int)idxs.Length,
             0,0,w2,null,null);
               
        GetModel().Task_var_putcontlist(w2);
        return;
      }
    }
    
    /// <summary>
    /// Same mapping as Make_continuous, but marks the solver variables as integer.
    /// </summary>
    public override void Make_integer(long[] idxs) {
      if (Nativeidxs != null) {
        int[] nidxs = new int[idxs.Length];
        Model mod = GetModel();
        for (int i =  0; i < idxs.Length; ++i) nidxs[i] = Nativeidxs[(int)Tril_lin_idx(idxs[i])];
        mod.Task_var_putintlist(nidxs);
        return;
      } else {
        int[] w2 = new int[(int)idxs.Length]; 
        Inst(idxs, 
             0,
             (int)idxs.Length, 0,0,
             w2,null,null);
        GetModel().Task_var_putintlist(w2);
    return;
      }
    }

    /// <summary>
    /// Copies this variable into model m through the copy constructor.
    /// </summary>
    protected internal override ModelVariable Clone(Model m) {
        return new SymRangedVariable(this, m);
    }
}

}
