/*
 * Provides sparse matrix building blocks: a symmetric matrix kept as a scale times two factor
 * triplet lists, an N-dimensional sparse array keyed by linear offsets, and an abstract matrix
 * base with static factories for diagonal, antidiagonal, dense, block and triplet-built matrices.
 * The factories work through the abstract Matrix members and mostly return DenseMatrix or
 * SparseMatrix instances. Combining several matrices, as in block stacking or block diagonals,
 * reads each input through NumNonzeros and GetDataAsTriplets into preallocated arrays, then shifts
 * row and column indices by running offsets. NDSparseArray folds every index tuple into one
 * row-major long offset, sorts by it and merges duplicates by summing their coefficients.
 */
using System;
namespace evnerel.fusion
{
	/// <summary>
	/// Stores two coordinate lists, U and V, whose values are multiplied lazily by Scale. D0 is the
	/// outer size returned by Getdim, and D1 is the inner size that Add uses to offset the second
	/// operand's factors.
	/// </summary>
	public class SymmetricMatrix
	{
		private int Nnz;
		private double Scale;

		private double[] Vval;
		private int[]    Vsubj, Vsubi;

		private double[] Uval;
		private int []   Usubj, Usubi;

		private int D1,D0;

		/// <summary>
		/// Keeps the given arrays by reference without copying. Factories pass fresh copies, but
		/// Mul passes this instance's own arrays, so instances derived from one another can share
		/// storage.
		/// </summary>
		protected internal SymmetricMatrix(int dim0,int dim1,
			int[] usubi, int[] usubj, double[] uval,
			int[] vsubi, int[] vsubj, double[] vval,double scale)
		{
			D0=dim0;
			D1=dim1;
			Usubi = usubi;
			Usubj = usubj;
			Uval = uval;
			Vsubi = vsubi;
			Vsubj = vsubj;
			Vval = vval;
			Scale = scale;
			Nnz = -1; // unknown for now
		}

		/// <summary>
		/// Every entry of sub must lie in [0,n); both U and V get their own copies of sub and v,
		/// and every column index is set to 1.
		/// </summary>
		public static SymmetricMatrix RankOne(int n,int[] sub,double[] v)
		{
			if (sub.Length!=v.Length)
				throw new LengthError("Mismatching array lengths");

			for (int i=0,n_=sub.Length; i<n_; ++i) if (sub[i]<0 || sub[i]>=n)
				throw new LengthError("Invalid index in argument 'sub'");

			return new SymmetricMatrix(n,1,
				evnerel.fusion.Utils.Tools.Arraycopy(sub),
				evnerel.fusion.Utils.Tools.Makevector(1,sub.Length),
				evnerel.fusion.Utils.Tools.Arraycopy(v),
				evnerel.fusion.Utils.Tools.Arraycopy(sub),
				evnerel.fusion.Utils.Tools.Makevector(1,sub.Length),
				evnerel.fusion.Utils.Tools.Arraycopy(v),
				1.0);
		}

		/// <summary>
		/// Uses positions 0..v.Length-1 as rows for both factors, with every column index set to 1
		/// and a scale of 1.0.
		/// </summary>
		public static SymmetricMatrix RankOne(double[] v)
		{
			return new SymmetricMatrix(v.Length,1,
					evnerel.fusion.Utils.Tools.Range(v.Length),
					evnerel.fusion.Utils.Tools.Makevector(1,v.Length),
					evnerel.fusion.Utils.Tools.Arraycopy(v),
					evnerel.fusion.Utils.Tools.Range(v.Length),
					evnerel.fusion.Utils.Tools.Makevector(1,v.Length),
					evnerel.fusion.Utils.Tools.Arraycopy(v), 1.0);
		}


		/// <summary>
		/// U places vals[i] at (i, n-1-i), so for n=3 its entries are (0,2),(1,1),(2,0); V is the
		/// n-by-n identity.
		/// </summary>
		public static SymmetricMatrix AntiDiag(double[] vals)
		{
			int n = vals.Length;
			int[] usubj = new int[n];
			for (int i=0; i<n; ++i) usubj[i] = n-1-i;

			return new SymmetricMatrix(n,n,
					evnerel.fusion.Utils.Tools.Range(n),
					usubj,
					evnerel.fusion.Utils.Tools.Arraycopy(vals),
					evnerel.fusion.Utils.Tools.Range(n),
					evnerel.fusion.Utils.Tools.Range(n),
					evnerel.fusion.Utils.Tools.Makevector(1.0,n),1.0);
		}

