/*
 * Stacks several constraints of matching shape into one constraint along dimension 0, and forwards
 * every operation to the sub-constraint that owns each stacked index. The constructor checks the
 * shapes through Compute_shape in its base call, keeps the sub-constraints in Cons, and records in
 * Consb where each one starts along the stacked dimension. Add_l regroups an incoming row stream
 * by owning sub-constraint and rewrites each row index into that sub-constraint's own coordinates
 * before passing the group on. Dual_values and Level_values do the same index translation one
 * element at a time, while slicing, string output and the Add overload throw UnimplementedError.
 */
using System;using System.Collections.Generic;

using evnerel.fusion;
using evnerel;
namespace evnerel
{
  namespace fusion
  {
    /// <summary>
    /// <para>A compound constraint object is a constraint object (LinearConstraint or QConstraint) but its behavior mimics the behavior of another model object, that is, it is a stacked combination. </para>
    /// </summary>
    public class CompoundConstraint : Constraint
    {
      /// <summary>
      /// Dimension along which the sub-constraints are stacked; the constructor always sets it to
      /// 0.
      /// </summary>
      private int Stackdim;
      /// <summary>
      /// Prefix offsets along Stackdim: Cons[k] owns stacked coordinates Consb[k] up to
      /// Consb[k+1]-1, so this array has one more entry than Cons. Sub-constraints whose first
      /// dimensions are 2 and 3 give [0, 2, 5].
      /// </summary>
      private int[] Consb;
      /// <summary>
      /// Sub-constraints in the order given to the constructor, indexed the same way as Consb.
      /// </summary>
      private Constraint[] Cons;

      /// <summary>
      /// <para>The compound constraint constructor takes as an argument a vector of constraints and stacks them in an increasing the dimension of the original vector.<br/>
      /// For a compound constraint to be valid, all of the following conditions must hold:
      /// <ul> 
      ///  <li>Each sub-constraint must defined in the same model.</li>
      ///  <li>Each sub-constraint must constrain an object of the same shape, so for instance a scalar constraint cannot be stacked together with a vector constraint.</li>
      /// </ul>
      /// </para>
      /// 
      /// <para>For more information on stacking see <see cref="evnerel.fusion.Constraint.Stack(evnerel.fusion.Constraint[])"/> of <see cref="evnerel.fusion.Constraint"/></para>
      /// </summary>
      /// <param name="c"> List of constraints to be stacked together in a compound constraint.</param>
      public CompoundConstraint(Constraint[] c) : base(Model_from_con(c), Compute_shape(c, 0))
      {
        // Stacking is fixed to dimension 0 here, matching the 0 passed to Compute_shape in the
        // base call.
        int firstdim = 0;

        // Compute_shape in the base call has already thrown DimensionError for any entry whose
        // size is not positive, so every entry passes the tests below and nnz ends up equal to
        // c.Length.
        int nnz = 0;
        int stackdim = 0;
        for (int i = 0; i < c.Length; ++i)
          if (c[i].Shape_p.Size == 1)
          {
            ++nnz;
            ++stackdim;
          }
          else if (c[i].Shape_p.Size > 1)
          {
            ++nnz;
            stackdim += c[i].Shape_p.Dim(firstdim);
          }

        // Consb needs one extra slot so that Consb[k+1] is the end bound of the last
        // sub-constraint.
        Cons = new Constraint[nnz];
        Consb = new int[nnz + 1];

        Consb[0] = 0;
        Stackdim = firstdim;

        // No entry is skipped, so i and j advance together and Consb[i + 1] belongs to the same
        // sub-constraint as Cons[j]. A scalar adds one stacked slot and anything else adds its
        // first dimension, so shapes [2,4] then [3,4] give Consb [0,2,5].
        for (int i = 0, j = 0; i < c.Length; ++i)
        {
          if (c[i].Shape_p.Size > 0)
          {
            Cons[j] = c[i];
            ++j;
            if (c[i].Shape_p.Size == 1)
              Consb[i + 1] = Consb[i] + 1;
            else
              Consb[i + 1] = Consb[i] + c[i].Shape_p.Dim(firstdim);
          }
        }

      }

