/*
 * Gives a shaped block of decision variables its shared behaviour: it keeps the owning Model and
 * the shape Set, and subclasses supply the element-level primitives for naming, instantiation,
 * value reads and writes, and integrality. The methods here reduce whole-variable work to those
 * primitives: Level, Dual and SetLevel expand the shape into extent and stride arrays for the
 * strided Values or Set_values, MakeContinuous and MakeInteger pass every linear index, and
 * ToString walks elements through ElementDesc. Transpose, Index, Pick, the diagonals and Slice
 * compute linear starts and strides from the shape and wrap this object in a SliceVariable or
 * PickVariable. AsExpr presents the variable as one unit-coefficient term per element.
 */
using System;
using evnerel.fusion.Utils;
//
// File: BaseVariable.cs
//
// Purpose: Defines a basic variable, which represents a vector-shaped set of
//          decision variables.
//

namespace evnerel.fusion
{
   using Int32  = System.Int32;
   using Int64  = System.Int64;

    public abstract class BaseVariable : Variable
    {
        /// <summary>
        /// Owning model, returned by GetModel.
        /// </summary>
        protected internal Model Model;
        /// <summary>
        /// Shape of the variable; its Size is the element count, and Nd, Dim, Stride and Linearidx
        /// drive every index computation in this class.
        /// </summary>
        protected internal Set   Shape_p;

        /// <summary>
        /// Appends the name of the element at linear index index to sb; ElementDesc and ToString
        /// build on it.
        /// </summary>
        public abstract void ElementName(Int64 index, StringBuffer sb);

        /// <summary>
        /// Writes the instantiation of one element at position offset of the three output arrays;
        /// the ranged Inst overload calls this once per element.
        /// </summary>
        public abstract void Inst(Int64 index, Int64 offset, Int32[] nindex, Int32[] nsubi, Int32[] nsubj);

        /// <summary>
        /// Sets the elements at the given linear indexes, val[i] going to idxs[i]; Level and
        /// SetLevel use primal true, Dual uses false.
        /// </summary>
        public abstract void Set_values(Int64[] idxs, double[] val, bool primal);

        /// <summary>
        /// Strided write: start is the first linear index, nsize the extent per traversal
        /// dimension, strides the linear step per dimension, and values are read from val beginning
        /// at offset.
        /// </summary>
        public abstract void Set_values(Int64 start,
                          Int32[] nsize,
                          Int64[] strides,
                          Int32 offset,
                          double[] val,
                          bool primal);

        /// <summary>
        /// Reads the elements at idxs into target, starting at target[offset].
        /// </summary>
        public abstract void Values(Int64[] idxs,
                      Int32 offset,
                      double[] target,
                      bool primal);

        /// <summary>
        /// Strided read with the same start, nsize and strides meaning as the strided Set_values.
        /// </summary>
        public abstract void Values(Int64 start,
                      Int32[] nsize,
                      Int64[] strides,
                      Int32 offset,
                      double[] target,
                      bool primal);

        /// <summary>
        /// Changes the listed elements between continuous and integer; MakeContinuous and
        /// MakeInteger pass every index from 0 to Size - 1.
        /// </summary>
        public abstract void Make_continuous(Int64[] idxs);

        public abstract void Make_integer(Int64[] idxs);

        /// <summary>
        /// Takes the model as given but shares v's shape object.
        /// </summary>
        protected internal BaseVariable(BaseVariable v, Model m)
        {

            this.Model = m;
            this.Shape_p = v.Shape_p;
        }

        public BaseVariable(Model m, Set shape)
        {
            this.Model = m;
            this.Shape_p = shape;
        }

        // Tools
        public virtual StringBuffer ElementDesc(Int64 index, StringBuffer sb)
        {
            // By default the description is just the element name; sb is returned so calls can be
            // chained.
            ElementName(index, sb);

            return sb;
        }

