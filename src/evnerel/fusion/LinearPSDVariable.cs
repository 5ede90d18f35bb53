using evnerel.fusion.Utils;

using System;

namespace evnerel.fusion
{
	/// <summary>
	/// This represents a multi-dimensional Variable segment of semidefinite variables whose elements are
	/// addressed in the packed lower triangular storage of the EVNEREL task interface.
	/// This class is NOT part of the user API.
	/// </summary>
	public class LinearPSDVariable : ModelVariable
	{
		private int Numcones;
		private int Coneidx;
		private int Conesize;
		private int Sdpvardim;

		private LinearPSDVariable (LinearPSDVariable v, Model m)
			: base(v, m)
		{
			this.Conesize = v.Conesize;
			this.Coneidx = v.Coneidx;
			this.Sdpvardim = v.Sdpvardim;
			this.Numcones = v.Numcones;
		}

		protected internal LinearPSDVariable (Model model_, string name_, int n, Set shp_, int coneidx_, long varid_)
			: base(model_, name_, shp_, varid_)
		{
			this.Conesize = shp_.Dim (0);
			this.Coneidx = coneidx_;
			this.Sdpvardim = n;
			this.Numcones = 1;
			// Dimension 0 is the packed length and the remaining dimensions multiply into the cone
			// count. Shape (6,2,3) gives Conesize 6 and Numcones 6; a one-dimensional shape gives
			// one cone.
			for (int i = 1; i < shp_.Nd; i++)
				this.Numcones *= shp_.Dim (i);
		}

		/// <summary>
		/// Internal function. Do not use!
		/// </summary>
		protected internal override void FlushNames ()
		{
			// Names are not passed to the task for this variable.
			return;
		}

		/// <summary>
		/// Formatting of the PSDVariable type.
		/// </summary>
		/// <returns>A representation of the Variable shape.</returns>
		public override string ToString ()
		{
			StringBuffer sb = new StringBuffer ();
			sb.A ("PSDVariable(");
			if (Name.Length > 0)
				sb.A ("\'").A (Name).A ("\',");
			sb.A (Shape_p.Dim (0));
			for (int i = 1; i < Shape_p.Nd; i++)
				sb.A (",").A (Shape_p.Dim (i));
			sb.A (")");
			return sb.ToString ();
		}

		/// <summary>
		/// The desired instantiator for ModelVariable elements.
		/// </summary>
		public override void Inst (long[] index, int first_idx, int last_idx, long index_offset, long dst_offset, int[] dst_nindex, int[] dst_nsubi, int[] dst_nsubj)
		{
			// All indexes are checked before anything is written, so an out-of-range index leaves
			// the destination arrays untouched. Each index minus index_offset must fall in [0,
			// Shape_p.Size).
			for (int v_i = first_idx; v_i < last_idx; v_i++)
				if (index [v_i] < index_offset || index [v_i] >= Shape_p.Size + index_offset)
					throw new IndexError ("Index out of bounds");
			long bpos = dst_offset;
			int dim = Sdpvardim;
			for (int v_i = first_idx; v_i < last_idx; v_i++) {
				long lidx = (long)index [v_i] - index_offset;
				// Flat indexes interleave the cones: consecutive indexes go to consecutive cones,
				// and the packed position advances once every Numcones indexes. With Numcones=2,
				// index 5 is cone 1, packed position 2.
				int blockidx = (int)(lidx % Numcones);
				long blockpos = lidx / Numcones;
				// Matrix variables are written as negative native indexes. Cone k becomes -(1+k),
				// so cone 0 maps to -1 and no entry is 0.
				dst_nindex [bpos] = -(1 + Coneidx + blockidx);
				// Inverts the packed column-major lower-triangle position. Column c starts at
				// c*(2*dim-c+1)/2, and c is the largest column whose start is at most blockpos.
				// For dim=3 and blockpos=4: sqrt(12.25-8)=2.06, so c=(int)1.44=1.
				int c = (int)((((double)dim + 0.5 - Tools.Sqrt ((((double)dim + 0.5) * ((double)dim + 0.5)) - (double)(blockpos * 2L)))));
				// Subtracting c*(2*dim-c-1)/2 removes c less than the column start, which leaves
				// the row index directly. For dim=3, blockpos=4 and c=1: r=4-2=2, so the entry is
				// (2,1).
				int r = (int)((blockpos - ((((long)c) * ((2L * dim) - ((long)c) - 1L)) / 2L)));
				// subi always receives the larger of r and c, so every entry is reported in the
				// lower triangle (subi >= subj).
				if (r >= c) {
					dst_nsubi [bpos] = r;
					dst_nsubj [bpos] = c;
				} else {
					dst_nsubi [bpos] = c;
					dst_nsubj [bpos] = r;
				}
				bpos++;
			}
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
			if (index < 0L || index >= Shape_p.Size)
				throw new IndexError ("Index out of bounds");
			int dim = Sdpvardim;
			int blockidx = (int)(index % Numcones);
			long blockpos = index / Numcones;
			nindex [offset] = -(1 + Coneidx + blockidx);
			int c = (int)((((double)dim + 0.5 - Tools.Sqrt ((((double)dim + 0.5) * ((double)dim + 0.5)) - (double)(blockpos * 2L)))));
			int r = (int)((blockpos - ((((long)c) * ((2L * dim) - ((long)c) - 1L)) / 2L)));
			if (r >= c) {
				nsubi [offset] = r;
				nsubj [offset] = c;
			} else {
				nsubi [offset] = c;
				nsubj [offset] = r;
			}
		}

