/*
 * Declares nine serializable exception types that carry no payload, one or two ints, or a string
 * and an int, and that compare by that payload rather than by reference. Every class follows one
 * pattern: constructors store the payload in internal fields, read-only DataN properties expose it
 * with FSharp.Core CompilationMapping attributes giving field order, and GetHashCode folds the
 * fields with an add-and-shift step. The three Equals overloads funnel into a type test followed
 * by field comparison, and the Object overrides route through them. So two instances created
 * separately with the same payload compare equal and hash alike, and can be matched or used as
 * keys by value. Message, stack trace and inner exception play no part in any comparison.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace NumericalData.Exceptions
{
    /// <summary>
    /// Exception with a single int payload. Equality and hashing look only at that int, so two
    /// instances both built with Data0 = 4 are equal even if thrown from different places.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixToVectorDimentionsException : Exception, IStructuralEquatable
    {
        /// <summary>
        /// Payload value. It is internal, so code in the same assembly can assign it directly,
        /// while outside code reads it only through Data0.
        /// </summary>
        internal int data0;

        /// <summary>
        /// Stores the payload without passing a message to the base constructor, so Message is the
        /// base Exception default text.
        /// </summary>
        public MatrixToVectorDimentionsException(int data0)
        {
            this.data0 = data0;
        }

        /// <summary>
        /// Leaves data0 at 0, so an instance made this way equals any instance built with payload
        /// 0.
        /// </summary>
        public MatrixToVectorDimentionsException()
        {
        }

        /// <summary>
        /// Restores only the base Exception state from the serialized info. data0 is not read here,
        /// so a deserialized instance reports Data0 = 0.
        /// </summary>
        protected MatrixToVectorDimentionsException(System.Runtime.Serialization.SerializationInfo info,
                                                    System.Runtime.Serialization.StreamingContext context) : base(info,
                                                                                                                  context)
        {
        }

        /// <summary>
        /// The FSharp.Core attribute marks this getter as payload field number 0 in the metadata
        /// that describes the exception's fields.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        /// <summary>
        /// Runs one mixing step from num = 0: the constant plus Data0 plus num shifted left 6 and
        /// right 2, both shifts being 0 here. Example: Data0 = 5 gives -1640531527 + 5 =
        /// -1640531522. The comparer argument is not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (Data0 + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the comparer overload so the Object override and the IStructuralEquatable
        /// method return the same number, which keeps hashed collections consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality for IStructuralEquatable. The comparer is ignored and the payloads
        /// are compared with ==. Any object that is not an Exception, null included, gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    // The type test accepts this class and any subclass; only after it passes is
                    // the cast on the next return statement valid.
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixToVectorDimentionsException>(exception))
                    {
                        return false;
                    }
                    return Data0 == ((MatrixToVectorDimentionsException) exception).Data0;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed overload that Equals(object) forwards to. It applies the same type test and
        /// payload check and returns false for a null argument.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixToVectorDimentionsException>(obj))
                    {
                        return false;
                    }
                    return Data0 == ((MatrixToVectorDimentionsException) obj).Data0;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Object.Equals override: anything that is not an Exception returns false before the typed
        /// overload is reached, so comparing with a string or a boxed int does not throw.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Exception with two int payloads. Two instances are equal only when Data0 matches Data0 and
    /// Data1 matches Data1, position by position.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixItemIndexIsOutOfRangeException : Exception, IStructuralEquatable
    {
        internal int data0;

        /// <summary>
        /// Second payload. GetHashCode mixes it in before data0.
        /// </summary>
        internal int data1;

        /// <summary>
        /// Stores both values in argument order. No message goes to the base constructor.
        /// </summary>
        public MatrixItemIndexIsOutOfRangeException(int data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        public MatrixItemIndexIsOutOfRangeException()
        {
        }

        /// <summary>
        /// Only the base Exception state is rebuilt. Neither payload is read from info, so both
        /// read back as 0.
        /// </summary>
        protected MatrixItemIndexIsOutOfRangeException(System.Runtime.Serialization.SerializationInfo info,
                                                       System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        /// <summary>
        /// Folds the two fields in reverse order, Data1 first and then Data0. Example with Data0 =
        /// 2, Data1 = 3: the first step gives -1640531524. Its left shift by 6 wraps to -1914802432
        /// and its right shift by 2 is -410132881. The second step's sum 2 + those two wraps to
        /// 1970031985, and adding the constant gives 329500458.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                // num is still 0 at this point, so this step is just the constant plus Data1.
                num = -1640531527 + (Data1 + (num << 6) + (num >> 2));
                // Feeding the shifted running value into the second step makes the result depend
                // on field order, so payloads (2, 3) and (3, 2) in general hash differently.
                num = -1640531527 + (Data0 + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Both payloads must match. A mismatch in either one, an Exception of another type, or a
        /// non-Exception object returns false. The comparer is not consulted.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixItemIndexIsOutOfRangeException>(exception))
                    {
                        return false;
                    }
                    // The && short-circuits, so Data1 is compared only when Data0 already matches.
                    return Data0 == ((MatrixItemIndexIsOutOfRangeException) exception).Data0
                        && Data1 == ((MatrixItemIndexIsOutOfRangeException) exception).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Same rule as the comparer overload; this is the path Equals(object) takes.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixItemIndexIsOutOfRangeException>(obj))
                    {
                        return false;
                    }
                    return Data0 == ((MatrixItemIndexIsOutOfRangeException) obj).Data0
                        && Data1 == ((MatrixItemIndexIsOutOfRangeException) obj).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Filters out non-Exception arguments before the typed overload is called.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Same two-int shape and behaviour as the item-index exception. An instance of one of these
    /// two types is never equal to an instance of the other, because each type test rejects the
    /// unrelated class.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixSquareMatrixDimentionCastException : Exception, IStructuralEquatable
    {
        internal int data0;

        internal int data1;

        /// <summary>
        /// Stores both values as given, with no range or sign check, so negative values are kept
        /// and take part in equality and hashing.
        /// </summary>
        public MatrixSquareMatrixDimentionCastException(int data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        public MatrixSquareMatrixDimentionCastException()
        {
        }

        /// <summary>
        /// Base state only; after deserialization Data0 and Data1 are 0.
        /// </summary>
        protected MatrixSquareMatrixDimentionCastException(System.Runtime.Serialization.SerializationInfo info,
                                                           System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        /// <summary>
        /// Same two-step fold as the other two-int types. Example with both payloads 0: the first
        /// step gives -1640531527. Its shifts are -1914802624 and -410132882, whose sum wraps to
        /// 1970031790, and adding the constant gives 329500263. So the default payload does not
        /// hash to 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (Data1 + (num << 6) + (num >> 2));
                num = -1640531527 + (Data0 + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer is ignored. Payloads are compared with ==, and only against another instance of
        /// this class or a subclass.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixSquareMatrixDimentionCastException>(exception))
                    {
                        return false;
                    }
                    // Data1 is checked only if Data0 already matches.
                    return Data0 == ((MatrixSquareMatrixDimentionCastException) exception).Data0
                        && Data1 == ((MatrixSquareMatrixDimentionCastException) exception).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed equality reached from Equals(object). A null argument gives false.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixSquareMatrixDimentionCastException>(obj))
                    {
                        return false;
                    }
                    return Data0 == ((MatrixSquareMatrixDimentionCastException) obj).Data0
                        && Data1 == ((MatrixSquareMatrixDimentionCastException) obj).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// A non-Exception argument gives false here, before any type test or cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Exception with a string and an int payload. The string is compared ordinally and may be
    /// null; two null strings count as equal.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixRowIndexIsOutOfRangeException : Exception, IStructuralEquatable
    {
        /// <summary>
        /// String payload. It may be null, and both the hash and the equality code handle that
        /// case.
        /// </summary>
        internal string data0;

        internal int data1;

        /// <summary>
        /// Keeps the string reference as given, null included, with no copying or trimming.
        /// </summary>
        public MatrixRowIndexIsOutOfRangeException(string data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        public MatrixRowIndexIsOutOfRangeException()
        {
        }

        /// <summary>
        /// Base state only. After deserialization Data0 is null and Data1 is 0.
        /// </summary>
        protected MatrixRowIndexIsOutOfRangeException(System.Runtime.Serialization.SerializationInfo info,
                                                      System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Data0 { get { return data0; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        /// <summary>
        /// Mixes Data1 first and then the string's own hash code, using 0 for null. Example: Data1
        /// = 0 with Data0 = null gives -1640531527 after the first step and 329500263 after the
        /// second, the same value as a two-int exception whose payloads are both 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (Data1 + (num << 6) + (num >> 2));
                int num2 = -1640531527;
                string text = Data0;
                int num3;
                // A null Data0 contributes 0 instead of calling GetHashCode on it, which would
                // throw NullReferenceException.
                if (text != null)
                {
                    num3 = text.GetHashCode();
                }
                else
                {
                    num3 = 0;
                }
                // The constant kept in num2 is added to the string hash and to the shifted running
                // value from the Data1 step.
                num = num2 + (num3 + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Data0 is compared with static String.Equals and Data1 with ==. The comparer is not used,
        /// and other exception types give false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixRowIndexIsOutOfRangeException>(exception))
                    {
                        return false;
                    }
                    // Static String.Equals is true for two nulls and false when only one side is
                    // null, so no separate null check is needed. It compares ordinally, so case
                    // differs.
                    return String.Equals(Data0, ((MatrixRowIndexIsOutOfRangeException) exception).Data0)
                               && Data1 == ((MatrixRowIndexIsOutOfRangeException) exception).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed overload with the same string-and-int rule, reached from Equals(object).
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixRowIndexIsOutOfRangeException>(obj))
                    {
                        return false;
                    }
                    return String.Equals(Data0, ((MatrixRowIndexIsOutOfRangeException) obj).Data0)
                               && Data1 == ((MatrixRowIndexIsOutOfRangeException) obj).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Non-Exception arguments return false before the typed overload is called.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Same string-and-int shape as the row exception. It is a separate type, so a row instance and
    /// a column instance with identical payloads are still not equal.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixColumnIndexIsOutOfRangeException : Exception, IStructuralEquatable
    {
        internal string data0;

        internal int data1;

        /// <summary>
        /// Stores the string reference and the int unchanged. A null string is accepted.
        /// </summary>
        public MatrixColumnIndexIsOutOfRangeException(string data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        public MatrixColumnIndexIsOutOfRangeException()
        {
        }

        /// <summary>
        /// Base state only. Data0 comes back null and Data1 comes back 0.
        /// </summary>
        protected MatrixColumnIndexIsOutOfRangeException(System.Runtime.Serialization.SerializationInfo info,
                                                         System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Data0 { get { return data0; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        /// <summary>
        /// Mixes Data1 first, then the string hash with 0 for null. Equal strings give equal hash
        /// codes, matching the ordinal equality below.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (Data1 + (num << 6) + (num >> 2));
                int num2 = -1640531527;
                string text = Data0;
                int num3;
                // Guards the hash call against a null Data0, which contributes 0 instead.
                if (text != null)
                {
                    num3 = text.GetHashCode();
                }
                else
                {
                    num3 = 0;
                }
                num = num2 + (num3 + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Payloads are compared with String.Equals and ==. The comparer is ignored. The type test
        /// rejects the row exception even when its fields match.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixColumnIndexIsOutOfRangeException>(exception))
                    {
                        return false;
                    }
                    // Data1 is compared only after the strings match.
                    return String.Equals(Data0, ((MatrixColumnIndexIsOutOfRangeException) exception).Data0)
                               && Data1 == ((MatrixColumnIndexIsOutOfRangeException) exception).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed overload used by Equals(object). A null argument gives false.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixColumnIndexIsOutOfRangeException>(obj))
                    {
                        return false;
                    }
                    return String.Equals(Data0, ((MatrixColumnIndexIsOutOfRangeException) obj).Data0)
                               && Data1 == ((MatrixColumnIndexIsOutOfRangeException) obj).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Rejects anything that is not an Exception, then forwards.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Two-int exception with the same equality, hashing and serialization rules as the
    /// square-matrix one, but a distinct type for the type test.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixReplaceRowsIndexesIsOutOfRangeException : Exception, IStructuralEquatable
    {
        internal int data0;

        internal int data1;

        /// <summary>
        /// Stores both values in argument order, with no check that they lie in any range.
        /// </summary>
        public MatrixReplaceRowsIndexesIsOutOfRangeException(int data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        public MatrixReplaceRowsIndexesIsOutOfRangeException()
        {
        }

        /// <summary>
        /// Base state only. Both payloads are 0 after deserialization.
        /// </summary>
        protected MatrixReplaceRowsIndexesIsOutOfRangeException(System.Runtime.Serialization.SerializationInfo info,
                                                                System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        /// <summary>
        /// Data1 enters the first step and is then spread by the shifts, so swapping the payloads
        /// changes the result. Example: Data0 = 0, Data1 = 1 hashes to 329500327, while Data0 = 1,
        /// Data1 = 0 hashes to 329500264.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (Data1 + (num << 6) + (num >> 2));
                num = -1640531527 + (Data0 + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Both ints must match and the other object must pass this class's type test. The comparer
        /// is ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixReplaceRowsIndexesIsOutOfRangeException>(exception))
                    {
                        return false;
                    }
                    // Data1 is compared only when Data0 already matches.
                    return Data0 == ((MatrixReplaceRowsIndexesIsOutOfRangeException) exception).Data0
                        && Data1 == ((MatrixReplaceRowsIndexesIsOutOfRangeException) exception).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed overload with the same rule, reached from Equals(object).
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixReplaceRowsIndexesIsOutOfRangeException>(obj))
                    {
                        return false;
                    }
                    return Data0 == ((MatrixReplaceRowsIndexesIsOutOfRangeException) obj).Data0
                        && Data1 == ((MatrixReplaceRowsIndexesIsOutOfRangeException) obj).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Non-Exception arguments give false without reaching the type test.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Two-int exception shaped like the replace-rows one. The type tests keep instances of the two
    /// classes unequal even when their payloads match.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixReplaceColsIndexesIsOutOfRangeException : Exception, IStructuralEquatable
    {
        internal int data0;

        internal int data1;

        /// <summary>
        /// Stores both values as given. Negative or oversized values are kept unchanged.
        /// </summary>
        public MatrixReplaceColsIndexesIsOutOfRangeException(int data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        public MatrixReplaceColsIndexesIsOutOfRangeException()
        {
        }

        /// <summary>
        /// Base state only. Data0 and Data1 are 0 after deserialization.
        /// </summary>
        protected MatrixReplaceColsIndexesIsOutOfRangeException(System.Runtime.Serialization.SerializationInfo info,
                                                                System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        /// <summary>
        /// Same order-dependent fold, Data1 first and then Data0. Payload (0, 0) gives 329500263,
        /// the same value as the other two-int types, so hash codes alone do not tell these classes
        /// apart; Equals does.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (Data1 + (num << 6) + (num >> 2));
                num = -1640531527 + (Data0 + (num << 6) + (num >> 2));
                return num;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is unused. Equality needs both ints equal and a matching type.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixReplaceColsIndexesIsOutOfRangeException>(exception))
                    {
                        return false;
                    }
                    return Data0 == ((MatrixReplaceColsIndexesIsOutOfRangeException) exception).Data0
                        && Data1 == ((MatrixReplaceColsIndexesIsOutOfRangeException) exception).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed path from Equals(object). A null argument gives false.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixReplaceColsIndexesIsOutOfRangeException>(obj))
                    {
                        return false;
                    }
                    return Data0 == ((MatrixReplaceColsIndexesIsOutOfRangeException) obj).Data0
                        && Data1 == ((MatrixReplaceColsIndexesIsOutOfRangeException) obj).Data1;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Filters non-Exception arguments before the typed comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Exception with no payload. Every instance equals every other instance of this type, and all
    /// of them hash to 0.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixColumnDivisionByZeroException : Exception, IStructuralEquatable
    {
        /// <summary>
        /// The only public constructor. Nothing is stored, and Message is the base Exception
        /// default.
        /// </summary>
        public MatrixColumnDivisionByZeroException()
        {
        }

        /// <summary>
        /// Restores the base Exception state. There are no payload fields to restore.
        /// </summary>
        protected MatrixColumnDivisionByZeroException(System.Runtime.Serialization.SerializationInfo info,
                                                      System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// With no fields to mix, the hash is always 0. That is consistent with Equals treating all
        /// instances as equal.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return 0;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// True for any Exception that passes this class's type test, subclasses included. Nothing
        /// else is compared, so Message and stack trace differences are ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixColumnDivisionByZeroException>(exception))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed overload: false for null or another exception type, true otherwise.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixColumnDivisionByZeroException>(obj))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Non-Exception arguments give false, and Exceptions go to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Payload-free exception like the column-division one. The type test keeps the two classes
    /// from ever comparing equal, even though both hash to 0.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixRowDivisionByZeroException : Exception, IStructuralEquatable
    {
        /// <summary>
        /// Nothing is stored, and Message falls back to the base default text.
        /// </summary>
        public MatrixRowDivisionByZeroException()
        {
        }

        /// <summary>
        /// Only the base Exception state is rebuilt from the serialized info.
        /// </summary>
        protected MatrixRowDivisionByZeroException(System.Runtime.Serialization.SerializationInfo info,
                                                   System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Always 0, since equality ignores everything but the type.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return 0;
            }
            return 0;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal to any Exception that passes this class's type test. The comparer is ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                var exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixRowDivisionByZeroException>(exception))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Typed overload: null and other exception types give false.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric
                            <MatrixRowDivisionByZeroException>(obj))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Rejects non-Exception arguments, then defers to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            var exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }
}
