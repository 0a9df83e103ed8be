/*
 * Computes two norms over jagged row arrays, reducing each row in parallel: the square root of all
 * squared entries, and the largest row sum of absolute values. The Vector overloads wrap the
 * vector as a single row.
 */
namespace NumericalData {
    using System;
    using System.Linq;

    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    [Serializable]
    public class Rates {

        public static double MRate(Vector vec) {
            return MRate(new double[][] {vec.m_vec});
        }

        public static double FrobeniusRate(Vector vec) {
            return FrobeniusRate(new double[][] { vec.m_vec });
        }

        internal static double FrobeniusRate(double[][] mass) {
            return Math.Sqrt(ArrayModule.Parallel.Map(FSharpFunc<double[], double>.FromConverter(array =>
                array.Aggregate(0.0, (acc, el) => acc + Math.Pow(el, 2))), mass).ToArray().Sum());
        }

        internal static double MRate(double[][] mass) {
            var resMass = ArrayModule.Parallel.Map(FSharpFunc<double[], double>.FromConverter(array =>
                array.Aggregate(0.0, (acc, el) => acc + Math.Abs(el))), mass);

            // With no rows the array is empty and Max throws; for a vector [1, -2] the single row
            // sum gives 3.
            return resMass.Max();
        }
    }
}
