namespace NumericalData {
    using System;
    using System.Linq;

    using System.Threading;

    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;

    [Serializable]
    public class MatrixGenerators<TMatrix> where TMatrix : Matrix, new()  {

        /// <summary>
        /// The MatrixGenerator function, which create a matrix on particular dimention.
        /// The matrix elements can be specified by exturnal methode. 
        /// <delegate name="elemGenerator">
        /// 
        /// Parameters:
        /// 1. index_i - index of the current row.
        /// 2. index_j - index of the current column.
        /// 3. frand - random instance
        /// 4. avg - arythmetic average of all non zero elements in the matrix, if matrix has nonzero enters
        /// 
        /// </delegate>
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="elemGenerator"></param>
        /// <returns></returns>
        public static CancellationTokenSource AsyncMatrixGenerate(int dim, double avg,
            Func<int, double, TMatrix> genMethod,
            Action<TMatrix> asyncSuccess, Action<Exception> asyncFail, Action<OperationCanceledException> asyncCancel) {

            // The callbacks are wrapped as F# functions because StartWithContinuations only
            // accepts those as continuations.
            var success = FuncConvert.ToFSharpFunc(asyncSuccess);
            var fail = FuncConvert.ToFSharpFunc(asyncFail);
            var cancel = FuncConvert.ToFSharpFunc(asyncCancel);

            var computation =
               ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                   FuncConvert.ToFSharpFunc<Unit, FSharpAsync<TMatrix>>(unit => {
                       // The null check sits inside the delayed body, so a missing genMethod
                       // reaches asyncFail rather than being thrown to the caller.
                       if (genMethod == null) {
                           throw new ArgumentNullException();
                       }
                       var matr = genMethod(dim, avg);

                       return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(matr);
                   }));

            // The caller owns the returned source. Cancelling it routes to asyncCancel, and
            // disposing it is left to the caller.
            var cancellationTokenSource = new CancellationTokenSource();

            // The computation starts on the calling thread.
            FSharpAsync.StartWithContinuations(

               computation,
                   success, fail, cancel, FSharpOption<CancellationToken>.Some(cancellationTokenSource.Token));

            return cancellationTokenSource;
        }

        /// <summary>
        /// Elements are produced row by row, each row left to right, from one shared unseeded
        /// Random. ToArray forces the evaluation here. A dim of 0 yields an empty array, and a
        /// negative dim throws from Enumerable.Range.
        /// </summary>
        internal static TMatrix MatrixGenerator(int dim, double avg, Func<int, Func<int, Func<Random, Func<double, double>>>> elemGenerator) {
            var fRand = new Random();
            TMatrix resMatr = new TMatrix();
            resMatr.InnerArray = (
                     from index_i in Enumerable.Range(0, dim)
                     select (from index_j in Enumerable.Range(0, dim)
                             select elemGenerator(index_i)(index_j)(fRand)(avg)).ToArray()
                        ).ToArray();


            return resMatr;
        }

        /// <summary>
        /// The standart identity matrix
        /// </summary>
        /// <param name="dim"></param>
        /// <returns></returns>
        public static TMatrix IdentityMatrix(int dim) {
            // avg is ignored, since every element is 0 or 1.
            return MatrixGenerator(dim, 0, index_i => index_j => random => average =>
                index_i == index_j ? 1.0 : 0.0);
        }

        /// <summary>
        /// Matrix without design features
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateSimpleMatrix(int dim, double avg) {
            // With a positive avg each element lies in [0, avg). A negative avg gives (avg, 0].
            return MatrixGenerator(
                dim, avg, index_i => index_j => random => average =>
                    random.NextDouble() * average);
        }

        /// <summary>
        /// Matrix with a few zero enterz
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateZeroEnterMatrix(int dim, double avg) {
            return MatrixGenerator(dim, avg, index_i => index_j => random => average =>
                    {
                        // Each element is zero with probability 0.7. Otherwise a second draw sets
                        // its value.
                        if (random.NextDouble() < 0.7) { return 0.0; }
                        else {
                            return random.NextDouble() * average;
                        }
                    });
        }

        
        /// <summary>
        /// Matrix with a few zero enters on the diagonal
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateZeroEnterOnDiagonalMatrix(int dim, double avg) {
            return MatrixGenerator(dim, avg, index_i => index_j => random => average =>
                    {
                        // Only the diagonal can be forced to zero, with probability 0.8. Because
                        // of the short-circuit, off-diagonal elements take a single draw.
                        if ((index_i == index_j)&&(random.NextDouble() < 0.8)) { return 0.0; }
                        else {
                            return (random.NextDouble() * average);
                        }
                    });
        }

