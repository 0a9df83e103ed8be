/*
 * Covers Vector operators, the in-place op_At methods, equality, indexing, conversions, Generate,
 * and both rates in Rates, each against hand-worked values. Error tests check exception types and
 * the lengths or indexes carried in Data0/Data1. V() builds a new vector from its arguments, so
 * each test starts from its own data.
 */
using System.Collections.Generic;
using NumericalData;
using NumericalData.Exceptions;
using Xunit;

namespace NumericalData.Tests
{
    public class VectorTests
    {
        private static Vector V(params double[] elements)
        {
            return new Vector(elements);
        }

        [Fact]
        public void OperatorsComputeElementwiseAndDotProduct()
        {
            var v1 = V(1, 2, 3);
            var v2 = V(4, 5, 6);

            Assert.Equal(new double[] { 5, 7, 9 }, (v1 + v2).InnerArray);
            Assert.Equal(new double[] { -3, -3, -3 }, (v1 - v2).InnerArray);
            Assert.Equal(new double[] { -1, -2, -3 }, (-v1).InnerArray);
            Assert.Equal(new double[] { 3, 4, 5 }, (v1 + 2).InnerArray);
            Assert.Equal(new double[] { 3, 4, 5 }, (2 + v1).InnerArray);
            Assert.Equal(new double[] { -1, 0, 1 }, (v1 - 2).InnerArray);
            // The scalar-minus-vector form subtracts each element from the scalar: 2-1, 2-2, 2-3.
            Assert.Equal(new double[] { 1, 0, -1 }, (2 - v1).InnerArray);
            Assert.Equal(new double[] { 2, 4, 6 }, (v1 * 2).InnerArray);
            Assert.Equal(new double[] { 2, 4, 6 }, (2 * v1).InnerArray);
            Assert.Equal(new double[] { 0.5, 1, 1.5 }, (v1 / 2).InnerArray);
            // Vector times vector is the dot product: 1*4 + 2*5 + 3*6 = 32.
            Assert.Equal(32.0, v1 * v2);
            // None of the operators above may have changed v1.
            Assert.Equal(new double[] { 1, 2, 3 }, v1.InnerArray);
        }

        [Fact]
        public void InPlaceOperatorsChangeTheVector()
        {
            // Trace: +1 gives {2,3}; -1 gives {1,2}; 10 - v gives {9,8}; *2 gives {18,16}; /4
            // gives {4.5,4}. Each step mutates v.
            var v = V(1, 2);
            Vector.op_AtPlus(v, 1);
            Assert.Equal(new double[] { 2, 3 }, v.InnerArray);
            Vector.op_AtMinus(v, 1);
            Assert.Equal(new double[] { 1, 2 }, v.InnerArray);
            Vector.op_AtMinus(10, v);
            Assert.Equal(new double[] { 9, 8 }, v.InnerArray);
            Vector.op_AtMultiply(v, 2);
            Assert.Equal(new double[] { 18, 16 }, v.InnerArray);
            Vector.op_AtDivide(v, 4);
            Assert.Equal(new double[] { 4.5, 4 }, v.InnerArray);
        }

        [Fact]
        public void EqualsComparesLengthAndElements()
        {
            Assert.True(V(1, 2).Equals(V(1, 2)));
            Assert.False(V(1, 2).Equals(V(1, 3)));
            // Vectors of different lengths are unequal even when the extra element is 0. A raw
            // array with the same values is not equal to the vector.
            Assert.False(V(1, 2).Equals(V(1, 2, 0)));
            Assert.False(V(1, 2).Equals(new double[] { 1, 2 }));
        }

