/*
 * Exercises Matrix arithmetic, indexing, conversions and in-place row and column edits on a fixed
 * 2x3 matrix, against hand-computed jagged arrays. Error tests check the exception type and, where
 * given, the Data0/Data1 values it carries. A() builds a new matrix on every call, so a test can
 * mutate one copy and still compare it with an untouched original.
 */
using NumericalData;
using NumericalData.Exceptions;
using Xunit;

namespace NumericalData.Tests
{
    public class MatrixTests
    {
        private static Matrix A()
        {
            return new Matrix(new[] { new double[] { 1, 2, 3 }, new double[] { 4, 5, 6 } });
        }

        [Fact]
        public void OperatorsComputeProductsSumsAndScalarResults()
        {
            var b = new Matrix(new[] { new double[] { 7, 8 }, new double[] { 9, 10 }, new double[] { 11, 12 } });
            var c = new Matrix(new[] { new double[] { 6, 5, 4 }, new double[] { 3, 2, 1 } });

            // First entry traced: row 0 of A times column 0 of b is 1*7 + 2*9 + 3*11 = 58.
            Assert.Equal(new[] { new double[] { 58, 64 }, new double[] { 139, 154 } }, (A() * b).InnerArray);
            Assert.Equal(new[] { new double[] { 7, 7, 7 }, new double[] { 7, 7, 7 } }, (A() + c).InnerArray);
            Assert.Equal(new[] { new double[] { -5, -3, -1 }, new double[] { 1, 3, 5 } }, (A() - c).InnerArray);
            Assert.Equal(new[] { new double[] { 2, 4, 6 }, new double[] { 8, 10, 12 } }, (A() * 2).InnerArray);
            Assert.Equal(new[] { new double[] { 2, 4, 6 }, new double[] { 8, 10, 12 } }, (2 * A()).InnerArray);
            Assert.Equal(new[] { new double[] { 0.5, 1, 1.5 }, new double[] { 2, 2.5, 3 } }, (A() / 2).InnerArray);

            var m = A();
            // The op_At methods change m in place. The factors 4, then 0.5, then division by 2
            // give a net factor of 1. Because all three are powers of two, the result matches A()
            // exactly.
            Matrix.op_AtMultiply(m, 4);
            Matrix.op_AtMultiply(0.5, m);
            Matrix.op_AtDivide(m, 2);
            Assert.Equal(A().InnerArray, m.InnerArray);
        }

        [Fact]
        public void ArithmeticAndConstructionErrorsThrowTypedExceptions()
        {
            // A is 2x3, so A*A fails. Data0 is the left operand's column count (3) and Data1 the
            // right operand's row count (2).
            var e = Assert.Throws<MatrixMultiplexionDimentionException>(() => A() * A());
            Assert.Equal(3, e.Data0);
            Assert.Equal(2, e.Data1);
            Assert.Throws<MatrixDivisionByZeroException>(() => A() / 0);
            // The in-place division rejects zero as well.
            Assert.Throws<MatrixDivisionByZeroException>(() => Matrix.op_AtDivide(A(), 0));
            Assert.Throws<MatrixConstructorArrayHasDifferentInnerLengthsException>(
                () => new Matrix(new[] { new double[] { 1, 2 }, new double[] { 3 } }));
            Assert.Throws<MatrixConstructorArrayIsNullException>(() => new Matrix((double[][])null));
        }

        [Fact]
        public void StructureIsReadTransposedCastAndCopied()
        {
            var m = A();
            m[1, 2] = 60;
            Assert.Equal(60, m[1, 2]);
            Assert.Equal(new double[] { 4, 5, 60 }, m[1].InnerArray);
            Assert.Equal(2, m.RowsNumber);
            Assert.Equal(3, m.ColumnsNumber);
            Assert.Equal(new double[] { 1, 2, 3 }, m.GetRowVector(0).InnerArray);
            Assert.Equal(new double[] { 3, 60 }, m.GetColVector(2).InnerArray);
            // Transposing the edited 2x3 matrix gives 3x2, and 60 moves from [1, 2] to [2, 1].
            Assert.Equal(new[] { new double[] { 1, 4 }, new double[] { 2, 5 }, new double[] { 3, 60 } }, m.TransponMatrix().InnerArray);

            var square = new Matrix(new[] { new double[] { 1, 2 }, new double[] { 3, 4 } }).ToSquareMatrix();
            Assert.Equal(2, square.Dimention);
            // Column 2 goes to a 2x1 matrix and back to a vector with its values intact.
            Assert.Equal(new double[] { 3, 60 }, m.GetColVector(2).ToMatrix().ToVector().InnerArray);

            // Writing to both the clone and the copy leaves m[0, 0] at 1, so neither shares
            // storage with m.
            var clone = m.Clone();
            var copy = new Matrix(m);
            clone[0, 0] = -1;
            copy[0, 0] = -2;
            Assert.Equal(1, m[0, 0]);
        }

