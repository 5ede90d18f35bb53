using System;
using evnerel.fusion.Utils;

namespace evnerel.fusion
{
	/// <summary>
	/// This represents a multi-dimensional Variable segment. It is a wrapper class over the EVNEREL task interface, 
	/// defining variables within a range. This class is NOT part of the user API, and defined
	/// user level variables will be instances of other classes.
	/// </summary>
	public class RangedVariable : ModelVariable
	{
		/// <summary>
		/// Cleared whenever a new task column is appended, so the next FlushNames writes names
		/// again.
		/// </summary>
		private bool Names_flushed;
		/// <summary>
		/// If set, every element already has a task column and Idxmap is null. Otherwise, columns
		/// are created on demand and recorded in Idxmap.
		/// </summary>
		private int[] Nativeidxs;
		private RangeDomain Dom;
		private IntMap Idxmap;

		/// <summary>
		/// Idxmap and Nativeidxs are cloned so that columns created later in one model do not
		/// change the other's mapping; Dom is shared.
		/// </summary>
		private RangedVariable (RangedVariable v, Model m)
			: base(v, m)
		{
			this.Dom = v.Dom;
			this.Idxmap = v.Idxmap == null ? null : v.Idxmap.Clone ();
			this.Nativeidxs = v.Nativeidxs == null ? null : (int[])v.Nativeidxs.Clone ();
			this.Names_flushed = v.Names_flushed;
		}

		protected internal RangedVariable (Model model_, string name_, Set shape_p, RangeDomain dom_, int[] nativeidxs_, long varid_)
			: base(model_, name_, shape_p, varid_)
		{
			this.Nativeidxs = nativeidxs_;
			// Exactly one of Nativeidxs and Idxmap is non-null from here on, and every method
			// branches on Nativeidxs alone.
			if (nativeidxs_ == null)
				this.Idxmap = new IntMap ();
			else
				Idxmap = null;
			Dom = dom_;
			Names_flushed = false;
		}


		/// <summary>
		/// Produce an element name for a given index.
		/// f1[1,3] : x[1,3] in [1.0,5.0]
		/// </summary>
		public override StringBuffer ElementDesc (long index, StringBuffer sb)
		{
			this.ElementName (index, sb);
			this.Dom.DomainToString (index, sb);
			return sb;
		}

		protected internal override void FlushNames ()
		{
			// Unnamed variables never push names to the task, and a flushed variable is skipped
			// until Inst appends a column.
			if (!Names_flushed && Name.Length > 0) {
				if (Nativeidxs != null)
					for (int i = 0; i < Nativeidxs.Length; i++)
						Model.Varname (Nativeidxs [i], new StringBuffer ().A (Name).A ("[").A (Shape_p.Getname (i)).A ("]").ToString ());
				else {
					long[] keys = Idxmap.Keys ();
					int[] vals = Idxmap.Values ();
					for (int i = 0; i < keys.Length; i++)
						Model.Varname (vals [i], new StringBuffer ().A (Name).A ("[").A (Shape_p.Getname (i)).A ("]").ToString ());
				}
				Names_flushed = true;
			}
		}

		/* These functions instantiate ranged variables (and bounds) as needed. */
		public override void Inst (long[] index, int first_idx, int last_idx, long index_offset, long dst_offset, int[] dst_nindex, int[] dst_nsubi, int[] dst_nsubj)
		{
			/* if the nativeidxs exists, it means it is full, and we can take indexes directly from it */
			if (Nativeidxs != null) {
				for (int v_i = first_idx; v_i < last_idx; v_i++)
					dst_nindex [dst_offset + v_i - first_idx] = Nativeidxs [index [v_i - index_offset]];
			} else
				/* Otherwise, we need to first create all the missing ones on the task, and update the Idxmap as needed */
				for (int v_i = first_idx; v_i < last_idx; v_i++)
				if (!Idxmap.HasItem (index [v_i - index_offset])) {
					// A missing element gets a new task column with its own bounds from Dom, and
					// the map records it so the element is never appended twice.
					int taskidx = Model.Append_rangedvar (this, index [v_i - index_offset], Dom.Get_lb_item (index [v_i - index_offset]), Dom.Get_ub_item (index [v_i - index_offset]));
					Idxmap.SetItem (index [v_i - index_offset], taskidx);
					dst_nindex [dst_offset + v_i - first_idx] = taskidx;
					Names_flushed = false;
				} else
					dst_nindex [dst_offset + v_i - first_idx] = Idxmap.GetItem (index [v_i - index_offset]);
		}

