using System;
using System.Collections;
using System.Collections.Generic;

using evnerel.fusion.Utils;

namespace evnerel.fusion
{
	/// <summary> <p>This abstract class represents a single constraint or an array of
	/// constraints which has already been added to a <see cref="Model" /> .
	/// </p></summary>
	/// <seealso cref="ModelConstraint" />
    public abstract class Constraint 
    {
		/// <summary> Shape of the constraint</summary>
		protected internal Set Shape_p;

		/// <summary> The <tt>Model</tt> where the constraint is installed in</summary>
		protected internal Model Model;

		/// <summary> Writes tostring output to the specified array</summary>
		/// <param name="subi">Indexes of constraints to print</param>
		/// <param name="dstidx">the index in result array where the printed constraints will be placed</param>
		/// <param name="result">Target array</param>
		protected internal abstract void ToStringArray(long[] subi, long dstidx, String[] result);

		/// <summary> Adds a pattern of rows to the constraint.</summary>
		/// <param name="subi">Indexes where the new rows will be added</param>
		/// <param name="ptrb">Pointers to starting points of each row in the other arguments</param>
		/// <param name="subj">Variable indexes in each row.</param>
		/// <param name="subk">Variable <tt>k</tt> indexes for semidefinite variables</param>
		/// <param name="subl">Variable <tt>l</tt> indexes for semidefinite variables</param>
		/// <param name="cof">coefficients of the variables.</param>
		/// <param name="bfix">Constants added to the expression.</param>
		/// <param name="srcoffset">Index in each array to take the data in for this call.</param>
		/// <param name="subibase">Offset for indexes in <tt>subi</tt> - used in constraint slicing</param>
		/// <param name="num">Number of rows to add</param>
		protected internal abstract void Add_l(long[] subi, long[] ptrb, int[] subj, int[] subk, int[] subl, double[] cof, double[] bfix, long subibase, int srcoffset, int num);

        /// <summary> Writes the dual solution of the given constraints to the specified array.
        /// </summary>
        /// <param name="idxs">Indexes of the constraints.</param>
        /// <param name="offset">The first index in the result array.</param>
        /// <param name="target">The result.</param>
        protected internal abstract void Dual_values(long[] idxs, int offset, double[] target);

        /// <summary> Gets an array of constraint duals</summary>
        /// <param name="start">The index of the first constraint.</param>
        /// <param name="nsize">The shape of the result.</param>
        /// <param name="strides">The stride of the constraints in the result</param>
        /// <param name="offset">The first index in the result array.</param>
        /// <param name="target">The result.</param>
        protected internal abstract void Dual_values(long start, int[] nsize, long[] strides, int offset, double[] target);

        /// <summary> Writes the primal solution of the given constraints to the specified array. 
        /// </summary>
        /// <param name="idxs">Indexes of the constraints.</param>
        /// <param name="offset">The first index in the result array.</param>
        /// <param name="target">The result.</param>
        protected internal abstract void Level_values(long[] idxs, int offset, double[] target);

        /// <summary> Gets the constraint level values in an array
        /// </summary>
        /// <param name="start">The index of the start of the block.</param>
        /// <param name="nsize">The shape of the slice to get.</param>
        /// <param name="strides">The stride of the constraints in the result</param>
        /// <param name="offset">The first index in the result array.</param>
        /// <param name="target">The result.</param>
        protected internal abstract void Level_values(long start, int[] nsize, long[] strides, int offset, double[] target);

        /// <summary> Slices the constraint.</summary>
        /// <param name="firsta">The first index in each dimension.</param>
        /// <param name="lasta">The last index in each dimension.</param>
        public abstract Constraint Slice(int[] firsta, int[] lasta);

        /// <summary> Slices a one-dimensional constraint.</summary>
        /// <param name="first">The first index.</param>
        /// <param name="last">The last index.</param>
        public abstract Constraint Slice(int first, int last);

		/// <summary> Create a shallow copy of this constraint using another Model.</summary>
		/// <param name="c">A <tt>Constraint</tt> </param>
		/// <param name="m">Another model</param>
		public Constraint(Constraint c, Model m)
		{
			Model = m;
			Shape_p = c.Shape_p;
		}

		/// <summary> Create a constraint base object</summary>
		/// <param name="model_">The underlying <tt>Model</tt> object where the constraint is installed</param>
		/// <param name="shape_">The shape of this constraint</param>
		public Constraint(Model model_, Set shape_)
		{
			Model = model_;
			Shape_p = shape_;
		}