        public override string ToString()
        {
            // Produces the dimensions separated by commas, then one element description per line,
            // e.g. "Variable( (2,3 )" followed by the elements.
            StringBuffer sct = new StringBuffer();

            sct.A("Variable( (").A(Shape_p.Dim(0));
            for (int i = 1, i_ub = Shape_p.Nd; i < i_ub; ++i)
                sct.A(",").A(Shape_p.Dim(i));

            sct.A(" )");

            // Up to 50 elements are all listed; larger variables show the first 25 and last 25
            // with a count of the rest. For Size 120 that is elements 0 to 24, a note of 70 left
            // out, then 95 to 119.
            if (Shape_p.Size < 51)
            {
                for (Int64 i = 0, i_ub = Shape_p.Size; i < i_ub; ++i)
                {
                    sct.A(",\n  "); ElementDesc(i, sct);
                }
            }
            else
            {
                for (int i = 0; i < 25; ++i)
                {
                    sct.A(",\n  "); ElementDesc(i, sct);
                }
                sct.A("... (").A((double)(Shape_p.Size - 50)).A(" elements left out)");
                for (Int64 i = Shape_p.Size - 25, i_ub = Shape_p.Size; i < i_ub; ++i)
                {
                    sct.A(",\n  "); ElementDesc(i, sct);
                }
            }
            sct.A(" )");

            return sct.ToString();
        }
        // Variable
        public virtual void Inst(Int64[] index,
                         int first_idx,
                         int last_idx,
                         Int64 index_offset,
                         Int64 dst_offset,
                         Int32[] dst_nindex,
                         Int32[] dst_nsubi,
                         Int32[] dst_nsubj)
        {
            // Instantiates index[first_idx] up to, but not including, index[last_idx], each
            // shifted down by index_offset and written at consecutive positions from dst_offset.
            // With first_idx 2 and dst_offset 10, index[2] goes to 10 and index[3] to 11.
            for (int i = first_idx, i_ub = last_idx; i < i_ub; ++i)
                Inst(index[i] - index_offset, dst_offset + i - first_idx, dst_nindex, dst_nsubi, dst_nsubj);
        }

        public virtual void Values(int offset, double[] target, bool primal)
        {
            // Expands the whole shape into per-dimension strides and extents so the strided read
            // covers every element from linear index 0, filling target from target[offset].
            long[] strides = new long[Shape_p.Nd];
            int[] shp = new int[Shape_p.Nd];

            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i) strides[i] = Shape_p.Stride(i);
            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i) shp[i] = Shape_p.Dim(i);



