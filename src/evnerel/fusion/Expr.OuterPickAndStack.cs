/*
 * Builds new affine expressions from existing ones in three ways: outer products of a one-column
 * variable with a constant vector, picking elements of an expression by index, and stacking
 * several operands along an axis. Every result is a new Expr in the same packed form the code
 * reads from its inputs: per-instance term ranges in a pointer array, the variable indices and
 * coefficients of those terms, optional constants, a shape, and, for sparse results, the linear
 * indices of the instances that are present. The outer-product entry points check shapes and pass
 * the constant data to the private Outer_ builders. The Pick methods turn indexes into linear
 * positions for Pick_. The Vstack, Hstack and Stack overloads only wrap doubles with ConstTerm and
 * variables with AsExpr before calling Stack_ with axis 0, 1 or one the caller chooses.
 */
using System;
using System.Collections.Generic;
using evnerel.fusion.Utils;

namespace evnerel.fusion 
{

  public sealed partial class Expr : Expression 
  {
    /// <summary>
    /// Forms the outer product of v with the single column of m, with shape (vdim, m.Dimi) and
    /// entry (i,k) equal to v[i]*m[k]. A variable of shape (n) or (n,1) is accepted as a vector.
    /// Any other variable shape, or a matrix with more than one column, raises DimensionError.
    /// </summary>
    public static Expression Outer (Variable v, Matrix m) {
      // The nested test accepts either a 1-D variable or a 2-D one whose second dimension is 1.
      if (v.Shape().Nd != 1)
        if (v.Shape().Nd != 2 || v.Shape().Dim(1) != 1)
          throw new DimensionError("Variable argument must be one-dimensional");
      if (m.Dimj != 1)
        throw new DimensionError("Constant matrix must be a column-vector");

      Matrix mm = m; 
      // A dense column passes all of its values and no index list.
      if (mm is DenseMatrix)
      {
        DenseMatrix mm2 = (DenseMatrix)mm;
        // dim equals a.Length here, which sends Outer_ down its dense path, where the null sub is
        // never read.
        return Expr.Outer_(v,v.Shape().Dim(0),mm2.Data,null,mm2.Data.Length,false);
      }
      else
      {
        Matrix mm2 = mm;
        // A sparse column passes only its nonzeros, and subi holds their row positions, which
        // become the column index of each product entry. dim stays at Dimi so the result keeps its
        // full width. For example, a 4-row column with nonzeros at rows 1 and 3 gives a.Length 2,
        // sub [1,3] and dim 4.
        int[] subi = new int[m.NumNonzeros()];
        int[] subj = new int[mm2.NumNonzeros()];
        double[] cof = new double[mm2.NumNonzeros()];
        mm2.GetDataAsTriplets(subi,subj,cof);

        return Expr.Outer_(v,v.Shape().Dim(0),cof,subi,mm2.Dimi,false);
      }
    }

    /// <summary>
    /// Outer product of a with the transpose of v: shape (a.Length, vdim), entry (k,i) = a[k]*v[i].
    /// The transpose flag selects this orientation.
    /// </summary>
    public static Expression Outer (double[] a, Variable v)
    {
      if (v.Shape().Nd != 1)
        if (v.Shape().Nd != 2 || v.Shape().Dim(1) != 1)
          throw new DimensionError("Variable argument must be one-dimensional");

      return Outer_(v,v.Shape().Dim(0),a,null,a.Length,true);
    }

    /// <summary>
    /// Outer product of v with the transpose of a: shape (vdim, a.Length), entry (i,k) = v[i]*a[k].
    /// </summary>
    public static Expression Outer (Variable v, double[] a)
    {
      if (v.Shape().Nd != 1)
        if (v.Shape().Nd != 2 || v.Shape().Dim(1) != 1)
          throw new DimensionError("Variable argument must be one-dimensional");

      return Outer_(v,v.Shape().Dim(0),a,null,a.Length,false);
    }

