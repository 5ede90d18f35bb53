using System;

namespace evnerel.fusion
{
	/// <summary>
	/// A sparse matrix class. In this representation only non-zero entries are
	/// stored. Typically this is useful for matrices where the non-zeros
	/// form only a fraction of the total number of entries.
	/// 
	/// Internally the non-zero entries are divided into three arrays:
	/// subi, which holds the row indexes, subj which holds the column indexes
	/// and val holding the actual values. All three arrays have the same size
	/// correspnding to the number of non-zeros. The entries i-th in the three
	/// arrays form the triplet (subi[i],subj[i],val[i]) describing the
	/// non-zeros. These are sorted in row major order according to the indexes.
	/// </summary>
	public class SparseMatrix:Matrix
	{
		/// <summary>
		/// Number of non-zeros in the sparse matrix.
		/// </summary>
		protected internal long Nnz;
		/// <summary>
		/// Values of non-zeros
		/// </summary>
		protected internal double[] Val;
		/// <summary>
		/// Column indexes of non-zeros
		/// </summary>
		protected internal int[] Subj;
		/// <summary>
		/// Row indexes of non-zeros
		/// </summary>
		protected internal int[] Subi;

		/// <summary>
		/// Create a sparse matrix instance from an array of triplets. The
		/// data must contain nelm entries at the beginning of the arrays.
		/// The triplets are sorted in row major order.
		/// </summary>
		/// <param name="dimi_">Number of rows in matrix</param>
		/// <param name="dimj_">Number of columns in matrix</param>
		/// <param name="subi_">Array of row indexes</param>
		/// <param name="subj_">Array of column indexes</param>
		/// <param name="val_">Array of values</param>
		/// <param name="nelm">Number of non-zeros</param>
		protected internal SparseMatrix(int dimi_, int dimj_, int[] subi_, int[] subj_, double[] val_, long nelm):base(dimi_, dimj_)
		{
			// With nelm of zero or less the input arrays are never read, so they may be short or
			// empty, and the matrix starts with no entries.
			if (nelm > 0)
			{
				// Only the first nelm entries are used. Longer arrays are accepted and their tail
				// is ignored.
				if (subi_.Length < nelm || subj_.Length < nelm || val_.Length < nelm)
					throw new SparseFormatError("Mismatching arrays in sparse data.");
				for (long i = 0, ilen = nelm; i < ilen; ++i)
				{
					if (subi_[unchecked((int)i)] < 0 || subi_[unchecked((int)i)] >= Dimi || subj_[unchecked((int)i)] < 0 || subj_[unchecked((int)i)] >= Dimj)
						throw new SparseFormatError("Subscript out of bounds.");
				}

				// These one-element arrays act as out-parameters: TripletSort puts its sorted
				// arrays into slot 0.
				var subi_ref = new int[1][];
				var subj_ref = new int[1][];
				var val_ref = new double[1][];
				CommonTools.TripletSort(subi_, subj_, val_, subi_ref, subj_ref, val_ref, nelm, Dimi, Dimj);
				Subi = subi_ref[0];
				Subj = subj_ref[0];
				Val = val_ref[0];
				// Nnz is taken from the sorted output length rather than from nelm, so it always
				// matches the arrays stored.
				Nnz = Val.Length;
			}
			else
			{
				{
					Subi = new int[] {};
					Subj = new int[] {};
					Val = new double[] {};
					Nnz = 0;
				}
			}
		}

		/// <summary>
		/// Create a sparse matrix instance from triplet arrays
		/// </summary>
		/// <param name="dimi_">Number of rows</param>
		/// <param name="dimj_">Number of columns</param>
		/// <param name="subi_">Row indexes</param>
		/// <param name="subj_">Column indexes</param>
		/// <param name="val_">Non-zero values</param>
		protected internal SparseMatrix(int dimi_, int dimj_, int[] subi_, int[] subj_, double[] val_):base(dimi_, dimj_)
		{
			// An entry counts only if it is strictly above or below zero, so zeros and NaN fail
			// both tests. This constructor does no bounds check and no sorting.
			int actual = 0;
			for (int i = 0, ilen = (int) (val_.Length); i < ilen; ++i)
				if (val_[i] > 0.0 || val_[i] < 0.0)
					++actual;
			// Example: val {0, 2, -3} with three row indexes gives actual 2, and new arrays of
			// length 2 keep entries 1 and 2. When nothing would be dropped, or every value is
			// zero, the given arrays are stored as they are, so later changes by the caller show
			// through.
			if (actual > 0 && actual < subi_.Length)
			{
				Subi = new int[actual];
				Subj = new int[actual];
				Val = new double[actual];
				Nnz = actual;
				int ct = 0;
				{
					int ilen__0 = (int) (val_.Length);
					for (int i = 0; i < ilen__0; ++i)
						if (val_[i] < 0.0 || val_[i] > 0.0)
						{
							Val[ct] = val_[i];
							Subj[ct] = subj_[i];
							Subi[ct] = subi_[i];
							++ct;
						}
				}
			}
			else
			{
				Subi = subi_;
				Subj = subj_;
				Val = val_;
				// In this branch Nnz follows the length of Subi, not of Val.
				if (subi_ == null)
					Nnz = 0;
				else
					Nnz = Subi.Length;
			}
		}

