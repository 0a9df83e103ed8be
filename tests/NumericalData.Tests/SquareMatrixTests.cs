/*
 * Checks SquareMatrix determinants, operators that keep the square type, and the static diagonal
 * helpers, on small hand-computed cases. S() wraps jagged rows, and the error test relies on its
 * constructor rejecting non-square input.
 */
using NumericalData;
using NumericalData.Exceptions;
using Xunit;

namespace NumericalData.Tests
{
    public class SquareMatrixTests
    {
        private static SquareMatrix S(params double[][] rows)
        {
            return new SquareMatrix(rows);
        }

        [Fact]
        public void DeterminantIsRightForNonSymmetricAndSingularMatrices()
        {
            // Covers 2x2, 3x3 and 4x4 non-symmetric matrices, plus a singular 3x3 whose third row
            // is the sum of the first two. All are compared to 9 decimals.
            Assert.Equal(-2, S(new double[] { 1, 2 }, new double[] { 3, 4 }).Determinant, 9);
            Assert.Equal(24, S(new double[] { 2, -1, 0 }, new double[] { 1, 3, 2 }, new double[] { 0, 1, 4 }).Determinant, 9);
            Assert.Equal(-22, S(new double[] { 1, 2, 0, 1 }, new double[] { 3, 1, 4, 0 },
                new double[] { 0, 2, 1, 5 }, new double[] { 2, 0, 3, 1 }).Determinant, 9);
            Assert.Equal(0, S(new double[] { 1, 2, 3 }, new double[] { 0, 1, 5 }, new double[] { 1, 3, 8 }).Determinant, 9);
        }

        [Fact]
        public void SquareMatrixToolsKeepTheSquareType()
        {
            var s = S(new double[] { 2, 1 }, new double[] { 3, 4 });
            Assert.Equal(2, s.Dimention);
            Assert.Equal(new double[] { 2, 4 }, s.DiagonalVector.InnerArray);

            // Assigning to SquareMatrix variables requires these operators to return SquareMatrix.
            // Product [0, 0] = 2*2 + 1*3 = 7.
            SquareMatrix product = s * s;
            Assert.Equal(new[] { new double[] { 7, 6 }, new double[] { 18, 19 } }, product.InnerArray);
            SquareMatrix sum = s + s;
            Assert.Equal(new[] { new double[] { 4, 2 }, new double[] { 6, 8 } }, sum.InnerArray);
            SquareMatrix difference = s - s * 2;
            Assert.Equal(new[] { new double[] { -2, -1 }, new double[] { -3, -4 } }, difference.InnerArray);
            // 3*s scales and /2 halves, so [0, 1] = 3*1/2 = 1.5.
            SquareMatrix scaled = 3 * s / 2;
            Assert.Equal(new[] { new double[] { 3, 1.5 }, new double[] { 4.5, 6 } }, scaled.InnerArray);
            // The net in-place factor 4 * 0.5 / 2 = 1 restores s exactly.
            SquareMatrix.op_AtMultiply(s, 4);
            SquareMatrix.op_AtMultiply(0.5, s);
            SquareMatrix.op_AtDivide(s, 2);
            Assert.Equal(new[] { new double[] { 2, 1 }, new double[] { 3, 4 } }, s.InnerArray);

            Assert.Equal(new[] { new double[] { 2, 0 }, new double[] { 0, 4 } }, SquareMatrix.GetMatrixAsDiagonal(s).InnerArray);
            // Only the diagonal is inverted (2 to 0.5, 4 to 0.25); off-diagonal values stay as
            // they are. The next assertion shows that s itself is untouched.
            Assert.Equal(new[] { new double[] { 0.5, 1 }, new double[] { 3, 0.25 } },
                SquareMatrix.GetMatrixWithInversedDiagonal(s).InnerArray);
            Assert.Equal(2, s[0, 0]);
            // Tiny but non-zero diagonal values must be inverted rather than rejected as zero;
            // 1e-200 becomes 1e200.
            Assert.Equal(new[] { new double[] { 1e200, 0 }, new double[] { 0, 1e200 } },
                SquareMatrix.GetMatrixWithInversedDiagonal(S(new double[] { 1e-200, 0 }, new double[] { 0, 1e-200 })).InnerArray);

            Matrix plain = s.ToMatrix();
            // ToMatrix must give a plain Matrix with the same elements, not a SquareMatrix.
            Assert.IsNotType<SquareMatrix>(plain);
            Assert.Equal(s.InnerArray, plain.InnerArray);
            SquareMatrix clone = s.Clone();
            clone[0, 0] = 9;
            Assert.Equal(2, s[0, 0]);
        }

        [Fact]
        public void SquareMatrixErrorsThrowTypedExceptions()
        {
            // A single row of two elements is 1x2 and is rejected.
            Assert.Throws<SquareMatrixConstructorArrayDimentionsException>(() => S(new double[] { 1, 2 }));
            Assert.Throws<SquareMatrixDiagonalMatrixDivisionByZeroException>(
                () => SquareMatrix.GetMatrixWithInversedDiagonal(S(new double[] { 1, 2 }, new double[] { 3, 0 })));
            // A 1x1 matrix is valid, and dividing it by zero throws the Matrix exception type.
            var s = S(new double[] { 1 });
            Assert.Throws<MatrixDivisionByZeroException>(() => s / 0);
            Assert.Throws<MatrixDivisionByZeroException>(() => SquareMatrix.op_AtDivide(s, 0));
        }
    }
}