    /// <summary>
    /// Outer product of a general expression, passed in its packed parts, with the constant vector
    /// a, whose entries sit at positions sub of a length-dim vector. Each source instance, with
    /// terms eptrb[k] to eptrb[k+1], is copied once per entry of a, and its coefficients and
    /// constant are scaled by that entry. The expression runs along the first axis unless transpose
    /// is set, in which case the shape is (dim, edim). sub is read for every entry, so it must be
    /// non-null and hold a.Length elements.
    /// </summary>
    private static Expression Outer_(int edim,
                                    long[] eptrb, long[] esubj, double[] ecof,double[] ebfix, 
                                    long[] einst, Variable[] ex,
                                    double[] a, int[] sub, int dim, bool transpose) {
      Set tm = (!transpose) ? Set.Make(edim,dim) :  Set.Make(dim,edim);
      // A null einst means all edim instances are present, so they are numbered 0 to edim-1
      // explicitly and the same loops serve dense and sparse inputs.
      if (einst == null) einst = Tools.Range(0L, (long)edim);
      // The sizes count one full copy of the instances and terms per entry of a. The result is
      // always sparse in form, because tinstsubj is always filled.
      int inst_len = a.Length*einst.Length;
      int nz_len   = a.Length*esubj.Length;
      
      long[]   tptrb = new long[inst_len+1];
      long[]   tsubj =  new long[nz_len];
      double[] tcof  = new double[nz_len]; 
      double[] tbfix = (ebfix != null) ? new double[inst_len] : null;
      long[]   tinstsubj = new long[inst_len];

      // tnz is the total term count, read from the last pointer. The transposed branch copies
      // exactly this many terms for each entry of a.
      int tnz = (int)eptrb[eptrb.Length-1];


      // The non-transposed order is instance-major: source instance k under entry j gets linear
      // index einst[k]*dim+sub[j]. For example, dim 4, einst [0,2] and sub [1,3] give indices 1,
      // 3, 9 and 11, which are ascending when both inputs are.
      if (!transpose)
      {
        long inst_c = 0;
        long nz_c = 0; 
        for (int inst=0,iend = einst.Length; inst < iend; ++inst)
        {
          // ninst is the term count of the source instance, and every copy made from that instance
          // has the same count.
          long ninst = eptrb[inst+1]-eptrb[inst];
          for (int j=0,jend=a.Length; j < jend; ++j)
          {
            tinstsubj[(int)inst_c] = einst[inst]*dim+sub[j];
            // Pointers are cumulative, so each new instance starts where the previous one ended
            // and spans ninst terms.
            tptrb[inst_c+1] = tptrb[inst_c] + ninst;
            ++inst_c;
            for (long p=eptrb[inst],pend=eptrb[inst+1]; p < pend; ++p)
            {
              tsubj[(int)nz_c] = esubj[(int)p];
              tcof[(int)nz_c]  = ecof[(int)p]*a[j];
              ++nz_c;
            }
          }
        }

        // Constants follow the same instance-major order as the loop above, so tbfix[n] belongs to
        // the n-th instance written.
        if (tbfix != null)
        {
          int inst_ptr = 0;
          for (int inst=0, iend = einst.Length; inst < iend; ++inst)
            for (int j=0, jend=a.Length; j < jend; ++j)
            {
              tbfix[inst_ptr] =  a[j]* ebfix[inst]; 
              ++inst_ptr;
            }
        }
      }
      else
      {
        // The transposed order is entry-major: the whole expression is copied once per entry of a,
        // and instance k under entry j gets index sub[j]*edim+einst[k]. For example, edim 3, einst
        // [0,2] and sub [1] give indices 3 and 5.
        long inst_c = 0;
        long nz_c = 0; 
        for (int j=0,jend=a.Length; j < jend; ++j)
        {
          double aa = a[j];
          // The whole term array is copied in instance order, so the pointers built below line up
          // with it without any per-instance copying.
          Tools.Arraycopy(esubj,0,tsubj,nz_c,tnz);
          for (int k=0,kend=tnz; k < kend; ++k)
            tcof[nz_c+k] = ecof[k]*aa;
          for (int inst=0,iend=einst.Length; inst < iend; ++inst)
          {
            long ninst = eptrb[inst+1]-eptrb[inst];
            // Row sub[j] and column einst[inst] in the (dim, edim) shape, giving row-major linear
            // order.
            tinstsubj[inst_c] = sub[j]*edim+einst[inst];
            tptrb[inst_c+1]  = tptrb[inst_c] + ninst;

            ++inst_c;
          }
          // Moves past one full block so the next entry's copy starts right after this one.
          nz_c += tnz;
        }

        // Constants are also entry-major, matching the instance order of the transposed loop.
        if (tbfix != null)
        {
          int inst_ptr = 0;
          for (int j=0, jend=a.Length; j < jend; ++j)
          {
            double aa = a[j];
            for (int inst=0, iend=einst.Length; inst < iend; ++inst)
            {
              tbfix[inst_ptr] =  ebfix[inst]*aa; 
              ++inst_ptr;
            }
          }
        }
      }

      // The result keeps the input variable list ex, because only coefficients change, not which
      // variables are referenced.
      return new Expr(tptrb,ex,tsubj,tcof,tbfix,tm,tinstsubj);
    }