		/// <summary> Create a string representation of the expression.</summary>
		/// <returns> The expression as a string.</returns>
		public override System.String ToString()
        {
            long len = Shape_p.Size;

            String[] saa = new System.String[len];
            ToStringArray(Tools.Range(len), 0, saa);

			StringBuffer sb = new StringBuffer();
			sb.A("Constraint( (").A(Shape_p.Dim(0));
			for (int i = 1, len_p = Shape_p.Nd; i < len_p; ++i)
				sb.A(",").A(Shape_p.Dim(i));
			sb.A("),").Lf();

			sb.A("  ").A(saa[0]);

			for (int i = 1, len_p = saa.Length; i < len_p; ++i)
				sb.A(",").Lf().A("  ").A(saa[i]);

			sb.A(" )");

			return sb.ToString();
		}

		/// <summary>Adds a scalar constant to all elements of the constraint.</summary>
		public virtual Constraint Add(double c)
        {
            long len = Shape_p.Size;

            int _i = 0;
            long _start = 0;
            long _end = len;
            long[] subi = new long[_end > _start ? _end - _start : 0L];
            for (long _p2 = _start; _p2 < _end; _p2++)
            {
                subi[_i] = _p2;
                ++_i;
            }

            _i = 0;
            _start = 0;
            _end = len + 1;
            long[] ptrb = new long[_end > _start ? _end - _start : 0L];
            for (long _p2 = _start; _p2 < _end; _p2++)
            {
                ptrb[_i] = 0;
                ++_i;
            }
			int[] subj = new int[0];
			int[] subk = new int[0];
            int[] subl = new int[0];

			double[] cof = new double[0];
			double[] bfix = new double[len];

            _i = 0;
            _start = 0L;
            _end = len;
            for (long _p2 = _start; _p2 < _end; _p2++)
            {
                bfix[_i] = c;
                ++_i;
            }

			long subibase = 0;
			int srcoffset = 0;
            int num = (int)len;

            this.Add_l(subi, ptrb, subj, subk, subl, cof, bfix, subibase, srcoffset, num);

			return this;
		}

		/// <summary> Adds a constant vector to the elements of the constraint.
		/// </summary>
		/// <param name="cs">A one-dimensional array of size equal to the size of the constraint</param>
		public virtual Constraint Add(double[] cs)
        {
            long len = Shape_p.Size;

            if (Shape_p.Nd != 1 || cs.Length != Shape_p.Dim(0))
                throw new DimensionError("The added constant array does not have the same shape as the constraint");

            int _i = 0;
            long _start = 0;
            long _end = len;
            long[] rowidxs = new long[_end > _start ? _end - _start : 0L];
            for (long _p2 = _start; _p2 < _end; _p2++)
            {
                rowidxs[_i] = _p2;
                ++_i;
            }

            _i = 0;
            _start = 0;
            _end = len + 1;
            long[] ptr = new long[_end > _start ? _end - _start : 0L];
            for (long _p2 = _start; _p2 < _end; _p2++)
            {
                ptr[_i] = 0;
                ++_i;
            }
			int[] subj = new int[0]; 
			int[] subk = new int[0];
			int[] subl = new int[0];
			double[] cof = new double[0];
			double[] bfix = cs;
			long subibase = 0;
			int srctarget = 0;
            int num = (int)len;

			Add_l(rowidxs, ptr, subj, subk, subl, cof, bfix, subibase, srctarget, num);

			return this;
		}

		/// <summary> Adds a variable to the elements of the constraint.</summary>
		/// <param name="v">A variable with the same shape as the constraint.</param>
		public virtual Constraint Add(Variable v)
        {
			if (!v.Shape().Compare(Shape_p))
				throw new DimensionError("The added variable does not have the same shape as the constraint");

			long size = v.GetShape().Size;
                                              
			int[] varidx = new int[size];
			int[] barvarsubi = new int[size];
			int[] barvarsubj = new int[size];
			long[] rowptr = Tools.Range(0L, size+1);
            double[] cof = new double[size];

            long k;
            long end;
            for (k = 0L, end = size; k < end; ++k)
            {
                v.Inst(k, k, varidx, barvarsubi, barvarsubj); cof[(int)k] = 1.0;
            }

            long[] rowsel = Tools.Range(0L, size);
            Add_l(rowsel, rowptr, varidx, barvarsubi, barvarsubj, cof, null, 0, 0, (int)size);

			return this;
		}

		/// <summary> Adds an expression to the elements of the constraint.</summary>
		/// <param name="expr">An expression with the same shape as the constraint.</param>
		public virtual Constraint Add(Expression expr)
        {
			if (!expr.Shape().Compare(Shape_p))
				throw new DimensionError("The added expression does not have the same shape as the constraint");

			FlatExpr fe = expr.Eval();
			int num = fe.Ptrb.Length - 1;
			int[] varidx = new int[fe.Nnz];
			int[] barvarsubi = new int[fe.Nnz];
			int[] barvarsubj = new int[fe.Nnz];

			Inst(fe.X, fe.Subj, varidx, barvarsubi, barvarsubj);
			long[] i = fe.Inst;
            if (i == null) i = Tools.Range(0L, num);
            Add_l(i, fe.Ptrb, varidx, barvarsubi, barvarsubj, fe.Cof, fe.Bfix, 0, 0, num);

			return this;
        }

