/*
 * Holds a symmetric Dim-by-Dim matrix of linear-domain variables in which only the lower triangle
 * is backed by native solver variables; each mirrored upper entry resolves to the same native
 * variable as its lower partner. Tril_idx folds a full row-major index into its lower-triangle
 * full index, which keys the lazily filled map. Tril_lin_idx gives the packed lower-triangle
 * position, which indexes a prebuilt native array. In map mode Inst creates native variables on
 * first reference, and Values, Set_values, Make_continuous and Make_integer all route element
 * indexes through one of the two folds. Dual values are slx minus sux per native variable.
 */
using System;

namespace evnerel
{
  namespace fusion
  {
    public class SymLinearVariable : ModelVariable, SymmetricVariable
    {
      /// <summary>
      /// Side length: the shape is Dim x Dim, and elements use the row-major index i*Dim+j.
      /// </summary>
      private int Dim;
      private bool Names_flushed;
      private SymmetricLinearDomain Dom;
      /// <summary>
      /// When set, this is indexed by packed lower-triangle position, so it needs Dim*(Dim+1)/2
      /// entries; for Dim 3 the positions run from 0 to 5.
      /// </summary>
      private int[] Nativeidxs;
      /// <summary>
      /// Keyed by the lower-triangle full index from Tril_idx, so for Dim 3 elements (0,2) and
      /// (2,0) share key 6.
      /// </summary>
      private Utils.IntMap Idxmap;
      
      protected internal SymLinearVariable(SymLinearVariable v, Model m) : 
        base(v,m)
      {
        Nativeidxs = v.Nativeidxs == null ? null : (int[])v.Nativeidxs.Clone();
        Idxmap = v.Idxmap != null ? v.Idxmap.Clone() : null; 
        Dom = v.Dom; 
        Dim = v.Dim;
        Names_flushed = v.Names_flushed;
      }
      /// <summary>
      /// Only one lookup is used: without a native array, elements are created on demand and
      /// recorded in Idxmap.
      /// </summary>
      protected internal SymLinearVariable(Model model,string name,SymmetricLinearDomain dom,
                                           int dim,
                                           int[] nativeidxs,long varid) :
        base(model,name,Set.Make(dim,dim),varid)
      {
        Nativeidxs = nativeidxs;
        Idxmap     = Nativeidxs == null ? new Utils.IntMap() : null;
        Dom = dom;
        Dim = dim;
        Names_flushed = false;
      }

      /// <summary>
      /// Renders as SymLinearVariable( ('name',d0,d1) ), leaving out the quoted name when it is
      /// empty.
      /// </summary>
      public override String ToString() { 
        Utils.StringBuffer sb = new Utils.StringBuffer();
        sb.A("SymLinearVariable( (");
        if (Name.Length > 0) sb.A("'").A(Name).A("',");
        sb.A(Shape_p.Dim(0));
        for (int i=1,n=Shape_p.Nd; i < n; ++i)
          sb.A(",").A(Shape_p.Dim(i));
        sb.A(") )");
        return sb.ToString();   
      }

      protected internal override  void FlushNames() {
        if (!Names_flushed && Name.Length > 0) {
          if (Nativeidxs != null) {            
            // Walks only the lower triangle. idxi is the packed position into Nativeidxs, and idxg
            // is the full row-major index used to build the element name. For Dim 3, row 2 column
            // 1 gives idxi 4 and idxg 7.
            for (int i_1 = 0,n_1 = Dim; i_1 < n_1; i_1++)
              for (int j = 0,n_2 = i_1+1; j < n_2; j++)
                { 
                    int idxi = i_1*(i_1+1)/2+j; 
                    int idxg = i_1*Dim+j;
                    Model.Varname(Nativeidxs[idxi],Name.Length==0 ? "" : new Utils.StringBuffer().A(Name).A("[").A(Shape_p.Getname(idxg)).A("]").ToString());
                }
          }
          else {
            // Map mode names only lower-triangle elements already created through Inst.
            for (int i = 0,n = Dim; i < n; ++i)
              for (int j = 0,n2 = i+1; j < n2; ++j)
                {
                    int idx = i*Dim+j;
                    if (Idxmap.HasItem(idx))
                        if (Name.Length > 0)
                            Model.Varname(Idxmap.GetItem(idx),new Utils.StringBuffer().A(Name).A("[").A(Shape_p.Getname(idx)).A("]").ToString());       
                }
          }
          Names_flushed = true;
        }
      }
      /// <summary>
      /// Each index is folded to its lower-triangle key before lookup, so asking for an upper
      /// element reuses or creates the variable of its mirror. A new variable gets the domain key
      /// and the right-hand side of the folded index, and names are marked stale.
      /// </summary>
      override public void Inst(long[] index, int first_idx, int last_idx, long index_offset, long dst_offset, int[] dst_nindex, int[] dst_nsubi, int[] dst_nsubj) {
        if (Nativeidxs != null) {
          for (int idx=first_idx,idx_end=last_idx; idx < idx_end; ++idx)
            {
              dst_nindex[(int)(dst_offset+idx-first_idx)] = Nativeidxs[(int)Tril_lin_idx(index[idx]-index_offset)];
            }
          return;
        }
        else {
          for (int idx=first_idx,idx_end=last_idx; idx < idx_end; ++idx)
            {
              long idx_it   = Tril_idx(index[idx]-index_offset);
              if (!Idxmap.HasItem(idx_it))
                {
                  int idxrefnew = Model.Append_linearvar(this,idx_it,Dom.Key,Dom.Get_rhs_item(idx_it));
                  Idxmap.SetItem(idx_it,idxrefnew);
                  dst_nindex[(int)(dst_offset+idx-first_idx)] = idxrefnew;
                  Names_flushed = false;
                }
              else
                {
                  dst_nindex[(int)(dst_offset+idx-first_idx)] = Idxmap.GetItem(idx_it);
                }
            }
        }
      }

