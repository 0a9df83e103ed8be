/*
 * Declares two exception types for square-matrix errors: one for the array dimensions given to a
 * constructor, and one for division by zero in a diagonal matrix. Neither type holds any data of
 * its own. Both get F#-style structural equality: any two instances of the same type compare
 * equal, and every instance hashes to 0, so equality and hashing agree. The protected
 * serialization constructors let the runtime rebuild either exception from SerializationInfo.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Microsoft.FSharp.Core;
using LanguagePrimitives = Microsoft.FSharp.Core.LanguagePrimitives;

namespace NumericalData.Exceptions
{
    [Serializable]
    [CompilationMappingAttribute(SourceConstructFlags.Exception)]
    public class SquareMatrixConstructorArrayDimentionsException : Exception, IStructuralEquatable
    {
        /// <summary>
        /// The parameterless constructor leaves the message and all other Exception state at the
        /// base-class defaults.
        /// </summary>
        public SquareMatrixConstructorArrayDimentionsException()
        {

        }

        /// <summary>
        /// The runtime uses this constructor for deserialization; it forwards everything to
        /// Exception because the type adds no fields to restore.
        /// </summary>
        protected SquareMatrixConstructorArrayDimentionsException(SerializationInfo info, StreamingContext context) : base(info, context)
        { 
            
        }

        /// <summary>
        /// Both branches return 0, so every instance hashes alike whatever comparer is passed,
        /// which is consistent with Equals treating all instances of this type as equal.
        /// </summary>
        public virtual int GetHashCode(IEqualityComparer comp)
        {
            if (this != null) { return 0; }
            return 0;
        }

        public override int GetHashCode()
        {
            if (this != null) { return 0; }
            return 0;
        }

        /// <summary>
        /// Returns true when obj is an Exception that passes the type test for this class, and a
        /// subclass instance passes too; the comparer is never consulted because there are no
        /// fields to compare. A non-exception or null obj gives false.
        /// </summary>
        public virtual bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Exception exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SquareMatrixConstructorArrayDimentionsException>(exception))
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
        /// This is the typed core of equality: a null argument gives false, and otherwise the
        /// runtime type test alone decides.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SquareMatrixConstructorArrayDimentionsException>(obj))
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
        /// Any Exception is routed to the typed overload; anything else, null included, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Exception exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }

    /// <summary>
    /// Follows the same pattern as the class above, for division by zero in a diagonal matrix: no
    /// fields, every instance equal to every other, and all hashing to 0.
    /// </summary>
    [Serializable]
    [CompilationMappingAttribute(SourceConstructFlags.Exception)]
    public class SquareMatrixDiagonalMatrixDivisionByZeroException : Exception, IStructuralEquatable
    {
        public SquareMatrixDiagonalMatrixDivisionByZeroException()
        {

        }

        /// <summary>
        /// The deserialization constructor forwards to Exception, since there is nothing extra to
        /// read.
        /// </summary>
        protected SquareMatrixDiagonalMatrixDivisionByZeroException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        public virtual int GetHashCode(IEqualityComparer comp)
        {
            if (this != null) { return 0; }
            return 0;
        }

        public override int GetHashCode()
        {
            if (this != null) { return 0; }
            return 0;
        }

        /// <summary>
        /// Equality depends only on whether obj is an Exception of this type or a subtype; the
        /// comparer is ignored.
        /// </summary>
        public virtual bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                Exception exception = obj as Exception;
                if (exception != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SquareMatrixDiagonalMatrixDivisionByZeroException>(exception))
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
        /// A null argument gives false; otherwise the type test decides, exactly as in the class
        /// above.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<SquareMatrixDiagonalMatrixDivisionByZeroException>(obj))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return obj == null;
        }

        public override bool Equals(object obj)
        {
            Exception exception = obj as Exception;
            if (exception != null)
            {
                return Equals(exception);
            }
            return false;
        }
    }
}