		/// <summary>
		/// U holds vals on the main diagonal and V is the identity with ones on its diagonal, so
		/// both factors have n entries and inner size n.
		/// </summary>
		public static SymmetricMatrix Diag(double[] vals)
		{
			return new SymmetricMatrix(vals.Length,vals.Length,
					evnerel.fusion.Utils.Tools.Range(vals.Length),
					evnerel.fusion.Utils.Tools.Range(vals.Length),
					evnerel.fusion.Utils.Tools.Arraycopy(vals),
					evnerel.fusion.Utils.Tools.Range(vals.Length),
					evnerel.fusion.Utils.Tools.Range(vals.Length),
					evnerel.fusion.Utils.Tools.Makevector(1.0,vals.Length),1.0);
		}

		/// <summary>
		/// Concatenates the factors side by side rather than summing entries. The U columns of m
		/// and the V rows of m are shifted by this D1, and each Scale is folded into the copied
		/// values, so the result has scale 1.0 and inner size D1+m.D1. For example, with D1=1 and
		/// m.D1=2, an entry of m in U column 0 lands in column 1.
		/// </summary>
		public virtual evnerel.fusion.SymmetricMatrix Add(evnerel.fusion.SymmetricMatrix m)
		{
			if (m.Getdim()!=Getdim())
			  throw new DimensionError("Mismatching dimensions");

			int nnzu = this.Usubi.Length;
			int nnzumx = m.Usubi.Length;
			int nnzu1 = nnzu + nnzumx;

			int nnzv = this.Vsubi.Length;
			int nnzvmx = m.Vsubi.Length;
			int nnzv1 = nnzv + nnzvmx;

			int[]    usubi = new int[nnzu1],usubj= new int[nnzu1];
			double[] uval  = new double[nnzu1];

			int[]    vsubi=new int[nnzv1],vsubj=new int[nnzv1];
			double[] vval=new double[nnzv1];

			// Upper block
			evnerel.fusion.Utils.Tools.Arraycopy(this.Usubi,0,usubi,0,nnzu);
			evnerel.fusion.Utils.Tools.Arraycopy(m.Usubi,0,usubi,nnzu,nnzumx);
			evnerel.fusion.Utils.Tools.Arraycopy(this.Usubj,0,usubj,0,nnzu);

			for (int i=0; i<nnzumx; ++i) usubj[i+nnzu] = m.Usubj[i]+D1;

			// The scale counts as 1 only when it is neither above nor below 1.0; in that case the
			// values are copied unchanged. A NaN scale also takes this branch, because both
			// comparisons are false for NaN.
			if (!(this.Scale>1.0 || this.Scale<1.0))
				evnerel.fusion.Utils.Tools.Arraycopy(this.Uval,0,uval,0,nnzu);
			else
				for (int i=0; i<nnzu; ++i) uval[i] = this.Scale*this.Uval[i];

			if (!(m.Scale>1.0 || m.Scale<1.0))
				evnerel.fusion.Utils.Tools.Arraycopy(m.Uval,0,uval,nnzu,nnzumx);
			else
				for (int i=0; i<nnzumx; ++i) uval[i+nnzu] = m.Scale*m.Uval[i];


			// Lower block
	
			evnerel.fusion.Utils.Tools.Arraycopy(this.Vsubi,0,vsubi,0,nnzv);
			// Only the row index of the second operand's V entries is offset, which matches the
			// column offset applied to its U entries.
			for (int i=0; i<nnzvmx; ++i) vsubi[i+nnzv] = m.Vsubi[i]+D1;

			evnerel.fusion.Utils.Tools.Arraycopy(this.Vsubj,0,vsubj,0,nnzv);
			evnerel.fusion.Utils.Tools.Arraycopy(m.Vsubj,0,vsubj,nnzv,nnzvmx);

			if (!(this.Scale>1.0 || this.Scale<1.0))
				evnerel.fusion.Utils.Tools.Arraycopy(this.Vval,0,vval,0,nnzv);
			else
				for (int i=0; i<nnzv; ++i) vval[i] = this.Scale*this.Vval[i];
			
			if (!(m.Scale>1.0 || m.Scale<1.0))
				evnerel.fusion.Utils.Tools.Arraycopy(m.Vval,0,vval,nnzv,nnzvmx);
			else
				for (int i=0; i<nnzvmx; ++i) vval[i+nnzv] = m.Scale*m.Vval[i];

			return new SymmetricMatrix(D0,D1+m.D1,usubi,usubj,uval,vsubi,vsubj,vval,1.0);
		}