    /// <summary>
    /// Builds the outer product of a variable with the constant a directly, without a source
    /// expression. Every result instance holds exactly one term, variable element i with
    /// coefficient a[j], and has no constant. When dim equals a.Length, a is a full vector, sub is
    /// not read, and the result is dense in row-major order. Otherwise a holds only the entries at
    /// positions sub of a length-dim vector, and each instance's linear index is recorded.
    /// </summary>
    private static Expression Outer_(Variable v,
                                     int vdim,
                                     double[] a, int[] sub, int dim,bool transpose) {
      // The variable runs along the rows unless transpose is set, which makes a run along the
      // rows.
      Set tm = (!transpose) ? Set.Make(vdim,dim) : Set.Make(dim,vdim);
      // With one term per instance, every array has a.Length*vdim slots and ptrb is simply 0,1,2
      // and so on. For example, vdim 2 and a [3,5] give ptrb [0,1,2,3,4], subj [0,0,1,1] and cof
      // [3,5,3,5].
      long[] proxy_ptrb = new long[a.Length*vdim+1];
      long[] proxy_subj = new long[a.Length*vdim];
      double[] proxy_cof = new double[a.Length*vdim];
      double[] proxy_bfix = null;
      // A null instance list marks a dense result, in which instance n is the n-th element in
      // row-major order.
      long[] proxy_instsubj = (dim==a.Length) ? null : (new long[a.Length*vdim]);

      if (dim==a.Length) {
        long instptr = 0;
        // Rows follow the variable and columns follow a, so row-major order puts i in the outer
        // loop and j in the inner one.
        if (!transpose) {
          for (int i=0, iend=vdim; i < iend; ++i) {
            for (int j=0, jend=dim; j < jend; ++j) {
              proxy_ptrb[instptr+1] = instptr+1;
              proxy_subj[(int)instptr] = i;
              proxy_cof[(int)instptr] = a[j];
              ++instptr;
            }
          }
        } else {
          // When transposed, rows follow a and columns follow the variable, so the loop nesting
          // flips while each entry (i,j) is still a[i]*v[j].
          for (int i=0, iend=dim; i < iend; ++i) {
            for (int j=0, jend=vdim; j < jend; ++j) {
              proxy_ptrb[instptr+1] = instptr+1;
              proxy_subj[(int)instptr] = j;
              proxy_cof[(int)instptr] = a[i];
              ++instptr;
            }
          }
        }
      } else {
        long instptr = 0;
        if (!transpose) {
          for (int i=0, iend=vdim; i < iend; ++i) {
            for (int j=0, jend=a.Length; j < jend; ++j) {
              proxy_ptrb[instptr+1] = instptr + 1;
              proxy_subj[(int)instptr] = i;
              proxy_cof[(int)instptr] = a[j];
              // This is the linear index in the (vdim, dim) shape, and it is ascending when sub is
              // ascending.
              proxy_instsubj[(int)instptr] = i*dim + sub[j];
              ++instptr;
            }
          }
        } else {
          // In the transposed sparse case the entries of a become rows, so looping over them
          // outermost keeps sub[j]*vdim+i ascending when sub is ascending.
          for (int j=0, jend=a.Length; j < jend; ++j) {
            for (int i=0, iend=vdim; i < iend; ++i) {
              proxy_ptrb[instptr+1] = instptr+1;
              proxy_subj[(int)instptr] = i;
              proxy_cof[(int)instptr] = a[j];
              proxy_instsubj[(int)instptr] = sub[j]*vdim+i;

              ++instptr;
            }
          }
        }
      }

      // The single variable v becomes the variable list, so each subj value is an element index
      // within v.
      return new Expr(proxy_ptrb,new Variable[] {v},
                                    proxy_subj,
                                    proxy_cof,
                                    proxy_bfix,
                                    tm,
                                    proxy_instsubj); 
    }

    /// <summary>
    /// Selects elements of this expression by multi-dimensional index, one row of indexrows per
    /// element, and returns a 1-D expression of length indexrows.GetLength(0) in row order. A
    /// column count that differs from the shape's rank raises DimensionError. Every coordinate is
    /// checked against its dimension before any linearisation, and a bad one raises IndexError.
    /// </summary>
    public Expression Pick(int[,] indexrows) {
      if (this.Shape_p.Nd != indexrows.GetLength(1))
        throw new DimensionError("Invalid index size");

      for (int i=0,iend=indexrows.GetLength(0); i < iend; ++i)
        for (int j=0,jend=indexrows.GetLength(1); j < jend; ++j)
          if (indexrows[i,j] < 0 ||
              indexrows[i,j] >= this.Shape_p.Dim(j))
            throw new IndexError("Index is out of bounds");

      // Each row is converted to a linear instance index through the shape, which is the numbering
      // Pick_ uses to address Ptrb or Inst.
      long[] idxs = new long[indexrows.GetLength(0)];
      for (int i=0,iend=indexrows.GetLength(0); i < iend; ++i) {
        int[] row = new int[indexrows.GetLength(1)];
        for (int j=0,jend=indexrows.GetLength(1); j < jend; ++j)
          row[j] = indexrows[i,j];
        idxs[i] = this.Shape_p.Linearidx(row);
      }

      return this.Pick_(idxs);
    }

