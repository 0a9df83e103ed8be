/*
 * Supplies the element-level machinery behind vector and matrix arithmetic. It holds a recursive
 * cofactor-expansion determinant, a row-length check, a tail-equality check and many small curried
 * closures for +, −, ×, ÷, comparisons and formatting. Many nested types are lazy sequences on
 * FSharp.Core's GeneratedSequenceBase that walk an index range and produce either doubles (one
 * row) or double arrays (a whole matrix). A matrix-shaped result comes from an outer sequence over
 * row indices that forces an inner per-row sequence into an array with ToArray for each row.
 * Determinant and CofactorTerm call each other, expanding along the first row of ever smaller
 * minors until a single element remains.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using NumericalData;
using System;
using System.Collections.Generic;
namespace NumericalData.Helpers
{
    internal static class MatrixFunctions
    {
        /// <summary>
        /// Walks x's backing array from index to its end, comparing each element with the element
        /// of v at the same position. It returns false at the first mismatch and true if the whole
        /// tail matches. Starting at x's length returns true without comparing anything. v is read
        /// at every position of x's tail, so v needs at least as many elements as x. Example:
        /// x=[1,2,3], v=[9,2,3] and index 1 compare only 2 with 2 and 3 with 3, so the result is
        /// true.
        /// </summary>
        internal static bool VectorsEqualFrom(Vector x, Vector v, int index)
        {
            // The loop stops on equality with the length, so index has to start between 0 and x's
            // length for the walk to end there.
            while (index != x.m_vec.Length)
            {
                if (!(x[index] == v[index]))
                {
                    return false;
                }
                index = index + 1;
            }
            return true;
        }
        /// <summary>
        /// Returns silently when row has exactly dimension elements and throws a plain Exception
        /// otherwise. For dimension 3, a row of length 3 passes and lengths 2 or 4 throw. A null
        /// row throws NullReferenceException when .Length is read, before any comparison.
        /// </summary>
        internal static void CheckRowLength(int dimension, double[] row)
        {
            if (!(row.Length == dimension))
            {
                throw new Exception("break");
            }
        }
        /// <summary>
        /// Computes the determinant of mass by cofactor expansion along its first row. A one-row
        /// block returns its single element. Otherwise each first-row element becomes a signed term
        /// through CofactorTerm, which asks x for a minor and calls back into this method, and the
        /// terms are summed. x is threaded through only so the terms can obtain minors. An empty
        /// mass throws IndexOutOfRangeException at mass[0]. Work grows factorially with size,
        /// because each level computes a full determinant for every column's minor.
        /// </summary>
        internal static double Determinant(SquareMatrix x, double[][] mass)
        {
            // Base case of the recursion: a 1×1 block is its own determinant, so [[7]] gives 7.
            if (mass.Length == 1)
            {
                return mass[0][0];
            }
            // Runs CofactorTerm on every element of the first row in parallel and passes each
            // element's column index, so the term can pick its minor and its sign. Terms one level
            // down start their own parallel maps. The returned array holds one term per column, in
            // column order.
            double[] array = ArrayModule.Parallel.MapIndexed<double, double>(new MatrixFunctions.CofactorTerm(x, mass), mass[0]);
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // The terms are added one after another in column order once the parallel step is
            // done, so the rounding of the sum does not depend on which thread finished first. For
            // a first row [1, 2] whose minors have determinants 4 and 3, the terms are 4 and −6
            // and the sum is −2.
            double sum = 0.0;
            for (int index = 0; index < array.Length; index++)
            {
                sum += array[index];
            }
            return sum;
        }
        /// <summary>
        /// Curried x + y. Deriving from OptimizedClosures.FSharpFunc gives a direct two-argument
        /// Invoke, so callers using InvokeFast avoid allocating a partial application.
        /// </summary>
        [Serializable]
        internal class Add1 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add1()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x − y with the first argument as the minuend: Invoke(5, 3) gives 2 and Invoke(3,
        /// 5) gives −2.
        /// </summary>
        [Serializable]
        internal class Subtract1 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract1()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Lazily yields operation(v1[i], v2[i]) for each index i of v1, combining two vectors
        /// position by position. The length comes from v1 alone, so v2 must have at least that many
        /// elements or indexing it fails. Example with an addition closure: v1=[1,2] and v2=[10,20]
        /// yield 11 then 22. An empty v1 gives an empty range, and the sequence ends on the first
        /// call.
        /// </summary>
        internal sealed class ZipSequence : GeneratedSequenceBase<double>
        {
            /// <summary>
            /// Curried binary function applied to each pair. It is called through InvokeFast, so an
            /// optimized two-argument closure runs without building an intermediate function.
            /// </summary>
            public FSharpFunc<double, FSharpFunc<double, double>> operation;
            public Vector v1;
            public Vector v2;
            /// <summary>
            /// Loop variable for the current index. It is reset to 0 on resuming after a yield and
            /// then overwritten by the enumerator's next value.
            /// </summary>
            public int i;
            /// <summary>
            /// Enumerator over the inclusive index range. It is created on the first GenerateNext
            /// and disposed when the sequence finishes or is closed.
            /// </summary>
            public IEnumerator<int> @enum;
            /// <summary>
            /// State code: 0 not started, 1 range enumerator created, 2 an item was just produced,
            /// 3 finished.
            /// </summary>
            public int pc;
            /// <summary>
            /// Value read through LastGenerated after GenerateNext returns 1; set back to 0.0 once
            /// the sequence ends.
            /// </summary>
            public double current;
            /// <summary>
            /// Every piece of state is a parameter, so GetFreshEnumerator can build a reset copy
            /// with index 0, no enumerator and state 0.
            /// </summary>
            public ZipSequence(FSharpFunc<double, FSharpFunc<double, double>> operation, Vector v1, Vector v2, int i, IEnumerator<int> @enum, int pc, double current)
            {
                this.operation = operation;
                this.v1 = v1;
                this.v2 = v2;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            /// <summary>
            /// Follows GeneratedSequenceBase's contract: it returns 1 after placing a new value in
            /// current and 0 when exhausted. It never sets next, because this sequence never hands
            /// off to another one. Each call advances the range enumerator by exactly one step.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                // Already finished: report the end again without touching the disposed enumerator.
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                // State 1 on entry means the enumerator was created but the earlier call never
                // reached a yield, so control goes straight to the finishing block.
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        // Resuming after a yield: the index is cleared here and replaced by the
                        // enumerator's next value below.
                        this.i = 0;
                    }
                    else
                    {
                        // RangeInt32(start, step, stop) includes stop, so 0..Length−1 covers every
                        // index. For an empty vector stop is −1 and the range is empty.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.v1.m_vec.Length - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    // A false MoveNext skips the yield and falls through to the finishing block.
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = FSharpFunc<double, double>.InvokeFast<double>(this.operation, this.v1[this.i], this.v2[this.i]);
                        return 1;
                    }
                }
                // Finishing: the sequence is marked done before Dispose, then the enumerator
                // reference and value are dropped, so later calls and Close do nothing more.
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            /// <summary>
            /// Ends enumeration early. The state is set to 3 before Dispose, so the loop body runs
            /// once even if Dispose throws. Such an exception is kept and rethrown after the state
            /// has been cleared.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        // State 0 means no enumerator exists yet, so there is nothing to dispose.
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            /// <summary>
            /// True only between the first step and the finish, the window in which a range
            /// enumerator is alive and Close has work to do.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            /// <summary>
            /// Each enumeration starts from a new instance with the same operation and vectors, so
            /// enumerating twice, or from two places at once, never shares index state.
            /// </summary>
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.ZipSequence(this.operation, this.v1, this.v2, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Indexed mapping step for a dot product: it multiplies element el by the element of v2 at
        /// the same index. Mapped over [1,2,3] with v2=[4,5,6], it yields 4, 10 and 18, which add
        /// up to 32. v2 needs at least as many elements as the vector being mapped.
        /// </summary>
        [Serializable]
        internal class DotProductTerm : OptimizedClosures.FSharpFunc<int, double, double>
        {
            public Vector v2;
            internal DotProductTerm(Vector v2)
            {
                this.v2 = v2;
            }
            public override double Invoke(int index, double el)
            {
                return el * this.v2[index];
            }
        }
        /// <summary>
        /// Lazily applies operation to each element of v, always with the fixed scalar c as the
        /// right operand. With a subtraction closure, v=[5,7] and c=2 yield 3 then 5. With division
        /// and c = 0, the values follow IEEE rules (infinity or NaN) instead of throwing.
        /// </summary>
        internal sealed class ScalarSequence : GeneratedSequenceBase<double>
        {
            public FSharpFunc<double, FSharpFunc<double, double>> operation;
            public Vector v;
            /// <summary>
            /// Scalar shared by every element; copied unchanged into fresh enumerators.
            /// </summary>
            public double c;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public ScalarSequence(FSharpFunc<double, FSharpFunc<double, double>> operation, Vector v, double c, int i, IEnumerator<int> @enum, int pc, double current)
            {
                this.operation = operation;
                this.v = v;
                this.c = c;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // v's backing array sets the bound, so an empty vector produces nothing.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.v.m_vec.Length - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // The element is the left operand and c the right, which matters for
                        // subtraction and division.
                        this.current = FSharpFunc<double, double>.InvokeFast<double>(this.operation, this.v[this.i], this.c);
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.ScalarSequence(this.operation, this.v, this.c, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Another stateless curried x + y; instances hold no fields, so any instance behaves like
        /// any other: Invoke(1.5, 2) gives 3.5.
        /// </summary>
        [Serializable]
        internal class Add2 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add2()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x + y with no captured state; Invoke(-1, 1) gives 0.
        /// </summary>
        [Serializable]
        internal class Add3 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add3()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x − y: Invoke(10, 4) gives 6; swapping the arguments negates the result.
        /// </summary>
        [Serializable]
        internal class Subtract2 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract2()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Curried x − y, left operand first: Invoke(0, 2.5) gives −2.5.
        /// </summary>
        [Serializable]
        internal class Subtract3 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract3()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(3, 4) gives 12; a NaN in either operand gives NaN.
        /// </summary>
        [Serializable]
        internal class Multiply1 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply1()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x × y with no state; Invoke(−2, 0.5) gives −1.
        /// </summary>
        [Serializable]
        internal class Multiply2 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply2()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x ÷ y with x as the dividend: Invoke(9, 3) gives 3. Division by zero follows
        /// IEEE rules (infinity, or NaN for 0 ÷ 0) and does not throw.
        /// </summary>
        [Serializable]
        internal class Divide1 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Divide1()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x / y;
            }
        }
        /// <summary>
        /// Stateless curried x + y: Invoke(100, −1) gives 99.
        /// </summary>
        [Serializable]
        internal class Add4 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add4()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x + y; addition is commutative, so argument order does not matter here, unlike
        /// its subtraction counterparts.
        /// </summary>
        [Serializable]
        internal class Add5 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add5()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x − y: Invoke(1, 1) gives 0.
        /// </summary>
        [Serializable]
        internal class Subtract4 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract4()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Curried x − y, first argument minus second: Invoke(−3, 2) gives −5.
        /// </summary>
        [Serializable]
        internal class Subtract5 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract5()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(0.1, 10) gives 1 up to floating-point rounding.
        /// </summary>
        [Serializable]
        internal class Multiply3 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply3()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x × y with no captured state: Invoke(7, 7) gives 49.
        /// </summary>
        [Serializable]
        internal class Multiply4 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply4()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x ÷ y: Invoke(1, 4) gives 0.25, and Invoke(1, 0) gives positive infinity.
        /// </summary>
        [Serializable]
        internal class Divide2 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Divide2()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x / y;
            }
        }
        /// <summary>
        /// Curried strict x &gt; y predicate. Equal values give false, and any comparison involving
        /// NaN gives false.
        /// </summary>
        [Serializable]
        internal class GreaterThan : OptimizedClosures.FSharpFunc<double, double, bool>
        {
            internal GreaterThan()
            {
            }
            public override bool Invoke(double x, double y)
            {
                return x > y;
            }
        }
        /// <summary>
        /// Curried strict x &lt; y predicate: Invoke(1, 2) is true and Invoke(2, 2) is false. Any
        /// comparison with NaN is false.
        /// </summary>
        [Serializable]
        internal class LessThan : OptimizedClosures.FSharpFunc<double, double, bool>
        {
            internal LessThan()
            {
            }
            public override bool Invoke(double x, double y)
            {
                return x < y;
            }
        }
        /// <summary>
        /// Turns each element of x into its own one-element array, giving the rows of an n×1
        /// column: x=[1,2,3] yields [1], [2] and [3]. It reads x's backing array directly, but
        /// every yielded array is newly allocated, so changing one does not touch x.
        /// </summary>
        internal sealed class SingletonRows1 : GeneratedSequenceBase<double[]>
        {
            public Vector x;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public SingletonRows1(Vector x, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.x = x;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // One row per element of x; an empty x gives the range 0..−1 and no rows.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.m_vec.Length - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // A fresh array holding a copy of the element, so the yielded rows share
                        // no storage with x.
                        this.current = new double[]
                        {
                            this.x.m_vec[this.i]
                        };
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.SingletonRows1(this.x, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Wraps each element of x, in index order, in a new single-element array, exactly as
        /// SingletonRows1 does. An empty x yields no rows.
        /// </summary>
        internal sealed class SingletonRows2 : GeneratedSequenceBase<double[]>
        {
            public Vector x;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public SingletonRows2(Vector x, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.x = x;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.m_vec.Length - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = new double[]
                        {
                            this.x.m_vec[this.i]
                        };
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.SingletonRows2(this.x, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Produces dim pseudo-random doubles, each uniform in [−avg, avg) when avg is positive.
        /// NextDouble returns a value in [0,1), so avg·2·r − avg maps 0 to −avg and values near 1
        /// to just under avg. With avg=5 and r=0.3 the element is −2. A negative avg flips the
        /// interval, and a dim below 1 gives an empty sequence.
        /// </summary>
        internal sealed class RandomSequence : GeneratedSequenceBase<double>
        {
            public int dim;
            public double avg;
            /// <summary>
            /// Generator shared with the caller. Every value consumes one NextDouble call, so each
            /// enumeration gives different numbers. System.Random instances must not be used from
            /// several threads at once.
            /// </summary>
            public Random ran;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public RandomSequence(int dim, double avg, Random ran, int i, IEnumerator<int> @enum, int pc, double current)
            {
                this.dim = dim;
                this.avg = avg;
                this.ran = ran;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // The range 1..dim only counts values; i is never used in computing them.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(1, 1, this.dim).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // Operator precedence gives (avg·2·r) − avg; with avg=0 every value is 0.
                        this.current = this.avg * 2.0 * this.ran.NextDouble() - this.avg;
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.RandomSequence(this.dim, this.avg, this.ran, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Fold step that appends el formatted with F# printf's %f, which shows six decimal places,
        /// followed by "; ". Appending 1.5 and then −2 adds "1.500000; -2.000000; ", which keeps a
        /// trailing separator after the last value. A new format object is built on every call.
        /// </summary>
        [Serializable]
        internal class AppendFormatted : OptimizedClosures.FSharpFunc<string, double, string>
        {
            internal AppendFormatted()
            {
            }
            public override string Invoke(string acc, double el)
            {
                return acc + PrintfModule.PrintFormatToStringThen<FSharpFunc<double, string>>(new PrintfFormat<FSharpFunc<double, string>, Unit, string, string, double>("%f; ")).Invoke(el);
            }
        }
        /// <summary>
        /// Wraps each inner array of mass in a Vector, row 0 first, turning a jagged array into a
        /// sequence of row vectors. Rows are not length-checked here; each inner array goes to the
        /// Vector constructor as it is.
        /// </summary>
        internal sealed class VectorRows1 : GeneratedSequenceBase<Vector>
        {
            public double[][] mass;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public Vector current;
            public VectorRows1(double[][] mass, int i, IEnumerator<int> @enum, int pc, Vector current)
            {
                this.mass = mass;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<Vector> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // The range covers the jagged array's row indices; a zero-length mass
                        // yields nothing.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.mass.Length - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // A new Vector per row; what the constructor does with the array is up to
                        // Vector.
                        this.current = new Vector(this.mass[this.i]);
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override Vector LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<Vector> GetFreshEnumerator()
            {
                return new MatrixFunctions.VectorRows1(this.mass, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Yields the backing array of each of x's first m_rows row vectors, top to bottom. These
        /// are the matrix's own arrays, not copies, so writing into a yielded array changes x.
        /// </summary>
        internal sealed class MatrixRows : GeneratedSequenceBase<double[]>
        {
            public Matrix x;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public MatrixRows(Matrix x, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.x = x;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // The bound comes from m_rows, not from m_vecs.Length, so the two must
                        // agree for every row to be reached safely.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.m_rows - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // Returns the field's array reference directly; no element is copied.
                        this.current = this.x.m_vecs[this.i].m_vec;
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.MatrixRows(this.x, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Builds one new Vector per inner array of mass, in index order, the same row-by-row
        /// wrapping VectorRows1 performs. An empty mass produces no vectors.
        /// </summary>
        internal sealed class VectorRows2 : GeneratedSequenceBase<Vector>
        {
            public double[][] mass;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public Vector current;
            public VectorRows2(double[][] mass, int i, IEnumerator<int> @enum, int pc, Vector current)
            {
                this.mass = mass;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<Vector> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.mass.Length - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = new Vector(this.mass[this.i]);
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override Vector LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<Vector> GetFreshEnumerator()
            {
                return new MatrixFunctions.VectorRows2(this.mass, 0, null, 0, null);
            }
        }
        /// <summary>
        /// One row of a matrix product: for row index i of m1 and each column j of m2, it yields
        /// the double that Vector's * operator gives for m1's row i and m2's column j. The row has
        /// m2.m_cols entries. Row i is fetched again for every column, so that cost repeats per
        /// entry.
        /// </summary>
        internal sealed class ProductRowSequence : GeneratedSequenceBase<double>
        {
            public Matrix m1;
            public Matrix m2;
            /// <summary>
            /// Fixed row index supplied by ProductSequence; GetFreshEnumerator keeps it, so a fresh
            /// copy still produces the same row.
            /// </summary>
            public int i;
            /// <summary>
            /// Column loop variable, reset on resume and set from the enumerator.
            /// </summary>
            public int j;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public ProductRowSequence(Matrix m1, Matrix m2, int i, int j, IEnumerator<int> @enum, int pc, double current)
            {
                this.m1 = m1;
                this.m2 = m2;
                this.i = i;
                this.j = j;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.j = 0;
                    }
                    else
                    {
                        // m2's column count sets the row width; a matrix with zero columns yields
                        // an empty row.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.m2.m_cols - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.j = this.@enum.Current;
                        this.pc = 2;
                        // The row and the column are both fetched through the matrices' accessors
                        // for this (i, j) cell before they are combined.
                        Vector rowVector = this.m1.GetRowVector(this.i);
                        Vector colVector = this.m2.GetColVector(this.j);
                        this.current = rowVector * colVector;
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.ProductRowSequence(this.m1, this.m2, this.i, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Outer loop of the product: for each row index of m1 it forces a ProductRowSequence into
        /// an array. The result therefore has m1.m_rows rows of m2.m_cols values each. Rows are
        /// computed lazily, one per step, but each row is complete before it is yielded.
        /// </summary>
        internal sealed class ProductSequence : GeneratedSequenceBase<double[]>
        {
            public Matrix m1;
            public Matrix m2;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public ProductSequence(Matrix m1, Matrix m2, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.m1 = m1;
                this.m2 = m2;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // The number of result rows comes from m1.m_rows.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.m1.m_rows - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // ToArray drives the inner sequence to its end at once, so the row array
                        // is finished and independent of this sequence's later state.
                        this.current = SeqModule.ToArray<double>(new MatrixFunctions.ProductRowSequence(this.m1, this.m2, this.i, 0, null, 0, 0.0));
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.ProductSequence(this.m1, this.m2, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Row i of an element-wise combination: yields operation(m1[i,j], m2[i,j]) for each column
        /// j of m1. The width comes from m1.m_cols only, so m2 needs at least that many columns.
        /// With subtraction, row [5,6] of m1 and row [1,2] of m2 give 4 and 4.
        /// </summary>
        internal sealed class ElementwiseRowSequence : GeneratedSequenceBase<double>
        {
            public FSharpFunc<double, FSharpFunc<double, double>> operation;
            public Matrix m1;
            public Matrix m2;
            public int i;
            public int j;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public ElementwiseRowSequence(FSharpFunc<double, FSharpFunc<double, double>> operation, Matrix m1, Matrix m2, int i, int j, IEnumerator<int> @enum, int pc, double current)
            {
                this.operation = operation;
                this.m1 = m1;
                this.m2 = m2;
                this.i = i;
                this.j = j;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.j = 0;
                    }
                    else
                    {
                        // Column range taken from m1, the left operand.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.m1.m_cols - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.j = this.@enum.Current;
                        this.pc = 2;
                        // m1's element is the left operand, so with subtraction or division the
                        // order m1 then m2 decides the sign or quotient.
                        this.current = FSharpFunc<double, double>.InvokeFast<double>(this.operation, this.m1[this.i, this.j], this.m2[this.i, this.j]);
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.ElementwiseRowSequence(this.operation, this.m1, this.m2, this.i, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Builds the full element-wise result row by row over m1's rows, forcing each row from
        /// ElementwiseRowSequence into an array. m2 must be at least as large as m1 in both
        /// directions, since only m1's sizes bound the loops.
        /// </summary>
        internal sealed class ElementwiseSequence : GeneratedSequenceBase<double[]>
        {
            public FSharpFunc<double, FSharpFunc<double, double>> operation;
            public Matrix m1;
            public Matrix m2;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public ElementwiseSequence(FSharpFunc<double, FSharpFunc<double, double>> operation, Matrix m1, Matrix m2, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.operation = operation;
                this.m1 = m1;
                this.m2 = m2;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // The row count comes from m1.m_rows; a matrix with no rows gives an empty
                        // result.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.m1.m_rows - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = SeqModule.ToArray<double>(new MatrixFunctions.ElementwiseRowSequence(this.operation, this.m1, this.m2, this.i, 0, null, 0, 0.0));
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.ElementwiseSequence(this.operation, this.m1, this.m2, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Curried x + y: Invoke(2, 3) gives 5.
        /// </summary>
        [Serializable]
        internal class Add6 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add6()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x − y: Invoke(2, 3) gives −1.
        /// </summary>
        [Serializable]
        internal class Subtract6 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract6()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Row i of a matrix-and-scalar operation: yields operation(m[i,j], c) for each column j,
        /// with the matrix element as the left operand. With division and c=2, row [4,6] gives 2
        /// then 3.
        /// </summary>
        internal sealed class ScalarRowSequence : GeneratedSequenceBase<double>
        {
            public FSharpFunc<double, FSharpFunc<double, double>> operation;
            public Matrix m;
            public double c;
            public int i;
            public int j;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public ScalarRowSequence(FSharpFunc<double, FSharpFunc<double, double>> operation, Matrix m, double c, int i, int j, IEnumerator<int> @enum, int pc, double current)
            {
                this.operation = operation;
                this.m = m;
                this.c = c;
                this.i = i;
                this.j = j;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.j = 0;
                    }
                    else
                    {
                        // Width comes from m.m_cols; a zero-column matrix yields an empty row.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.m.m_cols - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.j = this.@enum.Current;
                        this.pc = 2;
                        this.current = FSharpFunc<double, double>.InvokeFast<double>(this.operation, this.m[this.i, this.j], this.c);
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.ScalarRowSequence(this.operation, this.m, this.c, this.i, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Applies the scalar operation to every cell, forcing one row array per row index of m.
        /// The output has m.m_rows rows of m.m_cols values, the same shape as m.
        /// </summary>
        internal sealed class ScalarMatrixSequence : GeneratedSequenceBase<double[]>
        {
            public FSharpFunc<double, FSharpFunc<double, double>> operation;
            public Matrix m;
            public double c;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public ScalarMatrixSequence(FSharpFunc<double, FSharpFunc<double, double>> operation, Matrix m, double c, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.operation = operation;
                this.m = m;
                this.c = c;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.m.m_rows - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // Each row comes from a new ScalarRowSequence in its initial state, with
                        // the row index fixed at i.
                        this.current = SeqModule.ToArray<double>(new MatrixFunctions.ScalarRowSequence(this.operation, this.m, this.c, this.i, 0, null, 0, 0.0));
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.ScalarMatrixSequence(this.operation, this.m, this.c, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Curried x ÷ y: Invoke(6, 4) gives 1.5; a zero divisor gives infinity or NaN rather than
        /// an exception.
        /// </summary>
        [Serializable]
        internal class Divide3 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Divide3()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x / y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(2.5, 4) gives 10.
        /// </summary>
        [Serializable]
        internal class Multiply5 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply5()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x × y; the product of two negatives is positive, so Invoke(−3, −3) gives 9.
        /// </summary>
        [Serializable]
        internal class Multiply6 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply6()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x ÷ y, dividend first: Invoke(-8, 2) gives −4.
        /// </summary>
        [Serializable]
        internal class Divide4 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Divide4()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x / y;
            }
        }
        /// <summary>
        /// Curried x × y with no captured fields: Invoke(1, 0.75) gives 0.75.
        /// </summary>
        [Serializable]
        internal class Multiply7 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply7()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(0, double.PositiveInfinity) gives NaN under IEEE rules.
        /// </summary>
        [Serializable]
        internal class Multiply8 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply8()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Row i of the transpose: walks down column i of x, yielding x[j, i] for each row j, so
        /// the row has x.m_rows entries. For x=[[1,2,3],[4,5,6]] and i=2 it yields 3 then 6.
        /// </summary>
        internal sealed class TransposedRowSequence : GeneratedSequenceBase<double>
        {
            public Matrix x;
            public int i;
            public int j;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public TransposedRowSequence(Matrix x, int i, int j, IEnumerator<int> @enum, int pc, double current)
            {
                this.x = x;
                this.i = i;
                this.j = j;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.j = 0;
                    }
                    else
                    {
                        // The inner range runs over x's rows because a column of x becomes a row
                        // of the output.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.m_rows - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.j = this.@enum.Current;
                        this.pc = 2;
                        // The indices are swapped relative to the loop: j runs over x's rows while
                        // i stays fixed as x's column.
                        this.current = this.x[this.j, this.i];
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.TransposedRowSequence(this.x, this.i, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Builds the transpose with one output row per column of x, so a 2×3 input gives 3 rows of
        /// 2. For [[1,2,3],[4,5,6]] the rows are [1,4], [2,5] and [3,6].
        /// </summary>
        internal sealed class TransposedSequence : GeneratedSequenceBase<double[]>
        {
            public Matrix x;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public TransposedSequence(Matrix x, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.x = x;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // The outer range runs over columns (m_cols), since each column of x
                        // becomes an output row.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.m_cols - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = SeqModule.ToArray<double>(new MatrixFunctions.TransposedRowSequence(this.x, this.i, 0, null, 0, 0.0));
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.TransposedSequence(this.x, 0, null, 0, null);
            }
        }
        /// <summary>
        /// Reads column 0 from top to bottom by taking element 0 of each of the first m_rows row
        /// vectors. For [[1,2],[3,4]] it yields 1 then 3.
        /// </summary>
        internal sealed class FirstColumnSequence : GeneratedSequenceBase<double>
        {
            public Matrix x;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public FirstColumnSequence(Matrix x, int i, IEnumerator<int> @enum, int pc, double current)
            {
                this.x = x;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.m_rows - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // Goes through the row vector's indexer rather than the matrix's two-index
                        // indexer.
                        this.current = this.x.m_vecs[this.i][0];
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.FirstColumnSequence(this.x, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Walks down the rows like FirstColumnSequence, but for an arbitrary column colIndex. For
        /// [[1,2],[3,4]] and colIndex 1 it yields 2 then 4. colIndex is not range-checked here.
        /// </summary>
        internal sealed class ColumnSequence : GeneratedSequenceBase<double>
        {
            public Matrix x;
            /// <summary>
            /// Column to read. It stays fixed for the sequence's lifetime and is copied by
            /// GetFreshEnumerator.
            /// </summary>
            public int colIndex;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public ColumnSequence(Matrix x, int colIndex, int i, IEnumerator<int> @enum, int pc, double current)
            {
                this.x = x;
                this.colIndex = colIndex;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.m_rows - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = this.x.m_vecs[this.i][this.colIndex];
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.ColumnSequence(this.x, this.colIndex, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Curried x + y: Invoke(0.25, 0.5) gives 0.75.
        /// </summary>
        [Serializable]
        internal class Add7 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add7()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x − y: Invoke(0.5, 0.25) gives 0.25.
        /// </summary>
        [Serializable]
        internal class Subtract7 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract7()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(-1, 5) gives −5.
        /// </summary>
        [Serializable]
        internal class Multiply9 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply9()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x ÷ y: Invoke(5, 2) gives 2.5.
        /// </summary>
        [Serializable]
        internal class Divide5 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Divide5()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x / y;
            }
        }
        /// <summary>
        /// Curried action that applies Vector's @+ operator to a row and a value. Whatever that
        /// operator returns is discarded, and null is returned, which is how F# represents unit.
        /// Any change to the row therefore has to happen inside the operator.
        /// </summary>
        [Serializable]
        internal class AddToRow : OptimizedClosures.FSharpFunc<Vector, double, Unit>
        {
            internal AddToRow()
            {
            }
            public override Unit Invoke(Vector row, double v)
            {
                Vector.op_AtPlus(row, v);
                return null;
            }
        }
        /// <summary>
        /// Applies Vector's @- operator to the row and v only for its effect and returns unit as
        /// null. The row comes first and the value second.
        /// </summary>
        [Serializable]
        internal class SubtractFromRow : OptimizedClosures.FSharpFunc<Vector, double, Unit>
        {
            internal SubtractFromRow()
            {
            }
            public override Unit Invoke(Vector row, double v)
            {
                Vector.op_AtMinus(row, v);
                return null;
            }
        }
        /// <summary>
        /// Applies Vector's @* operator to the row and v; any result is dropped and unit is
        /// returned.
        /// </summary>
        [Serializable]
        internal class MultiplyRow : OptimizedClosures.FSharpFunc<Vector, double, Unit>
        {
            internal MultiplyRow()
            {
            }
            public override Unit Invoke(Vector row, double v)
            {
                Vector.op_AtMultiply(row, v);
                return null;
            }
        }
        /// <summary>
        /// Applies Vector's @/ operator to the row and v, with the row first like the other three
        /// row actions, and returns unit as null.
        /// </summary>
        [Serializable]
        internal class DivideRow : OptimizedClosures.FSharpFunc<Vector, double, Unit>
        {
            internal DivideRow()
            {
            }
            public override Unit Invoke(Vector row, double v)
            {
                Vector.op_AtDivide(row, v);
                return null;
            }
        }
        /// <summary>
        /// Yields a copy of every row's array by enumerating x.m_vecs directly, so its length is
        /// m_vecs.Length rather than m_rows. Each row array is cloned first, so changes made to the
        /// yielded arrays do not reach x.
        /// </summary>
        internal sealed class CopiedRowsSequence : GeneratedSequenceBase<double[]>
        {
            public Matrix x;
            /// <summary>
            /// The row currently being copied. It is cleared on the next resume so that the
            /// previous row is not held longer than needed.
            /// </summary>
            public Vector vec;
            /// <summary>
            /// Enumerator over the matrix's row vectors themselves rather than an index range.
            /// </summary>
            public IEnumerator<Vector> @enum;
            public int pc;
            public double[] current;
            public CopiedRowsSequence(Matrix x, Vector vec, IEnumerator<Vector> @enum, int pc, double[] current)
            {
                this.x = x;
                this.vec = vec;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        // Resuming after a yield: the previous row is dropped before the
                        // enumerator moves on.
                        this.vec = null;
                    }
                    else
                    {
                        // The cast selects the generic IEnumerable<Vector> enumerator, which
                        // matches the field's type and the typed Dispose below.
                        this.@enum = ((IEnumerable<Vector>)this.x.m_vecs).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.vec = this.@enum.Current;
                        this.pc = 2;
                        // Array.Clone makes a shallow copy, which for double[] copies every value.
                        // The clone is wrapped in a Vector, and the Vector's backing array is what
                        // gets yielded.
                        this.current = new Vector((double[])this.vec.m_vec.Clone()).m_vec;
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Vector>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Vector>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                // A fresh copy starts with no current row and no enumerator, so it begins again at
                // row 0.
                return new MatrixFunctions.CopiedRowsSequence(this.x, null, null, 0, null);
            }
        }
        /// <summary>
        /// One term of the first-row cofactor expansion. It asks x for the minor of mass at
        /// columnIndex, recurses into Determinant on that minor, and multiplies the result by el.
        /// The sign is + for even columns and − for odd ones. For a first row [a, b, c] the terms
        /// are +a·det(M0), −b·det(M1) and +c·det(M2), where Mk is the minor that FirstRowMinor
        /// returns for column k.
        /// </summary>
        internal class CofactorTerm : OptimizedClosures.FSharpFunc<int, double, double>
        {
            /// <summary>
            /// Used only to obtain minors and to pass on to the recursion; its elements are not
            /// read here.
            /// </summary>
            public SquareMatrix x;
            /// <summary>
            /// The block being expanded at this level. Each recursion receives a smaller minor in
            /// its place.
            /// </summary>
            public double[][] mass;
            internal CofactorTerm(SquareMatrix x, double[][] mass)
            {
                this.x = x;
                this.mass = mass;
            }
            public override double Invoke(int columnIndex, double el)
            {
                double[][] minor = this.x.FirstRowMinor(this.mass, columnIndex);
                // The expansion row is row 0, so the cofactor sign (−1)^(0+k) reduces to the
                // parity of the zero-based column k: columns 0 and 2 add, column 1 subtracts.
                if (columnIndex % 2 == 0)
                {
                    return el * MatrixFunctions.Determinant(this.x, minor);
                }
                return -el * MatrixFunctions.Determinant(this.x, minor);
            }
        }
        /// <summary>
        /// Yields the main diagonal x[i, i] for i from 0 to Dimention − 1. For [[1,2],[3,4]] it
        /// yields 1 then 4.
        /// </summary>
        internal sealed class DiagonalSequence : GeneratedSequenceBase<double>
        {
            public SquareMatrix x;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double current;
            public DiagonalSequence(SquareMatrix x, int i, IEnumerator<int> @enum, int pc, double current)
            {
                this.x = x;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        // Dimention bounds the range, so a zero-dimension matrix yields nothing.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.x.Dimention - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = this.x[this.i, this.i];
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.DiagonalSequence(this.x, 0, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Curried x + y: Invoke(-0.5, -0.5) gives −1.
        /// </summary>
        [Serializable]
        internal class Add8 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Add8()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x + y;
            }
        }
        /// <summary>
        /// Curried x − y: Invoke(3, 0.5) gives 2.5.
        /// </summary>
        [Serializable]
        internal class Subtract8 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Subtract8()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x - y;
            }
        }
        /// <summary>
        /// Curried x ÷ y: Invoke(0, 5) gives 0, while Invoke(5, 0) gives infinity.
        /// </summary>
        [Serializable]
        internal class Divide6 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Divide6()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x / y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(1.5, 2) gives 3.
        /// </summary>
        [Serializable]
        internal class Multiply10 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply10()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(−4, 0.25) gives −1.
        /// </summary>
        [Serializable]
        internal class Multiply11 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply11()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x ÷ y: Invoke(-6, -3) gives 2.
        /// </summary>
        [Serializable]
        internal class Divide7 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Divide7()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x / y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(10, 10) gives 100.
        /// </summary>
        [Serializable]
        internal class Multiply12 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply12()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// Curried x × y: Invoke(0.5, 0.5) gives 0.25.
        /// </summary>
        [Serializable]
        internal class Multiply13 : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal Multiply13()
            {
            }
            public override double Invoke(double x, double y)
            {
                return x * y;
            }
        }
        /// <summary>
        /// For row i of mass, builds that row without column columnIndex and wraps it as a one-item
        /// sequence so the rows can be concatenated. The right part's length, mass.Length − 1 −
        /// columnIndex, treats the row width as equal to the row count, so mass is expected to be
        /// square. Example: for a 3×3 mass, columnIndex 1 and row [4,5,6], left is [4], right is
        /// [6] and the result is [4,6].
        /// </summary>
        internal class MinorRow : FSharpFunc<int, IEnumerable<double[]>>
        {
            public double[][] mass;
            public int columnIndex;
            internal MinorRow(double[][] mass, int columnIndex)
            {
                this.mass = mass;
                this.columnIndex = columnIndex;
            }
            public override IEnumerable<double[]> Invoke(int i)
            {
                double[] row = this.mass[i];
                // Elements before the removed column; columnIndex 0 gives an empty left part.
                double[] left = new double[this.columnIndex];
                for (int k = 0; k < left.Length; k++)
                {
                    left[k] = row[k];
                }
                // The right part starts just after the removed column. When columnIndex is the
                // last column, its length works out to 0.
                int start = this.columnIndex + 1;
                double[] right = new double[this.mass.Length - 1 - start + 1];
                for (int k = 0; k < right.Length; k++)
                {
                    right[k] = row[start + k];
                }
                // Concat joins the two parts into a new array one element shorter than the row.
                return SeqModule.Singleton<double[]>(ArrayModule.Concat<double>(new double[][]
                {
                    left,
                    right
                }));
            }
        }
        /// <summary>
        /// Produces the rows of the minor obtained by dropping row 0 and column columnIndex from
        /// mass: rows 1 through mass.Length − 1 each pass through MinorRow. It never yields items
        /// itself and instead hands one concatenated sequence to the base class. For a 1×1 mass the
        /// range 1..0 is empty, so there are no rows.
        /// </summary>
        internal sealed class MinorRowsSequence : GeneratedSequenceBase<double[]>
        {
            public double[][] mass;
            public int columnIndex;
            public FSharpFunc<int, IEnumerable<double[]>> f;
            public IEnumerable<int> sources;
            public int pc;
            public double[] current;
            public MinorRowsSequence(double[][] mass, int columnIndex, FSharpFunc<int, IEnumerable<double[]>> f, IEnumerable<int> sources, int pc, double[] current)
            {
                this.mass = mass;
                this.columnIndex = columnIndex;
                this.f = f;
                this.sources = sources;
                this.pc = pc;
                this.current = current;
            }
            /// <summary>
            /// The first call (state 0) builds the mapped, concatenated sequence, stores it in next
            /// and returns 2, GeneratedSequenceBase's signal to continue with that sequence. When
            /// that sequence is exhausted the base calls back with state 1. The references are then
            /// dropped, the state becomes 2, and 0 ends the sequence.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 1)
                {
                    this.sources = null;
                    this.f = null;
                    this.pc = 2;
                }
                else if (this.pc != 2)
                {
                    this.f = new MatrixFunctions.MinorRow(this.mass, this.columnIndex);
                    // The range starts at 1, which is what skips row 0.
                    this.sources = Operators.OperatorIntrinsics.RangeInt32(1, 1, this.mass.Length - 1);
                    this.pc = 1;
                    next = SeqModule.Concat<IEnumerable<double[]>, double[]>(SeqModule.Map<int, IEnumerable<double[]>>(this.f, this.sources));
                    return 2;
                }
                this.current = null;
                return 0;
            }
            /// <summary>
            /// This object holds no disposable resource; setting state 2 makes any later
            /// GenerateNext end at once.
            /// </summary>
            public override void Close()
            {
                this.pc = 2;
            }
            /// <summary>
            /// False because this object holds no enumerator of its own, so it never needs Close to
            /// release anything.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return false;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.MinorRowsSequence(this.mass, this.columnIndex, null, null, 0, null);
            }
        }
        /// <summary>
        /// Fold step that multiplies the running product by el: folding from 1.0 over 2, 3 and 4
        /// gives 24. A single 0 element makes the product 0, or NaN if an infinity is also present.
        /// </summary>
        [Serializable]
        internal class ProductStep : OptimizedClosures.FSharpFunc<double, double, double>
        {
            internal ProductStep()
            {
            }
            public override double Invoke(double acc, double el)
            {
                return acc * el;
            }
        }
        /// <summary>
        /// For fixed row i, maps column j to matr[i, j] when j is on the diagonal and to 0.0
        /// elsewhere. The value is wrapped as a one-item sequence for concatenation.
        /// </summary>
        [Serializable]
        internal class DiagonalElement : FSharpFunc<int, IEnumerable<double>>
        {
            public SquareMatrix matr;
            public int i;
            internal DiagonalElement(SquareMatrix matr, int i)
            {
                this.matr = matr;
                this.i = i;
            }
            public override IEnumerable<double> Invoke(int j)
            {
                if (this.i == j)
                {
                    return SeqModule.Singleton<double>(this.matr[this.i, j]);
                }
                return SeqModule.Singleton<double>(0.0);
            }
        }
        /// <summary>
        /// Row i of the diagonal part of matr: every column index goes through DiagonalElement, and
        /// the concatenation is handed to the base class. The row has Dimention entries with at
        /// most one taken from matr. It uses the same hand-off protocol as MinorRowsSequence: state
        /// 0 hands off with return code 2, state 1 clears and ends.
        /// </summary>
        internal sealed class DiagonalRowSequence : GeneratedSequenceBase<double>
        {
            public SquareMatrix matr;
            public int i;
            public FSharpFunc<int, IEnumerable<double>> f;
            public IEnumerable<int> sources;
            public int pc;
            public double current;
            public DiagonalRowSequence(SquareMatrix matr, int i, FSharpFunc<int, IEnumerable<double>> f, IEnumerable<int> sources, int pc, double current)
            {
                this.matr = matr;
                this.i = i;
                this.f = f;
                this.sources = sources;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                if (this.pc == 1)
                {
                    this.sources = null;
                    this.f = null;
                    this.pc = 2;
                }
                else if (this.pc != 2)
                {
                    this.f = new MatrixFunctions.DiagonalElement(this.matr, this.i);
                    // Columns 0 to Dimention − 1, so each row is as wide as the matrix.
                    this.sources = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.matr.Dimention - 1);
                    this.pc = 1;
                    next = SeqModule.Concat<IEnumerable<double>, double>(SeqModule.Map<int, IEnumerable<double>>(this.f, this.sources));
                    return 2;
                }
                this.current = 0.0;
                return 0;
            }
            public override void Close()
            {
                this.pc = 2;
            }
            public override bool CheckClose
            {
                get
                {
                    return false;
                }
            }
            public override double LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixFunctions.DiagonalRowSequence(this.matr, this.i, null, null, 0, 0.0);
            }
        }
        /// <summary>
        /// Builds a matrix that keeps only matr's main diagonal, forcing one row per index:
        /// [[1,2],[3,4]] becomes [[1,0],[0,4]]. Every off-diagonal entry is 0.0, whatever its
        /// original value.
        /// </summary>
        internal sealed class DiagonalMatrixSequence : GeneratedSequenceBase<double[]>
        {
            public SquareMatrix matr;
            public int i;
            public IEnumerator<int> @enum;
            public int pc;
            public double[] current;
            public DiagonalMatrixSequence(SquareMatrix matr, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.matr = matr;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc == 3)
                {
                    this.current = null;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.matr.Dimention - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // Each row comes from a new DiagonalRowSequence in its initial state for
                        // row i, and ToArray drives its hand-off to completion.
                        this.current = SeqModule.ToArray<double>(new MatrixFunctions.DiagonalRowSequence(this.matr, this.i, null, null, 0, 0.0));
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.current = null;
                return 0;
            }
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }
            public override bool CheckClose
            {
                get
                {
                    return this.pc != 0 && this.pc != 3;
                }
            }
            public override double[] LastGenerated
            {
                get
                {
                    return this.current;
                }
            }
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixFunctions.DiagonalMatrixSequence(this.matr, 0, null, 0, null);
            }
        }
    }
}