		public virtual evnerel.fusion.SymmetricMatrix Sub(evnerel.fusion.SymmetricMatrix m)
		{
			// Negates m through its scale only, so the scale is applied once when Add copies the
			// values.
			return this.Add(m.Mul(-1.0));
		}

		/// <summary>
		/// Costs no copying: the result shares every array with this instance and differs only in
		/// Scale.
		/// </summary>
		public virtual evnerel.fusion.SymmetricMatrix Mul(double v)
		{
			return new SymmetricMatrix(D0,D1,
					Usubi,Usubj,Uval,
					Vsubi,Vsubj,Vval,
					this.Scale*v);
		}

		public virtual int Getdim()
		{
			return D0;
		}
	}

	/// <summary>
	/// Cof[k] is the coefficient at linear offset Inst[k]. After construction from dims and
	/// indices, Inst is strictly ascending with no duplicates. Size is the product of Dims.
	/// </summary>
	public class NDSparseArray
	{
		protected internal double[] Cof;
		protected internal long[] Inst;
		protected internal int[] Dims;
		protected internal long Size;

		/// <summary>
		/// Each row of sub is one index tuple, checked against dims_ before it is linearized in
		/// row-major order. For dims {2,3}, the tuple (1,2) becomes 1*3+2=5.
		/// </summary>
		private NDSparseArray(int[] dims_,int[,] sub,double[] cof_)
		{
			long[] inst = new long[sub.GetLength(0)];
			Size=1L;
			for (int i=0; i<dims_.Length; ++i) Size *= dims_[i];

			int rank_ = dims_.Length;
			if (sub.GetLength(0)!=cof_.Length)
				throw new LengthError("Mismatching data array length");
			if (sub.GetLength(1)!=rank_)
				throw new IndexError("An index key in sub has wrong length");
			for (int i=0; i<sub.GetLength(0); ++i) {
				for (int j=0; j<sub.GetLength(1); ++j)
					if (sub[i,j]<0 || sub[i,j]>=dims_[j])  
						throw new IndexError("An index in sub is out of bounds");
			}
			for (int i=0; i<sub.GetLength(0); ++i) {
				long ii=0;
				for (int j=0; j<sub.GetLength(1); ++j) ii=ii*dims_[j]+sub[i,j];
				inst[i]=ii;
			}
			
			Dims = evnerel.fusion.Utils.Tools.Arraycopy(dims_);

			bool sorted=true;
			// Checks for a non-decreasing order, so equal neighbours still count as sorted and are
			// merged below.
			for (int i=1; i<inst.Length; ++i) sorted=sorted && (inst[i]>=inst[i-1]);
			
			if (sorted) 
			{
				int nuniq = inst.Length > 0 ? 1 : 0;
				for (int i=1; i<inst.Length; ++i) 
				  if (inst[i-1]<inst[i]) 
				      nuniq++;
				    
				// With no duplicates, the data is copied as given; otherwise equal offsets are
				// collapsed. For example, inst {3,3,7} with cof {1,2,5} becomes Inst {3,7} and Cof
				// {3,5}.
				if (nuniq==inst.Length) {
					Inst = evnerel.fusion.Utils.Tools.Arraycopy(inst);
					Cof = evnerel.fusion.Utils.Tools.Arraycopy(cof_);
				}
				else {
					Inst = new long[nuniq];
					Inst[0]=inst[0];
					Cof = new double[nuniq];
					Cof[0]=cof_[0];
					for (int i=1,j=0; i<inst.Length; ++i) {			
						if (inst[i]>inst[i-1]) {
							++j;
							Inst[j] = inst[i];
							Cof[j] = cof_[i];
						}
						else 
						Cof[j] = Cof[j]+cof_[i];
					}
				}
			}
			else 
			{
				// Sorts a permutation instead of the data: afterwards p lists positions so that
				// inst[p[0]], inst[p[1]], and so on ascend, which the counting and merging loops
				// below rely on. This branch is only reached with at least two entries, so
				// starting nuniq at 1 is valid.
				long[] p = evnerel.fusion.Utils.Tools.Range((long)inst.Length);
				CommonTools.ArgQsort(p /* perm ref. */,inst,(long[])null,0,inst.Length);
				int nuniq = 1;

				for (int i=1; i<inst.Length; ++i)
					if (inst[(int)p[i-1]]<inst[(int)p[i]])
				    nuniq++;
				    
				Inst = new long[nuniq];
				Inst[0]=inst[(int)p[0]];
				
				Cof  = new double[nuniq];
				Cof[0]=cof_[(int)p[0]];
				
				for (int i=1,j=0; i<inst.Length; ++i) 
				{			
					if (inst[(int)p[i]]>inst[(int)p[i-1]]) 
					{
						++j;
						Inst[j] = inst[(int)p[i]];
						Cof[j]  = cof_[(int)p[i]];
					}
					else 
						Cof[j] = Cof[j]+cof_[(int)p[i]];
				}
			}
		}