      /// <summary>
      /// Both folds are computed up front: the packed one serves array mode and the full one serves
      /// map mode. For Dim 3 and index 5 (row 1, column 2), the packed fold is 4 and the full fold
      /// is 7.
      /// </summary>
      override public void Inst(long index_,long offset,int[] nindex,int[] nsubi,int[] nsubj)  {
        long idx_it_1 = Tril_lin_idx(index_);
        long idx_it   = Tril_idx(index_);
        if (Nativeidxs != null) {
          nindex[(int)offset] = Nativeidxs[(int)idx_it_1];
          return;
        }
        else {
          if (!Idxmap.HasItem(idx_it))
            {
              int idxrefnew = Model.Append_linearvar(this,idx_it,Dom.Key,Dom.Get_rhs_item(idx_it));
              Idxmap.SetItem(idx_it,idxrefnew);
              nindex[(int)offset] = idxrefnew;
              return;
            }
          else
            nindex[(int)offset] = Idxmap.GetItem(idx_it);
        }
      }
      
      /// <summary>
      /// Strided dual read, where n is the product of nsize. Each entry is slx minus sux of the
      /// native variable for the element's lower-triangle fold; elements with no native variable in
      /// map mode get 0.
      /// </summary>
      private void Dual_values(long start,int[] nsize, long[] strides,int offset, double[] target) 
      { 
        long n = 1;
        
        int rank = strides.Length; IndexCounter idxc = new IndexCounter(start,nsize,strides);
        double[] slx,sux;
        slx = Model.GetSolution_slx(SolutionType.Default);
        sux = Model.GetSolution_sux(SolutionType.Default); 
        for (int i=0,n_=rank; i < n_; i++) n *= nsize[i];         
        if (Nativeidxs != null) 
          {
            for (long i=0,n_=n; i < n_; i++)
              {
                int idx = Nativeidxs[(int)Tril_lin_idx(idxc.Get())]; 
                target[i+offset] = slx[idx]-sux[idx];
                idxc.Inc(); 
              }
            
          }
        else 
          {    
            Model.GetPrimalSolutionStatus();
            for (int i=0,n_=(int)n; i < n_; i++)
              {
                if (Idxmap.HasItem(Tril_idx(idxc.Get())))
                  {
                    int idx = Idxmap.GetItem(Tril_idx(idxc.Get()));
                    target[offset+i] = slx[idx] - sux[idx];
                  } else target[offset+i] = 0.0;
                idxc.Inc(); 
              }
          }
      }
      /// <summary>
      /// Index-list form of the dual read, with the same folding and zero fill.
      /// </summary>
      private void Dual_values(long[] idxs,int offset,double[] target) 
      { 
        double[] slx,sux;
        slx = Model.GetSolution_slx(SolutionType.Default);
        sux = Model.GetSolution_sux(SolutionType.Default);  
        if (Nativeidxs != null) 
          {
            for (int i=0,n=idxs.Length; i < n; i++)
              {
                int idx = Nativeidxs[(int)Tril_lin_idx(idxs[i])];
                target[offset+i] = slx[idx]-sux[idx];
              }
          }
        else 
          { 
            Model.GetPrimalSolutionStatus();
            for (int i=0,n=idxs.Length; i < n; i++)
              {
                if (Idxmap.HasItem(Tril_idx(idxs[i])))
                  {
                    int idx = Idxmap.GetItem(Tril_idx(idxs[i]));
                    target[offset+i] = slx[idx] - sux[idx];
                  } else target[offset+i] = 0.0;
              }
          }
      }
      /// <summary>
      /// Only primal values are stored. In array mode, indexes in the strided block are folded to
      /// packed positions; in map mode Inst resolves each element and creates it where needed.
      /// </summary>
      override public void Set_values(long start,int[] nsize,long[]strides,int offset,double[] val,bool primal)   {      
        if (primal)
          {
            long n = 1;       
            int rank = strides.Length; IndexCounter idxc = new IndexCounter(start,nsize,strides);       
            for (int i=0,n_ = rank; i < n_; ++i) n *= nsize[i];
            if (Nativeidxs != null)
              {
                int  nnz = Nativeidxs.Length;              
                int[] valinsert;
                {int t = 0,s = 0; valinsert = new int[Math.Max(n-t,0)]; for (long j_ = t; j_ < n; j_++){valinsert[s] = Nativeidxs[(int)Tril_lin_idx(idxc.Next())]; s++;}} 
                double[] valh;                
                // With offset 0, val is handed over as is; otherwise the n values starting at
                // val[offset] are copied.
                if (offset > 0) {int t = 0,s = 0; valh = new double[Math.Max(n-t,0)]; for (long j_=t; j_ < n; j_++){valh[s] = val[(int)(offset+j_)]; s++;};} else valh = val;                  
                Model.SetSolution_xx(valinsert,valh);
                return;
              }
            else
              {
                int[] putinsert = new int[n]; 
                for (long i=0,n_=n; i < n_; ++i)
                  {
                    Inst(idxc.Next(),i,putinsert,null,null); 
                  }
                double[] valh;
                {int t = 0,s = 0; valh = new double[Math.Max(n-t,0)]; for (long j = t; j < n; ++j){ valh[s] = val[(int)(offset+j)]; s++; }}
                Model.SetSolution_xx(putinsert,valh);
              }    
          }     
      }
      /// <summary>
      /// Index-list form: val[i] is the value for idxs[i]. An element and its mirror target the
      /// same native variable.
      /// </summary>
      override public void Set_values(long[] idxs,double[] val,bool primal) {
        if (primal)
          {
            if (Nativeidxs != null)
              {
                int[] insert; 
                {int t = 0,s = 0; insert = new int[Math.Max(idxs.Length-t,0)]; for (int j_ = t; j_ < idxs.Length; ++j_){insert[s] = Nativeidxs[(int)Tril_lin_idx(idxs[j_])]; s++; }}
                double[] valh;
                {int t = 0,s = 0; valh = new double[Math.Max(idxs.Length-t,0)]; for (int j_ = t; j_ < idxs.Length; ++j_){valh[s] = val[j_]; s++; }}
                Model.SetSolution_xx(insert,valh);
              }
            else
              {
                int[] insert = new int[idxs.Length];
                for (int i = 0,n = idxs.Length; i < n; i++) 
                  Inst(idxs[i],i,insert,null,null);
                Model.SetSolution_xx(insert,val);
              }
          }
      }
      
