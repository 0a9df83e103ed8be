/*
 * Checks what the MatrixGenerators factories return by shape and value ranges, not by exact
 * values. AllElements walks every element of a square result and tests it against a predicate for
 * that position. RestOfRow sums the absolute values of a row's other entries, so diagonal
 * dominance can be tested row by row. Determinants show that the linear-free generators give
 * non-singular matrices. Dominance checks run over many calls. The async test blocks on an event
 * that is set by whichever callback runs first.
 */
using System;
using System.Linq;
using System.Threading;
using NumericalData;
using Xunit;

namespace NumericalData.Tests
{
    public class GeneratorTests
    {
        /// <summary>
        /// First asserts that the matrix is dim by dim. Then it passes each (row, column, value) to
        /// rule, and the assertion message names the failing element, e.g. "element [2, 5] = 3.1".
        /// </summary>
        private static void AllElements(Matrix m, int dim, Func<int, int, double, bool> rule)
        {
            Assert.Equal(dim, m.RowsNumber);
            Assert.Equal(dim, m.ColumnsNumber);
            for (int i = 0; i < dim; i++)
            {
                for (int j = 0; j < dim; j++)
                {
                    Assert.True(rule(i, j, m[i, j]), $"element [{i}, {j}] = {m[i, j]}");
                }
            }
        }

        /// <summary>
        /// Half-open range [0, limit): 0 passes, and limit itself fails.
        /// </summary>
        private static bool Below(double x, double limit)
        {
            return x >= 0 && x < limit;
        }

        /// <summary>
        /// The indexed Where skips position j before summing absolute values. For row {3, -1, 1}
        /// and j = 0 the result is 2, so a diagonal of 3 counts as dominant because 3 &gt; 2.
        /// </summary>
        private static double RestOfRow(Matrix m, int i, int j)
        {
            return m.GetRowVector(i).InnerArray.Where((x, k) => k != j).Sum(Math.Abs);
        }

        [Fact]
        public void GeneratorsGiveMatricesOfTheirKind()
        {
            const int dim = 30;
            // Only the runtime type is checked here; the generic argument decides it.
            Assert.IsType<Matrix>(MatrixGenerators<Matrix>.IdentityMatrix(dim));
            AllElements(MatrixGenerators<SquareMatrix>.IdentityMatrix(dim), dim, (i, j, x) => x == (i == j ? 1 : 0));
            AllElements(MatrixGenerators<SquareMatrix>.GenerateSimpleMatrix(dim, 2), dim, (i, j, x) => Below(x, 2));
            var sparse = MatrixGenerators<SquareMatrix>.GenerateZeroEnterMatrix(dim, 2);
            AllElements(sparse, dim, (i, j, x) => Below(x, 2));
            // At least one zero must appear among the 900 elements; no particular count is
            // required.
            Assert.Contains(0.0, sparse.InnerArray.SelectMany(row => row));
            var zeroDiagonal = MatrixGenerators<SquareMatrix>.GenerateZeroEnterOnDiagonalMatrix(dim, 2);
            AllElements(zeroDiagonal, dim, (i, j, x) => Below(x, 2));
            // The zero-diagonal generator must put at least one zero on the diagonal itself.
            Assert.Contains(0.0, zeroDiagonal.DiagonalVector.InnerArray);
            AllElements(MatrixGenerators<SquareMatrix>.GenerateDiagonalMatrix(dim, 2), dim, (i, j, x) => i == j ? Below(x, 2) : x == 0);
            AllElements(MatrixGenerators<SquareMatrix>.GeneratePositiveDiagonalMatrix(dim, 2), dim, (i, j, x) => i == j ? Below(x, 2) : x == 0);

            // With dim 30, root is about 5.477. Each diagonal magnitude must therefore fall in
            // [10.95, 32.86), while off-diagonal entries stay in [0, 1) rather than below the
            // argument 2.
            double root = Math.Sqrt(dim);
            var dominant = MatrixGenerators<SquareMatrix>.GenerateDiagonalDominateMatrix(dim, 2);
            AllElements(dominant, dim, (i, j, x) => i == j ? Math.Abs(x) >= 2 * root && Math.Abs(x) < 6 * root : Below(x, 1));
            // Both signs must appear among the 30 diagonal values.
            Assert.Contains(dominant.DiagonalVector.InnerArray, x => x < 0);
            Assert.Contains(dominant.DiagonalVector.InnerArray, x => x > 0);
        }