		/// <summary>
		/// Takes offsets that are already linearized and only checks each one against [0,Size); the
		/// ordering and merging then follow the same steps as the index-tuple constructor.
		/// </summary>
		private NDSparseArray(int[] dims_,long[] inst_, double[] cof_)
		{
			Size=1L;
			for (int i=0; i<dims_.Length; ++i) Size *= dims_[i];

			if (inst_.Length!=cof_.Length)
				throw new LengthError("Mismatching data array length");
			for (int i=0; i<inst_.Length; ++i)  if (inst_[i]<0 || inst_[i]>=Size)  
				throw new IndexError("An index in inst is out of bounds");
			
			Dims = evnerel.fusion.Utils.Tools.Arraycopy(dims_);

			bool sorted=true;
			for (int i=1; i<inst_.Length; ++i) sorted=sorted && (inst_[i]>=inst_[i-1]);
			
			if (sorted) 
			{
				int nuniq = inst_.Length > 0 ? 1 : 0;
				for (int i=1; i<inst_.Length; ++i) if (inst_[i-1]<inst_[i]) nuniq++;

				if (nuniq==inst_.Length) {
					Inst = evnerel.fusion.Utils.Tools.Arraycopy(inst_);
					Cof = evnerel.fusion.Utils.Tools.Arraycopy(cof_);
				}
				else {
					Inst = new long[nuniq];
					Inst[0]=inst_[0];
					Cof = new double[nuniq];
					Cof[0]=cof_[0];
					for (int i=1,j=0; i<inst_.Length; ++i) {			
						if (inst_[i]>inst_[i-1]) {
							++j;
							Inst[j] = inst_[i];
							Cof[j] = cof_[i];
						}
						else
							Cof[j] = Cof[j]+cof_[i];
					}
				}
			}
			else 
			{
				long[] p = evnerel.fusion.Utils.Tools.Range((long)inst_.Length);
				CommonTools.ArgQsort(p,inst_,(long[])null,0,inst_.Length);
				int nuniq = 1;

				for (int i=1; i<inst_.Length; ++i) 
					if (inst_[(int)p[i-1]]<inst_[(int)p[i]]) nuniq++;

				Inst = new long[nuniq];
				Inst[0]=inst_[(int)p[0]];
				
				Cof  = new double[nuniq];
				Cof[0]=cof_[(int)p[0]];
				
				for (int i=1,j=0; i<inst_.Length; ++i) 
				{			
					if (inst_[(int)p[i]]>inst_[(int)p[i-1]])
					{
						++j;
						Inst[j] = inst_[(int)p[i]];
						Cof[j]  = cof_[(int)p[i]];
					}
					else 
						Cof[j] = Cof[j]+cof_[(int)p[i]];
				}
			}
		}

		/// <summary>
		/// Builds a two-dimensional array with offset row*columns+column from the matrix triplets,
		/// for example (2,1) in a 4x3 matrix becomes 7. These entries keep the order returned by
		/// GetDataAsTriplets and are neither sorted nor merged.
		/// </summary>
		private NDSparseArray(evnerel.fusion.Matrix m)
		{
			long  nnz=m.NumNonzeros();
			int   nri=m.NumRows(),nci=m.NumColumns();
			int[] sub=new int[nnz];
			int[] subj=new int[nnz];
			double[] Tdata=new double[nnz];
			
			m.GetDataAsTriplets(sub,subj,Tdata);

			Size = (long)m.NumRows()*(long)m.NumColumns();
			Dims = new int[]{nri,nci};

			// Compute 'inst'
			long[] Tinst = new long[nnz];

			for (int i=0; i<nnz; ++i)
				Tinst[i] = ((long)(sub[i])*nci)+(long)(subj[i]);

			Inst=Tinst;
			Cof=Tdata;
		}

