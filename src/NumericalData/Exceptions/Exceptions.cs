/*
 * Declares the exceptions that the numerical vector and matrix code raises for null constructor
 * arrays, length or dimension mismatches, out-of-range indexes, ragged inner arrays and division
 * by zero. Each type carries FSharp.Core's CompilationMapping exception marker so that F# code
 * sees it as a declared F# exception it can raise and pattern-match. Each type also implements
 * IStructuralEquatable, so equality is decided by type and carried values, not by reference. Types
 * without data treat all instances as equal and hash to 0. Types with one or two int values
 * compare and hash those values. For equality, Equals(object) passes Exception arguments to
 * Equals(Exception), which does the type test and field comparison; the comparer arguments are
 * never read.
 */
namespace NumericalData.Exceptions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.FSharp.Core;


    /// <summary>
    /// Carries no data, so any two instances are equal whatever their message or stack trace,
    /// including instances of derived types, since the tests use `as` and `is`.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class VectorConstructorArrayIsNullException : Exception, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Calls the base constructor implicitly, so the message is the default Exception text.
        /// </summary>
        public VectorConstructorArrayIsNullException() { }

        /// <summary>
        /// Lets formatter-based deserialization rebuild the base Exception state; it is protected,
        /// so only deserialization and subclasses reach it.
        /// </summary>
        protected VectorConstructorArrayIsNullException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// A constant hash is consistent with Equals treating every instance as equal; the comparer
        /// argument is ignored.
        /// </summary>
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return 0;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// IStructuralEquatable equality: true for any non-null instance of this type or a
        /// subclass, false for null or any other type.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            VectorConstructorArrayIsNullException objTemp = obj as VectorConstructorArrayIsNullException;
            if (objTemp != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The `is` test returns false for null, so a null argument is never equal.
        /// </summary>
        public bool Equals(Exception obj)
        {
            return obj is VectorConstructorArrayIsNullException;
        }

        /// <summary>
        /// Only Exception arguments reach the typed overload; any other object, including null, is
        /// unequal.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }
    
    /// <summary>
    /// Carries two ints that decide both equality and hashing, field by field.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class VectorsHaveDifferentLengthsException : Exception, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Internal rather than read-only, so code in the same assembly can change the values after
        /// construction, which also changes the hash.
        /// </summary>
        internal int data0;
        internal int data1;

        /// <summary>
        /// The values are stored only in these fields and not in the message, so callers read them
        /// through Data0 and Data1.
        /// </summary>
        public VectorsHaveDifferentLengthsException(int data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        /// <summary>
        /// Leaves both fields at 0, so this instance equals any instance built with (0, 0).
        /// </summary>
        public VectorsHaveDifferentLengthsException() { }

        protected VectorsHaveDifferentLengthsException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Marks Data0 as field 0 of the F# exception, the first position when F# code matches on
        /// its arguments.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        /// <summary>
        /// Marks Data1 as the second declared field, position 1.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        /// <summary>
        /// Folds Data1 first and Data0 second into a running hash, so swapping the two values
        /// generally gives a different hash; the comparer is not used.
        /// </summary>
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            var hash = 0;
            // Hash starts at 0, so both shift terms are 0 here: Data1 = 5 gives -1640531527 + 5 =
            // -1640531522.
            hash = -1640531527 + (Data1 + ((hash << 6) + (hash >> 2)));
            // Shifts the previous value left by 6 and arithmetically right by 2 before adding
            // Data0; in C#'s default unchecked context the sum wraps around int range instead of
            // throwing.
            hash = -1640531527 + (Data0 + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Passes F#'s generic equality comparer, but the overload ignores it, so both hash
            // methods always return the same value.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Equal only when the other object is this type (or a subclass) and both ints match; null
        /// fails the `as` cast and gives false.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            VectorsHaveDifferentLengthsException objTemp = obj as VectorsHaveDifferentLengthsException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0
                    && Data1 == objTemp.Data1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Repeats the structural comparison so that both equality paths agree, as hashing in
        /// collections needs.
        /// </summary>
        public bool Equals(Exception obj)
        {
            VectorsHaveDifferentLengthsException objTemp = obj as VectorsHaveDifferentLengthsException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0
                    && Data1 == objTemp.Data1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Non-Exception objects, including null, are unequal without any field comparison.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }

    /// <summary>
    /// Has no data, so all instances are equal and hash to 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class VectorDivisionByZeroException : Exception, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// The message stays at the base Exception default.
        /// </summary>
        public VectorDivisionByZeroException() { }

        /// <summary>
        /// Restores only the base Exception state during deserialization.
        /// </summary>
        protected VectorDivisionByZeroException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// The constant 0 matches Equals, which treats every instance as equal.
        /// </summary>
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return 0;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// True for any non-null instance of this type or a subclass; the comparer is unused.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            VectorDivisionByZeroException objTemp = obj as VectorDivisionByZeroException;
            if (objTemp != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null gives false through the `is` test.
        /// </summary>
        public bool Equals(Exception obj)
        {
            return obj is VectorDivisionByZeroException;
        }

        /// <summary>
        /// Routes Exception arguments to the typed overload; anything else is unequal.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }

    /// <summary>
    /// Uses the same hash and equality scheme as VectorsHaveDifferentLengthsException. An instance
    /// of each type with the same pair of ints hashes alike, yet the two never compare equal
    /// because of the type test.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class VectorReplaceElementsIndexesIsOutOfRangeException : Exception, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Internal and writable, so changing it after the exception is hashed changes its hash.
        /// </summary>
        internal int data0;
        internal int data1;

        /// <summary>
        /// Stores both ints; nothing checks their values or order.
        /// </summary>
        public VectorReplaceElementsIndexesIsOutOfRangeException(int data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        /// <summary>
        /// Both fields stay 0.
        /// </summary>
        public VectorReplaceElementsIndexesIsOutOfRangeException() { }

        protected VectorReplaceElementsIndexesIsOutOfRangeException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Field position 0 for F# pattern matching.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        /// <summary>
        /// Field position 1 for F# pattern matching.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            var hash = 0;
            // Data1 enters first. With hash still 0 the shifts add nothing, so Data1 = 2 gives
            // -1640531525.
            hash = -1640531527 + (Data1 + ((hash << 6) + (hash >> 2)));
            // Mixing in Data0 after the shifts means the pair (1, 2) and the pair (2, 1) usually
            // hash differently.
            hash = -1640531527 + (Data0 + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Both ints must match, and the other object must be this type or derived from it.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            VectorReplaceElementsIndexesIsOutOfRangeException objTemp = obj as VectorReplaceElementsIndexesIsOutOfRangeException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0
                    && Data1 == objTemp.Data1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors the structural overload, so both equality paths give the same answer.
        /// </summary>
        public bool Equals(Exception obj)
        {
            VectorReplaceElementsIndexesIsOutOfRangeException objTemp = obj as VectorReplaceElementsIndexesIsOutOfRangeException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0
                    && Data1 == objTemp.Data1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null and non-Exception objects return false.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }
    
    /// <summary>
    /// Carries a single int that decides equality and hashing.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class VectorItemIndexIsOutOfRangeException : Exception, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Internal and writable from the same assembly.
        /// </summary>
        internal int data0;

        /// <summary>
        /// The int is stored only in data0 and is not put into the message.
        /// </summary>
        public VectorItemIndexIsOutOfRangeException(int data0)
        {
            this.data0 = data0;
        }

        /// <summary>
        /// Leaves data0 at 0, so this instance equals one constructed with 0.
        /// </summary>
        public VectorItemIndexIsOutOfRangeException() { }

        protected VectorItemIndexIsOutOfRangeException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        /// <summary>
        /// With one field the hash is just the constant plus Data0: Data0 = 7 gives -1640531520.
        /// Adding a fixed constant modulo 2^32 maps distinct values to distinct hashes.
        /// </summary>
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            var hash = 0;
            hash = -1640531527 + (Data0 + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Equal exactly when the other is this type or a subclass and holds the same Data0.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            VectorItemIndexIsOutOfRangeException objTemp = obj as VectorItemIndexIsOutOfRangeException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same test as the structural overload; null gives false.
        /// </summary>
        public bool Equals(Exception obj)
        {
            VectorItemIndexIsOutOfRangeException objTemp = obj as VectorItemIndexIsOutOfRangeException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Non-Exception arguments, including null, are unequal.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }
    
    /// <summary>
    /// Has no data: every instance equals every other and hashes to 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixConstructorArrayIsNullException : Exception, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Default base message.
        /// </summary>
        public MatrixConstructorArrayIsNullException() { }

        protected MatrixConstructorArrayIsNullException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return 0;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// True for any non-null instance of this type or a subclass.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            MatrixConstructorArrayIsNullException objTemp = obj as MatrixConstructorArrayIsNullException;
            if (objTemp != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null gives false through the `is` test.
        /// </summary>
        public bool Equals(Exception obj)
        {
            return obj is MatrixConstructorArrayIsNullException;
        }

        /// <summary>
        /// Only Exception arguments are compared.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }
    
    /// <summary>
    /// Has no data, so equality depends only on the runtime type.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixConstructorArrayHasDifferentInnerLengthsException : Exception, System.Collections.IStructuralEquatable
    {
        public MatrixConstructorArrayHasDifferentInnerLengthsException() { }

        protected MatrixConstructorArrayHasDifferentInnerLengthsException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// A constant hash is consistent with type-only equality.
        /// </summary>
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return 0;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// The comparer is unused; only the type test decides.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            MatrixConstructorArrayHasDifferentInnerLengthsException objTemp = obj as MatrixConstructorArrayHasDifferentInnerLengthsException;
            if (objTemp != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null gives false through the `is` test.
        /// </summary>
        public bool Equals(Exception obj)
        {
            return obj is MatrixConstructorArrayHasDifferentInnerLengthsException;
        }

        /// <summary>
        /// Non-Exception objects are unequal.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }

    /// <summary>
    /// Has no data, so all instances are equal and hash to 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixInnerArraySetterHasDifferentInnerLengthsException : Exception, System.Collections.IStructuralEquatable
    {
        public MatrixInnerArraySetterHasDifferentInnerLengthsException() { }

        protected MatrixInnerArraySetterHasDifferentInnerLengthsException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return 0;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// True for any non-null instance of this type or a subclass.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            MatrixInnerArraySetterHasDifferentInnerLengthsException objTemp = obj as MatrixInnerArraySetterHasDifferentInnerLengthsException;
            if (objTemp != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null gives false through the `is` test.
        /// </summary>
        public bool Equals(Exception obj)
        {
            return obj is MatrixInnerArraySetterHasDifferentInnerLengthsException;
        }

        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }

    /// <summary>
    /// Carries two ints, hashed and compared exactly as in the other two-value exceptions. A
    /// matching pair from another type shares the hash but never the equality.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixMultiplexionDimentionException : Exception, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Internal and writable, so the hash can change after construction.
        /// </summary>
        internal int data0;
        internal int data1;

        /// <summary>
        /// Stores both ints as given; there is no validation.
        /// </summary>
        public MatrixMultiplexionDimentionException(int data0, int data1)
        {
            this.data0 = data0;
            this.data1 = data1;
        }

        /// <summary>
        /// Both fields stay 0.
        /// </summary>
        public MatrixMultiplexionDimentionException() { }

        protected MatrixMultiplexionDimentionException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Field position 0 for F# pattern matching.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Data0 { get { return data0; } }

        /// <summary>
        /// Field position 1 for F# pattern matching.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return data1; } }

        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            var hash = 0;
            // Data1 first: Data1 = 4 gives -1640531523, because the shifts of the starting 0 add
            // nothing.
            hash = -1640531527 + (Data1 + ((hash << 6) + (hash >> 2)));
            // The second step can overflow and wrap in an unchecked context.
            hash = -1640531527 + (Data0 + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// Both ints must match and the type test must pass.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            MatrixMultiplexionDimentionException objTemp = obj as MatrixMultiplexionDimentionException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0
                    && Data1 == objTemp.Data1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Agrees with the structural overload.
        /// </summary>
        public bool Equals(Exception obj)
        {
            MatrixMultiplexionDimentionException objTemp = obj as MatrixMultiplexionDimentionException;
            if (objTemp != null)
            {
                return Data0 == objTemp.Data0
                    && Data1 == objTemp.Data1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null and non-Exception objects return false.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }

    /// <summary>
    /// Has no data, so all instances are equal.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixOperationDimentionException : Exception, System.Collections.IStructuralEquatable
    {
        public MatrixOperationDimentionException() { }

        protected MatrixOperationDimentionException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        /// <summary>
        /// The constant 0 matches type-only equality.
        /// </summary>
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return 0;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// The comparer is ignored.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            MatrixOperationDimentionException objTemp = obj as MatrixOperationDimentionException;
            if (objTemp != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null gives false.
        /// </summary>
        public bool Equals(Exception obj)
        {
            return obj is MatrixOperationDimentionException;
        }

        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }
    
    /// <summary>
    /// Has no data: equality is by type alone and the hash is always 0.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class MatrixDivisionByZeroException : Exception, System.Collections.IStructuralEquatable
    {
        public MatrixDivisionByZeroException() { }

        protected MatrixDivisionByZeroException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        public virtual int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            return 0;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// True for any non-null instance of this type or a subclass.
        /// </summary>
        public virtual bool Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            MatrixDivisionByZeroException objTemp = obj as MatrixDivisionByZeroException;
            if (objTemp != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null gives false through the `is` test.
        /// </summary>
        public bool Equals(Exception obj)
        {
            return obj is MatrixDivisionByZeroException;
        }

        /// <summary>
        /// Only Exception arguments reach the typed comparison.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (obj is Exception)
                return Equals((Exception)obj);
            else
                return false;
        }

    }

}