		public override void Set_values (long start, int[] nsize, long[] strides, int offset, double[] val, bool primal)
		{
			// Setting values is not supported for these elements; both overloads always throw.
			throw new UnimplementedError ("Cannot make PSDVariable elements integer");
		}

		public override void Set_values (long[] idxs, double[] val, bool primal)
		{
			throw new UnimplementedError ("Cannot make PSDVariable elements integer");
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
			long nelm = 1L;
			int nd = strides.Length;
			IndexCounter cnt = new IndexCounter (start, nsize, strides);
			// The solution is fetched once for all elements: barx when primal, bars otherwise.
			double[][] result = primal ? Model.GetSolution_barx (SolutionType.Default) : Model.GetSolution_bars (SolutionType.Default);
			for (int i = 0; i < nd; i++)
				nelm *= nsize [i];

			for (long i = 0; i < nelm; i++) {
				long blockpos = cnt.Get () % (long)Numcones;
				long spos = cnt.Get () / (long)Numcones;
				// This uses the same interleaving as Inst, but here blockpos is the cone offset
				// and spos the packed position within that cone.
				target [offset + i] = result [Coneidx + blockpos] [spos];
				cnt.Inc ();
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
			double[][] sol = primal ? Model.GetSolution_barx (SolutionType.Default) : Model.GetSolution_bars (SolutionType.Default);
			// Every index is checked before target is written.
			for (int v_i = 0; v_i < idxs.Length; v_i++)
				if (idxs [v_i] < 0 || idxs [v_i] >= Shape_p.Size)
					throw new IndexError ("Index out of bounds");
			for (int v_i = 0; v_i < idxs.Length; v_i++) {
				long blockpos = idxs [v_i] % (long)Numcones;
				long spos = idxs [v_i] / (long)Numcones;
				target [offset + v_i] = sol [Coneidx + blockpos] [spos];
			}
		}

		/// <summary>
		/// Explicitly make the subset of the variable specified by indexes continous.
		/// </summary>
		/// <param name="idxs">Flat indexes for the variable to make continuous.</param>
		public override void Make_continuous (long[] idxs)
		{
		}

		/// <summary>
		/// Explicitly make the subset of the variable specified by indexes integer.
		/// </summary>
		/// <param name="idxs">Flat indexes for the variable to make integer.</param>
		public override void Make_integer (long[] idxs)
		{
			throw new UnimplementedError ("Cannot make PSDVariable elements integer");
		}

		/// <summary>
		/// Internal function. Do not use!
		/// </summary>
		protected internal override ModelVariable Clone (Model m)
		{
			return new LinearPSDVariable (this, m);
		}
	}
}