      protected internal override void ToStringArray(long[] subi,
                                                       long dstidx, String[] result)
      {
        // Throws UnimplementedError on every call.
        throw new UnimplementedError("SliceConstraint.toStringArray() not implemented");
      }

      /// <summary>
      /// Splits an incoming row stream among the sub-constraints. Row i targets linear index
      /// subi[srcoffset+i]-subibase of this constraint, and its nonzeros lie between
      /// ptrb[srcoffset+i] and ptrb[srcoffset+i+1] in subj, subk, subl and cof. bfix, when not
      /// null, holds one value per row. Rows are sorted by stacked coordinate, translated to
      /// sub-constraint indices and packed into fresh arrays, then passed on in runs that share a
      /// sub-constraint.
      /// </summary>
      protected internal override void Add_l(long[] subi,
                                     long[] ptrb,
                                     int[] subj,
                                     int[] subk,
                                     int[] subl,
                                     double[] cof,
                                     double[] bfix,
                                     long subibase,
                                     int srcoffset,
                                     int num)
      {


        // Compute target constraint and sub-constraint index
        long[] strs = new long[num];
        for (int i = 0; i < num; ++i) strs[i] = subi[srcoffset + i] - subibase;
        long[] idxs = new long[num];
        for (int i = 0; i < num; ++i) idxs[i] = i;
        long[] condims = new long[num];
        // condims holds each row's coordinate along Stackdim, the key that decides which
        // sub-constraint owns the row.
        for (int i = 0; i < num; ++i) condims[i] = Shape_p.Idxtokey(subi[srcoffset + i] - subibase)[Stackdim];
        // Reorders idxs by condims and then strs, so rows of the same sub-constraint become
        // consecutive and appear in ascending stacked coordinate.
        CommonTools.ArgQsort(idxs, condims, strs, 0L, (long)num);



        int[] conidx = new int[num];
        {
          int conidxj = 0;
          // Forward-only scan: condims is visited in ascending order, so conidxj never has to move
          // back. With Consb [0,2,5], coordinate 3 stops at conidxj 1, because Consb[1]=2 is at
          // most 3 while Consb[2]=5 is not.
          for (; Consb[conidxj + 1] <= condims[(int)idxs[0]]; ++conidxj) ;
          conidx[0] = conidxj;
          for (int i = 1; i < num; ++i)
          {
            for (; Consb[conidxj + 1] <= condims[(int)idxs[i]]; ++conidxj) ;
            conidx[i] = conidxj;
          }
        }



        long[] nstrs = new long[num];
        long[] nptrb = new long[num + 1];

        // Total nonzeros of the rows in this call; the packed arrays hold exactly that many.
        long nnz = ptrb[srcoffset + num] - ptrb[srcoffset];
        int[] nsubj = new int[nnz];
        int[] nsubk = new int[nnz];
        int[] nsubl = new int[nnz];
        double[] ncof = new double[nnz];
        double[] nbfix = bfix == null ? null : new double[num];

        // Rebuild stream with correct strides

        nptrb[0] = 0;
        for (int i = 0, id = num; i < id; ++i)
        {
          int conidxi = conidx[i];
          // A scalar sub-constraint has only linear index 0.
          if (Cons[conidxi].Shape_p.Size == 1)
            nstrs[i] = 0L;
          else
          {
            // Compute target strides and reduce constraint ids in stack by Consb[conidxi]
            int[] tmpkey = Shape_p.Idxtokey(strs[(int)idxs[i]]);
            // Moves the stacked coordinate into the sub-constraint's local range; key [3,1] with
            // Consb[1]=2 becomes [1,1] in the second sub-constraint.
            tmpkey[Stackdim] -= Consb[conidxi];
            nstrs[i] = Cons[conidxi].Shape_p.Linearidx(tmpkey);
          }

          // Copy the internal substream
          long nnzi = ptrb[srcoffset + (int)(idxs[i] + 1)] - ptrb[srcoffset + (int)idxs[i]];
          // nptrb is rebuilt as a prefix sum in sorted order. Each row's nonzeros are therefore
          // copied contiguously, and nptrb[i]..nptrb[i+1] describes the row now at position i.
          nptrb[i + 1] = nptrb[i] + nnzi;
          Utils.Tools.Arraycopy(subj, ptrb[srcoffset + (int)idxs[i]], nsubj, nptrb[i], nnzi);
          Utils.Tools.Arraycopy(subk, ptrb[srcoffset + (int)idxs[i]], nsubk, nptrb[i], nnzi);
          Utils.Tools.Arraycopy(subl, ptrb[srcoffset + (int)idxs[i]], nsubl, nptrb[i], nnzi);
          Utils.Tools.Arraycopy(cof, ptrb[srcoffset + (int)idxs[i]], ncof, nptrb[i], nnzi);
        }

        // bfix values are permuted the same way, so each stays with its row.
        if (bfix != null)
          for (int i = 0, ist = num; i < ist; ++i)
            nbfix[i] = bfix[srcoffset + (int)idxs[i]];

        // Each run of equal conidx goes to its sub-constraint in one call. nstrs already holds
        // local indices, hence subibase 0, and start serves as the source offset into nstrs, nptrb
        // and nbfix.
        for (int i = 0; i < num;)
        {
          int start = i;
          for (++i; i < num && conidx[i] == conidx[start]; ++i) ;
          Cons[conidx[start]].Add_l(nstrs, nptrb, nsubj, nsubk, nsubl, ncof, nbfix, 0L, start, i - start);
        }
      }

