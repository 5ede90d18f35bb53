/*
 * Maps a linear-domain model variable onto native solver variables, in one of two ways. Either a
 * fixed array built up front is used, or a map creates a native variable the first time an element
 * is instantiated. Inst is the only place in this class where that creation happens, and in map
 * mode Set_values, Make_continuous and Make_integer go through it, so touching an element also
 * allocates it. Values and Dual_values read the model's solution arrays by the same
 * element-to-native lookup, and fill elements never created with a domain value or zero.
 * FlushNames pushes element names to the native variables and runs again after new allocations.
 */
using System;

namespace evnerel
{
  namespace fusion
  {
    public class LinearVariable : ModelVariable
    {
      /// <summary>
      /// Cleared by the array form of Inst when it creates a native variable, so the next
      /// FlushNames also names the new ones; set once names are written.
      /// </summary>
      private bool Names_flushed;
      private LinearDomain Dom;
      // Mapping all/visible variables to native
      // When native_idxs != null, then idxmap == null and Native_idxs has full length (shape.size())
      // When native_idxs == null, then idxmap != null, and idxmap is populated on demand
      private int[]   Nativeidxs;           
      /// <summary>
      /// Keys are element linear indexes in Shape_p; values are the native indexes returned by
      /// Model.Append_linearvar.
      /// </summary>
      private Utils.IntMap Idxmap;
      
      /// <summary>
      /// Constructor for a copy in another model: the index array is duplicated with Array.Clone
      /// and the map through its own Clone, while the domain object is shared by reference.
      /// </summary>
      private LinearVariable(LinearVariable v, Model m) :
        base(v,m)
      {
        Nativeidxs = v.Nativeidxs == null ? null : (int[])v.Nativeidxs.Clone();
        Idxmap = v.Idxmap != null ? v.Idxmap.Clone() : null; 
        Dom = v.Dom;Names_flushed = v.Names_flushed;
      }

      protected internal LinearVariable(Model model_, String name_, LinearDomain dom_,
                                        Set shape_p, // Variable shape
                                        int[] nativeidxs_, // Native variables supporting the variable (if non-null)
                                        long varid_)
        : 
        base(model_,name_,shape_p,varid_)
      {
        Nativeidxs = nativeidxs_;
        // Only one of the two lookups is set: with no native array, elements are created on demand
        // through Idxmap.
        if (nativeidxs_ == null)
          Idxmap = new Utils.IntMap();
        else
          Idxmap = null;
        Dom = dom_;
        Names_flushed = false;
      }
      public override Utils.StringBuffer ElementDesc(long index,Utils.StringBuffer sb)
      {
        ElementName(index,sb);
        Dom.DomainToString(index,sb);
        return sb;
      }
      public override  void ElementName(long index,Utils.StringBuffer sb) {
        // An unnamed variable prints as _ so the element still gets a readable label.
        sb.A(Name.Length == 0 ? "_" : Name).
          A("[").A(Shape_p.IndexToString(index)).A("] ");        
      }
      protected internal override  void FlushNames() {
        // Anonymous variables are never named. In array mode every element is named by its
        // position i; in map mode only elements already created through Inst get names.
        if (!Names_flushed && Name.Length > 0) {
          if (Nativeidxs != null) {            
            for (int i = 0,n = Nativeidxs.Length; i < n; ++i)
              Model.Varname(Nativeidxs[i],Name.Length==0 ? "" : new Utils.StringBuffer().A(Name).A("[").A(Shape_p.Getname(i)).A("]").ToString());
          }
          else {
            long[] keys = Idxmap.Keys();
            int[] vals = Idxmap.Values();
            for (int i = 0,n = keys.Length; i < n; ++i) 
              Model.Varname(vals[i],new Utils.StringBuffer().A(Name).A("[").A(Shape_p.Getname(keys[i])).A("]").ToString());
          }
          Names_flushed = true;
        }
      }

