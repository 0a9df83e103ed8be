/*
 * Builds the pieces used to generate square matrices of doubles: an F# async wrapper around a
 * generator delegate, element rules, and lazy sequences of rows and indices. GenerateAsync hands
 * one delegate to both BeginGenerate and EndGenerate, so the Begin/End pair runs the generator off
 * the calling thread and returns its matrix to the workflow. Each element rule takes a row index,
 * a column index, a Random and a scale avg. RowSequence applies a rule across one row, and
 * MatrixRowsSequence turns each row into an array, so one shared Random is consumed in row-major
 * order. Each sequence class tracks its progress in a pc field: 0 not started, 1 range opened, 2
 * item yielded, 3 finished (DistributionRowsSequence uses 2 as its end).
 */
namespace NumericalData.Helpers
{
    using NumericalData;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Microsoft.FSharp.Quotations;
    using Microsoft.FSharp.Collections;

    internal static class MatrixGenerationClosures
    {
        /// <summary>
        /// Wraps genMethod as a cold FSharpAsync: nothing runs until the workflow is started, and
        /// then dim and avg become the first two Begin arguments. Both adapters get the same
        /// delegate instance, which matters because EndInvoke has to be called on the delegate that
        /// began the call.
        /// </summary>
        internal static FSharpAsync<TMatrix> GenerateAsync<TMatrix>(Func<int, double, TMatrix> genMethod, int dim, double avg) where TMatrix : Matrix, new()
        {
            return FSharpAsync.FromBeginEnd<int, double, TMatrix>(
                dim,
                avg,
                new BeginGenerate<TMatrix>(genMethod),
                new EndGenerate<TMatrix>(genMethod),
                (FSharpOption<FSharpFunc<Unit, Unit>>)null);
        }

        /// <summary>
        /// Adapts a .NET Action&lt;TMatrix&gt; to an F# function value taking the matrix and
        /// returning Unit, so a callback can be passed where F# code expects a continuation.
        /// </summary>
        internal class SuccessCallback<TMatrix> : FSharpFunc<TMatrix, Unit> where TMatrix : Matrix, new()
        {
            public Action<TMatrix> asyncSuccess;

            internal SuccessCallback(Action<TMatrix> asyncSuccess)
            {
                this.asyncSuccess = asyncSuccess;
            }

            public override Unit Invoke(TMatrix ans)
            {
                this.asyncSuccess.Invoke(ans);
                // F# represents the single Unit value as null in .NET, so null is the normal
                // return here.
                return null;
            }
        }

        /// <summary>
        /// Same adaptation as SuccessCallback, for a callback that receives the exception of a
        /// failed run.
        /// </summary>
        internal class FailureCallback : FSharpFunc<Exception, Unit>
        {
            public Action<Exception> asyncFail;

            internal FailureCallback(Action<Exception> asyncFail)
            {
                this.asyncFail = asyncFail;
            }

            public override Unit Invoke(Exception exc)
            {
                this.asyncFail.Invoke(exc);
                return null;
            }
        }

        /// <summary>
        /// Same adaptation again, for a callback that receives the OperationCanceledException of a
        /// cancelled run.
        /// </summary>
        internal class CancelCallback : FSharpFunc<OperationCanceledException, Unit>
        {
            public Action<OperationCanceledException> asyncCancel;

            internal CancelCallback(Action<OperationCanceledException> asyncCancel)
            {
                this.asyncCancel = asyncCancel;
            }

            public override Unit Invoke(OperationCanceledException exc)
            {
                this.asyncCancel.Invoke(exc);
                return null;
            }
        }

        /// <summary>
        /// The Begin half of the pair: F# passes the four Begin arguments as one tuple, which
        /// Invoke unpacks in order before starting the delegate asynchronously.
        /// </summary>
        internal class BeginGenerate<TMatrix> : FSharpFunc<Tuple<int, double, AsyncCallback, object>, IAsyncResult> where TMatrix : Matrix, new()
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Func<int, double, TMatrix> genMethod;

            internal BeginGenerate(Func<int, double, TMatrix> genMethod)
            {
                this.genMethod = genMethod;
            }