		public static NDSparseArray Make(evnerel.fusion.Matrix m) { return new NDSparseArray(m); }

		public static NDSparseArray Make(int[] dims,long[] inst,double[] cof)
		{
			return new NDSparseArray(dims,inst,cof);
		}
		
		public static NDSparseArray Make(int[] dims,int[,] sub,double[] cof)
		{
			return new NDSparseArray(dims,sub,cof);
		}

	}


	/// <summary>
	/// Dimi is the row count and Dimj the column count; both are set by the constructor, which
	/// rejects negative values.
	/// </summary>
	public abstract class Matrix
	{
		protected internal int Dimj,Dimi;

		public abstract double Get(int i,int j);
		public abstract bool IsSparse();
		public abstract double[] GetDataAsArray();
		public abstract void GetDataAsTriplets(int[] subi,int[] subj,double[] val);
		public abstract evnerel.fusion.Matrix Transpose();
		public abstract long NumNonzeros();

		protected internal Matrix (int di,int dj)
		{
			if (di<0 || dj<0) throw new DimensionError("Invalid dimensions");
			Dimi=di; Dimj=dj;
		}

		public override string ToString()
		{
			return "";
		}

		/// <summary>
		/// Swaps the row and column counts in place without touching any stored data.
		/// </summary>
		protected internal virtual void SwitchDims()
		{
			int t=Dimi; Dimi=Dimj; Dimj=t;
		}

		/// <summary>
		/// Repeats the same matrix num times along the diagonal; a zero or negative num gives an
		/// empty block list and so a 0x0 matrix.
		/// </summary>
		public static evnerel.fusion.Matrix Diag(int num,evnerel.fusion.Matrix mv)
		{
			evnerel.fusion.Matrix[] md = new evnerel.fusion.Matrix[num > 0 ? num : 0];
			for (int i=0; i<num; ++i) md[i]=mv;
			return Matrix.Diag(md);
		}

		/// <summary>
		/// Builds a block diagonal: each block's triplets are shifted by the row and column totals
		/// of the blocks before it. For example, blocks of sizes 2x3 and 1x1 give a 3x4 result, and
		/// the second block's entry lands at (2,3).
		/// </summary>
		public static evnerel.fusion.Matrix Diag(evnerel.fusion.Matrix[] md)
		{
			// Count nnz and matrix dimensions
			long nnz  = 0;
			int  dimi = 0, dimj = 0;

			for (int i=0; i<md.Length; ++i) 
			{
				dimi = dimi+md[i].Dimi;
				dimj = dimj+md[i].Dimj;
				nnz  = nnz+md[i].NumNonzeros();
			}

			// Stack triplets together, adding appropriate offsets
			int[]    subi = new int[nnz], subj = new int[nnz];
			double[] val  = new double[nnz];

			int    di = 0, dj = 0;
			long q = 0;
			for (int i=0; i<md.Length; ++i) 
			{
				long      block_nz    = md[i].NumNonzeros();
				int[]     block_subi = new int[block_nz];
				int[]     block_subj = new int[block_nz];
				double[]  block_val  = new double[block_nz];
				
				md[i].GetDataAsTriplets(block_subi,block_subj,block_val);
				evnerel.fusion.Utils.Tools.Arraycopy(block_val,0L,val,q,block_nz);

				for (long j=0; j<block_nz; ++j) 
				{
					subi[(int)(q+j)]=block_subi[(int)j]+di;
					subj[(int)(q+j)]=block_subj[(int)j]+dj;
				}

				q+=block_nz;
				di+=md[i].Dimi;
				dj+=md[i].Dimj;
			}
		  return new SparseMatrix(dimi,dimj,subi,subj,val);
		}

		public static evnerel.fusion.Matrix Antidiag(int n,double val,int k)
		{
			// Only offsets k strictly between -n and n are accepted, and the diagonal holds n-|k|
			// copies of val, for example 3 values for n=4 and k=1.
			if (k<n && k>=0)
				return Matrix.Antidiag(evnerel.fusion.Utils.Tools.Makevector(val,n-k),k);
			else if (k>-n && k<0)
				return Matrix.Antidiag(evnerel.fusion.Utils.Tools.Makevector(val,n+k),k);
			else
			  { throw new DimensionError("Diagonal index out of bounds"); }
		}

		public static evnerel.fusion.Matrix Antidiag(int n,double val)
		{
			return Matrix.Antidiag(evnerel.fusion.Utils.Tools.Makevector(val,n),0);
		}