      /// <summary>
      /// Gathers dual values for a strided block of this constraint. start is the first linear
      /// index, nsize gives the block extents and strides the step for each of them; element i of
      /// the block is written at target[offset+i] by the owning sub-constraint.
      /// </summary>
      protected internal override void Dual_values(long start, int[] nsize, long[] strides, int offset, double[] target)
      {
        int numel = nsize[0];
        for (int i = 1, id = nsize.Length; i < id; ++i) numel *= nsize[i];

        long[] repos = new long[nsize.Length];
        for (int i = 0, id = nsize.Length; i < id; ++i) repos[i] = start;

        int[] pos = new int[nsize.Length];

        int[] indexes = new int[Shape_p.Nd];
        long[] strs = new long[Shape_p.Nd];
        // Row-major strides of this shape computed locally: the last stride is 1 and each earlier
        // one is the next stride times the next dimension, so shape [5,4] gives [4,1].
        strs[Shape_p.Nd - 1] = 1L;
        for (int i = 1, id = Shape_p.Nd; i < id; ++i) strs[Shape_p.Nd - i - 1] = strs[Shape_p.Nd - i] * Shape_p.Dim(Shape_p.Nd - i);
        long[] lindex = new long[1];

        for (int i = 0, id = numel; i < id; ++i)
        {
          long tmp = repos[0];
          // Decodes the linear position into a key by successive division, so 13 with strides
          // [4,1] gives [3,1].
          for (int j = 0, jd = Shape_p.Nd; j < jd; ++j)
          {
            indexes[j] = (int)(tmp / strs[j]);
            tmp = tmp - indexes[j] * strs[j];
          }

          int idx = 0;
          // Linear search for the owning sub-constraint, then the stacked coordinate is shifted
          // into its local range.
          for (; indexes[Stackdim] >= Consb[idx + 1]; ++idx) ;
          indexes[Stackdim] -= Consb[idx];

          lindex[0] = Cons[idx].Shape_p.Linearidx(indexes);

          Cons[idx].Dual_values(lindex, offset + i, target);

          // Advance counter
          pos[0] += 1;
          repos[0] += strides[strides.Length - 1];

          int t = 0;
          // Odometer carry: pos[t] counts along nsize read from the back. When it reaches its
          // extent it resets and bumps the next counter, adding the next outer stride to
          // repos[t+1]. With nsize [2,3], strides [10,1] and start 0, the visited positions are
          // 0,1,2,10,11,12.
          for (t = 0; t < strides.Length - 1 && pos[t] == nsize[nsize.Length - 1 - t]; ++t)
          {
            pos[t] = 0;
            pos[t + 1] += 1;
            repos[t + 1] += strides[strides.Length - 2 - t];
          }

          // After a carry, every inner base restarts from the newly advanced outer base.
          for (int j = 0; j < t; ++j) repos[j] = repos[t];
        }
      }

