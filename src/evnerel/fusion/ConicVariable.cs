namespace evnerel.fusion{
  using evnerel.fusion.Utils;

  /// <summary>
  /// Defines an n-dimensional array of conic variables. The shape of the variable can be assigned during construction, but the actual
  /// conic domain is constrained on the model.
  /// </summary>
  public class ConicVariable: ModelVariable {

    // Indexes of the variables in the solver task.
    private int[] Nativeidxs;
    private QConeDomain Dom;
    private int Numcone,Conesize;

    // Index of the first conic constraint that this variable is a part of.
    private int Coneidx;

    private bool Names_flushed;

    private ConicVariable(ConicVariable v, Model m) : base(v,m) {
      Dom = v.Dom;
      Coneidx = v.Coneidx;
      Conesize = v.Conesize;
      Numcone = v.Numcone;
      // Native indexes are deep-copied so the clone never shares the array with the source. Dom is
      // shared.
      Nativeidxs = ( v.Nativeidxs!=null ? new int[v.Nativeidxs.Length] : null);
      if (v.Nativeidxs != null) {
        for (int i = 0; i < v.Nativeidxs.Length; ++i) Nativeidxs[i] = v.Nativeidxs[i];
      }
      Names_flushed = v.Names_flushed;
    }


    protected internal ConicVariable(Model model_, string name_, QConeDomain dom_, Set shape_p, int [] nativeidxs_, int conesize_, int firstcone_, int numcone_, long varid_):
    base(model_,name_,shape_p,varid_) {
      Dom = dom_;
      Conesize = conesize_;
      Coneidx = firstcone_;
      Numcone = numcone_;
      Nativeidxs = nativeidxs_;
      Names_flushed = false;
    }


    public override string ToString() {
      StringBuffer csb = new StringBuffer();
      csb.A("ConicVariable( ");
      if (Name.Length > 0)
        csb.A("'").A(Name).A("',");

      csb.A("(");
      csb.A(Shape_p.Dim(0));
      for (int i = 1;i < Shape_p.Nd; ++i) {
        csb.A(",").A(Shape_p.Dim(i));
      }
      csb.A(") )");

      return csb.ToString();
    }

    public override StringBuffer ElementDesc(long index,StringBuffer sb) {
      ElementName(index,sb);
      Dom.DomainToString(index,sb);
      return sb;
    }
    public override void ElementName(long index,StringBuffer sb) {
      sb.A(( Name.Length==0 )?"_":Name).A("[").A(Shape_p.IndexToString(index)).A("] ");
    }

    protected internal override void FlushNames() {
      if (!Names_flushed && Name.Length > 0) {
        // Names are sent once, as Name[elementname]. Unnamed variables never send names, and
        // Names_flushed stays false so a name set later is still written.
        for (int i = 0;i < Nativeidxs.Length; ++i) {
          this.Model.Varname(Nativeidxs[i],
            new StringBuffer().A(Name).A("[").A(Shape_p.Getname(i)).A("]").ToString());
        }
        Names_flushed = true;
      }
    }

    /// <summary>
    /// Instance a numerical constraint for a part of this variable which is defined for specific set of elements.
    /// </summary>
    public override void Inst(long[] index,int first_idx,int last_idx,
        long index_offset,
        long dst_offset,int[] dst_nindex,int[] dst_nsubi,int[] dst_nsubj) {
      if (Nativeidxs != null) {
        for (int i = first_idx;i < last_idx; ++i)
          dst_nindex[(int)(dst_offset+(i-first_idx))] = Nativeidxs[(int)index[(int)(i-index_offset)]];
      }
    }

    /// <summary>
    /// Instance a numerical constraint for a part of this variable which is defined for a specific element.
    /// </summary>
    public override void Inst(long index,
        long offset,int[] nindex,int[] nsubi,int[] nsubj) {
      // The bounds check uses the native index count, and a failure raises IndexError.
      if (index < 0 || index >= Nativeidxs.Length)
        throw new IndexError("Index out of bounds");

      nindex[(int)offset] = Nativeidxs[(int)index];
    }


    /// <summary>
    /// Set the value of the primal solution for a part of this variable.
    /// </summary>
    public override void Set_values(long start,int[] nsize,long[] strides, int offset, double [] val, bool primal) {
      // Only primal values are stored. A call with primal false does nothing.
      if (primal) {
        long size = 1;
        int rank = strides.Length;
        IndexCounter ic = new IndexCounter(start,nsize,strides);

        for (int i = 0;i < rank; ++i)
          size *= nsize[i];

        // A negative product of the sizes is clamped to an empty selection.
        int[] nidx = new int[size > 0 ? size : 0];
        for (long i = 0; i < size; ++i)
          nidx[i] = Nativeidxs[(int)ic.Next()];

        double [] nval;
        // With offset 0, val is passed through without copying. It may then be longer than the
        // size.
        if (offset > 0) {
          nval = new double[size > 0 ? size : 0];
          for (long i = 0; i < size; ++i)
            nval[i] = val[offset + i];
        } else {
          nval = val;
        }

        this.Model.SetSolution_xx(nidx,nval);
      }
    }

    public override void Set_values(long[] idxs,double[] val, bool primal) {
      if (primal) {
        int len = idxs.Length;

        int[] nidx = new int[len];
        for (int i = 0; i < len; ++i)
          nidx[i] = Nativeidxs[(int)idxs[i]];

        double [] nval = new double[len];
        for (int i = 0; i < len; ++i)
          nval[i] = val[i];

        this.Model.SetSolution_xx(nidx,nval);
      }
    }

    /// <summary>
    /// Get the values of the solution (primal/dual) for a part of this variable.
    /// </summary>
    public override void Values(long start, int [] nsize, long[] strides, int offset, double[] target, bool primal) {
      long size = 1;
      int rank = strides.Length;
      IndexCounter ic = new IndexCounter(start,nsize,strides);

      // Primal reads xx and dual reads snx. Both are indexed by native variable index.
      double[] vals = ( (primal)? this.Model.GetSolution_xx(SolutionType.Default) : this.Model.GetSolution_snx(SolutionType.Default));

      for (int i = 0;i < rank; ++i)
        size *= nsize[i];

      for (long i = 0;i < size; ++i) {
        // Get reads the current position and Inc moves the counter forward, in the same row-major
        // walk that Next does in Set_values.
        target[offset+i] = vals[Nativeidxs[(int)ic.Get()]];
        ic.Inc();
      }

    }

    public override void Values(long[] idxs, int offset, double [] target, bool primal) {
      double [] vals = ( (primal)? this.Model.GetSolution_xx(SolutionType.Default) : this.Model.GetSolution_snx(SolutionType.Default));

      for (int i = 0;i < idxs.Length; ++i) {
        target[offset+i] = vals[Nativeidxs[(int)idxs[i]]];
      }
    }

    /// <summary>
    /// Set the variable to be continuous.
    /// </summary>
    /// <param name="idxs">List of original locations in this variable (relative the to first one)</param>
    public override void Make_continuous(long[] idxs) {
      Model m = GetModel();

      // Positions relative to this variable are mapped to native indexes before being sent to the
      // task.
      int[] idx = new int[0 + idxs.Length];
      {int k=0; for(int i = 0;i < idxs.Length;++i,++k){idx[k] = Nativeidxs[(int)idxs[i]];}}
      m.Task_var_putcontlist(idx);
    }

    /// <summary>
    /// Make the given set of elements integer.
    /// </summary>
    /// <param name="idxs">Indexes of elements that should be integer</param>
    public override void Make_integer(long[] idxs) {
      Model m = GetModel();

      int[] idx = new int[0 + idxs.Length];
      {int k=0; for(int i = 0;i < idxs.Length;++i,++k){idx[k] = Nativeidxs[(int)idxs[i]];}}
      m.Task_var_putintlist(idx);
    }



    /// <summary>
    /// Obtain the native solver index of the variable at a given location in the array.
    /// </summary>
    protected internal virtual int Get_variable_index(int idx) {
      if (idx >= Nativeidxs.Length)
        throw new IndexError("Variable index out of range");
      return Nativeidxs[idx];
    }

    protected internal override ModelVariable Clone(Model m) { return new ConicVariable(this,m); }

  }

}