        /// <summary> Substitutes variable indexes filled by a FlatExpr.
        /// </summary>
        /// <seealso cref="FlatExpr"/>
        protected internal static void Inst(Variable[] vs, long[] subj, int[] tmpvaridxs, int[] tmpbarvarsubi, int[] tmpbarvarsubj)
        {
            long[] shp = new long[vs.Length + 1];
            for (int i = 0, len_p = vs.Length; i < len_p; ++i)
                shp[i + 1] = shp[i] + vs[i].Size();

            for (int i = 0, len_p = subj.Length; i < len_p; ++i)
            {
                int mid = shp.Length / 2;
                int lo = 0;
                int hi = (int)((shp.Length - 1));
                int v = 0;
                while (lo < hi)
                {
                    v = lo + hi >> 1;
                    if (subj[i] < shp[v]) hi = v;
                    else if (subj[i] >= shp[v + 1]) lo = v;
                    else { lo = v; hi = v; }
                } mid = v;
                vs[mid].Inst(subj[i] - shp[mid], i, tmpvaridxs, tmpbarvarsubi, tmpbarvarsubj);
            }
        }

		/// <summary> Gets the dual solution for the constraint.</summary>
		/// <param name="firstidxa">The first index in each dimension.</param>
		/// <param name="lastidxa">The last index in each dimension.</param>
		public virtual double[] Dual(int[] firstidxa, int[] lastidxa)
        {
            if (Shape_p.Nd != firstidxa.Length || Shape_p.Nd != lastidxa.Length)
                throw new SliceError("Invalid slice specification");
            int targetsize = 1;
            for (int i = 0; i < Shape_p.Nd; ++i)
            {
                if (firstidxa[i] > lastidxa[i] ||
                    firstidxa[i] < 0 || lastidxa[i] > Shape_p.Dim(i))
                    throw new SliceError("Slice index out of bound");
                targetsize *= lastidxa[i] - firstidxa[i];
            }

			double[] target = new double[targetsize];

			int[] shape = new int[Shape_p.Nd];
			long[] strides = new long[Shape_p.Nd];
			long start = 0;
			for (int i = 0, len_p = Shape_p.Nd; i < len_p; ++i)
			{
				shape[i] = lastidxa[i] - firstidxa[i];
				strides[i] = Shape_p.Stride(i);
				start += strides[i] * firstidxa[i];
			}

			Dual_values(start, shape, strides, 0, target);
			return target;
		}

		/// <summary> Gets the dual solution for a range of rows for one-dimensional constraints.</summary>
		/// <param name="firstidx">The first index</param>
		/// <param name="lastidx">The last index</param>
		public virtual double[] Dual(int firstidx, int lastidx)
        {
            if (Shape_p.Nd != 1 || firstidx > lastidx || firstidx < 0 || lastidx > Shape_p.Dim(0))
                throw new SliceError("Invalid slice specification");
            int n = lastidx - firstidx;
			double[] target = new double[n];

			this.Dual_values(firstidx, new int[]{n}, new long[]{1L}, 0, target);

			return target;
		}

		/// <summary> Gets the dual solution of the constraints.</summary>
		/// <returns> The dual solution.</returns>
		public virtual double[] Dual()
        {
			double[] target = new double[Shape_p.Size];

            Dual_values(0, target);

			return target;
		}

        protected internal virtual void Dual_values(int offset, double[] target)
        {
            int _i = 0;
            int _start = 0;
            int _end = Shape_p.Nd;
            int[] shp = new int[_end > _start ? _end - _start : 0];
            for (int _p2 = _start; _p2 < _end; _p2++)
            {
                shp[_i] = Shape_p.Dim(_p2);
                ++_i;
            }

            _i = 0;
            _start = 0;
            _end = Shape_p.Nd;
            long[] shp_strides = new long[_end > _start ? _end - _start : 0];
            for (int _p2 = _start; _p2 < _end; _p2++)
            {
                shp_strides[_i] = Shape_p.Stride(_p2);
                ++_i;
            }
            Dual_values(0, shp, shp_strides, offset, target);
        }


        /// <summary> Gets the primal solution for the constraint
        /// <p>
        /// Return the-activity of the linear constraint in the solution.
        ///  <br>
        /// If <tt>con</tt> is a <i>n</i>-dimensional constraint, then the result is a <i>n</i>-dimensional
        /// (dense) array shaped as the constraint.
        ///
        /// </p>
        /// </summary>
        public virtual double[] Level()
        {
            double[] target = new double[Shape_p.Size];
            Level_values(0, target);
            return target;
        }

