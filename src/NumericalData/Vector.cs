/*
 * Wraps a double array as a numeric vector with element-wise and scalar arithmetic, a dot product,
 * extreme-value search, swapping, printing and conversion to a Matrix. The arithmetic operators go
 * through binOperator or DoubleOpNew, which run a curried two-argument closure over the elements
 * through lazy iterator helpers and copy the results into a new Vector. The op_At* methods run the
 * same closures through DoubleOp and overwrite the vector's own elements instead. All state lives
 * in the public m_vec array, which the array constructor and InnerArray share with the caller
 * without copying, so outside writes show through. The parameterless constructor leaves m_vec
 * null, so the array must be assigned before any member reads it.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using NumericalData.Exceptions;
using NumericalData;



namespace NumericalData
{
    [Serializable()]
    [AllowNullLiteralAttribute(true)]
    [CompilationMappingAttribute(SourceConstructFlags.ObjectType)]
    public class Vector : IEnumerable
    {
        /// <summary>
        /// Length, the indexer and every operator read this array directly; it is null only after
        /// the parameterless constructor.
        /// </summary>
        public double[] m_vec;

        //конструкторы

        public Vector()
        {
            m_vec = null;
        }

        public Vector(double[] mass)
        {
            // A null array is rejected up front, so a vector built here always has storage; a
            // zero-length array is still accepted.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<double[]>(mass, null))
            {
                throw new VectorConstructorArrayIsNullException();
            }

            // The caller's array is stored as is, so later writes to mass change this vector.
            m_vec = mass;
        }

        public Vector(Vector vec)
        {
            // Clone copies the array first, so the new vector owns storage separate from vec.
            m_vec = vec.Clone().InnerArray;
        }


        public double[] InnerArray
        {
            get
            {
                return this.m_vec;
            }
        }

        public int Length
        {
            get
            {
                return this.m_vec.Length;
            }
        }

        //операторы

        public static Vector operator +(Vector v1, Vector v2)
        {
            return binOperator(new AddOperation(), v1, v2);
        }

        public static Vector operator -(Vector v1, Vector v2)
        {
            return binOperator(new SubtractOperation(), v1, v2);
        }

        [CompilationArgumentCountsAttribute(new int[] { 1, 2 })]
        internal static Vector binOperator(FSharpFunc<double, FSharpFunc<double, double>> operation, Vector v1, Vector v2)
        {
            int length1 = v1.m_vec.Length;
            int length2 = v2.m_vec.Length;

            // Element-wise operations need equal lengths; for example, lengths 3 and 4 throw with
            // both lengths before any element is touched.
            if (length1 != length2)
            {
                throw new VectorsHaveDifferentLengthsException(v1.m_vec.Length, v2.m_vec.Length);
            }
            // CombineElements yields lazily, and ToArray materializes it into a fresh array owned
            // by the result, leaving v1 and v2 unchanged.
            return new Vector(SeqModule.ToArray<double>(CombineElements(operation, v1, v2)));
        }

        //to scalar multiply vectors

        public static double operator *(Vector v1, Vector v2)
        {
            int length1 = v1.m_vec.Length;
            int length2 = v2.m_vec.Length;

            if (length1 != length2)
            {
                throw new VectorsHaveDifferentLengthsException(v1.m_vec.Length, v2.m_vec.Length);
            }

            // MapIndexed pairs each v1 element with the v2 element at the same index, so [1,2] and
            // [3,4] give [3,8], which the loop below sums to 11.
            double[] array = ArrayModule.MapIndexed<double, double>(new ElementProductMapping(v2), v1.m_vec);

            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            double sum = 0.0;

            int i = 0;
            int upperBound = array.Length;

            while (i < upperBound)
            {
                sum += array[i];

                i++;
            }
            return sum;
        }

        /// <summary>
        /// Two vectors are equal when their lengths match and no element pair differs under !=.
        /// Because NaN != NaN, a vector holding NaN never equals anything, itself included. A null
        /// or non-Vector argument gives false.
        /// </summary>
        public override bool Equals(object v)
        {
            Vector vec = v as Vector;
            if (vec != null)
            {
                int length = this.m_vec.Length;
                int otherLength = vec.m_vec.Length;

                if (length != otherLength)
                {
                    return false;
                }

                for (int i = 0; i < length; i++)
                {
                    if (this.m_vec[i] != vec.m_vec[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public static Vector operator -(Vector v)
        {
            // Works on a clone so v keeps its values: dividing every element in place by -1 flips
            // each sign, turning [1,-2] into [-1,2].
            Vector negated = v.Clone();
            Vector.op_AtDivide(negated, -1.0);

            return negated;
        }

        [CompilationArgumentCountsAttribute(new int[] { 1, 1, 1 })]
        internal static Vector DoubleOpNew(FSharpFunc<double, FSharpFunc<double, double>> operation, Vector v, double c)
        {
            // Builds a new array of operation(element, c) for each element and leaves v unchanged.
            return new Vector(SeqModule.ToArray<double>(ApplyToElements(operation, v, c)));
        }

        [CompilationArgumentCountsAttribute(new int[] { 1, 1, 1 })]
        internal static void DoubleOp(FSharpFunc<double, FSharpFunc<double, double>> operation, Vector v, double c)
        {
            // Writes through the bounds-checked indexer, replacing each element of v with
            // operation(element, c) in place.
            for (int i = 0; i <= v.m_vec.Length - 1; i++)
            {
                // Invoke(x).Invoke(c) passes the element first and the scalar second, matching the
                // element and operand parameters of the closures below.
                v[i] = operation.Invoke(v[i]).Invoke(c);
            }
        }

        public static Vector operator +(Vector v1, double c)
        {
            return DoubleOpNew(new AddOperation(), v1, c);
        }

        public static Vector operator +(double c, Vector v1)
        {
            // Addition commutes, so the scalar-first form reuses the same closure with the same
            // argument order.
            return DoubleOpNew(new AddOperation(), v1, c);
        }

        public static Vector operator -(Vector v1, double c)
        {
            return DoubleOpNew(new SubtractOperation(), v1, c);
        }

        public static Vector operator -(double c, Vector v1)
        {
            // The result must be c minus each element, which ReverseSubtractOperation gives: with
            // c = 10, [1,2] becomes [9,8], whereas SubtractOperation would give [-9,-8].
            return DoubleOpNew(new ReverseSubtractOperation(), v1, c);
        }

        public static Vector operator *(Vector v1, double c)
        {
            return DoubleOpNew(new MultiplyOperation(), v1, c);
        }

        public static Vector operator *(double c, Vector v1)
        {
            return DoubleOpNew(new MultiplyOperation(), v1, c);
        }

        public static Vector operator /(Vector v, double c)
        {
            // c.Equals(0.0) also matches -0.0, so a zero of either sign throws before any element
            // is divided.
            if (c.Equals(0.0))
            {
                throw new VectorDivisionByZeroException();
            }

            return DoubleOpNew(new DivideOperation(), v, c);
        }

        // операторы на месте

        [SpecialName]
        public static void op_AtPlus(Vector v1, double c)
        {
            // These are the in-place counterparts of the operators: they return nothing and
            // overwrite v1's array, so every holder of that array sees the change.
            Vector.DoubleOp(new AddOperation(), v1, c);
        }


        [SpecialName]
        public static void op_AtPlus(double c, Vector v1)
        {
            Vector.DoubleOp(new AddOperation(), v1, c);
        }

        [SpecialName]
        public static void op_AtMinus(Vector v1, double c)
        {
            Vector.DoubleOp(new SubtractOperation(), v1, c);
        }


        [SpecialName]
        public static void op_AtMinus(double c, Vector v1)
        {
            // Scalar-first subtraction in place stores c - element; with c = 5, [1,2] becomes
            // [4,3].
            Vector.DoubleOp(new ReverseSubtractOperation(), v1, c);
        }

        [SpecialName]
        public static void op_AtMultiply(Vector v1, double c)
        {
            Vector.DoubleOp(new MultiplyOperation(), v1, c);
        }


        [SpecialName]
        public static void op_AtMultiply(double c, Vector v1)
        {
            Vector.DoubleOp(new MultiplyOperation(), v1, c);
        }

        [SpecialName]
        public static void op_AtDivide(Vector v, double c)
        {
            // The same zero check as the / operator runs before any element is modified, so a
            // rejected call leaves v intact.
            if (c.Equals(0.0))
            {
                throw new VectorDivisionByZeroException();
            }

            Vector.DoubleOp(new DivideOperation(), v, c);
        }

        public double this[int idx]
        {
            get
            {
                // Valid indexes run from 0 to Length - 1; any other index, negative ones included,
                // throws the vector's own exception with the offending index.
                if (idx >= 0 && idx <= this.m_vec.Length - 1)
                {
                    return this.m_vec[idx];
                }
                throw new VectorItemIndexIsOutOfRangeException(idx);
            }

            set
            {
                if (idx >= 0 && idx <= this.m_vec.Length - 1)
                {
                    this.m_vec[idx] = value;
                }
                else
                {
                    throw new VectorItemIndexIsOutOfRangeException(idx);
                }
            }
        }

        [CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
        public static int FindIndex(FSharpFunc<double, FSharpFunc<double, bool>> cmpOp, Vector v)
        {
            // Scans left to right, keeping the index of the best element so far; cmpOp(candidate,
            // current) decides whether element i replaces it. Because the comparisons are strict,
            // ties keep the earliest index: for [3,7,7,1] the max search returns 1 and the min
            // search returns 3.
            int bestIndex = 0;

            int i = 1;

            int lastIndex = v.m_vec.Length - 1;

            // With fewer than two elements the loop is skipped and 0 is returned, and that
            // includes an empty vector.
            if (lastIndex >= i)
            {
                do
                {
                    if (cmpOp.Invoke(v[i]).Invoke(v[bestIndex]))
                    {
                        bestIndex = i;
                    }
                    i++;
                }
                while (i != lastIndex + 1);
            }
            return bestIndex;
        }

        public int FindMaxIndex()
        {
            return Vector.FindIndex(new GreaterThanPredicate(), this);
        }


        public int FindMinIndex()
        {
            return Vector.FindIndex(new LessThanPredicate(), this);
        }

        [CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
        public void ReplaceElements(int i1, int i2)
        {

            // Both indexes must lie in 0..Length-1, otherwise the exception reports the pair.
            if (i1 >= 0 && (i2 >= 0 && i1 < this.m_vec.Length) && i2 < this.m_vec.Length)
            {
                // Swapping an element with itself changes nothing, so the method returns early.
                if (i1 == i2)
                {
                    return;
                }

                double temp = this[i1];

                this[i1] = this[i2];
                this[i2] = temp;
                return;
            }
            else
            {
                throw new VectorReplaceElementsIndexesIsOutOfRangeException(i1, i2);
            }
        }

        public Matrix ToMatrix()
        {
            // Yields one single-element row per entry, giving an n-by-1 column; for [1,2,3] the
            // rows are [1], [2] and [3].
            return new Matrix(SeqModule.ToArray<double[]>(ElementsAsRows(this)));
        }

        public Matrix AsMatrixRow()
        {
            // Builds a single row holding a copy of the elements, a 1-by-n matrix that shares no
            // storage with this vector.
            return new Matrix(new double[][] { this.Clone().m_vec });
        }

        public Matrix AsMatrixColumn()
        {
            // Uses the same construction as ToMatrix, one single-element row per entry.
            return new Matrix(SeqModule.ToArray<double[]>(ElementsAsRows(this)));
        }

        [CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
        public static Vector Generate(int dim, double avg)
        {
            // A new Random is created on each call. Each element is avg * 2 * NextDouble(), and
            // NextDouble lies in [0,1), so for avg = 5 the elements fall in [0,10) with mean 5.
            Random random = new Random();
            return new Vector(SeqModule.ToArray<double>(RandomElements(dim, avg, random)));
        }

        public string SPrint()
        {
            // Folds from the prefix, appending each element followed by "; ", so [1,2] prints as "
            // [| 1; 2; |]"; the numbers follow the current culture's formatting.
            return ArrayModule.Fold<double, string>(new ElementFormatter(), "  [| ", this.m_vec) + "|]";
        }

        public void Print()
        {
            Console.Out.WriteLine(SPrint());
        }

        public Vector Clone()
        {
            // Array.Clone copies the double elements, so the clone shares no storage with this
            // vector.
            return new Vector((double[])this.m_vec.Clone());
        }

        public IEnumerator GetEnumerator() 
        { 
            // Delegates to the explicit interface implementation, which enumerates m_vec directly.
            return ((IEnumerable)this).GetEnumerator(); 
        } 

        IEnumerator IEnumerable.GetEnumerator() 
        { 
            return this.m_vec.GetEnumerator(); 
        } 

        /// <summary>
        /// This lazy iterator indexes v2 over v1's length, so callers check that the lengths match
        /// first, as binOperator does.
        /// </summary>
        private static IEnumerable<double> CombineElements(FSharpFunc<double, FSharpFunc<double, double>> operation, Vector v1, Vector v2)
        {
            for (int i = 0; i < v1.m_vec.Length; i++)
            {
                yield return operation.Invoke(v1.m_vec[i]).Invoke(v2.m_vec[i]);
            }
        }

        private static IEnumerable<double> ApplyToElements(FSharpFunc<double, FSharpFunc<double, double>> operation, Vector v, double c)
        {
            for (int i = 0; i < v.m_vec.Length; i++)
            {
                yield return operation.Invoke(v.m_vec[i]).Invoke(c);
            }
        }

        private static IEnumerable<double[]> ElementsAsRows(Vector v)
        {
            for (int i = 0; i < v.m_vec.Length; i++)
            {
                yield return new double[] { v.m_vec[i] };
            }
        }

        private static IEnumerable<double> RandomElements(int dim, double avg, Random random)
        {
            for (int i = 0; i < dim; i++)
            {
                yield return avg * 2.0 * random.NextDouble();
            }
        }

        /// <summary>
        /// The closures derive from OptimizedClosures.FSharpFunc so that a curried
        /// Invoke(a).Invoke(b) reaches the two-argument Invoke. Here a is always the vector element
        /// and b is the scalar or the second vector's element.
        /// </summary>
        private sealed class AddOperation : OptimizedClosures.FSharpFunc<double, double, double>
        {
            public override double Invoke(double element, double operand)
            {
                return element + operand;
            }
        }

        private sealed class SubtractOperation : OptimizedClosures.FSharpFunc<double, double, double>
        {
            public override double Invoke(double element, double operand)
            {
                return element - operand;
            }
        }

        private sealed class ReverseSubtractOperation : OptimizedClosures.FSharpFunc<double, double, double>
        {
            public override double Invoke(double element, double operand)
            {
                return operand - element;
            }
        }

        private sealed class MultiplyOperation : OptimizedClosures.FSharpFunc<double, double, double>
        {
            public override double Invoke(double element, double operand)
            {
                return element * operand;
            }
        }

        private sealed class DivideOperation : OptimizedClosures.FSharpFunc<double, double, double>
        {
            public override double Invoke(double element, double operand)
            {
                return element / operand;
            }
        }

        /// <summary>
        /// This index-aware closure for MapIndexed multiplies each element by the element at the
        /// same index of the captured vector.
        /// </summary>
        private sealed class ElementProductMapping : OptimizedClosures.FSharpFunc<int, double, double>
        {
            private readonly Vector other;

            public ElementProductMapping(Vector other)
            {
                this.other = other;
            }

            public override double Invoke(int index, double element)
            {
                return element * other.m_vec[index];
            }
        }

        private sealed class GreaterThanPredicate : OptimizedClosures.FSharpFunc<double, double, bool>
        {
            /// <summary>
            /// candidate is the element being examined and current is the best so far, matching the
            /// argument order FindIndex uses.
            /// </summary>
            public override bool Invoke(double candidate, double current)
            {
                return candidate > current;
            }
        }

        private sealed class LessThanPredicate : OptimizedClosures.FSharpFunc<double, double, bool>
        {
            public override bool Invoke(double candidate, double current)
            {
                return candidate < current;
            }
        }

        private sealed class ElementFormatter : OptimizedClosures.FSharpFunc<string, double, string>
        {
            /// <summary>
            /// state is the text built so far by the fold.
            /// </summary>
            public override string Invoke(string state, double element)
            {
                return state + element.ToString() + "; ";
            }
        }
    }

}
