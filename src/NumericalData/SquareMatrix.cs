/*
 * Restricts Matrix to n x n shapes and adds square-only queries: the dimension, the determinant
 * and the diagonal. Each arithmetic operator computes through Matrix's helpers, then
 * ToSquareMatrix checks squareness again and wraps the result as a new SquareMatrix. The in-place
 * variants change the operand directly. Static helpers build diagonal-based matrices from an
 * existing one.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using NumericalData.Exceptions;

namespace NumericalData
{
  [Serializable]
  [AllowNullLiteral]
  public partial class SquareMatrix : Matrix
  {
    public SquareMatrix()
    {
    }

    /// <summary>
    /// The base constructor first rejects null, empty or ragged arrays. The extra check then
    /// rejects non-square shapes such as 2x3.
    /// </summary>
    public SquareMatrix(double[][] mass)
      : base(mass)
    {
      if (!SquareMatrix._isSquareArray(mass))
        throw new SquareMatrixConstructorArrayDimentionsException();
    }

    public int Dimention
    {
      get
      {
        return this.m_rows;
      }
    }

    /// <summary>
    /// Computed by the helper from this matrix and its inner arrays each time it is read; nothing
    /// is cached.
    /// </summary>
    public double Determinant
    {
      get
      {
        return Helpers.MatrixFunctions.Determinant(this, this.InnerArray);
      }
    }

    public Vector DiagonalVector
    {
      get
      {
        return new Vector(Enumerable.Range(0, this.Dimention).Select(i => this[i, i]).ToArray());
      }
    }

    /// <summary>
    /// Two n x n operands give an n x n product, and operands of different sizes throw from
    /// Matrix's product operator.
    /// </summary>
    public static SquareMatrix operator *(SquareMatrix m1, SquareMatrix m2)
    {
      return ((Matrix) m1 * (Matrix) m2).ToSquareMatrix();
    }

    internal static SquareMatrix MatrMatrOp(FSharpFunc<double, FSharpFunc<double, double>> operation, SquareMatrix m1, SquareMatrix m2)
    {
      return Matrix.MatrMatrOp(operation, m1, m2).ToSquareMatrix();
    }

    public static SquareMatrix operator +(SquareMatrix m1, SquareMatrix m2)
    {
      return Matrix.MatrMatrOp(Matrix.BinaryOperation((x, y) => x + y), m1, m2).ToSquareMatrix();
    }

    public static SquareMatrix operator -(SquareMatrix m1, SquareMatrix m2)
    {
      return Matrix.MatrMatrOp(Matrix.BinaryOperation((x, y) => x - y), m1, m2).ToSquareMatrix();
    }

    public static SquareMatrix operator /(SquareMatrix m, double c)
    {
      if (c == 0.0)
        throw new MatrixDivisionByZeroException();
      return Matrix.DoubleBinOp(Matrix.BinaryOperation((x, y) => x / y), m, c).ToSquareMatrix();
    }

    public static SquareMatrix operator *(SquareMatrix m, double c)
    {
      return Matrix.DoubleBinOp(Matrix.BinaryOperation((x, y) => x * y), m, c).ToSquareMatrix();
    }

    public static SquareMatrix operator *(double c, SquareMatrix m)
    {
      return Matrix.DoubleBinOp(Matrix.BinaryOperation((x, y) => y * x), m, c).ToSquareMatrix();
    }

    /// <summary>
    /// Like the Matrix version, this rescales m in place and returns nothing.
    /// </summary>
    [SpecialName]
    public static void op_AtDivide(SquareMatrix m, double c)
    {
      if (c == 0.0)
        throw new MatrixDivisionByZeroException();
      Matrix.DoubleOp(Matrix.BinaryOperation((x, y) => x / y), m, c);
    }

    [SpecialName]
    public static void op_AtMultiply(SquareMatrix m, double c)
    {
      Matrix.DoubleOp(Matrix.BinaryOperation((x, y) => x * y), m, c);
    }

    [SpecialName]
    public static void op_AtMultiply(double c, SquareMatrix m)
    {
      Matrix.DoubleOp(Matrix.BinaryOperation((x, y) => y * x), m, c);
    }

    /// <summary>
    /// Hides Matrix.Clone so the copy keeps the SquareMatrix type. The row arrays are copied by the
    /// base Clone.
    /// </summary>
    public new SquareMatrix Clone()
    {
      return new SquareMatrix(base.Clone().InnerArray);
    }

    public Matrix ToMatrix()
    {
      return new Matrix(this.InnerArray);
    }

    /// <summary>
    /// Drops the first row and the given column. For example, a 3x3 with columnIndex 1 gives a 2x2
    /// built from rows 1 and 2, columns 0 and 2.
    /// </summary>
    internal double[][] FirstRowMinor(double[][] mass, int columnIndex)
    {
      return mass.Skip(1).Select(row => row.Where((el, index) => index != columnIndex).ToArray()).ToArray();
    }

    /// <summary>
    /// Throws if any diagonal entry is exactly 0.0. Otherwise it returns a copy whose diagonal
    /// entries are replaced by their reciprocals, with off-diagonal entries unchanged. For example,
    /// diagonal 2 and 4 becomes 0.5 and 0.25.
    /// </summary>
    public static SquareMatrix GetMatrixWithInversedDiagonal(SquareMatrix matr)
    {
      if (matr.DiagonalVector.m_vec.Contains(0.0))
        throw new SquareMatrixDiagonalMatrixDivisionByZeroException();
      SquareMatrix squareMatrix = matr.Clone();
      for (int index = 0; index < squareMatrix.Dimention; ++index)
      {
        squareMatrix[index, index] = 1.0 / squareMatrix[index, index];
      }
      return squareMatrix;
    }

    public static SquareMatrix GetMatrixAsDiagonal(SquareMatrix matr)
    {
      // Keeps only the diagonal entries and sets every other entry to 0.0. The input matrix is not
      // modified.
      return new SquareMatrix(Enumerable.Range(0, matr.Dimention).Select(i => Enumerable.Range(0, matr.Dimention).Select(j => i == j ? matr[i, j] : 0.0).ToArray()).ToArray());
    }

    internal static bool _isSquareArray(double[][] mass)
    {
      // Checks the row count against the first row's length, then relies on _hasSameDims to make
      // sure every other row matches.
      if (mass[0].Length == mass.Length)
        return Matrix._hasSameDims(mass);
      return false;
    }
  }
}