        [Fact]
        public void ArithmeticErrorsThrowTypedExceptions()
        {
            // Data0 and Data1 are the left and right lengths.
            var e = Assert.Throws<VectorsHaveDifferentLengthsException>(() => V(1, 2) + V(1, 2, 3));
            Assert.Equal(2, e.Data0);
            Assert.Equal(3, e.Data1);
            Assert.Throws<VectorsHaveDifferentLengthsException>(() => V(1, 2) - V(1));
            Assert.Throws<VectorsHaveDifferentLengthsException>(() => V(1, 2) * V(1));
            Assert.Throws<VectorDivisionByZeroException>(() => V(1, 2) / 0);
            Assert.Throws<VectorDivisionByZeroException>(() => Vector.op_AtDivide(V(1, 2), 0));
            Assert.Throws<VectorConstructorArrayIsNullException>(() => new Vector((double[])null));
        }

        [Fact]
        public void ElementsCanBeReadSearchedSwappedCopiedAndEnumerated()
        {
            var v = V(3, -1, 7, 2);
            v[1] = -5;
            Assert.Equal(-5, v[1]);
            Assert.Equal(4, v.Length);
            // After the write of -5, the maximum is 7 at index 2 and the minimum is -5 at index 1.
            Assert.Equal(2, v.FindMaxIndex());
            Assert.Equal(1, v.FindMinIndex());

            // Swapping indexes 0 and 3 exchanges 3 and 2.
            v.ReplaceElements(0, 3);
            Assert.Equal(new double[] { 2, -5, 7, 3 }, v.InnerArray);

            var copy = v.Clone();
            copy[0] = 100;
            Assert.Equal(2, v[0]);

            var seen = new List<double>();
            // Enumeration yields the elements in index order.
            foreach (double x in v)
            {
                seen.Add(x);
            }
            Assert.Equal(new double[] { 2, -5, 7, 3 }, seen);
        }

        [Fact]
        public void ElementIndexesOutOfRangeThrow()
        {
            var v = V(1, 2, 3);
            Assert.Equal(3, Assert.Throws<VectorItemIndexIsOutOfRangeException>(() => v[3]).Data0);
            Assert.Throws<VectorItemIndexIsOutOfRangeException>(() => v[-1] = 0);
            // Index 3 is past the end of a length-3 vector, and both requested indexes are
            // reported.
            var e = Assert.Throws<VectorReplaceElementsIndexesIsOutOfRangeException>(() => v.ReplaceElements(0, 3));
            Assert.Equal(0, e.Data0);
            Assert.Equal(3, e.Data1);
        }

        [Fact]
        public void VectorBecomesColumnOrRowMatrixAndText()
        {
            var v = V(1, -2);
            // ToMatrix and AsMatrixColumn give an n x 1 column, and AsMatrixRow gives 1 x n.
            // Writing to the row matrix leaves v unchanged.
            Assert.Equal(new[] { new double[] { 1 }, new double[] { -2 } }, v.ToMatrix().InnerArray);
            Assert.Equal(new[] { new double[] { 1 }, new double[] { -2 } }, v.AsMatrixColumn().InnerArray);
            var row = v.AsMatrixRow();
            Assert.Equal(new[] { new double[] { 1, -2 } }, row.InnerArray);
            row[0, 0] = 9;
            Assert.Equal(1, v[0]);
            // SPrint returns the text without the newline that Print adds.
            Assert.Equal("  [| 1; -2; |]", v.SPrint());
        }

        [Fact]
        public void GenerateGivesDimElementsBelowTwiceTheAverage()
        {
            // Every element must lie in [0, 6), below twice the second argument. The upper bound 6
            // - 1e-12 makes 6 itself fail.
            var v = Vector.Generate(50, 3);
            Assert.Equal(50, v.Length);
            Assert.All(v.InnerArray, x => Assert.InRange(x, 0, 6 - 1e-12));
        }

        [Fact]
        public void RatesAreSumOfAbsoluteValuesAndEuclideanLength()
        {
            // For (3, -4), MRate sums absolute values to 7, and FrobeniusRate is sqrt(9 + 16) = 5.
            var v = V(3, -4);
            Assert.Equal(7, Rates.MRate(v));
            Assert.Equal(5, Rates.FrobeniusRate(v));
        }
    }
}
