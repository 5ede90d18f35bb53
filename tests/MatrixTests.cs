/*
 * Checks the Matrix factories in dense and sparse storage, NDSparseArray construction as seen
 * through the flattened constant expression it evaluates to, and SymmetricMatrix arithmetic, plus
 * the error type each bad input raises. Matrices are read back through GetDataAsArray, which lists
 * every cell row by row with zeros filled in, or through Triplets, which lists only stored entries
 * in row-major order. For NDSparseArray, FlatExpr.Inst holds the sorted linear indexes and Bfix
 * the value at each.
 */
using System;
using evnerel.fusion;
using Xunit;

namespace evnerel.Tests
{
    public class MatrixTests
    {
        /// <summary>
        /// GetDataAsTriplets fills arrays the caller supplies, so they are sized from NumNonzeros
        /// first; arrays that are too short raise LengthError, as IndexAndDimensionErrors checks.
        /// </summary>
        static (int[], int[], double[]) Triplets(Matrix m)
        {
            long n = m.NumNonzeros();
            int[] i = new int[n], j = new int[n];
            double[] v = new double[n];
            m.GetDataAsTriplets(i, j, v);
            return (i, j, v);
        }

        [Fact]
        public void DenseFactoriesAreRowMajor()
        {
            // The literal's first index is the row, so Get(1, 2) reads the last cell, 6.
            Matrix a = Matrix.Dense(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } });
            Assert.False(a.IsSparse());
            Assert.Equal((2, 3, 6L), (a.NumRows(), a.NumColumns(), a.NumNonzeros()));
            Assert.Equal(6.0, a.Get(1, 2));
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, a.GetDataAsArray());
            // The flat-array factory also reads its data row by row.
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, Matrix.Dense(2, 3, new double[] { 1, 2, 3, 4, 5, 6 }).GetDataAsArray());
            Assert.Equal(new double[] { 7, 7, 7, 7 }, Matrix.Dense(2, 2, 7.0).GetDataAsArray());
            Assert.Equal(new double[] { 1, 1, 1, 1, 1, 1 }, Matrix.Ones(3, 2).GetDataAsArray());
            var (i, j, v) = Triplets(a);
            Assert.Equal(new[] { 0, 0, 0, 1, 1, 1 }, i);
            Assert.Equal(new[] { 0, 1, 2, 0, 1, 2 }, j);
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, v);
        }

        [Fact]
        public void DenseTranspose()
        {
            // Row r of the 3-by-2 transpose is column r of the original, so the row-major data
            // becomes 1,4,2,5,3,6.
            Matrix t = Matrix.Dense(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }).Transpose();
            Assert.Equal((3, 2), (t.NumRows(), t.NumColumns()));
            Assert.Equal(new double[] { 1, 4, 2, 5, 3, 6 }, t.GetDataAsArray());
        }

        [Fact]
        public void SparseSortsAndSumsDuplicates()
        {
            // The triplets (1,0)=1 and (1,0)=3 share a cell and merge to 4, leaving three entries,
            // which are ordered by row, then column: (0,1), (0,2), (1,0).
            Matrix s = Matrix.Sparse(2, 3, new[] { 1, 0, 1, 0 }, new[] { 0, 2, 0, 1 }, new[] { 1.0, 2.0, 3.0, 4.0 });
            Assert.True(s.IsSparse());
            Assert.Equal(3L, s.NumNonzeros());
            var (i, j, v) = Triplets(s);
            Assert.Equal(new[] { 0, 0, 1 }, i);
            Assert.Equal(new[] { 1, 2, 0 }, j);
            Assert.Equal(new[] { 4.0, 2.0, 4.0 }, v);
            Assert.Equal(4.0, s.Get(1, 0));
            Assert.Equal(0.0, s.Get(1, 2));
            Assert.Equal(0.0, s.Get(0, 0));
            // Row 0 expands to 0,4,2 and row 1 to 4,0,0; unstored cells read as zero, as the Get
            // calls above show.
            Assert.Equal(new double[] { 0, 4, 2, 4, 0, 0 }, s.GetDataAsArray());
        }

        [Fact]
        public void SparseTransposeAndConversions()
        {
            // The transpose moves 5 from (0,2) to (2,0) and 7 from (1,0) to (0,1).
            Matrix s = Matrix.Sparse(2, 3, new[] { 0, 1 }, new[] { 2, 0 }, new[] { 5.0, 7.0 });
            Matrix t = s.Transpose();
            Assert.Equal((3, 2, 2L), (t.NumRows(), t.NumColumns(), t.NumNonzeros()));
            Assert.Equal(7.0, t.Get(0, 1));
            Assert.Equal(5.0, t.Get(2, 0));
            Assert.Equal(0.0, t.Get(0, 0));

            Matrix d = Matrix.Dense(s);
            Assert.False(d.IsSparse());
            Assert.Equal(new double[] { 0, 0, 5, 7, 0, 0 }, d.GetDataAsArray());

            Matrix back = Matrix.Sparse(Matrix.Dense(new double[,] { { 0, 3 }, { 0, 0 } }));
            Assert.Equal(1L, back.NumNonzeros());                          // explicit zeros dropped
            Assert.Equal(3.0, back.Get(0, 1));
            Assert.Equal(1L, Matrix.Sparse(new double[,] { { 0, 0 }, { 0, 8 } }).NumNonzeros());
        }

        [Fact]
        public void SparseWithInferredDimensionsAndScalarValue()
        {
            // Without dimensions the shape is one past the largest index in each direction: rows
            // up to 2 give 3, columns up to 3 give 4. A scalar value, as in b, is used at every
            // listed position.
            Matrix a = Matrix.Sparse(new[] { 0, 2 }, new[] { 3, 1 }, new[] { 1.0, 2.0 });
            Assert.Equal((3, 4), (a.NumRows(), a.NumColumns()));
            Assert.Equal(2.0, a.Get(2, 1));
            Matrix b = Matrix.Sparse(new[] { 1, 0 }, new[] { 0, 1 }, 9.0);
            Assert.Equal((2, 2, 2L), (b.NumRows(), b.NumColumns(), b.NumNonzeros()));
            Assert.Equal(9.0, b.Get(1, 0));
            Matrix e = Matrix.Sparse(3, 2);
            Assert.Equal((3, 2, 0L), (e.NumRows(), e.NumColumns(), e.NumNonzeros()));
            Assert.Equal(0.0, e.Get(2, 1));
        }

        [Fact]
        public void DiagonalsAndEye()
        {
            Assert.Equal(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }, Matrix.Eye(3).GetDataAsArray());
            // Given n values and offset k the result is square of side n + |k|: two values at
            // offset 1 fill (0,1) and (1,2) of a 3-by-3, at -1 they fill (1,0) and (2,1). Diag(n,
            // value, k) is n-by-n instead, so its subdiagonal holds only two 4s.
            Assert.Equal(new double[] { 0, 1, 0, 0, 0, 2, 0, 0, 0 }, Matrix.Diag(new[] { 1.0, 2.0 }, 1).GetDataAsArray());
            Assert.Equal(new double[] { 0, 0, 0, 1, 0, 0, 0, 2, 0 }, Matrix.Diag(new[] { 1.0, 2.0 }, -1).GetDataAsArray());
            Assert.Equal(new double[] { 0, 0, 0, 4, 0, 0, 0, 4, 0 }, Matrix.Diag(3, 4.0, -1).GetDataAsArray());
            // The antidiagonal starts at the top-right cell: 1 at (0,2), 2 at (1,1), 3 at (2,0).
            Assert.Equal(new double[] { 0, 0, 1, 0, 2, 0, 3, 0, 0 }, Matrix.Antidiag(new[] { 1.0, 2.0, 3.0 }).GetDataAsArray());
            Assert.Equal(new double[] { 0, 5, 5, 0 }, Matrix.Antidiag(2, 5.0).GetDataAsArray());
        }

        [Fact]
        public void BlockDiagonal()
        {
            Matrix row = Matrix.Dense(1, 2, new[] { 1.0, 2.0 });
            // Two copies of the 1-by-2 block along the diagonal give 2-by-4: 1,2 in row 0 columns
            // 0-1 and again in row 1 columns 2-3.
            Matrix m = Matrix.Diag(2, row);
            Assert.Equal((2, 4, 4L), (m.NumRows(), m.NumColumns(), m.NumNonzeros()));
            Assert.Equal(new double[] { 1, 2, 0, 0, 0, 0, 1, 2 }, m.GetDataAsArray());
            // Blocks of unequal shape go corner to corner: 1-by-1 plus 2-by-1 make 3-by-2, and the
            // block's 3 at its (1,0) lands at (2,1).
            Matrix n = Matrix.Diag(new[] { Matrix.Eye(1), Matrix.Sparse(2, 1, new[] { 1 }, new[] { 0 }, new[] { 3.0 }) });
            Assert.Equal((3, 2), (n.NumRows(), n.NumColumns()));
            Assert.Equal(new double[] { 1, 0, 0, 0, 0, 3 }, n.GetDataAsArray());
        }

        [Fact]
        public void SparseFromBlocks()
        {
            Matrix a = Matrix.Dense(new double[,] { { 1, 2 }, { 3, 4 } });
            Matrix b = Matrix.Sparse(1, 3, new[] { 0 }, new[] { 2 }, new[] { 9.0 });
            // Null blocks act as zero blocks; each block row takes its height and each block
            // column its width from the blocks in it, here heights 2 and 1 and widths 2 and 3,
            // giving 3-by-5. The 9 at b's (0,2) moves to (2,4), the last cell, and the count is 4
            // from a plus 1 from b.
            Matrix m = Matrix.Sparse(new[] { new[] { a, null }, new[] { null, b } });
            Assert.Equal((3, 5, 5L), (m.NumRows(), m.NumColumns(), m.NumNonzeros()));
            Assert.Equal(new double[] { 1, 2, 0, 0, 0, 3, 4, 0, 0, 0, 0, 0, 0, 0, 9 }, m.GetDataAsArray());

            Matrix c = Matrix.Sparse(2, 1, new[] { 0, 1 }, new[] { 0, 0 }, new[] { 5.0, 6.0 });
            Matrix h = Matrix.Sparse(new[] { new[] { c, a } });       // [c a] side by side
            Assert.Equal(new double[] { 5, 1, 2, 6, 3, 4 }, h.GetDataAsArray());
        }

        [Fact]
        public void MalformedSparseData()
        {
            // Index and value arrays must match in length, and indexes must fall inside the stated
            // shape and be non-negative.
            Assert.Throws<SparseFormatError>(() => Matrix.Sparse(2, 2, new[] { 0, 1 }, new[] { 0 }, new[] { 1.0, 2.0 }));
            Assert.Throws<SparseFormatError>(() => Matrix.Sparse(2, 2, new[] { 0 }, new[] { 0 }, new[] { 1.0, 2.0 }));
            Assert.Throws<SparseFormatError>(() => Matrix.Sparse(2, 2, new[] { 0, 2 }, new[] { 0, 0 }, new[] { 1.0, 2.0 }));
            Assert.Throws<SparseFormatError>(() => Matrix.Sparse(2, 2, new[] { 0 }, new[] { -1 }, new[] { 1.0 }));
            Matrix a = Matrix.Eye(2), b = Matrix.Eye(3);
            Assert.Throws<SparseFormatError>(() => Matrix.Sparse(new[] { new[] { a, b } }));          // row heights differ
            Assert.Throws<SparseFormatError>(() => Matrix.Sparse(new[] { new[] { a }, new[] { b } })); // column widths differ
        }

        [Fact]
        public void IndexAndDimensionErrors()
        {
            Matrix s = Matrix.Sparse(2, 3, new[] { 0 }, new[] { 0 }, new[] { 1.0 });
            Matrix d = Matrix.Dense(2, 3, 1.0);
            Assert.Throws<IndexError>(() => s.Get(2, 0));
            Assert.Throws<IndexError>(() => s.Get(0, 3));
            Assert.Throws<IndexError>(() => s.Get(-1, 0));
            // A zero-length row array is too short for the single entry of s and the six of d, so
            // both storage kinds check the lengths.
            foreach (Matrix m in new[] { s, d })
                Assert.Throws<LengthError>(() => m.GetDataAsTriplets(new int[0], new int[6], new double[6]));
            // An offset whose magnitude reaches the side leaves no diagonal in a 3-by-3 matrix, so
            // 3 and -3 are refused just as negative dimensions are.
            Assert.Throws<DimensionError>(() => Matrix.Dense(-1, 2, 0.0));
            Assert.Throws<DimensionError>(() => Matrix.Sparse(2, -2));
            Assert.Throws<DimensionError>(() => Matrix.Diag(3, 1.0, 3));
            Assert.Throws<DimensionError>(() => Matrix.Antidiag(3, 1.0, -3));
        }

        [Fact]
        public void NDSparseArrayFromLinearIndexesSortsAndMerges()
        {
            // Indexes 3, 0, 3 sort to 0 and 3, and the two values at 3 add to 1 + 4 = 5.
            FlatExpr f = Expr.ConstTerm(NDSparseArray.Make(new[] { 2, 2 }, new long[] { 3, 0, 3 }, new[] { 1.0, 2.0, 4.0 })).Eval();
            Assert.Equal((2, 2, 2), (f.Shape.Nd, f.Shape.Dim(0), f.Shape.Dim(1)));
            Assert.Equal(new long[] { 0, 3 }, f.Inst);
            Assert.Equal(new[] { 2.0, 5.0 }, f.Bfix);

            f = Expr.ConstTerm(NDSparseArray.Make(new[] { 4 }, new long[] { 1, 1, 2 }, new[] { 1.0, 1.0, 6.0 })).Eval();
            Assert.Equal(new long[] { 1, 2 }, f.Inst);
            Assert.Equal(new[] { 2.0, 6.0 }, f.Bfix);
        }

        [Fact]
        public void NDSparseArrayFromSubscriptsIsRowMajor()
        {
            // Each row of the subscript array is one position; (2,1) appears twice, so 5 and 1 add
            // to 6.
            var a = NDSparseArray.Make(new[] { 3, 2 }, new[,] { { 2, 1 }, { 0, 1 }, { 2, 1 } }, new[] { 5.0, 7.0, 1.0 });
            FlatExpr f = Expr.ConstTerm(a).Eval();
            Assert.Equal(new long[] { 1, 5 }, f.Inst);                 // (0,1) -> 1, (2,1) -> 2*2+1
            Assert.Equal(new[] { 7.0, 6.0 }, f.Bfix);
            // In shape 2-by-3-by-4, (1,2,3) is 1*12 + 2*4 + 3 = 23.
            f = Expr.ConstTerm(NDSparseArray.Make(new[] { 2, 3, 4 }, new[,] { { 1, 2, 3 } }, new[] { 1.0 })).Eval();
            Assert.Equal(new long[] { 23 }, f.Inst);
        }

        [Fact]
        public void NDSparseArrayFromMatrix()
        {
            // Entries (1,2)=5 and (0,1)=7 become linear indexes 1*3+2 = 5 and 1, sorted to 1, 5
            // with the values following.
            Matrix m = Matrix.Sparse(2, 3, new[] { 1, 0 }, new[] { 2, 1 }, new[] { 5.0, 7.0 });
            FlatExpr f = Expr.ConstTerm(NDSparseArray.Make(m)).Eval();
            Assert.Equal((2, 3), (f.Shape.Dim(0), f.Shape.Dim(1)));
            Assert.Equal(new long[] { 1, 5 }, f.Inst);
            Assert.Equal(new[] { 7.0, 5.0 }, f.Bfix);
        }

        [Fact]
        public void NDSparseArrayMayBeEmpty()
        {
            FlatExpr f = Expr.ConstTerm(NDSparseArray.Make(new[] { 2, 2 }, new long[0], new double[0])).Eval();
            Assert.Empty(f.Inst);
            // The subscript form also accepts no entries, given as a 0-by-1 array for the
            // one-dimensional shape.
            f = Expr.ConstTerm(NDSparseArray.Make(new[] { 2 }, new int[0, 1], new double[0])).Eval();
            Assert.Empty(f.Inst);
        }

        [Fact]
        public void NDSparseArrayErrors()
        {
            // A count mismatch is a LengthError in both input forms; a position outside the shape
            // is an IndexError, whether a linear index outside 0 to 3, a row of three subscripts
            // for two dimensions, or a subscript equal to its dimension.
            Assert.Throws<LengthError>(() => NDSparseArray.Make(new[] { 2, 2 }, new long[] { 0, 1 }, new[] { 1.0 }));
            Assert.Throws<IndexError>(() => NDSparseArray.Make(new[] { 2, 2 }, new long[] { 4 }, new[] { 1.0 }));
            Assert.Throws<IndexError>(() => NDSparseArray.Make(new[] { 2, 2 }, new long[] { -1 }, new[] { 1.0 }));
            Assert.Throws<LengthError>(() => NDSparseArray.Make(new[] { 2, 2 }, new[,] { { 0, 0 } }, new[] { 1.0, 2.0 }));
            Assert.Throws<IndexError>(() => NDSparseArray.Make(new[] { 2, 2 }, new[,] { { 0, 0, 0 } }, new[] { 1.0 }));
            Assert.Throws<IndexError>(() => NDSparseArray.Make(new[] { 2, 3 }, new[,] { { 0, 3 } }, new[] { 1.0 }));
        }

        [Fact]
        public void SymmetricMatrixArithmeticKeepsDimension()
        {
            // RankOne takes its size from its first argument, or from the vector's length when
            // given only a vector; sums, differences and scaling keep the size 3.
            SymmetricMatrix d = SymmetricMatrix.Diag(new[] { 1.0, 2.0, 3.0 });
            SymmetricMatrix r = SymmetricMatrix.RankOne(3, new[] { 0, 2 }, new[] { 1.0, -1.0 });
            SymmetricMatrix s = d.Add(r).Sub(SymmetricMatrix.AntiDiag(new[] { 1.0, 1.0, 1.0 })).Mul(2.0);
            Assert.Equal(3, s.Getdim());
            Assert.Equal(4, SymmetricMatrix.RankOne(new[] { 1.0, 2.0, 3.0, 4.0 }).Getdim());
        }

        [Fact]
        public void SymmetricMatrixErrors()
        {
            // RankOne reports both a length mismatch and an index outside 0 to size - 1 as
            // LengthError.
            Assert.Throws<LengthError>(() => SymmetricMatrix.RankOne(3, new[] { 0, 1 }, new[] { 1.0 }));
            Assert.Throws<LengthError>(() => SymmetricMatrix.RankOne(3, new[] { 3 }, new[] { 1.0 }));
            Assert.Throws<LengthError>(() => SymmetricMatrix.RankOne(3, new[] { -1 }, new[] { 1.0 }));
            var d2 = SymmetricMatrix.Diag(new[] { 1.0, 2.0 });
            var d3 = SymmetricMatrix.RankOne(new[] { 1.0, 2.0, 3.0 });
            Assert.Throws<DimensionError>(() => d2.Add(d3));
            Assert.Throws<DimensionError>(() => d3.Sub(d2));
        }
    }
}