      /// <summary>
      /// Positions from first_idx up to but not including last_idx are read from index, shifted by
      /// index_offset, and written from dst_offset on. For first_idx 4, last_idx 7, index_offset 4
      /// and dst_offset 10, it reads index[0..2] and fills dst_nindex[10..12]. The sub-index arrays
      /// are not touched here.
      /// </summary>
      override public void Inst(long[] index, int first_idx, int last_idx, long index_offset,
                                long dst_offset, int[] dst_nindex, int[] dst_nsubi, int[] dst_nsubj) {
        if (Nativeidxs != null) {
          for (int idx=first_idx, idx_end=last_idx; idx < idx_end; ++idx)
            {
              dst_nindex[(int)(dst_offset+idx-first_idx)] = Nativeidxs[(int)index[(int)(idx - index_offset)]];
            }
          return;
        }
        else {
          for (int idx=first_idx, idx_end=last_idx; idx < idx_end; ++idx)
            {
              // On the first reference to an element, a native variable is appended with the
              // domain key and that element's right-hand side, recorded in the map, and names are
              // marked stale. Later references reuse the stored native index.
              if (!Idxmap.HasItem(index[(int)(idx-index_offset)]))
                {
                  int idxrefnew = Model.Append_linearvar(this,index[(int)(idx-index_offset)],Dom.Key,Dom.Get_rhs_item(index[(int)(idx-index_offset)]));
                  Idxmap.SetItem(index[(int)(idx-index_offset)],idxrefnew);
                  dst_nindex[(int)(dst_offset+idx-first_idx)] = idxrefnew;
                  Names_flushed = false;
                }
              else
                {
                  dst_nindex[(int)(dst_offset+idx-first_idx)] = Idxmap.GetItem(index[(int)(idx-index_offset)]);
                }
            }
        }
      }

      /// <summary>
      /// Single-element form of Inst, which writes the native index to nindex[offset]; Set_values
      /// uses it one element at a time.
      /// </summary>
      override public void Inst(long index,long offset,int[] nindex, int[] nsubi, int[] nsubj) {       
        if (Nativeidxs != null) {
          nindex[(int)offset] = Nativeidxs[(int)index];
          return;
        }
        else {
          if (!Idxmap.HasItem(index))
            {
              int idxrefnew = Model.Append_linearvar(this,index,Dom.Key,Dom.Get_rhs_item(index));
              Idxmap.SetItem(index,idxrefnew);
              nindex[(int)offset] = idxrefnew;
              return;
            }
          else
            nindex[(int)offset] = Idxmap.GetItem(index);
        }
      }

      /// <summary>
      /// Walks the strided block from start with IndexCounter. The element count n is the product
      /// of nsize, so nsize {2,3} gives 6 entries in target[offset..offset+5]. Each entry is slx
      /// minus sux of its native variable; elements never created in map mode get 0.
      /// </summary>
      private void Dual_values(long start,int[] nsize, long[] strides,int offset, double[] target) 
      { 
        long n = 1;
        
        int rank = strides.Length; IndexCounter idxc = new IndexCounter(start,nsize,strides);
        double[] slx,sux;
        
        slx = Model.GetSolution_slx(SolutionType.Default);
        sux = Model.GetSolution_sux(SolutionType.Default); 
        for (int i=0,n_=rank; i < n_; i++) n *= nsize[i];
        
        if (Nativeidxs != null) {
          for (long i=0,n_=n; i < n_; i++)
            {
              int idx = Nativeidxs[(int)idxc.Get()];
              target[i+offset] = slx[idx]-sux[idx];
              idxc.Inc();            
            }
         
        }
        else {
          for (int i=0,n_=(int)n; i < n_; ++i)
            {
              if (Idxmap.HasItem(idxc.Get())) {
                int idx = Idxmap.GetItem(idxc.Get());
                target[offset+i] = slx[idx]-sux[idx];
              }
              else
                target[offset+i] = 0.0;
              idxc.Inc();          
            } 
        }      
      }

      /// <summary>
      /// Index-list form of the dual read: target[offset+i] takes the value for idxs[i], with 0 for
      /// elements not yet created.
      /// </summary>
      private void Dual_values(long[] idxs,int offset,double[] target) 
      { 
        double[] slx,sux;        
        slx = Model.GetSolution_slx(SolutionType.Default);
        sux = Model.GetSolution_sux(SolutionType.Default);  
        if (Nativeidxs != null) {
          for (int i=0,n=idxs.Length; i < n; ++i)
            {
              int idx = Nativeidxs[(int)idxs[i]];
              target[offset+i] = slx[idx]-sux[idx];
            }
        }
        else { 
          for (int i=0,n=idxs.Length; i < n; ++i)
            {
              if (Idxmap.HasItem(idxs[i])) {
                int idx = Idxmap.GetItem(idxs[i]);
                target[offset+i] = slx[idx] - sux[idx];
              }
              else
                target[offset+i] = 0.0;
            }  
        }
      }

