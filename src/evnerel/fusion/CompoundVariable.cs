/*
 * Joins several variables into one by stacking them along a single dimension, Stackdim, so that
 * the extent there is the sum of the parts' extents while all other dimensions must agree. Varsb
 * holds cumulative start positions along that dimension, and each element operation follows one
 * route: split the compound's linear index into a coordinate key, scan Varsb for the part owning
 * key[Stackdim], subtract that part's start, re-linearize in the part's shape and forward a
 * single-element call. Slicing reuses the lookup to slice only the covered parts and restack them.
 * AsExpr instead builds a direct map from compound elements to the parts' elements.
 */
using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
    using Int32  = System.Int32;
    using Int64  = System.Int64;
    using MSKint32t = System.Int32;
    using MSKint64t = System.Int64;

    public class CompoundVariable : BaseVariable
    {

        /// <summary>
        /// Dimension along which the parts are stacked.
        /// </summary>
        int Stackdim;
        /// <summary>
        /// Cumulative start positions along Stackdim: part i covers Varsb[i] up to, but not
        /// including, Varsb[i+1]. Stacking a 2x3 and a 4x3 on dimension 0 gives {0, 2, 6}.
        /// </summary>
        int[] Varsb;
        /// <summary>
        /// Parts of nonzero size, in input order; the constructor drops empty inputs.
        /// </summary>
        Variable[] Vars;

        override public StringBuffer ElementDesc(Int64 index, StringBuffer sb)
        {
            // With Varsb {0, 2, 6}, compound row 3 passes Varsb[1] = 2 but not Varsb[2] = 6, so
            // part 1 owns it at row 3 - 2 = 1. The bounds check keeps key[Stackdim] below the last
            // Varsb entry, so the scan ends inside the array. The text comes from the part's own
            // ElementDesc.
            if (index < 0 || index >= Shape_p.Size)
                throw new Utils.IndexError("Index out of bounds");
            int[] shp = Shape_p.Idxtokey(index);
            int i = 0;
            for (; shp[Stackdim] >= Varsb[i + 1]; ++i) ;
            shp[Stackdim] -= Varsb[i];
            Vars[i].ElementDesc(Vars[i].GetShape().Linearidx(shp), sb);
            return sb;
        }

        public override void ElementName(Int64 index, StringBuffer sb)
        {
            // Same lookup as ElementDesc, forwarding ElementName instead.
            if (index < 0 || index >= Shape_p.Size)
                throw new Utils.IndexError("Index out of bounds");
            int[] shp = this.Shape_p.Idxtokey(index);
            int i = 0;
            for (; shp[this.Stackdim] >= Varsb[i + 1]; ++i) ;
            shp[this.Stackdim] -= Varsb[i];
            Vars[i].ElementName(Vars[i].GetShape().Linearidx(shp), sb);
         }

        public override void Inst(Int64 index,
                        Int64 offset,
                        Int32[] nindex,
                        Int32[] nsubi,
                        Int32[] nsubj)
        {

            // Forwards to the owning part with the caller's offset and output arrays unchanged.
            if (index < 0 || index >= Shape_p.Size)
                throw new Utils.IndexError("Index out of bounds");
            int[] shp = this.Shape_p.Idxtokey(index);
            int i = 0;
            for (; shp[this.Stackdim] >= Varsb[i + 1]; ++i) ;
            shp[this.Stackdim] -= Varsb[i];
            Vars[i].Inst(Vars[i].GetShape().Linearidx(shp), offset, nindex, nsubi, nsubj);
        }



        public override void Set_values(Int64 start,
                              Int32[] nsize,
                              Int64[] strides,
                              Int32 offset,
                              double[] val,
                              bool primal)
        {
            // dims is the number of traversal dimensions, taken from strides; v_size is the number
            // of elements visited, the product of nsize.
            Int32 dims = strides.Length;


            int v_size = nsize[0];
            for (int i = 1, i_ub = nsize.Length; i < i_ub; ++i) v_size *= nsize[i];

            // linidx[k] is the linear index where the current run at nesting level k began, level
            // 0 being innermost. csubv counts positions per level in the same reversed order, so
            // csubv[0] pairs with nsize[dims - 1].
            Int64[] linidx = new Int64[nsize.Length];
            for (int i = 0, i_ub = linidx.Length; i < i_ub; ++i) linidx[i] = start;

            int[] csubv = new int[nsize.Length];
            int[] key = new int[this.Shape_p.Nd];

            {
                // linidx2 holds row-major strides built from the compound's extents: the last is 1
                // and each earlier one is the next times the next extent, so extents 6,3 give 3,1.
                // They split a linear index into a key.
                Int64[] linidx2 = new Int64[this.Shape_p.Nd];
                MSKint64t[] set_n = new MSKint64t[1];
                double[] val_n = new double[1];

                linidx2[this.Shape_p.Nd - 1] = 1;

                for (int d = 1; d < this.Shape_p.Nd; ++d)
                    linidx2[this.Shape_p.Nd - d - 1] = linidx2[this.Shape_p.Nd - d] * this.Shape_p.Dim(this.Shape_p.Nd - d);

                for (int isub = 0; isub < v_size; ++isub)
                {
                    // Split the current linear index into a key, route it to its owning part as in
                    // ElementDesc, and set that one element from val[offset + isub].
                    Int64 tmp_sub = linidx[0];

                    for (int d = 0; d < this.Shape_p.Nd; ++d)
                    {
                        key[d] = (int)(tmp_sub / linidx2[d]);
                        tmp_sub -= key[d] * linidx2[d];
                    }

                    int vi = 0;
                    for (; key[this.Stackdim] >= Varsb[vi + 1]; ++vi) ;
                    key[this.Stackdim] -= Varsb[vi];

                    set_n[0] = Vars[vi].GetShape().Linearidx(key);

                    val_n[0] = val[offset + isub];


                    Vars[vi].Set_values(set_n, val_n, primal);

                    // Odometer step: bump the innermost counter, carry into outer levels whose
                    // counter reached its extent, advance the level where the carry stopped by its
                    // stride and restart all inner levels there. With nsize {2,3}, strides {3,1}
                    // and start 0 this visits 0, 1, 2, then the carry moves level 1 to 3 and level
                    // 0 follows, giving 3, 4, 5.
                    ++csubv[0];

                    int i;
                    for (i = 0; i < dims - 1 && csubv[i] == nsize[dims - 1 - i]; ++i)
                    {
                        csubv[i] = 0; ++csubv[i + 1];
                    }

                    linidx[i] += strides[dims - i - 1];
                    for (int j = 0; j < i; ++j) linidx[j] = linidx[i];
                }
            }
        }

        public override void Set_values(MSKint64t[] idxs,
                              double[] val,
                              bool primal)
        {
            MSKint64t linidx = 0;
            MSKint64t[] set_n = new MSKint64t[1];
            double[] val_n = new double[1];

            int[] key = new int[this.Shape_p.Nd];

            // Each idxs[i] is split into a key by dividing by the shape's strides from the
            // outermost dimension in, then routed to its part, which receives val[i].
            for (int i = 0, i_ub = idxs.Length; i < i_ub; ++i)
            {
                linidx = idxs[i];
                for (int j = 0; j < this.Shape_p.Nd; ++j)
                {
                    key[j] = (int)(linidx / this.Shape_p.Stride(j));
                    linidx -= (key[j] * this.Shape_p.Stride(j));
                }
                int vi = 0;
                for (; key[this.Stackdim] >= Varsb[vi + 1]; ++vi) ;
                key[this.Stackdim] -= Varsb[vi];
                set_n[0] = Vars[vi].GetShape().Linearidx(key);


                val_n[0] = val[i];
                Vars[vi].Set_values(set_n, val_n, primal);
            }
        }


        public override void Values(Int64 start,
                         Int32[] nsize,
                         Int64[] strides,
                         Int32 offset,
                         double[] target,
                         bool primal)
        {
            // Same traversal as the strided Set_values, except that the key is split by modulo and
            // division by the extents from the last dimension backwards, and element subiter is
            // written to target[offset + subiter].
            Int32 dims = strides.Length;

            int v_size = nsize[0];
            for (int i = 1, i_ub = nsize.Length; i < i_ub; ++i) v_size *= nsize[i];

            Int64[] linidx = new Int64[nsize.Length];
            for (int i = 0, i_ub = linidx.Length; i < i_ub; ++i) linidx[i] = start;

            Int64 tmp_sub = 0;

            int[] csubv = new int[nsize.Length];
            int[] key = new int[this.Shape_p.Nd];

            {
                MSKint64t[] getidx_n = new MSKint64t[1];

                for (int subiter = 0, subiter_ub = v_size; subiter < subiter_ub; ++subiter)
                {
                    tmp_sub = linidx[0];

                    for (int d = 0, d_ub = this.Shape_p.Nd; d < d_ub; ++d)
                    {
                        key[this.Shape_p.Nd - d - 1] = (int)(tmp_sub % this.Shape_p.Dim(this.Shape_p.Nd - d - 1));
                        tmp_sub /= this.Shape_p.Dim(this.Shape_p.Nd - d - 1);
                    }

                    int vi = 0;
                    for (; key[this.Stackdim] >= Varsb[vi + 1]; ++vi) ;
                    key[this.Stackdim] -= Varsb[vi];
                    getidx_n[0] = Vars[vi].GetShape().Linearidx(key);


                    Vars[vi].Values(getidx_n, offset + subiter, target, primal);

                    // Same odometer advance as in the strided Set_values.
                    ++csubv[0];

                    int i;
                    for (i = 0; i < dims - 1 && csubv[i] == nsize[dims - 1 - i]; ++i)
                    {
                        csubv[i] = 0;
                        ++csubv[i + 1];
                    }

                    linidx[i] += strides[dims - i - 1];
                    for (int j = 0; j < i; ++j) linidx[j] = linidx[i];
                }
            }
        }


        public override void Values(MSKint64t[] idxs,
                         int offset,
                         double[] target,
                         bool primal)
        {
            MSKint64t linidx = 0;
            MSKint64t[] getidx_n = new MSKint64t[1];
            int[] key = new int[this.Shape_p.Nd];

            // Element idxs[i] lands in target[offset + i], read from its owning part one index at
            // a time.
            for (int i = 0, i_ub = idxs.Length; i < i_ub; ++i)
            {
                linidx = idxs[i];
                for (int j = 0; j < this.Shape_p.Nd; ++j)
                {
                    key[j] = (int)(linidx / this.Shape_p.Stride(j));
                    linidx -= key[j] * this.Shape_p.Stride(j);
                }
                int vi = 0;
                for (; key[this.Stackdim] >= Varsb[vi + 1]; ++vi) ;
                key[this.Stackdim] -= Varsb[vi];
                getidx_n[0] = Vars[vi].GetShape().Linearidx(key);


                Vars[vi].Values(getidx_n, offset + i, target, primal);
            }
        }

        public override void Make_continuous(Int64[] idxs)
        {
            Int64[] put_n = new Int64[1];
            int[] key = new int[this.Shape_p.Nd];

            // Each listed element is routed to its owning part and switched there one at a time.
            for (int i = 0, i_ub = idxs.Length; i < i_ub; ++i)
            {
                Int64 linidx = idxs[i];
                for (int j = 0; j < this.Shape_p.Nd; ++j)
                {
                    key[j] = (int)(linidx / this.Shape_p.Stride(j));
                    linidx -= key[j] * this.Shape_p.Stride(j);
                }
                int vi = 0;
                for (; key[this.Stackdim] >= Varsb[vi + 1]; ++vi) ;
                key[this.Stackdim] -= Varsb[vi];
                put_n[0] = Vars[vi].GetShape().Linearidx(key);


                Vars[vi].Make_continuous(put_n);
            }
        }

        public override void Make_integer(Int64[] idxs)
        {
            Int64[] put_n = new Int64[1];
            int[] key = new int[this.Shape_p.Nd];

            // Same routing as Make_continuous.
            for (int i = 0, i_ub = idxs.Length; i < i_ub; ++i)
            {
                Int64 linidx = idxs[i];
                for (int j = 0; j < this.Shape_p.Nd; ++j)
                {
                    key[j] = (int)(linidx / this.Shape_p.Stride(j));
                    linidx -= key[j] * this.Shape_p.Stride(j);
                }
                int vi = 0;
                for (; key[this.Stackdim] >= Varsb[vi + 1]; ++vi) ;
                key[this.Stackdim] -= Varsb[vi];
                put_n[0] = Vars[vi].GetShape().Linearidx(key);

                Vars[vi].Make_integer(put_n);
            }
        }

        /// <summary>
        /// The compound belongs to the first variable's model; null or empty input yields null.
        /// </summary>
        static Model Model_from_var(Variable[] vs)
        {
            if (vs != null && vs.Length != 0)
            {
                return vs[0].GetModel();
            }
            else
                return null;
        }

        protected internal CompoundVariable(Variable[] v, int dim) : base(CompoundVariable.Model_from_var(v), CompoundVariable.Compute_shape(v, dim))
        {
            // Counts the non-empty parts; a single-element part counts as extent 1 along dim.
            int nv = 0, nb = 0;
            for (int i = 0, i_ub = v.Length; i < i_ub; ++i)
                if (v[i].GetShape().Size == 1)
                {
                    ++nv; ++nb;
                }
                else if (v[i].GetShape().Size > 1)
                {
                    ++nv;
                    nb += v[i].GetShape().Dim(dim);
                }

            Vars = new Variable[nv];
            // nv + 1 entries, so the last one closes the final part's range.
            Varsb = new int[nv + 1];
            Varsb[0] = 0;

            Stackdim = dim;
            // gvi counts only kept parts, so Vars and Varsb skip zero-size inputs. Inputs 2x3, 0x3
            // and 4x3 stacked on dimension 0 give two parts and Varsb {0, 2, 6}.
            for (int i = 0, gvi = 0, i_ub = v.Length; i < i_ub; ++i)
            {
                if (v[i].GetShape().Size > 0)
                {
                    Vars[gvi] = v[i];
                    if (v[i].GetShape().Size == 1)
                        Varsb[gvi + 1] = Varsb[gvi] + 1;
                    else
                        Varsb[gvi + 1] = (int)(Varsb[gvi] + v[i].GetShape().Dim(dim));
                    ++gvi;
                }
            }
        }

        static Set Compute_shape(Variable[] v, int dim)
        {
            // The first input's shape is the reference and is read unconditionally, so v must hold
            // at least one variable. Every non-empty input needs the same number of dimensions and
            // equal extents everywhere except dim, where the extents are summed into N.
            Set firstshape = v[0].GetShape();
            int N = 0;
            for (int i = 0, i_ub = v.Length; i < i_ub; ++i)
            {
                Variable vi = v[i];
                if (vi.GetShape().Size > 0)
                {
                    if (vi.GetShape().Nd != firstshape.Nd)
                        throw new DimensionError("Mismatching variable shape");
                    for (int j = 0, j_ub = firstshape.Nd; j < j_ub; ++j)
                        if (j != dim && firstshape.Dim(j) != vi.GetShape().Dim(j))
                            throw new DimensionError("Mismatching variable shape");

                    N += (int)vi.GetShape().Dim(dim);
                }
            }

            // A 1-D result is an IntSet of length N; otherwise the reference shape with dimension
            // dim replaced by N, so 2x3 and 4x3 on dimension 0 give 6x3.
            if (firstshape.Nd == 1)
                return new IntSet(N);
            else
            {
                int[] shape = new int[firstshape.Nd];
                for (int i = 0, i_ub = firstshape.Nd; i < i_ub; ++i) shape[i] = firstshape.Dim(i);
                shape[dim] = N;
                return new NDSet(shape);
            }
        }

        public override Expression AsExpr()
        {
            // Terms refer to the parts' elements numbered in Vars order, part i's elements
            // following those of every earlier part; subj maps each compound element to that
            // concatenated number.
            long[] ptr = Tools.Range(0, this.Shape_p.Size + 1);
            double[] cof = Tools.Ones((int)this.Shape_p.Size);
            Int64[] subj = new Int64[this.Shape_p.Size];
            // Stacking on dimension 0 lays the parts end to end in row-major order, so the map is
            // the identity.
            if (Stackdim < 1)
            {
                for (int i = 0, i_ub = (int)Shape_p.Size; i < i_ub; ++i) subj[i] = i;
            }
            else if (Stackdim >= this.Shape_p.Nd)
            {
                // Stackdim at or past the last dimension interleaves the parts: for each position
                // j, one element from each part in turn, taking Vars[0]'s size as every part's
                // size. Two parts of size 3 give 0, 3, 1, 4, 2, 5.
                int p = 0;
                Int64 sz_i = Vars[0].GetShape().Size;
                for (Int64 j = 0, j_ub = sz_i; j < j_ub; ++j)
                    for (int i = 0, i_ub = Vars.Length; i < i_ub; ++i)
                    {
                        subj[p] = (long)i * sz_i + j;
                        ++p;
                    }
            }
            else
            {
                // dimsize counts the positions in the dimensions before Stackdim. For each of
                // them, every part in turn contributes one contiguous block of its Stride(Stackdim
                // - 1) elements. vidx[i] tracks how far into part i this has reached, and
                // varsizes[i] is part i's first number in the concatenated numbering.
                Int64 dimsize = 1;
                for (int i = 0, i_ub = Stackdim; i < i_ub; ++i)
                    dimsize *= Shape_p.Dim(i);

                Int64[] vidx = new Int64[Vars.Length];
                Int64[] varsizes = new Int64[Vars.Length + 1];
                for (int i = 1, i_ub = Vars.Length + 1; i < i_ub; ++i)
                    varsizes[i] = varsizes[i - 1] + Vars[i - 1].GetShape().Size;

                int cnt = 0;
                // Stacking 2x1 and 2x2 on dimension 1 with row-major strides gives dimsize 2,
                // varsizes {0, 2, 6} and blocks of 1 and 2, so subj is 0, 2, 3, 1, 4, 5; compound
                // (0,1) maps to part 1's first element, number 2.
                for (Int64 d = 0, d_ub = dimsize; d < d_ub; ++d)
                    for (int i = 0, i_ub = Vars.Length; i < i_ub; ++i)
                    {
                        for (long j = 0, j_ub = Vars[i].GetShape().Stride(Stackdim - 1); j < j_ub; ++j)
                        {
                            subj[cnt] = varsizes[i] + vidx[i] + j;
                            ++cnt;
                        }
                        vidx[i] += Vars[i].GetShape().Stride(Stackdim - 1);
                    }
            }
            // The expression references a copy of the parts array rather than this compound.
            return new Expr(ptr,
                            (Variable[])this.Vars.Clone(),
                            subj,
                            cof,
                            null,
                            this.Shape_p,
                            null,
                            1);
        }

        public override Variable Slice(int[] first, int[] last)
        {

            // Requires matching lengths, one bound pair per dimension, and 0 <= first <= last <=
            // Dim in each dimension; last is exclusive.
            if (first.Length != last.Length)
                throw new Utils.LengthError("Mismatching array lengths");

            if (first.Length != this.Shape_p.Nd)
                throw new Utils.SliceError("Slice has wrong number of dimensions");

            for (int i = 0, i_ub = first.Length; i < i_ub; ++i)
                if (first[i] < 0 || first[i] > last[i] || last[i] > this.Shape_p.Dim(i))
                    throw new Utils.SliceError("Slice index is out of bounds");

            // If any extent is zero, the result is an empty SliceVariable with zero extent in
            // those dimensions, start 0 and zero strides, and the parts are not consulted.
            bool emptyslice = false;
            for (int i = 0; i < first.Length; ++i)
                if (first[i] >= last[i])
                    emptyslice = true;

            if (emptyslice)
            {
                int[] shp = new int[first.Length];
                for (int i = 0, i_ub = first.Length; i < i_ub; ++i)
                    if (first[i] < last[i])
                        shp[i] = last[i] - first[i];
                    else
                        shp[i] = 0;
                return new SliceVariable(this, new NDSet(shp), 0, new long[first.Length]);
            }

            // 1-D slices use the scalar overload.
            if (first.Length == 1)
            {
                return Slice(first[0], last[0]);
            }
 
            int i_sh = this.Shape_p.Nd;

            int[] first2 = new int[i_sh];
            int[] last2 = new int[i_sh];

            // firstvar owns the first stacked position. The lastvar scan uses >, so an exclusive
            // end equal to a part boundary stays in the earlier part. With Varsb {0, 2, 6}, rows 1
            // to 4 give firstvar 0 from row 1 and lastvar 1 ending at row 2.
            int fvi = 0;
            for (; first[Stackdim] >= Varsb[fvi + 1]; ++fvi) ;
            int firstvar = fvi;
            int firstdim = first[Stackdim] - Varsb[fvi];

            for (; last[Stackdim] > Varsb[fvi + 1]; ++fvi) ;
            int lastvar = fvi;
            int lastdim = last[Stackdim] - Varsb[fvi];
            for (int i = 0; i < i_sh; ++i)
            {
                first2[i] = first[i];
                last2[i] = last[i];
            }

            // A range inside one part is just that part's slice, with the stacked bounds made
            // relative to the part.
            if (firstvar == lastvar)
            {
                first2[Stackdim] = firstdim;
                last2[Stackdim] = lastdim;
                return Vars[firstvar].Slice(first2, last2);
            }

            // Otherwise the first part is cut from firstdim to its end, the last from 0 to
            // lastdim, and the ones between are taken whole along Stackdim. All other dimensions
            // keep the caller's bounds, and the pieces are restacked on the same dimension.
            Variable[] projvar = new Variable[lastvar - firstvar + 1];
            first2[Stackdim] = firstdim;
            last2[Stackdim] = (int)Vars[firstvar].GetShape().Dim(Stackdim);
            projvar[0] = Vars[firstvar].Slice(first2, last2);

            first2[Stackdim] = 0;
            last2[Stackdim] = lastdim;
            projvar[projvar.Length - 1] = Vars[lastvar].Slice(first2, last2);

            for (int i = 1, i_ub = projvar.Length - 1; i < i_ub; ++i)
            {
                first2[Stackdim] = 0;
                last2[Stackdim] = (int)Vars[i + firstvar].GetShape().Dim(Stackdim);
                projvar[i] = Vars[i + firstvar].Slice(first2, last2);
            }

            return new CompoundVariable(projvar, Stackdim);
        }

        public override Variable Slice(int first, int last)
        {

            // Accepts only 1-D shapes with first <= last and both inside 0 to Dim(0); an empty
            // range returns an empty SliceVariable.
            if (this.Shape_p.Nd != 1)
                throw new Utils.SliceError("Slice has wrong number of dimensions");

            if (first > last)
                throw new Utils.SliceError("Invalid slice range");

            if (first < 0 || last > this.Shape_p.Dim(0))
                throw new Utils.SliceError("Slice index is out of bounds");

            if (first == last)
                return new SliceVariable(this, new IntSet(0), 0, new Int64[] { 0 });

            // Locates the parts as in the n-dimensional overload, starting the lastvar scan at
            // firstvar.
            int firstvar = 0, firstidx = 0, lastvar = 0, lastidx = 0;
            for (; first >= Varsb[firstvar + 1]; ++firstvar) ;
            firstidx = first - Varsb[firstvar];

            lastvar = firstvar;
            for (; last > Varsb[lastvar + 1]; ++lastvar) ;
            lastidx = last - Varsb[lastvar];

            if (firstvar == lastvar)
                return Vars[firstvar].Slice(firstidx, lastidx);

            Variable[] ret = new Variable[lastvar - firstvar + 1];

            // End parts are sliced only when the range cuts into them; a part covered from its
            // start or up to its end is reused whole, as are the middle parts.
            if (firstidx > 0)
            {
                ret[0] = Vars[firstvar].Slice(firstidx, (int)Vars[firstvar].GetShape().Dim(0));
            }
            else
                ret[0] = Vars[firstvar];

            if (lastidx < Vars[lastvar].GetShape().Dim(0))
            {
                ret[ret.Length - 1] = Vars[lastvar].Slice(0, lastidx);
            }
            else
                ret[ret.Length - 1] = Vars[lastvar];

            for (int i = 1, i_ub = ret.Length - 1; i < i_ub; ++i)
                ret[i] = Vars[firstvar + i];

            return new CompoundVariable(ret, 0);
        }
    }
}
