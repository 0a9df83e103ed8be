/*
 * Builds two 2x2 matrices and a vector, then prints A, its determinant and A times B, then v with
 * two norms, then a generated 4x4 diagonally dominant matrix.
 */
using System;
using NumericalData;

namespace NumericalData.Example
{
    public static class Program
    {
        public static void Main()
        {
            var a = new SquareMatrix(new[] { new double[] { 1, 2 }, new double[] { 3, 4 } });
            // Multiplying by B on the right swaps columns, so mathematically A times B is
            // [[2,1],[4,3]], and det A is 1*4 - 2*3 = -2.
            var b = new SquareMatrix(new[] { new double[] { 0, 1 }, new double[] { 1, 0 } });
            Console.WriteLine("A =");
            a.Print();
            Console.WriteLine("det A = " + a.Determinant);
            Console.WriteLine("A * B =");
            (a * b).Print();

            var v = new Vector(new double[] { 3, -4 });
            Console.WriteLine("v =" + v.SPrint());
            Console.WriteLine("M-norm of v = " + Rates.MRate(v) + ", Frobenius norm of v = " + Rates.FrobeniusRate(v));

            Console.WriteLine("A 4 x 4 diagonally dominant matrix:");
            MatrixGenerators<SquareMatrix>.GenerateMatrixWithDiagonalDominance(4, 1.0).Print();
        }
    }
}