        /// <summary>
        /// Diagonal matrix
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateDiagonalMatrix(int dim, double avg) {
            return MatrixGenerator(dim, avg, index_i => index_j => random => average =>
                    {
                        return index_i == index_j ? random.NextDouble() * average : 0.0;
                    });
        }

        /// <summary>
        /// Matrix with a certain positive diagonal elems
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GeneratePositiveDiagonalMatrix(int dim, double avg) {
            return MatrixGenerator(dim, avg, index_i => index_j => random => average =>
                    {
                        // Math.Abs keeps the diagonal non-negative even when avg is negative.
                        return index_i == index_j ? Math.Abs(random.NextDouble() * average) : 0.0;
                    });
        }

        /// <summary>
        /// Matrix built from the identity matrix by random row additions
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateLinearFreeMatrix(int dim, double avg) {

            // Each source row drives 2*dim+1 updates. The target index always falls in 0..dim-1
            // because NextDouble is below 1.
            var matr = IdentityMatrix(dim);

            var rand = new Random();

            for (int i = 0; i < dim; ++i) {
                var v = matr.GetRowVector(i);
                for (int j = 0; j <= (2 * dim); ++j) {
                    int index = (int)(rand.NextDouble() * dim);
                    // The coefficient is centred on zero. For example, dim 4 and avg 2 give a
                    // coefficient in [-0.25, 0.25).
                    var coef = (avg * rand.NextDouble() - avg / 2) / dim;
                    matr[index] = matr[index] + coef * v;
                }
            }
            return matr;
        }

        /// <summary>
        /// Matrix built from the identity matrix by random row additions, each also added to the source row
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateDominanceDiagonalLinearFreeMatrix(int dim, double avg) {

            var matr = IdentityMatrix(dim);

            var rand = new Random();

            for (int i = 0; i < dim; ++i) {
                var v = matr.GetRowVector(i);
                for (int j = 0; j <= (2 * dim); ++j) {
                    int index = (int)(rand.NextDouble() * dim);
                    // The coefficient is never negative. For example, dim 4 and avg 2 give [0,
                    // 0.5).
                    var coef = avg * rand.NextDouble() / dim;
                    matr[index] = matr[index] + coef * v;
                    // Row i receives the same addition as the target row. When index equals i, row
                    // i gets it twice.
                    matr[i] = matr[i] + coef * v;
                }
            }
            return matr;
        }

        /// <summary>
        /// Matrix with a certain diagonal dominance
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateDiagonalDominateMatrix(int dim, double avg) {
            return MatrixGenerator(
                dim, avg, index_i => index_j => random => average =>
                 {
                     if (index_i == index_j) {
                         // The scale uses the method's dim, not the lambda's average. For example,
                         // dim 9 and avg 1 give a diagonal magnitude in [3, 9) before NextSign
                         // applies, with each off-diagonal element in [0, 0.5).
                         return ((1.0 + 2 * random.NextDouble()) * RandomNumberExtension.NextSign(random)) * Math.Sqrt(dim) * average;
                     } else {
                         return (0.5 * random.NextDouble()) * average;
                     }
                 });
        }

        /// <summary>
        /// Not well-defined function for creation a martix with a certain implicit diagonal dominance
        /// </summary>
        /// <param name="avg"></param>
        /// <param name="distributionArray"></param>
        /// <returns></returns>
        internal static TMatrix GenerateMatrixWithDDBasedOnDistributionArray(double avg, int[] distributionArray) {
            var rand = new Random();
            // The matrix size follows the array length.
            var dim = distributionArray.Length;
            TMatrix resMatr = new TMatrix();
            resMatr.InnerArray = Microsoft.FSharp.Collections.SeqModule.ToArray(
                new Helpers.MatrixGenerationClosures.DistributionRowsSequence(avg, distributionArray, rand, dim, null, null, 0, null));
            return resMatr;
        }

        /// <summary>
        /// Matrix with an implicit diagonal dominance on rows 
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateMatrixWithImplicitDiagonalDominance(int dim, double avg) {
            // The distribution is a shuffled arrangement of 0..dim-1.
            return GenerateMatrixWithDDBasedOnDistributionArray(avg, ExtensionMethods.Shuffle<int>(Enumerable.Range(0, dim).ToArray<int>()));
        }

        /// <summary>
        /// Matrix with certain diagonal dominance
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="avg"></param>
        /// <returns></returns>
        public static TMatrix GenerateMatrixWithDiagonalDominance(int dim, double avg) {
            // The distribution is 0..dim-1 in order.
            return GenerateMatrixWithDDBasedOnDistributionArray(avg, Enumerable.Range(0, dim).ToArray<int>());
        }
    }
}