        /// <summary> Gets the primal solution for the constraint <p>
        /// <p> Return the-activity of a one-dimensional linear constraint in the solution. <br>
        /// The result is a 1-dimensional (dense) array.</p>
        /// </p>
        /// </summary>
        protected internal virtual double Level(int index)
        {

            if (Shape_p.Nd != 1 || index < 0 || index >= Shape_p.Dim(0))
                throw new SliceError("Invalid index.");

            long[] idxs = new long[] { index };
            double[] ret = new double[1];

            Level_values(idxs, 0, ret);

            return ret[0];
        
        }

        /// <summary> Gets the primal solution for the constraint <p>
        /// <p> Return the-activity of the linear constraint in the solution.
        /// <br>The result is a(dense) array shaped as the constraint.</p>
        /// </p>
        /// </summary>
        protected internal virtual double[] Level(int[] firstidxa, int[] lastidxa)
        {

            if (Shape_p.Nd != firstidxa.Length || Shape_p.Nd != lastidxa.Length)
                throw new SliceError("Invalid slice specification");

            int targetsize = 1;
            for (int i = 0; i < Shape_p.Nd; ++i)
            {
                if ((firstidxa[i] > lastidxa[i])
                    || firstidxa[i] < 0 || lastidxa[i] > Shape_p.Dim(i))
                    throw new SliceError("Slice index out of bound");

                targetsize *= lastidxa[i] - firstidxa[i];
            }

            double[] target = new double[targetsize];
            if (targetsize > 0)
            {
                int[] shape = new int[Shape_p.Nd];
                long[] strides = new long[Shape_p.Nd];
                for (int i = 0;
                        i < Shape_p.Nd;
                        ++i)
                {
                    strides[i] = Shape_p.Stride(i);
                }
                for (int i = 0;
                        i < Shape_p.Nd;
                        ++i)
                {
                    shape[i] = lastidxa[i] - firstidxa[i];
                }
                long start = 0;
                for (int i = 0; i < Shape_p.Nd; ++i)
                {
                    start += firstidxa[i] * strides[i];
                }
                
                Level_values(start, shape, strides, 0, target);
            }

            return target;
        }

        /// <summary> Gets the solution for a 1-dimensional constraint as a by rows interval
        /// </summary>
        protected internal virtual double[] Level(int firstidx, int lastidx)
        {
            if (Shape_p.Nd != 1 || firstidx < 0 || firstidx > lastidx || lastidx > Shape_p.Dim(0))
                throw new SliceError("Invalid slice specification");

			int n      = lastidx - firstidx;
			double[] target = new double[n];

			int[] nsize = new int[]{lastidx - firstidx};
			long[] stride = new long[]{1L};

            Level_values(firstidx, nsize, stride, 0, target);

			return target;
		}

        /// <summary> Gets the primal solution for the constraint.
        /// <p>
        /// Every constraint has a primal value.  This value is changed by 
        /// the optimizer. After the optimizer terminates, the primal value 
        /// can be obtained using this method. 
        /// </summary>
        /// <param name="offset">The first index in the result array.</param>
        /// <param name="target">
        /// The array to hold the solution. The number of values that is
        /// returned depends on the shape of the constraint.
        /// </param>
        protected internal virtual void Level_values(int offset, double[] target)
        {
            int _i = 0;
            int _start = 0;
            int _end = Shape_p.Nd;
            long[] shp_strides = new long[_end > _start ? _end - _start : 0];
            for (int _p2 = _start; _p2 < _end; _p2++)
            {
                shp_strides[_i] = Shape_p.Stride(_p2);
                ++_i;
            }

            _i = 0;
            _start = 0;
            _end = Shape_p.Nd;
            int[] nsize = new int[_end > _start ? _end - _start : 0];
            for (int _p2 = _start; _p2 < _end; _p2++)
            {
                nsize[_i] = Shape_p.Dim(_p2);
                ++_i;
            }
            Level_values(0L, nsize, shp_strides, offset, target);
        }

		/// <summary> Returns the <tt>Model</tt> object in which the constraint is installed.</summary>
		/// <returns> The underlying <tt>Model</tt>.</returns>
		public virtual Model Get_model()
		{
			return Model;
		}

		/// <summary> Gets the number of dimensions of the constraint object</summary>
		/// <returns> The number of dimensions</returns>
		public virtual int Get_nd()
		{
			return Shape_p.Nd_p;
		}

		/// <summary> Returns the number of constraints represented by this object.</summary>
		/// <returns> Number of constraints.</returns>
		public virtual long Size()
		{
			return this.Shape_p.Size;
		}


        /// <summary> Stacks a set of constraint together.
        /// </summary>
        public static Constraint Stack(Constraint[] clist)
        {
            return new CompoundConstraint(clist);
        }

        /// <summary> Stacks a set of constraint together.
        /// </summary>
        public static Constraint Stack(Constraint v1, Constraint v2, Constraint v3)
        {
            Constraint[] _cs = new Constraint[3];
            _cs[0] = v1;
            _cs[1] = v2;
            _cs[2] = v3;

            return new CompoundConstraint(_cs);
        }