		public static evnerel.fusion.Matrix Diag(int n,double val,int k)
		{
			if (k<n && k>=0)
				return Matrix.Diag(evnerel.fusion.Utils.Tools.Makevector(val,n-k),k);
			else if (k>-n && k<0)
				return Matrix.Diag(evnerel.fusion.Utils.Tools.Makevector(val,n+k),k);
			else
			  { throw new DimensionError("Diagonal index out of bounds"); }
		}

		public static evnerel.fusion.Matrix Diag(int n,double val)
		{
		  return Matrix.Diag(evnerel.fusion.Utils.Tools.Makevector(val,n),0);
		}

		/// <summary>
		/// The result is square with side d.Length+|k|. For k&gt;=0, rows run from k upward and
		/// columns run downward from nel+k-1; with three values and k=1 the entries are
		/// (1,3),(2,2),(3,1) in a 4x4 matrix. For k&lt;0, rows start at 0 and columns at nel-1.
		/// </summary>
		public static evnerel.fusion.Matrix Antidiag(double[] d,int k)
		{
			int nabsk = k>0 ? k : -k;
			int im  = d.Length+nabsk;
			int nel = d.Length;

			int[] subj = new int[nel];
			if (k>=0)
			{
				for (int i=0; i<nel; ++i) subj[i] = nel+k-1-i;
				return new SparseMatrix(im,im,evnerel.fusion.Utils.Tools.Range(k,nel+k),subj,d);
			}
			else
			{
				for (int i=0; i<nel; ++i) subj[i] = nel-1-i;
				return new SparseMatrix(im,im,evnerel.fusion.Utils.Tools.Range(0,nel),subj,d);
			}
		}

		public static evnerel.fusion.Matrix Antidiag(double[] d)
		{
			return Matrix.Antidiag(d,0);
		}

		/// <summary>
		/// A positive k shifts the columns to give a superdiagonal and a negative k shifts the rows
		/// to give a subdiagonal. For example, two values with k=1 give a 3x3 matrix with entries
		/// (0,1) and (1,2).
		/// </summary>
		public static evnerel.fusion.Matrix Diag(double[] d,int k)
		{
			int nabsk = k>0 ? k : -k;
			int im    = d.Length+nabsk;
			int nel   = d.Length;

			if (k>=0)
				return new SparseMatrix(im,im,evnerel.fusion.Utils.Tools.Range(0,nel),evnerel.fusion.Utils.Tools.Range(nabsk,nel+nabsk),d);
			
			return new SparseMatrix(im,im,evnerel.fusion.Utils.Tools.Range(nabsk,nel+nabsk),evnerel.fusion.Utils.Tools.Range(0,nel),d);
		}

		public static evnerel.fusion.Matrix Diag(double[] d)
		{
			return Matrix.Diag(d,0);
		}

		public static evnerel.fusion.Matrix Ones(int n,int m)
		{
			return Matrix.Dense(n,m,1.0);
		}

		public static evnerel.fusion.Matrix Eye(int n)
		{
			return Matrix.Diag(evnerel.fusion.Utils.Tools.Makevector(1.0,n));
		}

		public static evnerel.fusion.Matrix Dense(evnerel.fusion.Matrix other)
		{
			return new DenseMatrix(other);
		}

		public static evnerel.fusion.Matrix Dense(int dimi,int dimj,double value)
		{
			return new DenseMatrix(dimi,dimj,value);
		}

		public static evnerel.fusion.Matrix Dense(int dimi,int dimj,double[] data)
		{
			return new DenseMatrix(dimi,dimj,data);
		}

		public static evnerel.fusion.Matrix Dense(double[,] data)
		{
			return new DenseMatrix(data);
		}

		/// <summary>
		/// Copies the matrix through its triplet form; the arrays are sized by NumNonzeros, which
		/// GetDataAsTriplets is expected to fill.
		/// </summary>
		public static evnerel.fusion.Matrix Sparse(evnerel.fusion.Matrix mx)
		{
			int[] subi = new int[mx.NumNonzeros()],subj=new int[mx.NumNonzeros()];
			double[] val=new double[mx.NumNonzeros()];
			mx.GetDataAsTriplets(subi,subj,val);
			return new SparseMatrix(mx.NumRows(),mx.NumColumns(),subi,subj,val);
		}