      /// <summary>
      /// Same lookup for an explicit list of linear indices. Here keys are decoded with
      /// Shape_p.Stride instead of locally computed strides, and result i goes to target[offset+i].
      /// </summary>
      protected internal override void Dual_values(long[] idxs, int offset, double[] target)
      {
        int[] indexes = new int[Shape_p.Nd];
        long[] lindex = new long[1];

        for (int i = 0, id = idxs.Length; i < id; ++i)
        {
          long tmp = idxs[i];
          for (int j = 0, jd = Shape_p.Nd; j < jd; ++j)
          {
            indexes[j] = (int)(tmp / Shape_p.Stride(j));
            tmp = tmp - indexes[j] * Shape_p.Stride(j);
          }

          int idx = 0;
          for (; indexes[Stackdim] >= Consb[idx + 1]; ++idx) ;
          indexes[Stackdim] -= Consb[idx];

          lindex[0] = Cons[idx].Shape_p.Linearidx(indexes);

          Cons[idx].Dual_values(lindex, offset + i, target);
        }
      }

      /// <summary>
      /// Mirrors the block Dual_values traversal, but asks each owning sub-constraint for level
      /// values instead of duals.
      /// </summary>
      protected internal override void Level_values(long start, int[] nsize, long[] strides, int offset, double[] target)
      {
        int numel = nsize[0];
        for (int i = 1, id = nsize.Length; i < id; ++i) numel *= nsize[i];

        long[] repos = new long[nsize.Length];
        for (int i = 0, id = nsize.Length; i < id; ++i) repos[i] = start;

        int[] pos = new int[nsize.Length];

        int[] indexes = new int[Shape_p.Nd];
        long[] strs = new long[Shape_p.Nd];
        strs[Shape_p.Nd - 1] = 1L;
        for (int i = 1, id = Shape_p.Nd; i < id; ++i) strs[Shape_p.Nd - i - 1] = strs[Shape_p.Nd - i] * Shape_p.Dim(Shape_p.Nd - i);
        long[] lindex = new long[1];

        for (int i = 0, id = numel; i < id; ++i)
        {
          long tmp = repos[0];
          for (int j = 0, jd = Shape_p.Nd; j < jd; ++j)
          {
            indexes[j] = (int)(tmp / strs[j]);
            tmp = tmp - indexes[j] * strs[j];
          }

          int idx = 0;
          for (; indexes[Stackdim] >= Consb[idx + 1]; ++idx) ;
          indexes[Stackdim] -= Consb[idx];

          lindex[0] = Cons[idx].Shape_p.Linearidx(indexes);

          Cons[idx].Level_values(lindex, offset + i, target);

          // Advance counter
          pos[0] += 1;
          repos[0] += strides[strides.Length - 1];

          int t = 0;
          for (t = 0; t < strides.Length - 1 && pos[t] == nsize[nsize.Length - 1 - t]; ++t)
          {
            pos[t] = 0;
            pos[t + 1] += 1;
            repos[t + 1] += strides[strides.Length - 2 - t];
          }

          for (int j = 0; j < t; ++j) repos[j] = repos[t];
        }
      }