        [Fact]
        public void LinearFreeGeneratorsGiveNonSingularMatrices()
        {
            for (int dim = 1; dim <= 6; dim++)
            {
                // With precision 6, the determinant is rounded to six decimals before it is
                // compared with 0, so any magnitude under about 5e-7 counts as zero. The loop
                // starts at the 1x1 case.
                Assert.NotEqual(0, MatrixGenerators<SquareMatrix>.GenerateLinearFreeMatrix(dim, 1).Determinant, 6);
                // This variant must have a determinant that is strictly positive and above 1e-6,
                // not merely non-zero.
                Assert.True(MatrixGenerators<SquareMatrix>.GenerateDominanceDiagonalLinearFreeMatrix(dim, 1).Determinant > 1e-6);
            }
        }

        [Fact]
        public void DiagonalDominanceGeneratorsGiveDominantRows()
        {
            foreach (int dim in new[] { 1, 2, 5, 12 })
            {
                for (int call = 0; call < 20; call++)
                {
                    var explicitDd = MatrixGenerators<SquareMatrix>.GenerateMatrixWithDiagonalDominance(dim, 3);
                    // Off-diagonal positions pass at once. Each diagonal element must be strictly
                    // greater than the rest of its row, so a tie fails.
                    AllElements(explicitDd, dim, (i, j, x) => i != j || Math.Abs(x) > RestOfRow(explicitDd, i, j));

                    var implicitDd = MatrixGenerators<Matrix>.GenerateMatrixWithImplicitDiagonalDominance(dim, 3);
                    // Single throws unless each row has exactly one dominant column. Sorting those
                    // columns must then give 0..dim-1, so no two rows may share a dominant column.
                    var columns = Enumerable.Range(0, dim).Select(i => Enumerable.Range(0, dim)
                        .Single(j => Math.Abs(implicitDd[i, j]) > RestOfRow(implicitDd, i, j))).ToArray();
                    Assert.Equal(Enumerable.Range(0, dim), columns.OrderBy(j => j));
                }
            }
            // Across 40 calls on 2x2 matrices, at least one must make row 0's off-diagonal entry
            // larger than its diagonal, so dominance is not always on the diagonal.
            Assert.Contains(Enumerable.Range(0, 40).Select(call => MatrixGenerators<Matrix>.GenerateMatrixWithImplicitDiagonalDominance(2, 3)),
                m => Math.Abs(m[0, 1]) > Math.Abs(m[0, 0]));
        }

        [Fact]
        public void AsyncGenerationReachesSuccessOrFail()
        {
            // Both locals are written by the callbacks and read only after done.Wait returns.
            SquareMatrix generated = null;
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                // All three callbacks set done, so Wait ends whichever of them is called. The
                // 10-second limit turns a hang into a failed assertion.
                MatrixGenerators<SquareMatrix>.AsyncMatrixGenerate(3, 2, MatrixGenerators<SquareMatrix>.GenerateDiagonalMatrix,
                    m => { generated = m; done.Set(); }, e => { failure = e; done.Set(); }, c => done.Set());
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            Assert.Null(failure);
            AllElements(generated, 3, (i, j, x) => i == j ? Below(x, 2) : x == 0);

            using (var done = new ManualResetEventSlim())
            {
                // A null generator must reach the failure callback as ArgumentNullException. The
                // call itself is not wrapped, so a synchronous throw would fail the test.
                MatrixGenerators<SquareMatrix>.AsyncMatrixGenerate(3, 2, null,
                    m => done.Set(), e => { failure = e; done.Set(); }, c => done.Set());
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            Assert.IsType<ArgumentNullException>(failure);
        }
    }
}