        /// <summary> Stacks a set of constraint together.
        /// </summary>
        public static Constraint Stack(Constraint v1, Constraint v2)
        {

			Constraint[] _cs = new Constraint[2];
			_cs[0] = v1;
			_cs[1] = v2;

			return new CompoundConstraint(_cs);
		}

		/// <summary> Gets a subset of this constraint.
		/// </summary>
		/// <param name="idxa">A multi-index for the constraint</param>
		public virtual Constraint Index(int[] idxa)
        {
            int[] firstidx = idxa;

            int[] lastidx = new int[idxa.Length];
            for (int i = 0, len = idxa.Length; i < len; ++i)
                lastidx[i] = idxa[i] + 1;

            Constraint res = Slice(firstidx, lastidx);
            return res.ReduceDims();
        }

        /// <summary> Gets a constraint element.</summary>
        /// <param name="idx">Element index</param>
        public virtual Constraint Index(int idx)
        {
            return Slice(idx, idx + 1);
        }

        /// <summary> Remove one-size dimensions</summary>
        private Constraint ReduceDims()
        {
            if (Shape_p.Nd > 1)
            {
                int reddimcount = Shape_p.Realnd();
                int[] newshape = new int[reddimcount];
                long[] newstrides = new long[reddimcount];
                newshape[0] = 1;

                int j = 0;
                for (int i = 0; i < Shape_p.Nd; ++i)
                {
                    if (Shape_p.Dim(i) > 1)
                    {
                        newshape[j] = Shape_p.Dim(i);
                        newstrides[j] = ((SliceConstraint)this).Strides[i];
                        j++;
                    }
                }
                Shape_p = new NDSet(newshape);
                ((SliceConstraint)this).Strides = newstrides;
            }
            return this;
        }

		/// <summary> Gets the shape of the constraint object</summary>
		/// <returns> The shape</returns>
		public virtual Set Shape()
		{
			return Shape_p;
		}
	} 

    public abstract class ModelConstraint : Constraint
    {
        private bool Names_flushed;

        /// <summary> The native indexes of the constraints represented by this object.</summary>
        protected internal int[] Nativeindexes;

        /// <summary> Name of this constraint object.</summary>
        protected internal System.String Name;

        /// <summary> Bounds fixed in the cache.</summary>
        protected internal double[] Cache_bfix;

        /// <summary> A cache for coefficients, indices and bounds of the linear constraints</summary>
        protected internal ConstraintCache Cache;

        protected internal abstract void DomainToString(long i, StringBuffer sb);

        /// <summary> Copy constructor</summary>
        protected internal ModelConstraint(ModelConstraint c, Model m) : base(c, m)
        {

            Cache    = c.Cache.Clone();

            int _i = 0;
            int _start = 0;
            int _end = c.Nativeindexes.Length;
            int[] _tmp_Nativeindexes = new int[_end > _start ? _end - _start : 0];
            for (int _p2 = _start; _p2 < _end; _p2++)
            {
                _tmp_Nativeindexes[_i] = c.Nativeindexes[_p2];
                ++_i;
            }
            Nativeindexes = _tmp_Nativeindexes;

            Name = c.Name;

            _i = 0;
            _start = 0;
            _end = c.Cache_bfix.Length;
            double[] _tmp_Cache_bfix = new double[_end > _start ? _end - _start : 0];
            for (int _p2 = _start; _p2 < _end; _p2++)
            {
                _tmp_Cache_bfix[_i] = c.Cache_bfix[_p2];
                ++_i;
            }
            Cache_bfix = _tmp_Cache_bfix;

            Names_flushed = c.Names_flushed;
        }

        /// <summary> Create a new model constraint object</summary>
        protected internal ModelConstraint
        (Model   model_     ,
         String  name_      ,
         Set     shape_     ,
         int[]   nidxs_     ,
         long[]  ptrb       ,
         int[]   subj       ,
         double[]  cof      ,
         double[]  bfix     ,
         int[]   barsubi_   ,
         int[]   barsubj_   ,
         int[]   barsymmatidx_)
            : base(model_, shape_)
        {
            Cache = new ConstraintCache(ptrb, cof, subj, bfix, barsubi_, barsubj_, barsymmatidx_);

			Nativeindexes = nidxs_;
			Name = name_;
			if (bfix != null)
				Cache_bfix = Tools.Arraycopy(bfix);
			else
				Cache_bfix = new double[nidxs_.Length];

			Names_flushed = false;
		}

		/// <summary> Writes the row names in the task, if any has been set and not done already.</summary>
		protected internal virtual void FlushNames()
		{
			if (!Names_flushed)
				if (Name.Length > 0)
				{
					for (int i = 0, len = Nativeindexes.Length; i < len; ++i)
						Model.Task_con_name(Nativeindexes[i], (Name.Length == 0) ? "" : 
														new StringBuffer().A(Name).
														A("[").A(Shape_p.Getname(i)).A("]").ToString());
					Names_flushed = true;
				}
		}