		/// <summary>
		/// Construct pointers to data.
		/// 
		/// ptrb[i] is an index of first entri stored for the i-th row in
		/// Subj and Val and ptr[i+1]-ptr[i] gives the number of entries for the i-th row. 
		/// </summary>
		/// <returns>Row pointer array</returns>
		protected internal virtual long[] FormPtrb()
		{
			// Relies on Subi being sorted by row. Example: Dimi 3 and Subi {0,0,2} give ptrb
			// {0,2,2,3}. Row 1 is empty, so ptrb[1] equals ptrb[2].
			long[] ptrb = new long[Dimi + 1];
			long p = 0;
			for (int i = 0, ilen = Dimi; i < ilen; ++i)
			{
				ptrb[i] = p;
				while (p < Nnz && Subi[unchecked((int)p)] == i)
					++p;
			}
			ptrb[Dimi] = p;
			return ptrb;
		}

		/// <summary>
		/// Get a formatted string representation of the matrix.
		/// @return Formatted string representation
		/// </summary>
		public override string ToString()
		{
			var str = new evnerel.fusion.Utils.StringBuffer();
			str.A("SparseMatrix(").A(Dimi).A(",").A(Dimj).A(", [");
			if (Subi != null && Subi.Length > 0)
			{
				str.A("(").A(Subi[0]).A(",").A(Subj[0]).A(",").A(Val[0]).A(")");
				for (int i = 1, ilen = Subi.Length; i < ilen; ++i)
					str.A(",(").A(Subi[i]).A(",").A(Subj[i]).A(",").A(Val[i]).A(")");
			}
			str.A(" ])");
			return str.ToString();
		}

		/// <summary>
		/// Get the number of non-zeros in the matrix.
		/// @return Number of non-zeros
		/// </summary>
		public override long NumNonzeros()
		{
			return Nnz;
		}

		/// <summary>
		/// Compute the transpose of the matrix.
		/// </summary>
		/// <returns>The transpose of the matrix</returns>
		public override Matrix Transpose()
		{
			// Rows and columns trade places because Subj is passed as the row array. The arrays
			// are handed on without a copy here.
			return Matrix.Sparse(Dimj, Dimi, Subj, Subi, Val);
		}

		/// <summary>
		/// Check if sparse matrix is in sparse representation. Always true.
		/// @return Is the matrix sparse
		/// </summary>
		public override bool IsSparse()
		{
			return true;
		}

		/// <summary>
		/// Get the matrix as an array of values in row major order. Returns a copy of the
		/// actual data and can be changed safely.
		/// @return Matrix data in row major order
		/// </summary>
		public override double[] GetDataAsArray()
		{
			// Entries that are not stored stay 0.0. Example: with Dimj 4, entry (2,1) lands at
			// 2*4+1 = 9.
			var res = new double[Dimi * Dimj];
			for (int i = 0, ilen = Subi.Length; i < ilen; ++i)
				res[Subi[i] * Dimj + Subj[i]] = Val[i];
			return res;
		}

		/// <summary>
		/// Copy the sparsity pattern with coefficients into subi[], subj[] and cof[].
		/// </summary>
		/// <param name="subi_">Output array where row indexes are written</param>
		/// <param name="subj_">Output array where column indexes are written</param>
		/// <param name="cof_">Output array where values are written</param>
		public override void GetDataAsTriplets(int[] subi_, int[] subj_, double[] cof_)
		{
			// Only the first Nnz entries are written. Anything beyond that in the output arrays is
			// left untouched.
			if (subi_.Length < Nnz || subj_.Length < Nnz || cof_.Length < Nnz)
				throw new LengthError("Output arrays are not long enough.");

			if (Subi != null && Subi.Length > 0)
			{
				evnerel.fusion.Utils.Tools.Arraycopy(Subi, 0, subi_, 0, Nnz);
				evnerel.fusion.Utils.Tools.Arraycopy(Subj, 0, subj_, 0, Nnz);
				evnerel.fusion.Utils.Tools.Arraycopy(Val, 0, cof_, 0, Nnz);
			}
		}

		/// <summary>
		/// Get single matrix entry. Returns the correct value regardless of
		/// matrix representation. May be slow if done repeatedly for an entire
		/// vector.
		/// </summary>
		/// <param name="i">Row index</param>
		/// <param name="j">Column index</param>
		/// <returns>value at (i,j)</returns>
		public override double Get(int i, int j)
		{
			if (i < 0 || i >= Dimi || j < 0 || j >= Dimj)
				throw new IndexError("Index out if bounds");
			// Matrix is in sorted order.
			// Do a binary search for the row i.
			int lo = 0, hi = (int) (Subi.Length);
			// Binary search on the (row, column) pair, which only works while the triplets are
			// sorted in row-major order. The loop stops with one candidate left at lo, and when lo
			// is 0 that candidate is never compared inside the loop.
			while (hi - lo > 1)
			{
				int mid = (lo + hi) / 2;
				if (Subi[mid] < i || Subi[mid] == i && Subj[mid] < j)
				{
					// lo < mid <= hi
					lo = mid;
				}
				else
					if (Subi[mid] > i || Subi[mid] == i && Subj[mid] > j)
				{
					// lo <= mid < hi
					hi = mid;
				}
				else
				{
					// Found the required entry.
					return Val[mid];
				}
			}
			// The remaining candidate is checked here. An empty matrix, or an entry that is not
			// stored, yields 0.0.
			if (Subi.Length > 0 && Subi[lo] == i && Subj[lo] == j)
				return Val[lo];
			return 0.0;
		}
	}
}