		/// <summary>
		/// The number of block columns is taken from blocks[0]. Null blocks are allowed, and each
		/// block row and block column takes its size from its non-null blocks. A stored size of 0
		/// counts as not yet set, and a block row or column with only null blocks keeps size 0.
		/// </summary>
		public static evnerel.fusion.Matrix Sparse(evnerel.fusion.Matrix[][] blocks)
		{
			int ni=blocks.Length;
			int nj=blocks[0].Length;
			int[] dimi=new int[ni];
			int[] dimj=new int[nj];

			// Get total nnz and check block alignment
			long nnz=0;
			int k=0;

			for (int i=0; i<ni; ++i)
			  for (int j=0; j<nj; ++j)
			{
				evnerel.fusion.Matrix M=blocks[i][j];

				if (M!=null)
				{
					if (dimj[j]==0) 
						dimj[j]=M.Dimj;
					else if (dimj[j]!=M.Dimj)
						throw new SparseFormatError("Sparse matrix construction blocks are not aligned");

					if (dimi[i]==0) 
						dimi[i]=M.Dimi;
					else if (dimi[i]!=M.Dimi)
						throw new SparseFormatError("Sparse matrix construction blocks are not aligned");

					nnz+=M.NumNonzeros();
				}

				++k;
			}

			double[] mval=new double[nnz];
			int[] msubj=new int[nnz];
			int[] msubi=new int[nnz];
			int mk=0;
			int di=0;

			// Emits entries row by row across a whole block row, so the result comes out ordered
			// by row. indir[j] remembers how far block j has been consumed.
			for (int i=0; i<ni; ++i)
			{
				// Stores progress within the row-block (one counter per block)
				int[] indir=new int[nj];

				for (int ii=0; ii<dimi[i]; ++ii)
				{
					int indic=0;
				  for (int j=0; j<nj; ++j)
				{
					evnerel.fusion.Matrix Mj=blocks[i][j];

					if (Mj!=null)
					{
						evnerel.fusion.Matrix Mrow=Mj;

						// Reads Data consecutively, Dimj values per row, meaning row-major order,
						// and copies every element including zeros.
						if (Mrow is DenseMatrix) 
						{
						   DenseMatrix Mr=(DenseMatrix)Mrow;
						   int indirr=indir[j];
						   for (int jj=0; jj<Mr.Dimj; ++jj) {
						   	  mval[mk] =Mr.Data[indirr];
						   	  msubi[mk]=di+ii;
						   	  msubj[mk]=indic+jj;
						   	  ++indirr;
						   	  ++mk;
						   }
						   indir[j] = indirr;
						}
						else if (Mrow is SparseMatrix) 
						{
						   SparseMatrix Mr=(SparseMatrix)Mrow;
						   int indirr = indir[j];
						   // Takes entries while their row equals ii. This requires the block's
						   // triplets to be grouped by row in ascending order, so that each row's
						   // entries are next in line when that row is reached.
						   for (; indirr<Mr.Nnz && Mr.Subi[indirr]==ii;++indirr) {
						      mval[mk] =Mr.Val[indirr];
						   	  msubi[mk]=di+ii;
						   	  msubj[mk]=Mr.Subj[indirr]+indic;
						   	  ++mk;
						   }
						   indir[j] = indirr;
						}
						else
						  throw new MatrixError("Unknown matrix type.");
					}
 					 
					// Advances the column offset by the block column's size even when the block is
					// null, so later blocks stay aligned.
					indic = indic + dimj[j];
				}
				}

				di = di + dimi[i];
			}

			int szi = 0,szj=0;
			for (int i=0; i<ni; ++i) szi += dimi[i];
			for (int j=0; j<nj; ++j) szj += dimj[j];

			return new SparseMatrix(szi,szj,msubi,msubj,mval);
		}