		/// <summary> Implements <code>Constraint.toString()</code></summary>
		public override String ToString()
        {
            long len = Shape_p.Size;

            String[] saa =new System.String[len];
            ToStringArray(Tools.Range(len), 0, saa);

			StringBuffer sb = new StringBuffer();
			sb.A("Constraint( ");
			if (Name.Length > 0)
				sb.A("'").A(Name).A("', ");
			sb.A("(").A(Shape_p.Dim(0));
			for (int i = 1, len_p = Shape_p.Nd; i < len_p; ++i)
				sb.A(",").A(Shape_p.Dim(i));
			sb.A("),").Lf();

			if (saa.Length > 0)
			{
				sb.A("  ").A(saa[0]);
				for (int i = 1, len_p = saa.Length; i < len_p; ++i)
					sb.A(",").Lf().A("  ").A(saa[i]);
			}

			sb.A(" )");

			return sb.ToString();
		}


		/// <summary> Writes tostring output to the specified array</summary>
		/// <param name="subi">Indexes of constraints to print</param>
		/// <param name="dstidx">the index in result array where the printed constraints will be placed</param>
		/// <param name="result">Target array</param>
		protected internal override void ToStringArray(long[] subi, long dstidx, String[] result)
        {
            for (int i = 0, len = subi.Length; i < len; ++i)
            {
                if (subi[i] < 0 || subi[i] >= Shape_p.Size)
                    throw new IndexError("Constraint index out of bounds");
            }
            if (subi.Length + dstidx > result.Length)
                throw new LengthError("Result array is too small to hold the result");

            StringBuffer sb = new StringBuffer();

            int subjptr = 0;
            long nbarentries = Cache.Order_barentries();
            int barptr = 0;
            for (int i = 0, len = subi.Length; i < len; ++i)
            {
                long row = subi[i];
                int native_ = Nativeindexes[(int)row];
                for (; subjptr < Cache.Nnz && Cache.Subi[subjptr] < row; ++subjptr) ;
                int subjstart = subjptr;

                for (; subjptr < Cache.Nnz && Cache.Subi[subjptr] == row; ++subjptr) ;

                sb.Clear().A(Name).A("[").A(Shape_p.IndexToString(row)).A("] : ");

                for (int j = subjstart, end = subjptr; j < end; ++j)
                {
                    double v = Cache.Cof[j];
                    if (v > 0) { sb.A(" + ").A(v).A(" "); Model.NativeVarToStr(Cache.Subj[j], sb); }
                    else if (v < 0) { sb.A(" - ").A(-v).A(" "); Model.NativeVarToStr(Cache.Subj[j], sb); }
                }
                for (; barptr < nbarentries && Cache.Barsubi[barptr] < row; ++barptr) ;
                int barptrend = barptr;
                for (; barptrend < nbarentries && Cache.Barsubi[barptrend] == row; )
                    ++barptrend;

                if (barptrend > barptr)
                {
                    do
                    {
                        int term_start = barptr;
                        int mtx = Cache.Barsubj[barptr];

                        for (; barptr < barptrend && Cache.Barsubj[barptr] == mtx; ++barptr) ;

                        sb.A("").A(Cache.Barmatidx[term_start]);
                        for (int j = term_start + 1, end = barptr; j < end; ++j)
                            sb.A(" + M").A(Cache.Barmatidx[j]);
                        sb.A(" ; ").A(Model.Vars[Model.Natbarvarmap_Var[Cache.Barsubj[term_start]]].Name.Length > 0 ?
                                                    Model.Vars[Model.Natbarvarmap_Var[Cache.Barsubj[term_start]]].Name : "_").A(" >");
                    } while (barptr < barptrend && Cache.Barsubi[barptr] == row);
                }

                if (Cache_bfix != null)
                {
                    if (Cache_bfix[(int)row] > 0)
                        sb.A(" + ").A(Cache_bfix[(int)row]);
                    else if (Cache_bfix[(int)row] < 0)
                        sb.A(" + ").A(Cache_bfix[(int)row]);
                }
                sb.A(" ");
                DomainToString(row, sb);
                result[(int)(i + dstidx)] = sb.ToString();
            }
        }



        protected internal abstract void Add_fx(long[] subi, double[] bfix, long subibase, int srcoffset, int num);

        protected internal abstract ModelConstraint Clone(Model m);

