using evnerel.fusion.Utils;

using System;

namespace evnerel.fusion
{
	/// <summary>
	/// This class represents a PSD-variable. 
	/// </summary>
	public class PSDVariable : ModelVariable, SymmetricVariable
	{
		private int Numcones;
		private int Coneidx;
		private int Conesize;

		private PSDVariable (PSDVariable v, Model m)
			: base(v, m)
		{
			this.Conesize = v.Conesize;
			this.Coneidx = v.Coneidx;
			this.Numcones = v.Numcones;
		}

		/// <summary>
		/// A single cone gets a 2D (Conesize, Conesize) shape and several cones a 3D (num,
		/// Conesize, Conesize) shape. Either way the flat index is cone*Conesize^2 + row*Conesize +
		/// column.
		/// </summary>
		protected internal PSDVariable (Model model_, string name_, int conesize_, int coneidx_, int num_, long varid_)
			: base(model_, name_, num_ == 1 ? (Set) new NDSet (conesize_, conesize_) : (Set) new NDSet (num_, conesize_, conesize_), varid_)
		{
			this.Conesize = conesize_;
			this.Coneidx = coneidx_;
			this.Numcones = num_;
		}

		/// <summary>
		/// Internal function. Do not use!
		/// </summary>
		protected internal override void FlushNames ()
		{
			// No names are written for this variable type.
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
		/// Represents one element from the expression as a string.
		/// </summary>
		/// <param name="index">Flat index of the element to represent.</param>
		/// <param name="sb">The string to place the description into.</param>
		/// <returns>A string representation of a higher level object, where this element belongs, combined with an addressing relative to the object.</returns>
		public override StringBuffer ElementDesc (long index, StringBuffer sb)
		{
			// The square is formed in long arithmetic here.
			long n = (long)Conesize * Conesize;
			long i = index / n;
			long pos = index % n;
			long r = pos / Conesize;
			long c = pos % Conesize;
			sb.A (Name.Length == 0 ? "_" : Name).A ("[").A ((double)i).A (",").A ((double)r).A (",").A ((double)c).A ("] ");
			// The bracketed name always includes the cone index, but the element position includes
			// it only when there are several cones.
			if (Numcones > 1)
				sb.A (" : element (").A ((double)i).A (",").A ((double)r).A (",").A ((double)c);
			else
				sb.A (" : element (").A ((double)r).A (",").A ((double)c);
			sb.A (") in a semidefinite cone of size (").A (Numcones).A (",").A (Conesize).A (",").A (Conesize).A (")");
			return sb;
		}

		public override void ElementName (long index, StringBuffer sb)
		{
			long n = (long)Conesize * Conesize;
			long i = index / n;
			long pos = index % n;
			long r = pos / Conesize;
			long c = pos % Conesize;
			sb.A (Name.Length == 0 ? "_" : Name).A ("[").A ((double)i).A (",").A ((double)r).A (",").A ((double)c).A ("] ");
		}

		/// <summary>
		/// The desired instantiator for ModelVariable elements.
		/// </summary>
		public override void Inst (long[] index, int first_idx, int last_idx, long index_offset, long dst_offset, int[] dst_nindex, int[] dst_nsubi, int[] dst_nsubj)
		{
			// All indexes are checked before any output is written.
			for (int v_i = first_idx; v_i < last_idx; v_i++)
				if (index [v_i] < index_offset || index [v_i] >= Shape_p.Size + index_offset)
					throw new IndexError ("Index out of bounds");
			long bpos = dst_offset;
			for (int v_i = first_idx; v_i < last_idx; v_i++) {
				long li = index [v_i] - index_offset;
				int cone = (int)(li / (Conesize * Conesize));
				long pos = (long)li - Conesize * Conesize * cone;
				// Negative entries mark semidefinite matrix variables: matrix k is stored as
				// -(1+k), so k = 0 is still negative.
				dst_nindex [bpos] = -(1 + Coneidx + cone);
				// Dim(1) equals Conesize for both the 2D and the 3D shape.
				int r = (int)pos / Shape_p.Dim (1);
				int c = (int)pos - r * Shape_p.Dim (1);
				// Entries are stored as lower-triangle coordinates (row >= column), so (r,c) and
				// (c,r) refer to the same entry.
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
			if (index < 0 || index >= Shape_p.Size)
				throw new IndexError ("Index out of bounds");
			// The single-element form follows the same cone split, encoding and lower-triangle
			// rule as the ranged Inst.
			int cone = (int)(index / (Conesize * Conesize));
			long pos = (long)index - Conesize * Conesize * cone;
			nindex [offset] = -(1 + Coneidx + cone);
			int r = (int)pos / Shape_p.Dim (1);
			int c = (int)pos - r * Shape_p.Dim (1);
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
		}

		public override void Set_values (long[] idxs, double[] val, bool primal)
		{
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
			// primal selects the primal matrices; otherwise the dual ones are read.
			double[][] result = primal ? Model.GetSolution_barx (SolutionType.Default) : Model.GetSolution_bars (SolutionType.Default);
			// nelm below is the product of nsize, and one value is read for each counter position.
			int conevol = Conesize * Conesize;
			for (int i = 0; i < nd; i++)
				nelm *= nsize [i];

			for (long i = 0; i < nelm; i++) {
				long cone = cnt.Get () / (long)conevol;
				long pos = cnt.Get () - cone * (long)conevol;
				long r = pos / (long)Conesize;
				long c = pos - r * Conesize;
				// This uses the same column-wise lower-triangle packing as the constraint readers.
				// With Conesize 3, (2,1) and (1,2) both read position 4.
				if (c > r)
					target [offset + i] = result [Coneidx + cone] [(r * Conesize + c - r * (r + 1) / 2)];
				else
					target [offset + i] = result [Coneidx + cone] [(c * Conesize + r - c * (c + 1) / 2)];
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
			int conevol = Conesize * Conesize;
			for (int v_i = 0; v_i < idxs.Length; v_i++) {
				// The flat index is split into cone, row and column exactly as in the strided
				// Values above.
				long cone = idxs [v_i] / (long)conevol;
				long pos = (long)idxs [v_i] - cone * (long)conevol;
				long r = pos / (long)Conesize;
				long c = pos - r * Conesize;
				if (c > r)
					target [offset + v_i] = sol [Coneidx + cone] [r * Conesize + c - r * (r + 1) / 2];
				else
					target [offset + v_i] = sol [Coneidx + cone] [c * Conesize + r - c * (c + 1) / 2];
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
			// Elements of a matrix variable cannot be made integer.
			throw new UnimplementedError ("Cannot make PSDVariable elements integer");
		}

		/// <summary>
		/// Internal function. Do not use!
		/// </summary>
		protected internal override ModelVariable Clone (Model m)
		{
			return new PSDVariable (this, m);
		}
	}
}