		/// <summary>
		/// Stores every element including zeros, giving dimi*dimj entries in row-major order; a 2x2
		/// array yields subi {0,0,1,1} and subj {0,1,0,1}. Each of the three passes grows its
		/// buffer by doubling from 1024 and then trims it to the exact length.
		/// </summary>
		public static evnerel.fusion.Matrix Sparse(double[,] data)
		{
			int dimi=data.GetLength(0);
			int dimj=data.GetLength(1);

			int nnz=0;
			int[] subi= new int[1024];
			
			for (int i=0;i<dimi;++i)
			  for (int j=0;j<dimj;++j)
			  {
			  	if (nnz>=subi.Length)	{
			  	  int[] newsubi=new int[subi.Length*2];
			  	  System.Array.Copy(subi,0,newsubi,0,subi.Length);
			  	  subi = newsubi;
			  	}
			  	subi[nnz]=i;
			  	++nnz;
			  }
			if (subi.Length>nnz) { int[] newsubi=new int[nnz]; System.Array.Copy(subi,0,newsubi,0,nnz); subi=newsubi; }

			int nnz1=0;
			int [] subj= new int[1024];
			for (int i=0;i<dimi;++i)
			  for (int j=0;j<dimj;++j)
			  {
			  	if (nnz1>=subj.Length)	{
			  	  int[] newsubj=new int[subj.Length*2];
			  	  System.Array.Copy(subj,0,newsubj,0,subj.Length);
			  	  subj = newsubj;
			  	}
			  	subj[nnz1]=j;
			  	++nnz1;
			  }
			if (subj.Length>nnz1) { int[] newsubj=new int[nnz1];System.Array.Copy(subj,0,newsubj,0,nnz1); subj=newsubj; }

			int nnz2=0;
			double[] val= new double[1024];
			for (int i=0;i<dimi;++i)
			  for (int j=0;j<dimj;++j)
			  {
			  	if (nnz2>=val.Length)	{
			  	  double[] newval=new double[val.Length*2];
			  	  System.Array.Copy(val,0,newval,0,val.Length);
			  	  val = newval;
			  	}
			  	val[nnz2]=data[i,j];
			  	++nnz2;
			  }
			if (val.Length>nnz2) { double[] newval=new double[nnz2]; System.Array.Copy(val,0,newval,0,nnz2); val=newval; }
			
			return new SparseMatrix(dimi,dimj,subi,subj,val);
		}

		public static evnerel.fusion.Matrix Sparse(int nrow,int ncol) { return new SparseMatrix(nrow,ncol,new int[0],new int[0],new double[0],0L);}

		/// <summary>
		/// The entry count comes from subi, or from subj when subi is null, or is 0 when both are
		/// null; every entry gets the same value.
		/// </summary>
		public static evnerel.fusion.Matrix Sparse(int nrow,int ncol,int[] subi,int[] subj,double val)
		{
			int len=0;
			if (subi!=null) len = subi.Length;
			else if (subj!=null) len = subj.Length;

			return Sparse(nrow,ncol,subi,subj,evnerel.fusion.Utils.Tools.Makevector(val,len));
		}

		/// <summary>
		/// Infers the size as the largest index plus one over the common prefix of subi and subj.
		/// For example, subi {0,4} and subj {2,1} give a 5x3 matrix, and empty arrays give 1x1.
		/// </summary>
		public static evnerel.fusion.Matrix Sparse(int[] subi,int[] subj,double val)
		{
			int nrow=0,ncol=0;
			int ncut=subi.Length;
			if (ncut>subj.Length) ncut=subj.Length;

			for (int k=0; k<ncut; ++k) {
				if (nrow<subi[k]) nrow=subi[k];
				if (ncol<subj[k]) ncol=subj[k];
			}

			return Matrix.Sparse(nrow+1,ncol+1,subi,subj,val);
		}

		public static evnerel.fusion.Matrix Sparse(int[] subi,int[] subj,double[] val)
		{
			int nrow=0,ncol=0;
			int ncut=subi.Length;
			if (ncut>subj.Length) ncut=subj.Length;
			if (ncut>val.Length) ncut = val.Length;

			for (int k=0; k<ncut; ++k) {
				if (nrow<subi[k]) nrow=subi[k];
				if (ncol<subj[k]) ncol=subj[k];
			}

			return Matrix.Sparse(nrow+1,ncol+1,subi,subj,val);
		}

		/// <summary>
		/// Null arrays are treated as empty, and the three arrays must have equal lengths before
		/// they are handed to SparseMatrix as given.
		/// </summary>
		public static evnerel.fusion.Matrix Sparse(int nrow,int ncol,int[] subi,int[] subj,double[] val)
		{
			int[] si = (subi!=null ? subi : new int[0]);
			int[] sj = (subj!=null ? subj : new int[0]);
			double[] sv  = (val !=null ? val : new double[0]);

			long len=si.Length;
			if (sj.Length!=len || sv.Length!=len)
				throw new SparseFormatError("Arrays defining sparse data have different lengths");

			return new SparseMatrix(nrow,ncol,si,sj,sv,len);
		}

		public virtual int NumColumns()
		{
			return Dimj;
		}

		public virtual int NumRows()
		{
			return Dimi;
		}
	}
}