            public override IAsyncResult Invoke(Tuple<int, double, AsyncCallback, object> tupledArg)
            {
                int dimension = tupledArg.Item1;
                double average = tupledArg.Item2;
                AsyncCallback callback = tupledArg.Item3;
                object state = tupledArg.Item4;
                // BeginInvoke queues genMethod(dimension, average) and returns the IAsyncResult
                // that FromBeginEnd later passes to EndGenerate; callback and state come from the
                // async machinery and are forwarded unchanged.
                return this.genMethod.BeginInvoke(dimension, average, callback, state);
            }
        }

        /// <summary>
        /// The End half of the pair: it must hold the same delegate instance that BeginGenerate
        /// started.
        /// </summary>
        internal class EndGenerate<TMatrix> : FSharpFunc<IAsyncResult, TMatrix> where TMatrix : Matrix, new()
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Func<int, double, TMatrix> genMethod;

            internal EndGenerate(Func<int, double, TMatrix> genMethod)
            {
                this.genMethod = genMethod;
            }

            public override TMatrix Invoke(IAsyncResult asyncResult)
            {
                // EndInvoke waits for the queued call if it has not finished, returns its matrix,
                // and rethrows any exception genMethod threw, which then surfaces as a failure of
                // the async workflow.
                return this.genMethod.EndInvoke(asyncResult);
            }
        }

        /// <summary>
        /// Continuation for Bind that lifts an already computed matrix back into the async builder,
        /// so the bound workflow yields the matrix unchanged.
        /// </summary>
        [Serializable]
        internal class ReturnResult<TMatrix> : FSharpFunc<TMatrix, FSharpAsync<TMatrix>> where TMatrix : Matrix, new()
        {
            internal ReturnResult()
            {
            }

            public override FSharpAsync<TMatrix> Invoke(TMatrix result)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<TMatrix>(result);
            }
        }

        /// <summary>
        /// Delayed body of a workflow that generates a matrix and returns it; dim, avg and
        /// genMethod are captured at construction.
        /// </summary>
        internal class GenerateWorkflow<TMatrix> : FSharpFunc<Unit, FSharpAsync<TMatrix>> where TMatrix : Matrix, new()
        {
            public int dim;
            public double avg;
            public Func<int, double, TMatrix> genMethod;

            internal GenerateWorkflow(int dim, double avg, Func<int, double, TMatrix> genMethod)
            {
                this.dim = dim;
                this.avg = avg;
                this.genMethod = genMethod;
            }

            /// <summary>
            /// Each Invoke builds a new GenerateAsync, so running the workflow twice calls
            /// genMethod twice. Binding it to ReturnResult gives the same matrix that GenerateAsync
            /// alone would produce.
            /// </summary>
            public override FSharpAsync<TMatrix> Invoke(Unit unit)
            {
                FSharpAsync<TMatrix> async = MatrixGenerationClosures.GenerateAsync<TMatrix>(this.genMethod, this.dim, this.avg);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<TMatrix, TMatrix>(async, new ReturnResult<TMatrix>());
            }
        }

        /// <summary>
        /// Lazy sequence of the dim values in row i: column j gets elemGenerator(i, j, ran, avg)
        /// for j = 0..dim-1. The Random is shared with the creator, not copied, so draws continue
        /// from wherever other users left it.
        /// </summary>
        internal sealed class RowSequence : GeneratedSequenceBase<double>
        {
            public int dim;
            public double avg;
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<Random, FSharpFunc<double, double>>>> elemGenerator;
            public System.Random ran;
            /// <summary>
            /// Row index fixed for the life of the sequence; GetFreshEnumerator carries it over.
            /// </summary>
            public int i;
            /// <summary>
            /// Column of the value most recently yielded.
            /// </summary>
            public int j;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<int> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double current;

            public RowSequence(int dim, double avg, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Random, FSharpFunc<double, double>>>> elemGenerator, System.Random ran, int i, int j, IEnumerator<int> @enum, int pc, double current)
            {
                this.dim = dim;
                this.avg = avg;
                this.elemGenerator = elemGenerator;
                this.ran = ran;
                this.i = i;
                this.j = j;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 when current holds a new value and 0 at the end. For dim = 3: the first
            /// call opens the range 0..2 and yields column 0; the next two calls yield columns 1
            /// and 2; the fourth call finds MoveNext false and finishes. For dim of 0 or less the
            /// range is empty, so the first call ends the row.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<double> next)
            {
                // Once finished, further calls keep reporting the end without touching the
                // disposed enumerator.
                if (this.pc == 3)
                {
                    this.current = 0.0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        // Placeholder reset; MoveNext below assigns the real column.
                        this.j = 0;
                    }
                    else
                    {
                        // The range is built only on the first call (pc 0), so dim is read once
                        // per enumeration.
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.dim - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.j = this.@enum.Current;
                        this.pc = 2;
                        // InvokeFast passes all four arguments in one call to the
                        // OptimizedClosures element rules rather than applying them one at a time.
                        this.current = FSharpFunc<int, int>.InvokeFast<Random, double, double>(this.elemGenerator, this.i, this.j, this.ran, this.avg);
                        return 1;
                    }
                }
                // pc is set to 3 before Dispose, so if Dispose throws the sequence still counts as
                // finished and Close will not try to dispose again.
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.pc = 3;
                this.current = 0.0;
                return 0;
            }

            /// <summary>
            /// Releases the range enumerator when enumeration stops early. pc is set to 3 before
            /// Dispose, so the loop runs at most one pass even if Dispose throws. A thrown error is
            /// unwrapped from RuntimeWrappedException and rethrown after the state is settled.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        // At pc 0 no enumerator was created yet, so only the state and current
                        // value are reset.
                        if (this.pc != 0)
                        {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                        }
                        this.pc = 3;
                        this.current = 0.0;
                    }
                    catch (Exception exception)
                    {
                        object wrapped = exception is RuntimeWrappedException ? ((RuntimeWrappedException)exception).WrappedException : exception;
                        error = (Exception)wrapped;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only while the range enumerator is open (pc 1 or 2); this tells the base class
            /// that Close has work to do when the enumerator is disposed.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.pc)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            /// <summary>
            /// Value stored by the last GenerateNext that returned 1; it is reset to 0.0 once the
            /// row ends.
            /// </summary>
            public override double LastGenerated
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// A new enumeration starts at column 0 with pc 0 but shares the same Random, so
            /// enumerating a row of a random rule twice gives different values.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<double> GetFreshEnumerator()
            {
                return new MatrixGenerationClosures.RowSequence(this.dim, this.avg, this.elemGenerator, this.ran, this.i, 0, null, 0, 0.0);
            }
        }

        /// <summary>
        /// Lazy sequence of dim rows. Row i is a RowSequence with the same generator, avg and
        /// Random, fully materialized by ToArray before it is yielded.
        /// </summary>
        internal sealed class MatrixRowsSequence : GeneratedSequenceBase<double[]>
        {
            public int dim;
            public double avg;
            public FSharpFunc<int, FSharpFunc<int, FSharpFunc<Random, FSharpFunc<double, double>>>> elemGenerator;
            public System.Random ran;
            public int i;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<int> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double[] current;

            public MatrixRowsSequence(int dim, double avg, FSharpFunc<int, FSharpFunc<int, FSharpFunc<System.Random, FSharpFunc<double, double>>>> elemGenerator, System.Random ran, int i, IEnumerator<int> @enum, int pc, double[] current)
            {
                this.dim = dim;
                this.avg = avg;
                this.elemGenerator = elemGenerator;
                this.ran = ran;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// Same state machine as RowSequence.GenerateNext, stepping over row indices instead of
            /// columns and yielding arrays; for dim of 0 or less it yields no rows.
            /// </summary>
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
                        // Placeholder reset; MoveNext below assigns the real row index.
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.dim - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        // ToArray draws every value of row i before the row is returned, so all of
                        // row i's random numbers are taken before any of row i + 1's. Each yielded
                        // array is new and has dim elements.
                        this.current = SeqModule.ToArray<double>(new MatrixGenerationClosures.RowSequence(this.dim, this.avg, this.elemGenerator, this.ran, this.i, 0, null, 0, 0.0));
                        return 1;
                    }
                }
                // Same order as in RowSequence: pc is marked finished before Dispose so that Close
                // cannot dispose twice.
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.pc = 3;
                this.current = null;
                return 0;
            }

            /// <summary>
            /// Same early-stop cleanup as RowSequence.Close; current becomes null rather than 0.0.
            /// </summary>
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
                    catch (Exception exception)
                    {
                        object wrapped = exception is RuntimeWrappedException ? ((RuntimeWrappedException)exception).WrappedException : exception;
                        error = (Exception)wrapped;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only while the row-index enumerator is open.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.pc)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            /// <summary>
            /// Returns the array yielded last, or null before the first row and after the end.
            /// </summary>
            public override double[] LastGenerated
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// Restarts at row 0 with the same Random, so a second enumeration draws new numbers
            /// for every row.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixGenerationClosures.MatrixRowsSequence(this.dim, this.avg, this.elemGenerator, this.ran, 0, null, 0, null);
            }
        }

        /// <summary>
        /// Identity rule: 1.0 where i equals j and 0.0 elsewhere. It ignores ran and avg, so it
        /// consumes no random numbers.
        /// </summary>
        [Serializable]
        internal class IdentityElement : OptimizedClosures.FSharpFunc<int, int, Random, double, double>
        {
            internal IdentityElement()
            {
            }

            public override double Invoke(int i, int j, Random ran, double avg)
            {
                if (i == j)
                {
                    return 1.0;
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Dense uniform rule. NextDouble lies in [0, 1), so the result lies in [-avg, avg) for avg
        /// of 0 or more; with avg = 5 and a draw of 0.25 it gives 5 * 2 * 0.25 - 5 = -2.5.
        /// </summary>
        [Serializable]
        internal class RandomElement : OptimizedClosures.FSharpFunc<int, int, Random, double, double>
        {
            internal RandomElement()
            {
            }

            public override double Invoke(int i, int j, Random ran, double avg)
            {
                return avg * 2.0 * ran.NextDouble() - avg;
            }
        }

        [Serializable]
        internal class SparseRandomElement : OptimizedClosures.FSharpFunc<int, int, Random, double, double>
        {
            internal SparseRandomElement()
            {
            }

            /// <summary>
            /// The first draw decides sparsity: above 0.8, about one case in five, the element is
            /// 0.0 after one draw. Otherwise a second draw gives a value in [-avg, avg). A draw of
            /// 0.9 therefore yields 0.0.
            /// </summary>
            public override double Invoke(int i, int j, Random ran, double avg)
            {
                double num = ran.NextDouble();
                if (num > 0.8)
                {
                    return 0.0;
                }
                return avg * 2.0 * ran.NextDouble() - avg;
            }
        }

        [Serializable]
        internal class SparseDiagonalElement : OptimizedClosures.FSharpFunc<int, int, Random, double, double>
        {
            internal SparseDiagonalElement()
            {
            }

            /// <summary>
            /// Off the diagonal the element is dense, in [-avg, avg). On the diagonal a single draw
            /// both decides sparsity and sets the value: only num of 0.8 or less reaches the
            /// formula, so a nonzero diagonal element lies in [-avg, 0.6 * avg]. With avg = 10 and
            /// num = 0.5 the formula gives 0.0.
            /// </summary>
            public override double Invoke(int i, int j, Random ran, double avg)
            {
                if (i == j)
                {
                    double num = ran.NextDouble();
                    if (num > 0.8)
                    {
                        return 0.0;
                    }
                    return avg * 2.0 * num - avg;
                }
                return avg * 2.0 * ran.NextDouble() - avg;
            }
        }

        [Serializable]
        internal class DiagonalElement : OptimizedClosures.FSharpFunc<int, int, Random, double, double>
        {
            internal DiagonalElement()
            {
            }

            /// <summary>
            /// Zero off the diagonal; a diagonal element is uniform in [-avg, avg), so only dim
            /// random numbers are drawn per matrix.
            /// </summary>
            public override double Invoke(int i, int j, Random ran, double avg)
            {
                if (i != j)
                {
                    return 0.0;
                }
                return avg * 2.0 * ran.NextDouble() - avg;
            }
        }

        [Serializable]
        internal class PositiveDiagonalElement : OptimizedClosures.FSharpFunc<int, int, Random, double, double>
        {
            internal PositiveDiagonalElement()
            {
            }

            /// <summary>
            /// Zero off the diagonal. A diagonal element is r * avg + 0.1, in [0.1, avg + 0.1) for
            /// avg of 0 or more, so each diagonal element is at least 0.1; with avg = 2 and r = 0.5
            /// it is 1.1.
            /// </summary>
            public override double Invoke(int i, int j, Random ran, double avg)
            {
                if (i != j)
                {
                    return 0.0;
                }
                return ran.NextDouble() * avg + 0.1;
            }
        }

        [Serializable]
        internal class DiagonallyWeightedElement : OptimizedClosures.FSharpFunc<int, int, Random, double, double>
        {
            /// <summary>
            /// Dimension used to scale diagonal elements; it is fixed at construction and not
            /// checked against the dim of the sequence that uses this rule.
            /// </summary>
            public int dim;

            internal DiagonallyWeightedElement(int dim)
            {
                this.dim = dim;
            }

            /// <summary>
            /// Off-diagonal elements lie in [-avg, avg). A diagonal element is avg * dim * 2 * r -
            /// avg, in [-avg, 2 * dim * avg - avg); with dim = 4, avg = 1 and r = 0.5 it is 4 - 1 =
            /// 3.
            /// </summary>
            public override double Invoke(int i, int j, Random ran, double avg)
            {
                if (i != j)
                {
                    return avg * 2.0 * ran.NextDouble() - avg;
                }
                return avg * this.dim * 2.0 * ran.NextDouble() - avg;
            }
        }

        /// <summary>
        /// Maps a row index to a one-row sequence so that Concat over all indices gives one row per
        /// index. distributionArray needs an entry for every row index used, and each entry must be
        /// a valid index into the row returned by DistributeSum.
        /// </summary>
        internal class DistributionRow : FSharpFunc<int, IEnumerable<double[]>>
        {
            public double avg;
            public int[] distributionArray;
            public Random ran;
            public int dim;

            internal DistributionRow(double avg, int[] distributionArray, Random ran, int dim)
            {
                this.avg = avg;
                this.distributionArray = distributionArray;
                this.ran = ran;
                this.dim = dim;
            }

            /// <summary>
            /// One draw sets value = dim * r * avg; with dim = 3, avg = 2 and r = 0.5 that is 3.0.
            /// The array from DistributeSum(dim, value) becomes the row, and then its element at
            /// column distributionArray[i] is overwritten with value.
            /// </summary>
            public override IEnumerable<double[]> Invoke(int i)
            {
                int position = this.distributionArray[i];
                double value = this.dim * this.ran.NextDouble() * this.avg;
                double[] row = ExtensionMethods.DistributeSum(this.dim, value);
                row[position] = value;
                return SeqModule.Singleton<double[]>(row);
            }
        }

        /// <summary>
        /// Sequence of distribution rows built by delegation, not step by step: on its first call
        /// it hands the base class a concatenation of DistributionRow over row indices 0..dim-1,
        /// and the base class yields from that. Here pc 0 means not started, 1 delegated, 2 done.
        /// </summary>
        internal sealed class DistributionRowsSequence : GeneratedSequenceBase<double[]>
        {
            public double avg;
            public int[] distributionArray;
            public Random ran;
            public int dim;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int, IEnumerable<double[]>> f;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<int> sources;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public double[] current;

            public DistributionRowsSequence(double avg, int[] distributionArray, Random ran, int dim, FSharpFunc<int, IEnumerable<double[]>> f, IEnumerable<int> sources, int pc, double[] current)
            {
                this.avg = avg;
                this.distributionArray = distributionArray;
                this.ran = ran;
                this.dim = dim;
                this.f = f;
                this.sources = sources;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// Return codes follow the base class: 0 ends, 1 yields current, and 2 means next holds
            /// a sequence to enumerate in place of this one. When the delegated rows run out, the
            /// base class calls back with pc 1; the call clears f and sources and ends.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<double[]> next)
            {
                if (this.pc != 1 && this.pc != 2)
                {
                    this.f = new MatrixGenerationClosures.DistributionRow(this.avg, this.distributionArray, this.ran, this.dim);
                    this.sources = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.dim - 1);
                    this.pc = 1;
                    // The mapped sequence is lazy, so each row and its Random draw are produced
                    // only as the consumer reaches it.
                    next = SeqModule.Concat<IEnumerable<double[]>, double[]>(SeqModule.Map<int, IEnumerable<double[]>>(this.f, this.sources));
                    return 2;
                }
                if (this.pc == 1)
                {
                    this.sources = null;
                    this.f = null;
                    this.pc = 2;
                }
                this.current = null;
                return 0;
            }

            /// <summary>
            /// Close only marks the sequence done; it holds no enumerator of its own, which is also
            /// why CheckClose reports false.
            /// </summary>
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

            public override double[] LastGenerated
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// Restarts with f and sources cleared and pc 0, so the next enumeration rebuilds the
            /// delegated sequence and draws new random values.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<double[]> GetFreshEnumerator()
            {
                return new MatrixGenerationClosures.DistributionRowsSequence(this.avg, this.distributionArray, this.ran, this.dim, null, null, 0, null);
            }
        }

        /// <summary>
        /// Yields the integers 0..dim-1 in order, and none for dim of 0 or less; i holds the value
        /// yielded last. The state machine and cleanup match RowSequence.
        /// </summary>
        internal sealed class FirstIndexSequence : GeneratedSequenceBase<int>
        {
            public int dim;
            public int i;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<int> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int current;

            public FirstIndexSequence(int dim, int i, IEnumerator<int> @enum, int pc, int current)
            {
                this.dim = dim;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// Same pc transitions as RowSequence.GenerateNext, except that the yielded value is
            /// the index itself.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<int> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0;
                    return 0;
                }
                if (this.pc != 1)
                {
                    if (this.pc == 2)
                    {
                        // Placeholder reset; MoveNext below assigns the real index.
                        this.i = 0;
                    }
                    else
                    {
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.dim - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = this.i;
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.pc = 3;
                this.current = 0;
                return 0;
            }

            /// <summary>
            /// Disposes the open range enumerator on early stop, with pc marked finished first so
            /// that a throwing Dispose does not repeat.
            /// </summary>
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
                        this.current = 0;
                    }
                    catch (Exception exception)
                    {
                        object wrapped = exception is RuntimeWrappedException ? ((RuntimeWrappedException)exception).WrappedException : exception;
                        error = (Exception)wrapped;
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
                    switch (this.pc)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            public override int LastGenerated
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// Each new enumeration starts again from 0.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<int> GetFreshEnumerator()
            {
                return new MatrixGenerationClosures.FirstIndexSequence(this.dim, 0, null, 0, 0);
            }
        }

        /// <summary>
        /// Behaves the same as FirstIndexSequence, yielding 0..dim-1 with the same state machine
        /// and cleanup.
        /// </summary>
        internal sealed class SecondIndexSequence : GeneratedSequenceBase<int>
        {
            public int dim;
            public int i;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<int> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int current;

            public SecondIndexSequence(int dim, int i, IEnumerator<int> @enum, int pc, int current)
            {
                this.dim = dim;
                this.i = i;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }

            /// <summary>
            /// Same transitions as FirstIndexSequence.GenerateNext: open the range on the first
            /// call, yield one index per call, then dispose and finish.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<int> next)
            {
                if (this.pc == 3)
                {
                    this.current = 0;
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
                        this.@enum = Operators.OperatorIntrinsics.RangeInt32(0, 1, this.dim - 1).GetEnumerator();
                        this.pc = 1;
                    }
                    if (this.@enum.MoveNext())
                    {
                        this.i = this.@enum.Current;
                        this.pc = 2;
                        this.current = this.i;
                        return 1;
                    }
                }
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
                this.@enum = null;
                this.pc = 3;
                this.current = 0;
                return 0;
            }

            /// <summary>
            /// Same single-pass cleanup as the other sequences: pc becomes 3 before Dispose, so any
            /// error is rethrown only once.
            /// </summary>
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
                        this.current = 0;
                    }
                    catch (Exception exception)
                    {
                        object wrapped = exception is RuntimeWrappedException ? ((RuntimeWrappedException)exception).WrappedException : exception;
                        error = (Exception)wrapped;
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
                    switch (this.pc)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            public override int LastGenerated
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// Restarts at index 0 with no enumerator open.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<int> GetFreshEnumerator()
            {
                return new MatrixGenerationClosures.SecondIndexSequence(this.dim, 0, null, 0, 0);
            }
        }
    }
}