		/// <summary>
		/// Instantiates a single (scalar) element.
		/// </summary>
		/// <param name="index">The index of the scalar element to instanciate</param>
		/// <param name="offset">An offset for storing the instantiated elements in an array.</param>
		/// <param name="nindex">Native indexes (columns) that corresponds to variable idxs</param>
		/// <param name="nsubi">Native subi-s that corresponds to variable idxs in a const expr.</param>
		/// <param name="nsubj">Native subj-s that corresponds to variable idxs in a const expr.</param>
		public override void Inst (long index, long offset, int[] nindex, int[] nsubi, int[] nsubj)
		{
			// Only the scalar form checks the range; the list form relies on the caller's indexes.
			if (index < 0 || index >= Shape_p.Size)
				throw new IndexError ("Index out of bounds");
			if (Nativeidxs != null) {
				nindex [offset] = Nativeidxs [index];
			} else if (!Idxmap.HasItem (index)) {
				int taskidx = Model.Append_rangedvar (this, index, Dom.Get_lb_item (index), Dom.Get_ub_item (index));
				Idxmap.SetItem (index, taskidx);
				nindex [offset] = taskidx;
				Names_flushed = false;
			} else
				nindex [offset] = Idxmap.GetItem (index);
		}

		/// <summary>
		/// A Varible expression that represents the Upper bounds on this variable.
		/// </summary>
		public virtual Variable UpperBoundVar ()
		{
			// Row-major strides over the full shape, as in RangedConstraint. Example: shape
			// {2,3,4} gives {12,4,1}.
			long[] strides = new long[this.Shape_p.Nd];
			strides [this.Shape_p.Nd - 1] = 1L;
			for (int i = this.Shape_p.Nd - 1; i > 0; i--)
				strides [i - 1] = strides [i] * this.Shape_p.Dim (i);
			return new BoundInterfaceVariable (this, this.Shape_p, 0L, strides, false);
		}

		/// <summary>
		/// A Varible expression that represents the Lower bounds on this variable.
		/// </summary>
		public virtual Variable LowerBoundVar ()
		{
			long[] strides = new long[this.Shape_p.Nd];
			strides [this.Shape_p.Nd - 1] = 1L;
			for (int i = this.Shape_p.Nd - 1; i > 0; i--)
				strides [i - 1] = strides [i] * this.Shape_p.Dim (i);
			return new BoundInterfaceVariable (this, this.Shape_p, 0L, strides, true);
		}

		/// <summary>
		/// Elements that never got a task column report a dual of 0.
		/// </summary>
		protected internal virtual void Dual_u (long start, int[] nsize, long[] strides, int offset, double[] target)
		{
			long nelm = 1L;
			int nd = strides.Length;
			IndexCounter cnt = new IndexCounter (start, nsize, strides);
			for (int i = 0; i < nd; i++)
				nelm *= nsize [i];

			double[] su = Model.GetSolution_sux (SolutionType.Default);
			if (Nativeidxs != null) {
				for (long i = 0L; i < nelm; i++) {
					int j = Nativeidxs [(int)cnt.Get ()];
					target [(int)(i + offset)] = su [j];
					cnt.Inc ();
				}
			} else {
				// The count is cast to int here, so a slice of more than int.MaxValue elements
				// cannot be walked on this path.
				for (int i = 0; i < (int)nelm; i++) {
					if (Idxmap.HasItem (cnt.Get ())) {
						int j = Idxmap.GetItem (cnt.Get ());
						target [(int)(offset + i)] = su[j];
					} else {
						target [(int)(offset + i)] = 0;
					}
					cnt.Inc ();
				}
			}
		}