      /// <summary>
      /// Primal reads fold each element to its lower-triangle variable, so the values come out
      /// symmetric. In map mode, elements never created take the domain right-hand side of the
      /// folded index when the primal status is optimal, near-optimal, feasible or near-feasible,
      /// and 0 otherwise. The status test is done once, outside the loop.
      /// </summary>
      override public void Values(long start,int[] nsize,long[] strides,int offset,double[] target,bool primal) {
        if (primal)
          {
            long n = 1;    
            int rank = strides.Length; IndexCounter idxc = new IndexCounter(start,nsize,strides);             
            double[] value = Model.GetSolution_xx(SolutionType.Default);          
            for (int i=0,n_=rank; i < n_; ++i) n *= nsize[i];
            if (Nativeidxs != null)
              {
                for (long i=0,n_=n; i < n_; ++i)
                  {                   
                    target[(int)(i+offset)] = value[Nativeidxs[(int)Tril_lin_idx(idxc.Get())]];
                    idxc.Inc();
                  }
              }
            else
              {
                SolutionStatus sst = Model.GetPrimalSolutionStatus();              
                if (sst == SolutionStatus.Optimal || sst == SolutionStatus.NearOptimal ||
                    sst == SolutionStatus.Feasible || sst == SolutionStatus.NearFeasible)
                  for (int i=0,n_=(int)n; i < n_; ++i)
                    {
                      if (Idxmap.HasItem(Tril_idx(idxc.Get()))) {
                        target[offset+i] =  value[Idxmap.GetItem(Tril_idx(idxc.Get()))];
                      }
                      else {
                        target[offset+i] =  Dom.Get_rhs_item(Tril_idx(idxc.Get()));
                      }
                      idxc.Inc();              
                    }
                else           
                  {
                    for (int i=0,n_=(int)n; i < n_; ++i)
                      {
                        if (Idxmap.HasItem(Tril_idx(idxc.Get()))) {
                          target[offset+i] =  value[Idxmap.GetItem(Tril_idx(idxc.Get()))];
                        }
                        else 
                          target[offset+i] =  0.0;
                        idxc.Inc();              
                      }
                  }  
              }       
          }     
        else {
          Dual_values(start,nsize,strides,offset,target);
        }
      }
      /// <summary>
      /// Index-list form of the primal read, with the same folding and fallback; dual requests go
      /// to Dual_values.
      /// </summary>
      override public void Values(long[] idxs,int offset,double[] target,bool primal)  {   
        if (primal)
          {     
            double[] value = Model.GetSolution_xx(SolutionType.Default); 
            if (Nativeidxs != null) {
              for (int i=0,i_=idxs.Length; i < i_; ++i)
                {                
                  target[offset+i] = value[Nativeidxs[(int)Tril_lin_idx(idxs[i])]];
                }
              return;
            }
            else {
              SolutionStatus sst = Model.GetPrimalSolutionStatus();
              if (sst == SolutionStatus.Optimal || sst == SolutionStatus.NearOptimal || 
                  sst == SolutionStatus.Feasible || sst == SolutionStatus.NearFeasible)
                for (int i=0,n_=idxs.Length; i < n_; ++i)
                  {
                    long propidx = idxs[i];
                    if (Idxmap.HasItem(Tril_idx(propidx))) {
                      target[offset+i] = value[Idxmap.GetItem(Tril_idx(propidx))];
                    } else {
                      target[offset+i] = Dom.Get_rhs_item(Tril_idx(propidx));
                    }
                  }
              else
                for (int i=0,n_=idxs.Length; i < n_; ++i)
                  {
                    long propidx = idxs[i];
                    if (Idxmap.HasItem(Tril_idx(propidx))) {
                      target[offset+i] = value[Idxmap.GetItem(Tril_idx(propidx))];
                    }
                    else
                      target[offset+i] = 0.0;
                  }
            }       
          }
        else Dual_values(idxs,offset,target);
      }