    /// <summary>
    /// The 1-D variant takes indexes that are already linear, so it checks them against Dim(0) and
    /// widens them to long. Duplicates are allowed and pick the same element again.
    /// </summary>
    public Expression Pick(int[] indexes) {
      if (this.Shape_p.Nd != 1)
        throw new DimensionError("Method is only valid for one-dimensional expressions");

      for (int i=0,iend=indexes.Length; i < iend; ++i)
        if (indexes[i] < 0 ||
            indexes[i] >= this.Shape_p.Dim(0))
          throw new IndexError("Index is out of bounds");

      long[] idxs = new long[indexes.Length];
      for (int i=0,iend=indexes.Length; i < iend; ++i)
        idxs[i] = indexes[i];
      return this.Pick_(idxs);
    }

    /// <summary>
    /// Builds the picked expression from linear instance indexes, where position k of the result
    /// holds the element at indexes[k]. A dense source copies the terms of each chosen instance. A
    /// sparse source keeps only the positions whose index is present and records them in the
    /// result's instance list.
    /// </summary>
    private Expression Pick_(long[] indexes) {
      // An empty pick gives a shape-0 expression with one zero pointer and no terms, and it keeps
      // the source variable list.
      if (indexes.Length == 0) {
        double[] nobfix = null;
        long[] noinst = null;
        return new Expr(new long[1],this.X,new long[0],new double[0],nobfix,Set.Make(0),noinst);
      }

      // For a dense source, instance n's terms are Ptrb[n] to Ptrb[n+1], so each pick is a direct
      // range copy.
      if (Inst == null) {
        long nz_count = 0;
        long[] ptrb = new long[indexes.Length+1];
        for (int i=0, iend=indexes.Length; i < iend; ++i) {
          // nz_count ends up equal to ptrb[last], since both sum the term counts of the picked
          // instances in pick order.
          nz_count+= this.Ptrb[(int)(indexes[i]+1)]-this.Ptrb[(int)indexes[i]];
          ptrb[i+1] = ptrb[i] + (this.Ptrb[(int)(indexes[i]+1)]-this.Ptrb[(int)indexes[i]]);
        }

        long[] subj = new long[nz_count];
        double[] cof_v = new double[nz_count];
        double[] bfix = null;
        for (int i=0, iend=indexes.Length; i < iend; ++i) {
          long ptr = ptrb[i];
          long size = ptrb[i+1]-ptr;

          Tools.Arraycopy(this.Subj,this.Ptrb[(int)indexes[i]],subj,ptr,size);
          Tools.Arraycopy(this.Cof_v,this.Ptrb[(int)indexes[i]],cof_v,ptr,size);
        }
        // Constants are picked with the same indexes, so the result's bfix lines up with its
        // instances.
        if (this.Bfix != null) {
          bfix = new double[indexes.Length];
          for (int i=0, iend=indexes.Length; i < iend; ++i)
            bfix[i] = this.Bfix[(int)indexes[i]];
        }
        long[] instsubj = null;
        // The result is dense, with a null instance list and one instance per pick.
        Set m = Set.Make(indexes.Length);
        return new Expr(ptrb,this.X,subj,cof_v,bfix,m,instsubj);
      } 
      else 
      {
        // For a sparse source, Inst lists the present instance indexes, and row j of Ptrb belongs
        // to Inst[j]. The picks are matched against Inst by a merge, which needs both sides in
        // ascending order. idx0 gives that order for indexes without moving the indexes
        // themselves.
        long[] rptr = new long[indexes.Length];
        for (int i=0, iend = indexes.Length; i < iend; ++i) rptr[i] = i;
        long[] idx0 = rptr;
        
        // After this call the merge reads indexes through idx0 and sees the values in ascending
        // order.
        Sort.Argsort(idx0,indexes);
        
        int nzinst = 0;
        long nnz   = 0;
        // This first pass only counts the matched picks and their terms, to size the arrays. On a
        // match only i advances, so a repeated pick of the same present index matches again and is
        // counted twice. Picks of absent indexes are left out as zero.
        for (int i=0, j=0,iend=indexes.Length,jend = this.Inst.Length; i < iend && j < jend;)
        {
          if (indexes[(int)idx0[i]] < this.Inst[j]) { ++i; }
          else if (indexes[(int)idx0[i]] > this.Inst[j]) { ++j; }
          else {
            ++nzinst;
            nnz += this.Ptrb[j+1] - this.Ptrb[j];
            ++i;
          }
        }
        long[] inst = new long[nzinst];
        long[] ptrb = new long[nzinst+1];
        long[] subj = new long[nnz];
        double[] cof = new double[nnz];
        double[] bfix = null;
        Set ym = Set.Make(indexes.Length);

        // revidx maps each pick position to the row of Inst it matched, or to -1 when that element
        // is structurally zero. For example, Inst [1,4,7] and indexes [7,2,1] give idx0 [2,1,0]
        // and revidx [2,-1,0].
        int[] revidx = new int[indexes.Length];
        for (int i=0, iend=indexes.Length; i < iend; ++i) revidx[i] = -1;
        for (int i=0, j=0,iend=indexes.Length,jend = Inst.Length; i < iend && j < jend; ) {
          if (indexes[(int)idx0[i]] < Inst[j]) { ++i; }
          else if (indexes[(int)idx0[i]] > Inst[j]) { ++j; }
          else {
            revidx[(int)idx0[i]] = j;
            ++i;
          }
        }
        int nextinst = 0;
        // Walking revidx by pick position keeps the result's instance list ascending. With the
        // example above, inst becomes [0,2] and takes the terms of rows 2 and 0 of the source.
        for (int i=0, iend=revidx.Length; i < iend; ++i) {
          if (revidx[i] >= 0) {
            long ninst = Ptrb[revidx[i]+1] - Ptrb[revidx[i]];
            // ptrb starts out zeroed, so this += works as the cumulative assignment ptrb[n+1] =
            // ptrb[n] + ninst.
            ptrb[nextinst+1] += ptrb[nextinst]+ninst;
            inst[nextinst] = i;
            Tools.Arraycopy(this.Subj,this.Ptrb[revidx[i]],subj,ptrb[nextinst],ninst);
            Tools.Arraycopy(this.Cof_v,this.Ptrb[revidx[i]],cof,ptrb[nextinst],ninst);
            ++nextinst;
          }
        }

        // Constants are gathered in the same pick-position order as the instances, one for each
        // present pick.
        if (this.Bfix != null) {
          bfix = new double[nzinst];
          int n=0;
          for (int i=0,iend=revidx.Length; i < iend; ++i) {
            if (revidx[i] >= 0) {
              bfix[n] = this.Bfix[revidx[i]];
              ++n;
            }
          }
        }

        // The shape covers the full pick count, while only nzinst instances are stored.
        return new Expr(ptrb,this.X,subj,cof,bfix,ym,inst);
      }
    }