        [Fact]
        public void StructureErrorsThrowTypedExceptions()
        {
            var m = A();
            var e = Assert.Throws<MatrixItemIndexIsOutOfRangeException>(() => m[2, 0]);
            Assert.Equal(2, e.Data0);
            Assert.Equal(0, e.Data1);
            Assert.Throws<MatrixItemIndexIsOutOfRangeException>(() => m[0, 3] = 1);
            // The single-index row accessor throws the same item-index exception for both reads
            // and writes.
            Assert.Throws<MatrixItemIndexIsOutOfRangeException>(() => m[2]);
            Assert.Throws<MatrixItemIndexIsOutOfRangeException>(() => m[-1] = null);
            // GetColVector also throws the row-index exception type here, with the bad index 3 in
            // Data1.
            Assert.Equal(2, Assert.Throws<MatrixRowIndexIsOutOfRangeException>(() => m.GetRowVector(2)).Data1);
            Assert.Equal(3, Assert.Throws<MatrixRowIndexIsOutOfRangeException>(() => m.GetColVector(3)).Data1);
            Assert.Throws<MatrixSquareMatrixDimentionCastException>(() => m.ToSquareMatrix());
            // Turning a 2x3 matrix into a vector fails, with Data0 equal to 3, the column count.
            Assert.Equal(3, Assert.Throws<MatrixToVectorDimentionsException>(() => m.ToVector()).Data0);
        }

        [Fact]
        public void RowAndColumnOperationsChangeOnlyTheirLine()
        {
            var m = A();
            // Trace: swapping rows gives {4,5,6},{1,2,3}; then swapping columns 0 and 2 gives
            // {6,5,4},{3,2,1}.
            m.ReplaceRows(0, 1);
            m.ReplaceCols(0, 2);
            Assert.Equal(new[] { new double[] { 6, 5, 4 }, new double[] { 3, 2, 1 } }, m.InnerArray);

            // Trace: row 0 +1 gives {7,6,5}; row 1 -1 gives {2,1,0}; row 0 *2 gives {14,12,10};
            // row 1 /2 gives {1,0.5,0}.
            m.AddToRow(0, 1);
            m.SubtractFromRow(1, 1);
            m.MultiplyRow(0, 2);
            m.DivideRow(1, 2);
            Assert.Equal(new[] { new double[] { 14, 12, 10 }, new double[] { 1, 0.5, 0 } }, m.InnerArray);

            // Trace: column 0 +1 gives 15, 2; column 1 -2 gives 10, -1.5; column 2 *3 gives 30, 0;
            // column 0 /5 gives 3, 0.4.
            m.AddToColumn(0, 1);
            m.SubtractFromColumn(1, 2);
            m.MultiplyColumn(2, 3);
            m.DivideColumn(0, 5);
            Assert.Equal(new[] { new double[] { 3, 10, 30 }, new double[] { 0.4, -1.5, 0 } }, m.InnerArray);
        }

        [Fact]
        public void RowAndColumnOperationErrorsThrowTypedExceptions()
        {
            var m = A();
            var rows = Assert.Throws<MatrixReplaceRowsIndexesIsOutOfRangeException>(() => m.ReplaceRows(0, 2));
            Assert.Equal(2, rows.Data1);
            var cols = Assert.Throws<MatrixReplaceColsIndexesIsOutOfRangeException>(() => m.ReplaceCols(3, 0));
            Assert.Equal(3, cols.Data0);
            Assert.Equal(2, Assert.Throws<MatrixRowIndexIsOutOfRangeException>(() => m.AddToRow(2, 1)).Data1);
            Assert.Equal(3, Assert.Throws<MatrixColumnIndexIsOutOfRangeException>(() => m.MultiplyColumn(3, 1)).Data1);
            Assert.Throws<MatrixRowDivisionByZeroException>(() => m.DivideRow(0, 0));
            Assert.Throws<MatrixColumnDivisionByZeroException>(() => m.DivideColumn(0, 0));
            // None of the failed calls may have partly changed m.
            Assert.Equal(A().InnerArray, m.InnerArray);
        }
    }
}