      /// <summary>
      /// Only primal values are stored; a dual request does nothing. Native indexes for the strided
      /// block are gathered in counter order and passed with the values to Model.SetSolution_xx.
      /// </summary>
      override public void Set_values(long start, int[] nsize, long[] strides,int offset, double[] val,bool primal) {  
        if (primal) {
          long n=1;        
          int rank = strides.Length; IndexCounter idxc = new IndexCounter(start,nsize,strides);        
          for (int i=0,n_=rank; i < n_; ++i) n *= nsize[i];
          if (Nativeidxs != null) { 
            int nnz = Nativeidxs.Length;             
            int[] indexes;
            {int t = 0,s = 0; indexes = new int[Math.Max(n-t,0)]; for (long j_ = t; j_ < n; ++j_){indexes[s] = Nativeidxs[(int)idxc.Next()]; s++;}}
            double[] valuesh;
            // With offset 0 the caller's array is passed directly without a copy; otherwise the n
            // values starting at val[offset] are copied out first.
            if (offset > 0) {int t = 0,s = 0; valuesh = new double[Math.Max(n-t,0)]; for (long j_ = t; j_ < n; ++j_) {valuesh[s] = val[(int)(offset+j_)]; s++;}} else valuesh = val;
            Model.SetSolution_xx(indexes,valuesh);
            return;
          }
          else {
            // Map mode goes through Inst, so any element without a native variable is created
            // before its value is set.
            int[] insindexes = new int[n]; 
            for (long i=0,n_=n; i < n_; ++i)
              {
                 Inst(idxc.Next(),i,insindexes,null,null); 
              }          
            double[] valueh;
            {int t = 0,s = 0; valueh = new double[Math.Max(n-t,0)]; for (long j=t; j < n; ++j) {valueh[s] = val[(int)(offset+j)]; s++;}}
            Model.SetSolution_xx(insindexes,valueh); 
          }
        }
        
      }