        /// <summary> Adds a pattern of rows to the constraint.</summary>
        /// <param name="subi">Indexes where the new rows will be added</param>
        /// <param name="ptrb">Pointers to starting points of each row in the other arguments</param>
        /// <param name="subj">Variable indexes in each row.</param>
        /// <param name="subk">Indexes into PSD expressions.</param>
        /// <param name="subl">Indexes into PSD expressions.</param>
        /// <param name="cof"> coefficients of the variables.</param>
        /// <param name="bfix">Constants added to the expression.</param>
        /// <param name="srcoffset">Index to start reading data from the arrays.</param>
        /// <param name="subibase">Offset for reading indexes in the subi array.</param>
        /// <param name="num">Number of rows to add.</param>
        protected internal override void Add_l(long[] subi, long[] ptrb, int[] subj, int[] subk, int[] subl, double[] cof, double[] bfix, long subibase, int srcoffset, int num)
		{
			// check that subi is strictly increasing. 
			for (int i = srcoffset + 1, len_p = srcoffset + num; i < len_p; ++i)
				if (subi[i - 1] >= subi[i])
					throw new UnimplementedError("Not supported: Non-contiguous index ranges in ModelConstraint.add_l");

			// Nothing to add
            if ((ptrb[srcoffset + num] <= ptrb[srcoffset]) && bfix == null)
                return;

            long[] perm = new long[ptrb[srcoffset + num] - ptrb[srcoffset]];
            for (long k0 = 0, k1 = ptrb[srcoffset + num] - ptrb[srcoffset]; k0 < k1; ++k0)
                perm[(int)k0] = ptrb[srcoffset] + k0;
			for (int i = 0, len_p = num; i < len_p; ++i)
				CommonTools.ArgQsort(perm, subj, (int[])null, ptrb[srcoffset + i] - ptrb[srcoffset], ptrb[srcoffset + i + 1] - ptrb[srcoffset]);

			int nlintermc = 0;
            int nbartermc = 0;
            for (long k = ptrb[srcoffset], end = ptrb[srcoffset + num]; k < end; ++k)
            {
                if (subj[(int)k] >= 0)
                    ++nlintermc;
                else
                    ++nbartermc;
            }

            if (nlintermc > 0 || bfix != null)
            {
                long[] ptr;
                int[] tj;
                double[] tv;

                double[] bfixt = null;

				if (bfix != null)
				{
					bfixt = new double[Cache.Nrows];
					for (int i = 0, len_p = num; i < len_p; ++i)
						bfixt[(subi[i + srcoffset] - subibase)] = bfix[srcoffset + i];
				}

                ptr = new long[Cache.Nrows + 1];
                tj = new int[nlintermc];
                tv = new double[nlintermc];
                ptr[0] = 0;
                int src = srcoffset;
                for (int row = 0, len = Cache.Nrows; row < len; ++row)
                {
                    if (src < srcoffset + num && subi[src] - subibase == row)
                    {
                        long nz = ptr[row];
                        for (long l = ptrb[src]; l < ptrb[src + 1]; ++l)
                        {
                            if (subj[(int)l] >= 0)
                            {
                                tj[(int)nz] = subj[(int)l];
                                tv[(int)nz] = cof[(int)l];
                                ++nz;
                            }
                        }
                        ptr[row + 1] = nz;
                        ++src;
                    }
                    else
                        ptr[row + 1] = ptr[row];
                }

                Cache.Add(ptr, tj, tv, bfixt);

                int n_add = Cache.Nrows;
                int nent = (int)Cache.NumUnsorted();
                int[] tiidxs = new int[nent];
                int[] tjidxs = new int[nent];
                double[] tvals = new double[nent];
                long nout = Cache.Flush(tiidxs, tjidxs, tvals, null);
                // convert rows to native
                for (long i = 0,
                        len = nout; i < len; ++i)
                    tiidxs[i] = Nativeindexes[(int)(tiidxs[i])];
                Model.Task_putaijlist(tiidxs, tjidxs, tvals, nout);

                if (bfix != null)
                    Add_fx(subi, Cache.Bfix, subibase, srcoffset, num);
            }
            //add bar triplets
            if (nbartermc > 0)
            {
                // scan list from srcoffset to srcoffset+num, adding each index as a specific matrix
                long p0 = ptrb[srcoffset];
                int cnt = 0;
                for
                        (int i = 0, len = num; i < len; ++i)
                {
                    if (subj[(int)perm[(int)(ptrb[srcoffset + i] - p0)]] < 0)
                    {
                        // count the semidefinite terms in a row containing bar terms
                        int nmats = 1;
                        for (long k = ptrb[srcoffset + i] - p0 + 1, end = ptrb[srcoffset + i + 1] - p0; k < end; ++k)
                            if (subj[(int)perm[(int)k]] < 0 && subj[(int)perm[(int)k]] != subj[(int)perm[(int)(k - 1)]])
                                ++nmats;
                        cnt += nmats;
                    }
                }

                int[] tiidxs = new int[cnt];
                int[] tbarvaridxs = new int[cnt];
                int[] tbarsubk = new int[cnt];
                int[] tbarsubl = new int[cnt];

                long ptrb0 = ptrb[srcoffset];
                int p = 0;
                for (int i = 0, len = num; i < len; ++i)
                {
                    long k0 = ptrb[srcoffset + i] - ptrb0, k1 = ptrb[srcoffset + i + 1] - ptrb0;

                    if (subj[(int)perm[(int)k0]] < 0)
                    {
                        // this row contains a bar term
                        while (k0 < k1 && subj[(int)perm[(int)k0]] < 0)
                        {
                            tiidxs[p] = (int)(subi[srcoffset + i]);
                            tbarvaridxs[p] = Nativeindexes[(int)(subi[srcoffset + i])];
                            tbarsubk[p] = -subj[(int)perm[(int)k0]] - 1;
                            long kstart = k0;
                            for (; k0 < k1 && subj[(int)perm[(int)k0]] < 0 && subj[(int)perm[(int)k0]] == subj[(int)perm[(int)kstart]]; ++k0)
                                ;
                            // [kstart, k0) holds the semidefinite term
                            for (long k = kstart; k < k0; ++k)
                            {
                                int l = (int)perm[(int)k];
                                if (subk[l] < subl[l]) { int t = subk[l]; subk[l] = subl[l]; subl[l] = t; }
                                if (subk[l] != subl[l]) cof[l] = 0.5 * cof[l];
                            }

                            int[] ssubk, ssubl;
                            double[] ssubval;

                            if (k0 - kstart > 1)
                            {
                                CommonTools.ArgQsort(perm, subk, subl, kstart, k0);
                                int nsparse = 1;
                                for (long k = 1, end_p = k0 - kstart; k < end_p; ++k)
                                    if (subk[(int)perm[(int)(kstart + k - 1)]] != subk[(int)perm[(int)(kstart + k)]]
                                        ||
                                        subl[(int)perm[(int)(kstart + k - 1)]] != subl[(int)perm[(int)(kstart + k)]])
                                        ++nsparse;
                                ssubk = new int[nsparse];
                                ssubl = new int[nsparse];
                                ssubval = new double[nsparse];
                                ssubk[0] = subk[(int)perm[(int)kstart]];
                                ssubl[0] = subl[(int)perm[(int)kstart]];
                                ssubval[0] = cof[(int)perm[(int)kstart]];
                                int nne = 0;
                                for (long l = 1, l_end = k0 - kstart; l < l_end; ++l)
                                {
                                    if (subk[(int)perm[(int)(kstart + l - 1)]] != subk[(int)perm[(int)(kstart + l)]] ||
                                         subl[(int)perm[(int)(kstart + l - 1)]] != subl[(int)perm[(int)(kstart + l)]])
                                    {
                                        nne++;
                                        ssubk[(int)nne] = subk[(int)perm[(int)(kstart + l)]];
                                        ssubl[(int)nne] = subl[(int)perm[(int)(kstart + l)]];
                                    }
                                    ssubval[(int)nne] = ssubval[(int)nne] + cof[(int)perm[(int)(kstart + l)]];
                                }
                            }
                            else
                            {
                                // only term
                                ssubk = new int[] { subk[(int)perm[(int)kstart]] };
                                ssubl = new int[] { subl[(int)perm[(int)kstart]] };
                                ssubval = new double[] { cof[(int)perm[(int)kstart]] };
                            }

                            int nativebarmtxidx;
                            nativebarmtxidx = Model.Task_append_barmatrix(Model.Task_barvardim(tbarsubk[(int)p]),
                                                                           ssubk, ssubl, ssubval);
                            tbarsubl[(int)(p)] = nativebarmtxidx;
                            Model.Task_putbaraij(tbarvaridxs[p], tbarsubk[p], nativebarmtxidx);
                            ++p;
                            // add matrix as nativebarmtxidx to semdef var
                        }
                    }
                }
                Cache.Add_bar(tiidxs, tbarsubk, tbarsubl);
            }
        }

        /// <summary> Slices a constraint. This method will create a shallow copy of the constraint.</summary>
        public override Constraint Slice(int[] firsta, int[] lasta)
        {
            if (firsta.Length != lasta.Length)
                throw new LengthError("Mismatching array lengths");

            Set slcshp = Shape_p.Slice(firsta, lasta);

            long[] slcptr = new long[Shape_p.Nd];
            slcptr[Shape_p.Nd - 1] = 1;

            for (int i = Shape_p.Nd - 1; i > 0; --i)
                slcptr[i - 1] = slcptr[i] * Shape_p.Dim(i);

            long firstidx = 0;
            for (int i = 0, len = slcptr.Length; i < len; ++i)
                firstidx += slcptr[i] * firsta[i];

            return new SliceConstraint(this, slcshp, firstidx, slcptr);
        }

        /// <summary> Slices a constraint. This method will create a shallow copy of the constraint.</summary>
        public override Constraint Slice(int first, int last)
        {

            long[] slcptr = new long[1];
            slcptr[0] = 1;

            return new SliceConstraint(this, Shape_p.Slice(first, last), first, slcptr);
        }
    }
}