      /// <summary>
      /// Mirrors the index-list Dual_values, but collects level values.
      /// </summary>
      protected internal override void Level_values(long[] idxs, int offset, double[] target)
      {
        int[] indexes = new int[Shape_p.Nd];
        long[] lindex = new long[1];

        for (int i = 0, id = idxs.Length; i < id; ++i)
        {
          long tmp = idxs[i];
          for (int j = 0, jd = Shape_p.Nd; j < jd; ++j)
          {
            indexes[j] = (int)(tmp / Shape_p.Stride(j));
            tmp = tmp - indexes[j] * Shape_p.Stride(j);
          }

          int idx = 0;
          for (; indexes[Stackdim] >= Consb[idx + 1]; ++idx) ;
          indexes[Stackdim] -= Consb[idx];

          lindex[0] = Cons[idx].Shape_p.Linearidx(indexes);

          Cons[idx].Level_values(lindex, offset + i, target);
        }
      }

      protected internal virtual void Add(long[] eptrb, int[] esubj, double[] ecof, double[] ebfix,
                             int firstrow, int[] tgtidxs, int num)
      {
        // Throws UnimplementedError on every call.
        throw new UnimplementedError("Functionality not implemented yet.");
      }

      /// <summary>
      /// <para>CompoundConstraint are not sliceable by default, so this function generates an error.</para>
      /// </summary>
      /// <param name="firsta">List of first indexes of slices (inclusive)</param>
      /// <param name="lasta">List of last indexes if slices (exclusive)</param>
      /// <returns><see cref="evnerel.fusion.Constraint"/></returns>
      public override Constraint Slice(int[] firsta, int[] lasta)
      {
        throw new UnimplementedError("Compound constraints cannot be sliced");
      }

      /// <summary>
      /// <para>CompoundConstraint are not sliceable by default, so this function generates an error.</para>
      /// </summary>
      /// <param name="first">&lt;index of first constraint in compound list.</param>
      /// <param name="last">&lt;index of last constraint in compound list.</param>
      /// <returns><see cref="evnerel.fusion.Constraint"/></returns>
      public override Constraint Slice(int first, int last)
      {
        throw new UnimplementedError("Compound constraints cannot be sliced");
      }

      /// <summary>
      /// Builds the stacked shape. Every constraint must have positive size, the same number of
      /// dimensions as v[0] and equal extents outside dim; otherwise DimensionError is thrown.
      /// Extents along dim are summed, so [2,4] and [3,4] stacked on 0 give an NDSet [5,4], and
      /// one-dimensional inputs give an IntSet of the total length. An empty array fails at v[0]
      /// with IndexOutOfRangeException.
      /// </summary>
      private static Set Compute_shape(Constraint[] v, int dim)
      {
        Set shape = v[0].Shape();

        int numelems = 0;
        for (int i = 0, id = v.Length; i < id; ++i)
          if (v[i].Shape_p.Size > 0)
          {
            if (v[i].Shape_p.Nd != shape.Nd)
              throw new DimensionError("Mismatching variable shape");
            for (int j = 0, jd = shape.Nd; j < jd; j++)
              if (j != dim && shape.Dim(j) != v[i].Shape_p.Dim(j))
                throw new DimensionError("Mismatching variable shape");
            numelems += v[i].Shape_p.Dim(dim);
          }
          else
            throw new DimensionError("Empty element in compound variable");

        if (shape.Nd == 1)
          return new IntSet(numelems);
        else
        {
          // Insert dimension
          int[] shp = new int[shape.Nd];
          for (int i = 0, id = shape.Nd; i < id; ++i) shp[i] = shape.Dim(i);

          shp[dim] = numelems;

          return new NDSet(shp);
        }
      }

      /// <summary>
      /// Counts the constraints that stacking c would hold: a nested CompoundConstraint counts as
      /// its number of sub-constraints and anything else counts as one.
      /// </summary>
      private static int Count_numcon(Constraint[] c)
      {
        int num = 0;
        for (int i = 0; i < c.Length; ++i)
        {
          Constraint ci = c[i];

          if (ci is CompoundConstraint)
          {
            CompoundConstraint tmp_var = (CompoundConstraint)ci;
            num += tmp_var.Cons.Length;
          }
          else
            ++num;
        }
        return num;
      }

      private static Model Model_from_con(Constraint[] c)
      {
        // The model is taken from the first constraint only.
        return c[0].Model;
      }
    }
  }
}