      /// <summary>
      /// Flags native variables continuous; an element and its mirror resolve to the same native
      /// variable. Map mode first creates missing ones through Inst.
      /// </summary>
      override public void Make_continuous(long[] idxs) { 
        if (Nativeidxs != null) {
          Model m = GetModel();
          int[] inp;
          {int t = 0,s = 0; inp = new int[Math.Max(idxs.Length-t,0)]; for (int j_ = t; j_ < idxs.Length; ++j_){ inp[s] = Nativeidxs[(int)Tril_lin_idx(idxs[j_])]; s++; }}
          m.Task_var_putcontlist(inp);
        }
        else { 
          int[] inp = new int[idxs.Length];
          Inst(idxs,0,idxs.Length,0,0,inp,null,null);
          GetModel().Task_var_putcontlist(inp);
        }
      }

      /// <summary>
      /// Integer counterpart of Make_continuous, with the same index folding.
      /// </summary>
      override public void Make_integer(long[] idxs) {
        if (Nativeidxs != null) {
          Model m = GetModel();
          int[] inp;
          {int t = 0,s = 0; inp = new int[Math.Max(idxs.Length-t,0)]; for (int j_ = t; j_ < idxs.Length; ++j_){ inp[s] = Nativeidxs[(int)Tril_lin_idx(idxs[j_])]; s++; }}
          m.Task_var_putintlist(inp);
        }
        else {
          int[] inp = new int[idxs.Length];
          Inst(idxs,0,idxs.Length,0,0,inp,null,null);
          GetModel().Task_var_putintlist(inp);
        }
      }

      /// <summary>
      /// Maps the row-major index idx=i*Dim+j to the lower-triangle element: entries above the
      /// diagonal (j&gt;i) are transposed, and others are returned unchanged. For Dim 3, idx 5 (row
      /// 1, column 2) becomes 7 (row 2, column 1).
      /// </summary>
      private long Tril_idx(long idx) { 
        long i = idx / Dim;
        long j = idx % Dim;
        if (j > i) {
          return j*Dim+i;
        }
        else
          return idx;
      }

      /// <summary>
      /// Packed row-major lower-triangle position: row r starts at r*(r+1)/2, so element (r,c) with
      /// c&lt;=r sits at r*(r+1)/2+c, and upper elements use their transpose. For Dim 3, idx 5 and
      /// idx 7 both give 3+1=4.
      /// </summary>
      private long Tril_lin_idx(long idx) {
        long i = idx / Dim;
        long j = idx % Dim; 
        if (j > i) {
          return j*(j+1)/2+i;
        }
        else
          return i*(i+1)/2+j;
      }

      /// <summary>
      /// Copies into model m via the copy constructor, which clones the index array and the map.
      /// </summary>
      override protected internal ModelVariable Clone(Model m) { return new SymLinearVariable(this,m); }
    }
  }
}
