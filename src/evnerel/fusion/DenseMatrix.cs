using System;

namespace evnerel.fusion
{
	/// <summary>
	/// A dense matrix class. In a dense representation all entries are
	/// stored in a single array in row-major order.
	/// </summary>
	public class DenseMatrix:Matrix
	{
		/// <summary>
		/// Number of non-zero entries in the matrix. Equals dimi*dimj.
		/// </summary>
		protected internal long Nnz;
		/// <summary>
		/// The actual data of the matrix. Entry [i,j] is represented as data[i*width+j].
		/// </summary>
		protected internal double[] Data;

		/// <summary>
		/// Create a matrix of a given size from an initializer array.
		/// The data array is copied and can be freely changed afterwards.
		/// </summary>
		/// <param name="dimi_">Number of rows</param>
		/// <param name="dimj_">Number of columns</param>
		/// <param name="cof">The entries</param>
		protected internal DenseMatrix(int dimi_, int dimj_, double[] cof):base(dimi_, dimj_)
		{
			// Every cell is stored, so a 3x4 matrix keeps 12 entries whether or not they are zero.
			Nnz = dimi_ * dimj_;
			Data = new double[dimi_ * dimj_];
			evnerel.fusion.Utils.Tools.Arraycopy(cof, 0, Data, 0, dimi_ * dimj_);
		}

		/// <summary>
		/// Create a copy of a Matrix. If the argument is dense, the data is
		/// copied, otherwise it is converted to a dense
		/// representation.
		/// </summary>
		/// <param name="m_">Another matrix</param>
		protected internal DenseMatrix(Matrix m_):base(m_.Dimi, m_.Dimj)
		{
			var m__0 = m_;

			if (m__0 is DenseMatrix)
			{
				var mm = (DenseMatrix) m__0;
				Data = evnerel.fusion.Utils.Tools.Arraycopy(mm.Data);
			}
			else if (m__0 is SparseMatrix)
			{
				var m = (SparseMatrix) m__0;
				Data = evnerel.fusion.Utils.Tools.Zeros(m.Dimi * m.Dimj);
				// Each stored triplet (i,j) lands at i*Dimj+j, so with Dimj 4 entry (2,1) fills
				// index 9; cells with no triplet stay zero, and a repeated (i,j) keeps the value
				// listed last.
				for (long k = 0, klen = m.Nnz; k < klen; ++k)
					Data[m.Subi[unchecked((int)k)] * Dimj + m.Subj[unchecked((int)k)]] = m.Val[unchecked((int)k)];
			}
			else
				throw new MatrixError("Unknown matrix type.");

			// Reached only after the dense or sparse branch, since any other type throws first;
			// Nnz counts every stored cell, zeros included.
			Nnz = Dimi * Dimj;
		}

		/// <summary>
		/// Create a dense matrix from a 2-dimensional double array.
		/// </summary>
		/// <param name="d">The entries</param>
		protected internal DenseMatrix(double[,] d):base(d.GetLength(0), d.GetLength(1))
		{
			int cur = 0;
			var res = new double[1024];
			for (int i = 0, ilen = Dimi; i < ilen; ++i)
			{
				for (int j = 0, jlen = Dimj; j < jlen; ++j)
				{
					// The buffer starts at 1024 slots and doubles when full, and the trim below
					// cuts it to exactly Dimi*Dimj; a 50x30 input grows to 2048 and ends at 1500,
					// and an empty input ends at length 0.
					if (cur >= res.Length)
					{
						var tmp = new double[res.Length * 2];
						System.Array.Copy(res, 0, tmp, 0, res.Length);
						res = tmp;
					}
					res[cur] = d[i, j];
					++cur;
				}
			}
			{
				if (res.Length > cur)
				{
					var tmp = new double[cur];
					System.Array.Copy(res, 0, tmp, 0, cur);
					res = tmp;
				}
				Data = res;
				Nnz = Dimi * Dimj;
			}
		}

		/// <summary>
		/// Create a matrix of a given size with all entries set to a value.
		/// </summary>
		/// <param name="dimi_">The number of rows in the matrix</param>
		/// <param name="dimj_">The number of columns in the matrix</param>
		/// <param name="value_">The value</param>
		protected internal DenseMatrix(int dimi_, int dimj_, double value_):base(dimi_, dimj_)
		{
			int cur = 0;
			var res = new double[1024];
			for (int i = 0; i < dimi_; ++i)
			{
				for (int j = 0; j < dimj_; ++j)
				{
					if (cur >= res.Length)
					{
						var tmp = new double[res.Length * 2];
						System.Array.Copy(res, 0, tmp, 0, res.Length);
						res = tmp;
					}
					res[cur] = value_;
					++cur;
				}
			}
			{
				// Same growth and trim as in the two-dimensional array constructor; a matrix with
				// zero rows or zero columns ends with an empty Data.
				if (res.Length > cur)
				{
					var tmp = new double[cur];
					System.Array.Copy(res, 0, tmp, 0, cur);
					res = tmp;
				}
				Data = res;
				Nnz = dimi_ * dimj_;
			}
		}