		protected internal virtual void Dual_u (long[] idxs, int offset, double[] target)
		{
			double[] su = Model.GetSolution_sux (SolutionType.Default);
			if (Nativeidxs != null) {
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					int j = Nativeidxs [idxs [v_i]];
					target [offset + v_i] = su [j];
				}
			} else {
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					if (Idxmap.HasItem (idxs [v_i])) {
						int j = this.Idxmap.GetItem (idxs [v_i]);
						target [offset + v_i] = su [j];
					} else {
						target [offset + v_i] = 0;
					}
				}
			}
		}

		protected internal virtual void Dual_l (long start, int[] nsize, long[] strides, int offset, double[] target)
		{
			long nelm = 1L;
			int nd = strides.Length;
			IndexCounter cnt = new IndexCounter (start, nsize, strides);
			for (int i = 0; i < nd; i++)
				nelm *= nsize [i];
			double[] sl = Model.GetSolution_slx (SolutionType.Default);
			if (Nativeidxs != null) {
				for (long i = 0L; i < nelm; i++) {
					int j = Nativeidxs [(int)cnt.Get ()];
					target [(int)(i + offset)] = sl [j];
					cnt.Inc ();
				}
			} else {
				for (int i = 0; i < (int)nelm; i++) {
					if (Idxmap.HasItem (cnt.Get ())) {
						int j = Idxmap.GetItem (cnt.Get ());
						target [(int)(offset + i)] = sl [j];
					} else {
						target [(int)(offset + i)] = 0;
					}
					cnt.Inc ();
				}
			}
		}

		protected internal virtual void Dual_l (long[] idxs, int offset, double[] target)
		{
			double[] sl = Model.GetSolution_slx (SolutionType.Default);
			if (Nativeidxs != null) {
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					int j = Nativeidxs [idxs [v_i]];
					target [offset + v_i] = sl [j];
				}
			} else {
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					if (Idxmap.HasItem (idxs [v_i])) {
						int j = Idxmap.GetItem (idxs [v_i]);
						target [offset + v_i] = sl [j];
					} else {
						target [offset + v_i] = 0;
					}
				}
			}
		}

		private void Dual_values (long start, int[] nsize, long[] strides, int offset, double[] target)
		{
			long nelm = 1L;
			int nd = strides.Length;
			IndexCounter cnt = new IndexCounter (start, nsize, strides);
			for (int i = 0; i < nd; i++)
				nelm *= nsize [i];
			double[] sl = Model.GetSolution_slx (SolutionType.Default);
			double[] su = Model.GetSolution_sux (SolutionType.Default);
			if (Nativeidxs != null) {
				for (long i = 0L; i < nelm; i++) {
					int j = Nativeidxs [(int)cnt.Get ()];
					// The combined dual is slx minus sux for the same column. Example: slx 0.5 and
					// sux 0.2 give 0.3.
					target [(int)(i + offset)] = sl [j] - su [j];
					cnt.Inc ();
				}
			} else {
				for (int i = 0; i < (int)nelm; i++) {
					if (Idxmap.HasItem (cnt.Get ())) {
						int j = Idxmap.GetItem (cnt.Get ());
						target [(int)(offset + i)] = sl [j] - su [j];
					} else {
						target [(int)(offset + i)] = 0;
					}
					cnt.Inc ();
				}
			}
		}
		private void Dual_values (long[] idxs, int offset, double[] target)
		{
			double[] sl = Model.GetSolution_slx (SolutionType.Default);
			double[] su = Model.GetSolution_sux (SolutionType.Default);
			if (Nativeidxs != null) {
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					int j = Nativeidxs [idxs [v_i]];
					target [offset + v_i] = sl [j] - su [j];
				}
			} else {
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					if (Idxmap.HasItem (idxs [v_i])) {
						int j = Idxmap.GetItem (idxs [v_i]);
						target [offset + v_i] = sl [j] - su [j];
					} else {
						target [offset + v_i] = 0;
					}
				}
			}

		}

		/// <summary>
		/// Set the value of elements in an array to a target array.
		/// </summary>
		/// <param name="start">Initial value for the source index counter</param>
		/// <param name="nsize">Dimensions for the source expression and target segment.</param>
		/// <param name="strides">Strides</param>
		/// <param name="offset">An offset for storing the instantiated elements in an array.</param>
		/// <param name="val">The target array to save the result in.</param>
		/// <param name="primal">Set the primalsolution. Set to true to set the primal solution, and set to false to set the dual solution</param>

		public override void Set_values (long start, int[] nsize, long[] strides, int offset, double[] val, bool primal)
		{
			if (primal) {
				long nelm = 1L;
				int nd = strides.Length;
				IndexCounter cnt = new IndexCounter (start, nsize, strides);
				for (int i = 0; i < nd; i++)
					nelm *= nsize [i];
				if (Nativeidxs != null) {
					int[] nativesubs = new int[(int)nelm];
					int nssiz = 0;
					for (long v_i = 0L; v_i < nelm; v_i++) {
						nativesubs [nssiz] = Nativeidxs [cnt.Next ()];
						nssiz++;
					}
					double[] subvalue;
					// With a nonzero offset, the nelm values from val[offset] on are copied out.
					// With offset 0, val is passed whole, so it is expected to start with the
					// slice's values.
					if (offset > 0) {
						int vssiz = 0;
						double[] vsub = new double[(int)nelm];
						for (int v_i = 0; v_i < (int)nelm; v_i++) {
							vsub [vssiz] = val [offset + v_i];
							vssiz++;
						}
						subvalue = vsub;
					} else
						subvalue = val;
					Model.SetSolution_xx (nativesubs, subvalue);
				} else {
					// Setting values on the lazy path first runs Inst, which appends task columns
					// for elements that had none.
					int[] subs = new int[(int)nelm];
					for (long v_i = 0L; v_i < nelm; v_i++) {
						Inst (cnt.Next (), v_i, subs, null, null);
					}
					int npsiz = 0;
					double[] npvalue = new double[(int)nelm];
					for (long v_i = 0L; v_i < nelm; v_i++) {
						npvalue [npsiz] = val [offset + v_i];
						npsiz++;
					}
					Model.SetSolution_xx (subs, npvalue);
				}
			}
		}

		/// <summary>
		/// Set the value of elements in an array to a target array.
		/// </summary>
		/// <param name="idxs">The flat index array into this Variable.</param>
		/// <param name="val">The target array to save the result in.</param>
		/// <param name="primal">Set the primalsolution. Set to true to set the primal solution, and set to false to set the dual solution</param>
		public override void Set_values (long[] idxs, double[] val, bool primal)
		{
			// val is read from position 0 and must hold at least idxs.Length values.
			if (primal) {
				if (Nativeidxs != null) {
					int[] subs = new int[idxs.Length];
					for (int v_i = 0; v_i < idxs.Length; v_i++) {
						subs [v_i] = Nativeidxs [idxs [v_i]];
					}
					double[] sub= new double[idxs.Length];
					for (int v_i = 0; v_i < idxs.Length; v_i++) {
						sub [v_i] = val [v_i];
					}
					Model.SetSolution_xx (subs, sub);
				} else {
					int[] subs = new int[idxs.Length];
					for (int v_i = 0; v_i < idxs.Length; v_i++) {
						// Elements without a column are instantiated here, so assigning a value
						// also adds columns to the task.
						Inst (idxs [v_i], v_i, subs, null, null);
					}

					double[] sub= new double[idxs.Length];
					for (int v_i = 0; v_i < idxs.Length; v_i++) {
						sub [v_i] = val [v_i];
					} Model.SetSolution_xx (subs, sub);
				}
			}
		}
		/// <summary>
		/// Set the value of elements in an array to a target array.
		/// </summary>
		/// <param name="start">Initial value for the source index counter</param>
		/// <param name="nsize">Dimensions for the source expression and target segment.</param>
		/// <param name="strides">Strides</param>
		/// <param name="offset">An offset for storing the results the target array.</param>
		/// <param name="target">The target array to save the result in.</param>
		/// <param name="primal">Set to true to read primal values, false to read dual values</param>
		public override void Values (long start, int[] nsize, long[] strides, int offset, double[] target, bool primal)
		{
			if (primal) {
				long nelm = 1L;
				int nd = strides.Length;
				IndexCounter cnt = new IndexCounter (start, nsize, strides);
				double[] sol = Model.GetSolution_xx (SolutionType.Default);
				for (int i = 0; i < nd; i++)
					nelm *= nsize [i];

				if (Nativeidxs != null) {
					for (long i = 0; i < nelm; i++) {
						target [i + offset] = sol [Nativeidxs [cnt.Get ()]];
						cnt.Inc ();
					}
				} else {
					// The status is read once, before the loop, and decides what elements without
					// a task column report.
					SolutionStatus status;
					status = Model.GetPrimalSolutionStatus ();
					for (int i = 0; i < (int)nelm; i++) {
						if (Idxmap.HasItem (cnt.Get ())) {
							target [(int)(offset + i)] = sol [Idxmap.GetItem (cnt.Get ())];
						} else if (status == SolutionStatus.Optimal || status == SolutionStatus.NearOptimal || status == SolutionStatus.Feasible || status == SolutionStatus.NearFeasible) {
							target [(int)(offset + i)] = Dom.Get_ub_item (cnt.Get ());
						} else {
							target [(int)(offset + i)] = 0;
						}
						cnt.Inc ();
					}
				}
			} else {
				// Non-primal requests return slx minus sux per element.
				Dual_values (start, nsize, strides, offset, target);
			}
		}

		/// <summary>
		/// Set the value of elements in an array to a target array.
		/// </summary>
		/// <param name="idxs">The flat index array into this Variable.</param>
		/// <param name="offset">An offset for storing the results the target array.</param>
		/// <param name="target">The target array to save the result in.</param>
		/// <param name="primal">Set to true to read primal values, false to read dual values</param>
		public override void Values (long[] idxs, int offset, double[] target, bool primal)
		{
			if (primal) {
				double[] sol = Model.GetSolution_xx (SolutionType.Default);
				if (Nativeidxs != null) {
					for (int v_i = 0; v_i < idxs.Length; v_i++) {
						target [offset + v_i] = sol [Nativeidxs [idxs [v_i]]];
					}
				} else {
					SolutionStatus status;
					status = Model.GetPrimalSolutionStatus ();
					for (int v_i = 0; v_i < idxs.Length; v_i++) {
						if (Idxmap.HasItem (idxs [v_i])) {
							target [offset + v_i] = sol [Idxmap.GetItem (idxs [v_i])];
						} else if (status == SolutionStatus.Optimal || status == SolutionStatus.NearOptimal || status == SolutionStatus.Feasible || status == SolutionStatus.NearFeasible) {
							target [offset + v_i] = Dom.Get_ub_item (idxs [v_i]);
						} else {
							target [offset + v_i] = 0;
						}
					}
				}
			} else {
				Dual_values (idxs, offset, target);
			}
		}

		/// <summary>
		/// Explicitly make the subset of the variable specified by indexes continous.
		/// </summary>
		/// <param name="idxs">Flat indexes for the variable to make continuous.</param>
		public override void Make_continuous (long[] idxs)
		{
			// On the lazy path, Inst first creates any missing columns, so marking elements
			// continuous also adds them to the task.
			if (Nativeidxs != null) {
				Model m = GetModel ();
				int[] subs = new int[idxs.Length];
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					subs [v_i] = Nativeidxs [idxs [v_i]];
				}
				m.Task_var_putcontlist (subs);
			} else {
				int[] nidx = new int[idxs.Length];
				Inst (idxs, 0, idxs.Length, 0L, 0L, nidx, null, null);
				GetModel ().Task_var_putcontlist (nidx);
			}
		}

		/// <summary>
		/// Explicitly make the subset of the variable specified by indexes integer.
		/// </summary>
		/// <param name="idxs">Flat indexes for the variable to make integer.</param>
		public override void Make_integer (long[] idxs)
		{
			// As in Make_continuous, elements are instantiated before the integer mark is applied.
			if (Nativeidxs != null) {
				Model m = GetModel ();
				int[] subs = new int[idxs.Length];
				for (int v_i = 0; v_i < idxs.Length; v_i++) {
					subs [v_i] = Nativeidxs [idxs [v_i]];
				}
				m.Task_var_putintlist (subs);
			} else {
				int[] nidx = new int[idxs.Length];
				Inst (idxs, 0, idxs.Length, 0L, 0L, nidx, null, null);
				GetModel ().Task_var_putintlist (nidx);
			}
		}

		/// <summary>
		/// Internal function. Do not use!
		/// </summary>
		protected internal override ModelVariable Clone (Model m)
		{
			// The clone keeps copies of the index mapping, so later instantiation in either model
			// stays separate.
			return new RangedVariable (this, m);
		}
	}
}