      /// <summary>
      /// Index-list form: val[i] is the value for idxs[i], with no offset into val.
      /// </summary>
      override public void Set_values(long[] idxs,double[] val,bool primal) {
        if (primal) {
          if (Nativeidxs != null) {
            int[] insert;
            {int t = 0,s = 0; insert = new int[Math.Max(idxs.Length-t,0)]; for (int j_ = t; j_ < idxs.Length; ++j_){insert[s] = Nativeidxs[(int)idxs[j_]]; s++;}}
            double[] valh;            
            {int t = 0,s = 0; valh = new double[Math.Max(idxs.Length-t,0)]; for (int j_ = t; j_ < idxs.Length; ++j_){valh[s] = val[j_]; s++;}}            
            Model.SetSolution_xx(insert,valh);
          }
          else
            {
              int[] insert = new int[idxs.Length];
              for (int i = 0,n = idxs.Length; i < n; i++) 
                Inst(idxs[i],i,insert,null,null);
              
              int t = 0;
              int s = 0;
              int n_1 = idxs.Length;
              double[] tmp = new double[Math.Max(n_1-t,0)];

              for (int j = t; j < n_1; j++){ tmp[s] = val[j]; s++; };
              double[] valh = tmp;
              Model.SetSolution_xx(insert,valh);
            }
        }
      }
      /// <summary>
      /// Dual requests go to Dual_values. Primal values come from the default solution's xx array
      /// through the same element-to-native lookup.
      /// </summary>
      override public void Values(long start,int[] nsize, long[] strides, int offset, double[] target, bool primal) {
        if (!primal) Dual_values(start,nsize,strides,offset,target);
        else {
          long n = 1;      
          int rank = strides.Length; IndexCounter idxc = new IndexCounter(start,nsize,strides);           
          double[] value = Model.GetSolution_xx(SolutionType.Default);
          for (int i = 0,n_ = rank; i < n_; ++i)
            n *= nsize[i];
          if (Nativeidxs != null) {
            
            for (long i = 0,n_ = n; i < n_; ++i) 
	      {
		target[(int)(i + offset)] = value[Nativeidxs[(int)idxc.Get()]];
		idxc.Inc();
	      }
          } else {
            // Elements never created take their domain right-hand side when the primal status is
            // optimal, near-optimal, feasible or near-feasible, and 0 otherwise. The status is
            // read once for the whole block.
            SolutionStatus sst = Model.GetPrimalSolutionStatus();
            
            for (int i = 0,n_ = (int)n; i < n_; ++i) {
              if (Idxmap.HasItem(idxc.Get()))
                {
                  target[offset+i] = value[Idxmap.GetItem(idxc.Get())];
                }
              else if (sst == SolutionStatus.Optimal || sst == SolutionStatus.NearOptimal || 
                       sst == SolutionStatus.Feasible || sst == SolutionStatus.NearFeasible)
               
                target[offset+i] = Dom.Get_rhs_item(idxc.Get());
              else
		target[offset+i] =  0.0;
              idxc.Inc();             
            }
          }
        }
      }
      /// <summary>
      /// Marks the given elements continuous in the native task. In map mode Inst runs first and
      /// creates any missing element so it can be flagged.
      /// </summary>
      override public void Make_continuous(long[] idxs) { 
        if (Nativeidxs != null) {
          Model m = GetModel();
          int[] inp = new int[idxs.Length];
          {int t = 0,s = 0; inp = new int[Math.Max(idxs.Length-t,0)]; for (int j_=t; j_ < idxs.Length; ++j_) {inp[s] = Nativeidxs[(int)idxs[j_]]; s++;}}
          m.Task_var_putcontlist(inp);            
        }
        else { 
          int[] inp = new int[idxs.Length];
          Inst(idxs,0,idxs.Length,0,0,inp,null,null);
          GetModel().Task_var_putcontlist(inp);
        }        
      }
      /// <summary>
      /// Same as Make_continuous, but sets the integer flag on the native variables.
      /// </summary>
      override public void Make_integer(long[] idxs) {
        if (Nativeidxs != null) {
          Model m = GetModel();
          int[] inp;
          {int t = 0,s = 0; inp = new int[Math.Max(idxs.Length-t,0)]; for (int j_=t; j_ < idxs.Length; ++j_) {inp[s] = Nativeidxs[(int)idxs[j_]]; s++;}}
          m.Task_var_putintlist(inp);            
        }
        else { 
          int[] inp = new int[idxs.Length];
          Inst(idxs,0,idxs.Length,0,0,inp,null,null);
          GetModel().Task_var_putintlist(inp);
        }        
      }
      /// <summary>
      /// Index-list counterpart of the strided Values, with the same fallback for elements never
      /// created.
      /// </summary>
      override public void Values(long[] idxs,int offset, double[] target, bool primal) {
        if (!primal) Dual_values(idxs,offset,target);
        else {     
          double[] value = Model.GetSolution_xx(SolutionType.Default);         
          if (Nativeidxs != null) {
            for (int i = 0,n_ = idxs.Length; i < n_; ++i)
              {              
                target[offset+i] = value[Nativeidxs[(int)idxs[i]]];
              }
          }
          else {
            SolutionStatus sst = Model.GetPrimalSolutionStatus();
            for (int i = 0,n_ = idxs.Length; i < n_; ++i) 
              {
                if (Idxmap.HasItem(idxs[i])) {
                  target[offset+i] = value[Idxmap.GetItem(idxs[i])];
                }
                else if (sst == SolutionStatus.Optimal || sst == SolutionStatus.NearOptimal ||
                         sst == SolutionStatus.Feasible || sst == SolutionStatus.NearFeasible)
                  target[offset+i] = Dom.Get_rhs_item(idxs[i]);
                else
                  target[offset+i] = 0.0;
              }        
          }
        }
      }
      
      /// <summary>
      /// Copies this variable into model m through the copy constructor.
      /// </summary>
      override protected internal ModelVariable Clone(Model m) {return new LinearVariable(this,m);}
      
    }
  }
}