		/// <summary>
		/// Format the matrix.
		/// @return Formatted string representation
		/// </summary>
		public override string ToString()
		{
			var str = new evnerel.fusion.Utils.StringBuffer();
			str.A("DenseMatrix(").A(Dimi).A(",").A(Dimj).A(": ");
			int ct = 0;
			for (int i = 0; i < Dimi; ++i)
			{
				if (i > 0)
					str.A(",");
				str.A("[ ");
				// The first value of each row is written before the loop so that commas fall only
				// between values: a 2x2 matrix prints as DenseMatrix(2,2: [ a,b ],[ c,d ]).
				str.A(Data[ct]);
				++ct;
				for (int j = 1; j < Dimj; ++j)
				{
					str.A(",");
					str.A(Data[ct]);
					++ct;
				}
				str.A(" ]");
			}
			str.A(")");
			return str.ToString();
		}

		/// <summary>
		/// Compute the transpose of the matrix.
		/// </summary>
		/// <returns>The transpose of the matrix</returns>
		public override Matrix Transpose()
		{
			var res = new double[Dimi * Dimj];
			int ct = 0;
			int rgap = Dimi;
			for (int i = 0, ilen = Dimi; i < ilen; ++i)
			{
				int pos = i;
				for (int j = 0, jlen = Dimj; j < jlen; ++j)
				{
					// Entry (i,j) of the source lands at j*Dimi+i, in row j of the transpose,
					// which has Dimi columns; for a 2x3 source, entry (0,1) read at ct 1 goes to
					// position 2.
					res[pos] = Data[ct];
					pos += rgap;
					++ct;
				}
			}
			return new DenseMatrix(Dimj, Dimi, res);
		}

		/// <summary>
		/// Test if a Matrix is in sparse representation. Always false for this class.
		/// </summary>
		/// <returns>is (matrix) sparse</returns>
		public override bool IsSparse()
		{
			return false;
		}

		/// <summary>
		/// Get the matrix as an array of values in row major order. Returns a copy of the
		/// actual data and can be changed safely.
		/// @return Matrix data in row major order
		/// </summary>
		public override double[] GetDataAsArray()
		{
			return evnerel.fusion.Utils.Tools.Arraycopy(Data);
		}

		/// <summary>
		/// Copy the sparsity pattern with coefficients into subi[], subj[] and cof[].
		/// </summary>
		/// <param name="subi">Output array where row indexes are written</param>
		/// <param name="subj">Output array where column indexes are written</param>
		/// <param name="cof">Output array where values are written</param>
		public override void GetDataAsTriplets(int[] subi, int[] subj, double[] cof)
		{
			// Every cell is reported in row-major order, zeros included, so each output array
			// needs at least Dimi*Dimj slots.
			if (subi.Length < Nnz || subj.Length < Nnz || cof.Length < Nnz)
				throw new LengthError("Output arrays are not long enough.");
			evnerel.fusion.Utils.Tools.Arraycopy(Data, 0, cof, 0, Data.Length);
			{
				int ct = 0;
				for (int i = 0, ilen = Dimi; i < ilen; ++i)
					for (int j = 0, jlen = Dimj; j < jlen; ++j)
					{
						subi[ct] = i;
						subj[ct] = j;
						++ct;
					}
			}
		}

		/// <summary>
		/// Get single matrix entry. Returns the correct value regardless of
		/// matrix representation.
		/// </summary>
		/// <param name="i">Row index</param>
		/// <param name="j">Column index</param>
		/// <returns>value at (i,j)</returns>
		public override double Get(int i, int j)
		{
			// The runtime checks only the flat index, so callers must keep j below Dimj.
			return Data[i * Dimj + j];
		}

		/// <summary>
		/// Get the number of non-zeros in the matrix.
		/// @return Number of non-zeros
		/// </summary>
		public override long NumNonzeros()
		{
			// Counts stored zeros too, and so matches Nnz.
			return Dimi * Dimj;
		}
	}
}