    /// <summary>
    /// Assembles a block layout. Each inner array is stacked along dimension 1 into one block row,
    /// and then the block rows are stacked along dimension 0, so [[A,B],[C,D]] puts A beside B
    /// above C beside D. A null outer array, inner array or element raises ArgumentNullException
    /// before any stacking starts.
    /// </summary>
    public static Expression Stack(Expression[][] exprs) {
      if (exprs == null)
        throw new System.ArgumentNullException("Argument exprs may not be null");
      for (int i=0, iend=exprs.Length; i < iend; ++i){
        Expression[] es = exprs[i];
        if (es == null)
          throw new System.ArgumentNullException("Arguments for stack may not be null");
        for (int j=0,jend=es.Length; j < jend; ++j)
          if (es[j] == null)
            throw new System.ArgumentNullException("Arguments for stack may not be null");
      }

      Expression[] ts = new Expression[exprs.Length];
      for (int i=0,iend=exprs.Length; i < iend; ++i) {
        ts[i] =  Stack_(exprs[i],1);
      }
      return Stack_(ts,0);
    }

    /// <summary>
    /// These Vstack overloads stack two or three operands along dimension 0 in argument order. Each
    /// double becomes a constant term through ConstTerm and each Variable becomes an expression
    /// through AsExpr. They add no checks of their own.
    /// </summary>
    public static Expression Vstack(double a1,double a2,double a3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), Expr.ConstTerm(a2), Expr.ConstTerm(a3)},0); }
    public static Expression Vstack(double a1,double a2,Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), Expr.ConstTerm(a2), v3.AsExpr()},0); }
    public static Expression Vstack(double a1,double a2,Expression e3){ return Stack_(new Expression[]{Expr.ConstTerm(a1), Expr.ConstTerm(a2), e3},0); }
    public static Expression Vstack(double a1,Variable v2,double a3)   { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(), Expr.ConstTerm(a3)},0); }
    public static Expression Vstack(double a1,Variable v2,Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(), v3.AsExpr()} ,0); }
    public static Expression Vstack(double a1,Variable v2,Expression e3)  { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(), e3} ,0); }
    public static Expression Vstack(double a1,Expression e2,double a3){ return Stack_(new Expression[]{Expr.ConstTerm(a1), e2 , Expr.ConstTerm(a3)},0); }
    public static Expression Vstack(double a1,Expression e2,Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2 , v3.AsExpr() },0); }
    public static Expression Vstack(double a1,Expression e2,Expression e3){ return Stack_(new Expression[]{Expr.ConstTerm(a1), e2 , e3} ,0); }
    public static Expression Vstack(Variable v1,double a2,double a3) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2) , Expr.ConstTerm(a3) } ,0); }
    public static Expression Vstack(Variable v1,double a2,Variable v3){ return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2) , v3.AsExpr() }  ,0); }
    public static Expression Vstack(Variable v1,double a2,Expression e3){ return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2) , e3  }  ,0); }
    public static Expression Vstack(Variable v1,Variable v2,double a3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr() , Expr.ConstTerm(a3) } ,0); }
    public static Expression Vstack(Variable v1, Variable v2 , Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr() , v3.AsExpr() }  ,0); }
    public static Expression Vstack(Variable v1,Variable v2,Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr() , e3 }  ,0); }
    public static Expression Vstack(Variable v1,Expression e2, double a3) { return Stack_(new Expression[]{v1.AsExpr(), e2,Expr.ConstTerm(a3)}  ,0); }
    public static Expression Vstack(Variable v1,Expression e2, Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), e2,v3.AsExpr()}  ,0); }
    public static Expression Vstack(Variable v1,Expression e2, Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), e2, e3}  ,0); }
    public static Expression Vstack(Expression e1, double a2, double a3) { return Stack_(new Expression[]{e1,Expr.ConstTerm(a2), Expr.ConstTerm(a3)}  ,0); }
    public static Expression Vstack(Expression e1, double a2, Variable v3) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2),v3.AsExpr()}  ,0); }
    public static Expression Vstack(Expression e1, double a2, Expression e3) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2), e3}  ,0); }
    public static Expression Vstack(Expression e1, Variable v2, double a3) { return Stack_(new Expression[]{e1, v2.AsExpr(), Expr.ConstTerm(a3)}  ,0); }
    public static Expression Vstack(Expression e1, Variable v2, Variable v3) {  return Stack_(new Expression[]{e1, v2.AsExpr(),v3.AsExpr()}  ,0); }
    public static Expression Vstack(Expression e1, Variable v2, Expression e3) { return Stack_(new Expression[]{e1, v2.AsExpr(), e3}  ,0); }
    public static Expression Vstack(Expression e1, Expression e2, double a3) { return Stack_(new Expression[]{e1,e2,Expr.ConstTerm(a3)}  ,0); }
    public static Expression Vstack(Expression e1, Expression e2, Variable v3) { return Stack_(new Expression[]{e1,e2,v3.AsExpr()}  ,0); }
    public static Expression Vstack(Expression e1, Expression e2, Expression e3) { return Stack_(new Expression[]{e1, e2, e3}  ,0); }
    /// <summary>
    /// Two-operand forms with the same conversions, also stacked along dimension 0.
    /// </summary>
    public static Expression Vstack(double a1, Variable v2) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr()}  ,0); }
    public static Expression Vstack(double a1, Expression e2) { return Stack_(new Expression[]{Expr.ConstTerm(a1),e2},0); }
    public static Expression Vstack(Variable v1, double a2) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2)},0); }
    public static Expression Vstack(Variable v1, Variable v2) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr()},0); }
    public static Expression Vstack(Variable v1,Expression e2) { return Stack_(new Expression[]{v1.AsExpr(), e2},0); }
    public static Expression Vstack(Expression e1, double a2) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2)},0); }
    public static Expression Vstack(Expression e1, Variable v2) { return Stack_(new Expression[]{e1, v2.AsExpr()},0); }
    public static Expression Vstack(Expression e1, Expression e2) {return Stack_( new Expression[]{e1,e2},0); }
    /// <summary>
    /// The array form checks the array and each element for null before stacking, raising
    /// ArgumentNullException.
    /// </summary>
    public static Expression Vstack(Expression[] exprs) {
      if (exprs == null)
        throw new System.ArgumentNullException("Argument exprs may not be null");
      for (int i=0, iend=exprs.Length; i < iend; ++i)
        if (exprs[i] == null)
          throw new System.ArgumentNullException("Arguments for vstack may not be null");
      return Stack_(exprs,0);
    }

    /// <summary>
    /// Stacks along dimension 1. Among the Hstack overloads with a fixed number of arguments, only
    /// this three-expression one checks for null.
    /// </summary>
    public static Expression Hstack(Expression e1,Expression e2,Expression e3) {
      if (e1 == null || e2 == null || e3==null)
        throw new System.ArgumentNullException("Arguments e1, e2 and e3 may not be null");
      return Stack_(new Expression[]{e1, e2, e3},1);
    }

    /// <summary>
    /// The remaining Hstack overloads convert doubles and variables in the same way as Vstack and
    /// call Stack_ along dimension 1.
    /// </summary>
    public static Expression Hstack(Expression e1, Expression e2, Variable v3) { return Stack_(new Expression[]{e1,e2,v3.AsExpr()} , 1); }
    public static Expression Hstack(Expression e1, Expression e2, double a3) { return Stack_(new Expression[]{e1,e2,Expr.ConstTerm(a3)}, 1); }
    public static Expression Hstack(Expression e1, Variable v2, Expression e3) { return Stack_(new Expression[]{e1,v2.AsExpr(),e3}, 1); }
    public static Expression Hstack(Expression e1, Variable v2, Variable v3) { return Stack_(new Expression[]{e1, v2.AsExpr(), v3.AsExpr()} , 1); }
    public static Expression Hstack(Expression e1, Variable v2, double a3) { return Stack_(new Expression[]{e1, v2.AsExpr(), Expr.ConstTerm(a3)} ,1); }
    public static Expression Hstack(Expression e1, double a2, Expression e3) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2), e3}  ,1); }
    public static Expression Hstack(Expression e1, double a2, Variable v3) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2), v3.AsExpr()}  ,1); }
    public static Expression Hstack(Expression e1, double a2, double a3)   { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2), Expr.ConstTerm(a3)}  ,1); }
    public static Expression Hstack(Variable v1, Expression e2, Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), e2, e3}  ,1); }
    public static Expression Hstack(Variable v1, Expression e2, Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), e2, v3.AsExpr()} ,1); }
    public static Expression Hstack(Variable v1, Expression e2, double a3) { return Stack_(new Expression[]{v1.AsExpr(),e2,Expr.ConstTerm(a3)}  ,1); }
    public static Expression Hstack(Variable v1, Variable v2, Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr(),e3} ,1); }
    public static Expression Hstack(Variable v1, Variable v2, Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr(), v3.AsExpr()}  ,1); }
    public static Expression Hstack(Variable v1, Variable v2, double a3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr(), Expr.ConstTerm(a3)}  ,1); }
    public static Expression Hstack(Variable v1, double a2, Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2), e3}  ,1); }
    public static Expression Hstack(Variable v1, double a2, Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2), v3.AsExpr()}  ,1); }
    public static Expression Hstack(Variable v1, double a2, double a3) { return Stack_(new Expression[]{v1.AsExpr(),Expr.ConstTerm(a2),Expr.ConstTerm(a3)}  ,1); }
    public static Expression Hstack(double a1, Expression e2, Expression e3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2,e3}  ,1); }
    public static Expression Hstack(double a1, Expression e2, Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2, v3.AsExpr()} ,1); }
    public static Expression Hstack(double a1, Expression e2, double a3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2, Expr.ConstTerm(a3)}  ,1); }
    public static Expression Hstack(double a1, Variable v2, Expression e3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(),e3}  ,1); }
    public static Expression Hstack(double a1, Variable v2, Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(), v3.AsExpr()}  ,1); }
    public static Expression Hstack(double a1, Variable v2, double a3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(), Expr.ConstTerm(a3)} ,1); }
    public static Expression Hstack(double a1, double a2, Expression e3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), Expr.ConstTerm(a2), e3}  ,1); }
    public static Expression Hstack(double a1, double a2, Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), Expr.ConstTerm(a2), v3.AsExpr()}  ,1); }

    /// <summary>
    /// Two-operand Hstack forms, stacked along dimension 1.
    /// </summary>
    public static Expression Hstack(Variable v1, Expression e2) { return Stack_(new Expression[]{v1.AsExpr(), e2}  ,1); }
    public static Expression Hstack(Variable v1, Variable v2) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr()}  ,1); }
    public static Expression Hstack(Variable v1, double a2) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2)}  ,1); }
    public static Expression Hstack(double a1, Expression e2) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2}  ,1); }
    public static Expression Hstack(double a1, Variable v2) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr()}  ,1); }
    public static Expression Hstack(Expression e1, Variable v2) { return Stack_(new Expression[]{e1, v2.AsExpr()}  ,1); }
    public static Expression Hstack(Expression e1, double a2) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2)}  ,1); }
    public static Expression Hstack(Expression e1, Expression e2) { return Stack_(new Expression[]{e1, e2}  ,1); }
    /// <summary>
    /// The array form checks the array and each element for null before stacking along dimension 1.
    /// </summary>
    public static Expression Hstack(Expression[] exprs) {
      if (exprs == null)
        throw new System.ArgumentNullException("Argument exprs may not be null");
      for (int i=0, iend=exprs.Length; i < iend; ++i)
        if (exprs[i] == null)
          throw new System.ArgumentNullException("Arguments for hstack may not be null");
      return Stack_(exprs,1);
    }

    /// <summary>
    /// These Stack overloads take the axis as dim and pass it to Stack_ unchanged. Operands are
    /// converted in the same way as in Vstack and Hstack.
    /// </summary>
    public static Expression Stack(int dim, Expression e1,Expression e2,Expression e3) { return Stack_(new Expression[]{e1,e2,e3},dim); }
    public static Expression Stack(int dim, Expression e1, Expression e2, Variable v3) { return Stack_(new Expression[]{e1,e2,v3.AsExpr()},dim); }
    public static Expression Stack(int dim, Expression e1, Expression e2, double a3) { return Stack_(new Expression[]{e1,e2,Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, Expression e1, Variable v2, Expression e3) { return Stack_(new Expression[]{e1,v2.AsExpr(),e3},dim); }
    public static Expression Stack(int dim, Expression e1, Variable v2, Variable v3) { return Stack_(new Expression[]{e1, v2.AsExpr(), v3.AsExpr()},dim); }
    public static Expression Stack(int dim, Expression e1, Variable v2, double a3) { return Stack_(new Expression[]{e1, v2.AsExpr(), Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, Expression e1, double a2, Expression e3) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2), e3},dim); }
    public static Expression Stack(int dim, Expression e1, double a2, Variable v3) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2), v3.AsExpr()},dim); }
    public static Expression Stack(int dim, Expression e1, double a2, double a3) { return Stack_(new Expression[]{e1, Expr.ConstTerm(a2), Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, Variable v1, Expression e2, Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), e2, e3},dim); }
    public static Expression Stack(int dim, Variable v1, Expression e2, Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), e2, v3.AsExpr()},dim); }
    public static Expression Stack(int dim, Variable v1, Expression e2, double a3) { return Stack_(new Expression[]{v1.AsExpr(),e2,Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, Variable v1, Variable v2, Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr(),e3},dim); }
    public static Expression Stack(int dim, Variable v1, Variable v2, Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr(), v3.AsExpr()},dim); }
    public static Expression Stack(int dim, Variable v1, Variable v2, double a3) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr(), Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, Variable v1, double a2, Expression e3) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2), e3},dim); }
    public static Expression Stack(int dim, Variable v1, double a2, Variable v3) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2), v3.AsExpr()},dim); }
    public static Expression Stack(int dim, Variable v1, double a2, double a3) { return Stack_(new Expression[]{v1.AsExpr(),Expr.ConstTerm(a2),Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, double a1, Expression e2, Expression e3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2,e3},dim); }
    public static Expression Stack(int dim, double a1, Expression e2, Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2, v3.AsExpr()},dim); }
    public static Expression Stack(int dim, double a1, Expression e2, double a3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2, Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, double a1, Variable v2, Expression e3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(),e3},dim); }
    public static Expression Stack(int dim, double a1, Variable v2, Variable v3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(), v3.AsExpr()},dim); }
    public static Expression Stack(int dim, double a1, Variable v2, double a3) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr(), Expr.ConstTerm(a3)},dim); }
    public static Expression Stack(int dim, double a1, double a2, Expression e1) { return Stack_(new Expression[]{Expr.ConstTerm(a1), Expr.ConstTerm(a2), e1},dim); }
    public static Expression Stack(int dim, double a1, double a2, Variable v1) { return Stack_(new Expression[]{Expr.ConstTerm(a1), Expr.ConstTerm(a2), v1.AsExpr()},dim); }

    /// <summary>
    /// Two-operand forms with a caller-chosen axis.
    /// </summary>
    public static Expression Stack(int dim, Variable v1, Expression e2) { return Stack_(new Expression[]{v1.AsExpr(), e2},dim); }

    public static Expression Stack(int dim, Variable v1, Variable v2) { return Stack_(new Expression[]{v1.AsExpr(), v2.AsExpr()},dim); }
    public static Expression Stack(int dim, Variable v1, double a2) { return Stack_(new Expression[]{v1.AsExpr(), Expr.ConstTerm(a2)},dim); }
    public static Expression Stack(int dim, double a1, Expression e2) { return Stack_(new Expression[]{Expr.ConstTerm(a1), e2},dim); }
    public static Expression Stack(int dim, double a1, Variable v2) { return Stack_(new Expression[]{Expr.ConstTerm(a1), v2.AsExpr()},dim); }
    public static Expression Stack(int dim, Expression e1, Variable v2) { return Stack_(new Expression[]{e1, v2.AsExpr()},dim); }
  }
}