            Values(0, shp, strides, offset, target, primal);
        }
        public virtual void SetLevel(double[] v)
        {
            // v may be longer than Size; only its first Size values are used, written as primal
            // values over the full shape.
            if (Shape_p.Size > v.Length) throw
              new Utils.LengthError("Invalid length of solution values vector");

            int[] dims = new int[Shape_p.Nd];
            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i) dims[i] = Shape_p.Dim(i);
            long[] strides = new long[Shape_p.Nd];
            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i) strides[i] = Shape_p.Stride(i);

            Set_values(0,
                              dims,
                              strides,
                              0,
                              v,
                              true);
        }

        // Operators
        public virtual Model GetModel() { return this.Model; }
        public virtual Set Shape() { return this.Shape_p; }
        public virtual Set GetShape() { return this.Shape_p; }
        public virtual Int64 Size() { return this.Shape_p.Size; }

        public virtual double[] Dual()
        {
            // An empty variable returns a zero-length array without calling Values at all.
            double[] target = new double[Shape_p.Size];

            if (Shape_p.Size > 0)
                Values(0, target, false);

            return target;
        }

        public virtual double[] Level()
        {
            // Same as Dual but reads primal values.
            double[] target = new double[Shape_p.Size];

            if (Shape_p.Size > 0)
                Values(0, target, true);

            return target;
        }

        public virtual void MakeContinuous()
        {
            // Range(0, Size()) lists every linear index, so the whole variable is switched;
            // MakeInteger does the same for integrality.
            Int64[] index = Utils.Tools.Range(0, Size());

            Make_continuous(index);
        }

        public virtual void MakeInteger()
        {
            Int64[] index = Utils.Tools.Range(0, Size());

            Make_integer(index);
        }

        public virtual Variable Transpose()
        {
            // Only 1-D and 2-D shapes transpose. A 1-D variable of length n becomes a 1 x n view
            // with row stride Size and column stride equal to its own stride; a 2-D one swaps both
            // extents and strides, so a 2x3 view with strides 3,1 becomes 3x2 with strides 1,3.
            if (Shape_p.Nd > 2)
                throw new Utils.DimensionError("Invalid shape for operation");

            if (Shape_p.Nd == 1)
                return new SliceVariable(this, Set.Make(1, Shape_p.Dim(0)), 0, new long[] { Shape_p.Size, Shape_p.Stride(0) });

            long[] stride_transposed = new long[2];
            stride_transposed[0] = Shape_p.Stride(1);
            stride_transposed[1] = Shape_p.Stride(0);
            return new SliceVariable(this, Set.Make(Shape_p.Dim(1), Shape_p.Dim(0)), 0, stride_transposed);
        }
        public virtual Variable Index(int i0, int i1, int i2) { return this.Index(new int[] { i0, i1, i2 }); }
        public virtual Variable Index(int i0, int i1) { return this.Index(new int[] { i0, i1 }); }
        public virtual Variable Index(int[] index)
        {
            // Needs exactly one coordinate per dimension and returns a one-element PickVariable at
            // the linear index Linearidx computes.
            if (Shape_p.Nd != index.Length)
                throw new Utils.IndexError("Invalid index");

            long linidx = Shape_p.Linearidx(index);
            
            return new PickVariable(this, new long[] { linidx });
        }
        /// <summary>
        /// Goes through Pick, so the single-int Index only works on 1-D variables.
        /// </summary>
        public virtual Variable Index(int index) { return this.Pick(new int[] { index }); }

        public virtual Variable Pick(int[] i0, int[] i1, int[] i2)
        {
            // Position i picks the element at coordinates (i0[i], i1[i], i2[i]); the three arrays
            // must have equal length, which becomes the result's length.
            if (Shape_p.Nd != 3)
                throw new Utils.IndexError("Invalid index");
            if (i0.Length != i1.Length || i0.Length != i2.Length)
                throw new Utils.LengthError("Mismatching argument lengths");

            long[] idxs = new long[i0.Length];
            for (int i = 0, i_ub = i0.Length; i < i_ub; ++i)
                idxs[i] = Shape_p.Linearidx(new int[] { i0[i], i1[i], i2[i] });

            return new PickVariable(this, idxs);
        }

        public virtual Variable Pick(int[] i0, int[] i1)
        {
            if (Shape_p.Nd != 2)
                throw new Utils.IndexError("Invalid index");
            if (i0.Length != i1.Length)
                throw new Utils.LengthError("Mismatching argument lengths");

            long[] idxs = new long[i0.Length];
            for (int i = 0, i_ub = i0.Length; i < i_ub; ++i)
                idxs[i] = Shape_p.Linearidx(new int[] { i0[i], i1[i] });

            return new PickVariable(this, idxs);
        }


        public virtual Variable Pick(int[,] midxs)
        {
            // Each row of midxs is one coordinate tuple, so its column count must equal Nd; the
            // result has one element per row.
            if (Shape_p.Nd != midxs.GetLength(1))
                throw new Utils.IndexError("Invalid index");

            long[] idxs = new long[midxs.GetLength(0)];
            for (int i = 0, i_ub = midxs.GetLength(0); i < i_ub; ++i)
            {
                int[] row = new int[midxs.GetLength(1)];
                for (int j = 0, j_ub = midxs.GetLength(1); j < j_ub; ++j)
                    row[j] = midxs[i, j];
                idxs[i] = Shape_p.Linearidx(row);
            }

            return new PickVariable(this, idxs);
        }


        public virtual Variable Pick(int[] idxs)
        {
            // In 1-D the positions are already linear indexes and pass through widened to long.
            if (Shape_p.Nd != 1)
                throw new Utils.IndexError("Invalid index");

            long[] src = new long[idxs.Length];
            for (int i = 0, id_ub = idxs.Length; i < id_ub; ++i)
                src[i] = (long)idxs[i];

            return new PickVariable(this, src);
        }

        public virtual Variable Antidiag(int index)
        {
            if (Shape_p.Nd != 2)
                throw new Utils.DimensionError("antidiag() only works on two-dimensional objects");

            // Antidiagonals start in the last column and step one row down and one column left. A
            // non-negative index moves the start left along row 0; a negative one starts at row
            // -index of the last column. On a 3x4 variable, Antidiag(1) starts at (0,2) and
            // Antidiag(-1) at (1,3).
            if (index >= 0)
            {
                int[] first = new int[] { 0, Shape_p.Dim(1) - 1 - index };
                int[] step = new int[] { 1, -1 };
                return General_diag(first, step);
            }
            else
            {
                int[] first = new int[] { -index, Shape_p.Dim(1) - 1 };
                int[] step = new int[] { 1, -1 };
                return General_diag(first, step);
            }
        }

        public virtual Variable Antidiag()
        {
            if (Shape_p.Nd != 2)
                throw new Utils.DimensionError("antidiag() only works on two-dimensional objects");

            // Same as Antidiag(0).
            int[] first = new int[] { 0, Shape_p.Dim(1) - 1 };
            int[] step = new int[] { 1, -1 };
            return General_diag(first, step);
        }

        public virtual Variable Diag(int index)
        {
            if (Shape_p.Nd != 2)
                throw new Utils.DimensionError("diag() only works on two-dimensional objects");

            // A non-negative index starts at column index of row 0, a negative one at row -index
            // of column 0; starts outside the shape are rejected by General_diag.
            if (index >= 0)
            {
                int[] first = new int[] { 0, index };
                int[] step = new int[] { 1, 1 };
                return General_diag(first, step);
            }
            else
            {
                int[] first = new int[] { -index, 0 };
                int[] step = new int[] { 1, 1 };
                return General_diag(first, step);
            }
        }
        
        public virtual Variable Diag()
        {
            if (Shape_p.Nd != 2)
                throw new Utils.DimensionError("diag() only works on two-dimensional objects");

            // Main diagonal, the same as Diag(0).
            int[] first = new int[] { 0, 0 };
            int[] step = new int[] { 1, 1 };
            return General_diag(first, step);
        }

        Variable General_diag(int[] firstidx, int[] step)
        {
            // Walks from firstidx by step in every dimension at once and returns the elements
            // visited as a 1-D SliceVariable.
            if (Shape_p.Nd != firstidx.Length || Shape_p.Nd != step.Length)
                throw new Utils.DimensionError("Invalid start or step definition");

            // The start must lie inside the shape in every dimension, otherwise LengthError is
            // thrown.
            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i)
                if (firstidx[i] < 0 || firstidx[i] >= Shape_p.Dim(i))
                    throw new Utils.LengthError("Start element is out of bounds");

            Int64 start = 0;
            // Linear index of the start element: the sum of stride times coordinate.
            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i) start += Shape_p.Stride(i) * firstidx[i];

            int[] tmp_size = new int[Shape_p.Nd];
            // Counts how many steps stay in range per dimension: (Dim - first - 1) / step + 1
            // going forward, first / -step + 1 going backward, 0 for a zero step. Taking the
            // minimum stops the diagonal at the first edge it reaches.
            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i)
                tmp_size[i] = (step[i] > 0) ?
                            ((Shape_p.Dim(i) - firstidx[i] - 1) / step[i] + 1) :
                            ((step[i] < 0) ?
                             firstidx[i] / (-step[i]) + 1 :
                             0);

            int tmp_size_l = tmp_size[0];
            for (int i = 1, i_ub = Shape_p.Nd; i < i_ub; ++i)
                tmp_size_l = Math.Min(tmp_size_l, tmp_size[i]);
            Int64 tmp_stride = 0;
            // One step moves the linear index by the sum of step times stride. On 3x4 with strides
            // 4,1, Diag() gives start 0, length 3, stride 5 (elements 0, 5, 10); Antidiag() gives
            // start 3, length min(3,4) = 3, stride 3 (elements 3, 6, 9).
            for (int i = 0, i_ub = Shape_p.Nd; i < i_ub; ++i) tmp_stride += step[i] * Shape_p.Stride(i);

            return new SliceVariable(this, Set.Make(tmp_size_l),
                         start, new long[] { tmp_stride });
        }

        public virtual Expression AsExpr()
        {
            // One row per element: ptr[k] to ptr[k+1] bounds the single term of element k, which
            // refers to element k of this variable (subj[k] = k) with coefficient 1, and the
            // expression keeps this variable's shape.
            long[] ptr = Tools.Range(0, Shape_p.Size + 1);
            Int64[] subj = Tools.Range(0, Shape_p.Size);
            double[] cof = Tools.Ones((int)Shape_p.Size);

            return new Expr(ptr,
                    new Variable[] { this },
                    subj,
                    cof,
                    null,
                    Shape_p,
                    null,
                    1);
        }

        public virtual Variable Slice(int[] first, int[] last)
        {
            // The result has extent last[i] - first[i] per dimension, starts at Linearidx(first)
            // and reuses this variable's strides; last is exclusive.
            int[] shape = new int[first.Length];
            for (int i = 0, i_ub = first.Length; i < i_ub; ++i)
                shape[i] = last[i] - first[i];

            Set tmp_shape = Set.Make(shape);

            Int64 start = Shape_p.Linearidx(first);
            Int64[] strides = new Int64[first.Length];

            for (int i = 0, i_ub = first.Length; i < i_ub; ++i)
                strides[i] = Shape_p.Stride(i);

            return new SliceVariable(this, tmp_shape, start, strides);
        }

        public virtual Variable Slice(int first, int last)
        {
            // 1-D form: the view starts at linear index first with stride 1 and has last - first
            // elements.
            return new SliceVariable(this, Set.Make(last - first), first, new Int64[] { 1 });
        }
    }
}
