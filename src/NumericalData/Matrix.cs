/*
 * Holds a dense matrix of doubles as an array of row Vector objects, with the row and column
 * counts kept alongside. Callers build it from a rectangular jagged array; _hasSameDims rejects
 * null, empty or ragged input. Element-wise arithmetic wraps a two-argument delegate as a curried
 * F# function with BinaryOperation. MatrMatrOp and DoubleBinOp then return a new matrix, while
 * DoubleOp, ChangeColumn and ChangeRow overwrite the existing one. Most element reads and writes
 * go through the bounds-checked two-index indexer, but ChangeRow edits a stored row's array
 * directly, and ReplaceRows swaps row references.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.FSharp.Core;
using NumericalData.Exceptions;

namespace NumericalData
{
  [Serializable]
  [AllowNullLiteral]
  public class Matrix : IEnumerable
  {
    /// <summary>
    /// Row storage: m_rows should equal m_vecs.Length and every row should hold m_cols values.
    /// These fields are public, so outside code can break that agreement.
    /// </summary>
    public Vector[] m_vecs;
    public int m_rows;
    public int m_cols;

    /// <summary>
    /// An empty matrix with null storage and zero rows and columns, so any index into it throws the
    /// out-of-range exception.
    /// </summary>
    public Matrix()
    {
      m_vecs = null;
      m_rows = 0;
      m_cols = 0;
    }

    public Matrix(double[][] mass)
    {
      if (mass == null)
        throw new MatrixConstructorArrayIsNullException();
      // An empty outer array also fails this check, because _hasSameDims catches the failed
      // mass[0] access and returns false.
      if (!Matrix._hasSameDims(mass))
        throw new MatrixConstructorArrayHasDifferentInnerLengthsException();
      this.m_vecs = mass.Select(row => new Vector(row)).ToArray();
      this.m_rows = mass.Length;
      this.m_cols = mass[0].Length;
    }
  
    /// <summary>
    /// Makes a copy that does not share storage with matr: Clone copies each row array before this
    /// instance takes over the copy's fields.
    /// </summary>
    public Matrix(Matrix matr)
    {
      Matrix matrix = matr.Clone();
      this.m_vecs = matrix.m_vecs;
      this.m_rows = matrix.m_rows;
      this.m_cols = matrix.m_cols;
    }

    public double[][] InnerArray
    {
      get
      {
        return this.m_vecs.Select(vec => vec.m_vec).ToArray();
      }
      // The same validation as the array constructor applies here, so a null, empty or ragged
      // value throws and leaves the current contents unchanged.
      set
      {
        if (!Matrix._hasSameDims(value))
          throw new MatrixInnerArraySetterHasDifferentInnerLengthsException();
        this.m_vecs = value.Select(row => new Vector(row)).ToArray();
        this.m_cols = value[0].Length;
        this.m_rows = value.Length;
      }
    }

    public int RowsNumber
    {
      get
      {
        return this.m_rows;
      }
    }

    public int ColumnsNumber
    {
      get
      {
        return this.m_cols;
      }
    }

    /// <summary>
    /// Curries a two-argument delegate into an F# function so the helpers below can call it with
    /// InvokeFast(op, a, b).
    /// </summary>
    internal static FSharpFunc<double, FSharpFunc<double, double>> BinaryOperation(Func<double, double, double> operation)
    {
      return FSharpFunc<double, FSharpFunc<double, double>>.FromConverter(x => FSharpFunc<double, double>.FromConverter(y => operation(x, y)));
    }

    /// <summary>
    /// Builds a function that overwrites every element of the given row's array in place with
    /// operation(element, value). It returns null as F#'s unit value, so the caller gets nothing
    /// back.
    /// </summary>
    internal static FSharpFunc<Vector, FSharpFunc<double, Unit>> RowOperation(Func<double, double, double> operation)
    {
      return FSharpFunc<Vector, FSharpFunc<double, Unit>>.FromConverter(vec => FSharpFunc<double, Unit>.FromConverter(value =>
      {
        for (int index = 0; index < vec.m_vec.Length; ++index)
          vec.m_vec[index] = operation(vec.m_vec[index], value);
        return null;
      }));
    }

    /// <summary>
    /// Standard matrix product: entry (i, j) is the sum over k of m1[i, k] * m2[k, j]. For example,
    /// a 2x3 times a 3x2 gives a 2x2, and each entry sums three products. Every term goes through
    /// the checked indexer.
    /// </summary>
    public static Matrix operator *(Matrix m1, Matrix m2)
    {
      if (m1.m_cols != m2.m_rows)
        throw new MatrixMultiplexionDimentionException(m1.m_cols, m2.m_rows);
      return new Matrix(Enumerable.Range(0, m1.m_rows).Select(i => Enumerable.Range(0, m2.m_cols).Select(j => Enumerable.Range(0, m1.m_cols).Sum(k => m1[i, k] * m2[k, j])).ToArray()).ToArray());
    }

    /// <summary>
    /// Combines two matrices of the same shape entry by entry into a new matrix; neither operand is
    /// modified.
    /// </summary>
    internal static Matrix MatrMatrOp(FSharpFunc<double, FSharpFunc<double, double>> operation, Matrix m1, Matrix m2)
    {
      if (m1.m_cols != m2.m_cols || m1.m_rows != m2.m_rows)
        throw new MatrixMultiplexionDimentionException(m1.m_cols, m2.m_rows);
      return new Matrix(Enumerable.Range(0, m1.m_rows).Select(i => Enumerable.Range(0, m1.m_cols).Select(j => FSharpFunc<double, double>.InvokeFast<double>(operation, m1[i, j], m2[i, j])).ToArray()).ToArray());
    }

    public static Matrix operator +(Matrix m1, Matrix m2)
    {
      return Matrix.MatrMatrOp(Matrix.BinaryOperation((x, y) => x + y), m1, m2);
    }

    public static Matrix operator -(Matrix m1, Matrix m2)
    {
      return Matrix.MatrMatrOp(Matrix.BinaryOperation((x, y) => x - y), m1, m2);
    }

    /// <summary>
    /// Applies operation(element, c) to every entry of m in place, so m itself changes.
    /// </summary>
    internal static void DoubleOp(FSharpFunc<double, FSharpFunc<double, double>> operation, Matrix m, double c)
    {
      for (int i = 0; i < m.m_rows; ++i)
      {
        for (int j = 0; j < m.m_cols; ++j)
          m[i, j] = FSharpFunc<double, double>.InvokeFast<double>(operation, m[i, j], c);
      }
    }

    /// <summary>
    /// Like DoubleOp, but the results go into a new matrix and m is left untouched.
    /// </summary>
    internal static Matrix DoubleBinOp(FSharpFunc<double, FSharpFunc<double, double>> operation, Matrix m, double c)
    {
      return new Matrix(Enumerable.Range(0, m.m_rows).Select(i => Enumerable.Range(0, m.m_cols).Select(j => FSharpFunc<double, double>.InvokeFast<double>(operation, m[i, j], c)).ToArray()).ToArray());
    }

    /// <summary>
    /// Division by an exact 0.0 is rejected before any element is touched.
    /// </summary>
    public static Matrix operator /(Matrix m, double c)
    {
      if (c == 0.0)
        throw new MatrixDivisionByZeroException();
      return Matrix.DoubleBinOp(Matrix.BinaryOperation((x, y) => x / y), m, c);
    }

    public static Matrix operator *(Matrix m, double c)
    {
      return Matrix.DoubleBinOp(Matrix.BinaryOperation((x, y) => x * y), m, c);
    }

    public static Matrix operator *(double c, Matrix m)
    {
      return Matrix.DoubleBinOp(Matrix.BinaryOperation((x, y) => y * x), m, c);
    }

    /// <summary>
    /// An in-place counterpart of the / operator: it rescales m itself and returns nothing.
    /// </summary>
    [SpecialName]
    public static void op_AtDivide(Matrix m, double c)
    {
      if (c == 0.0)
        throw new MatrixDivisionByZeroException();
      Matrix.DoubleOp(Matrix.BinaryOperation((x, y) => x / y), m, c);
    }

    [SpecialName]
    public static void op_AtMultiply(Matrix m, double c)
    {
      Matrix.DoubleOp(Matrix.BinaryOperation((x, y) => x * y), m, c);
    }

    [SpecialName]
    public static void op_AtMultiply(double c, Matrix m)
    {
      Matrix.DoubleOp(Matrix.BinaryOperation((x, y) => y * x), m, c);
    }

    /// <summary>
    /// Both accessors accept i only in 0..m_rows-1 and j only in 0..m_cols-1, and throw the
    /// matrix's own exception for anything else.
    /// </summary>
    public double this[int i, int j]
    {
      get
      {
        if (i >= 0 && i <= this.m_rows - 1 && (j >= 0 && j <= this.m_cols - 1))
          return this.m_vecs[i][j];
        throw new MatrixItemIndexIsOutOfRangeException(i, j);
      }
      set
      {
        if (i >= 0 && i <= this.m_rows - 1 && (j >= 0 && j <= this.m_cols - 1))
        {
          this.m_vecs[i][j] = value;
        }
        else
        {
          throw new MatrixItemIndexIsOutOfRangeException(i, j);
        }
      }
    }

    /// <summary>
    /// Returns or replaces the stored row object itself, not a copy, so changes made through the
    /// returned Vector alter this matrix.
    /// </summary>
    public Vector this[int i]
    {
      get
      {
        if (i >= 0 && i <= this.m_rows - 1)
          return this.m_vecs[i];
        throw new MatrixItemIndexIsOutOfRangeException(i, 0);
      }
      set
      {
        if (i >= 0 && i <= this.m_rows - 1)
        {
          this.m_vecs[i] = value;
        }
        else
        {
          throw new MatrixItemIndexIsOutOfRangeException(i, 0);
        }
      }
    }

    /// <summary>
    /// The result is m_cols x m_rows, with entry (j, i) taken from this[i, j]. For example, a 2x3
    /// becomes a 3x2.
    /// </summary>
    public Matrix TransponMatrix()
    {
      return new Matrix(Enumerable.Range(0, this.m_cols).Select(j => Enumerable.Range(0, this.m_rows).Select(i => this[i, j]).ToArray()).ToArray());
    }

    public SquareMatrix ToSquareMatrix()
    {
      if (this.m_cols != this.m_rows)
        throw new MatrixSquareMatrixDimentionCastException(this.m_cols, this.m_rows);
      return new SquareMatrix(this.InnerArray);
    }

    public Vector ToVector()
    {
      // Only a single-column matrix converts; the result holds that column top to bottom.
      if (this.m_cols != 1)
        throw new MatrixToVectorDimentionsException(this.m_cols);
      return new Vector(Enumerable.Range(0, this.m_rows).Select(i => this[i, 0]).ToArray());
    }

    public Vector GetRowVector(int rowIndex)
    {
      if (rowIndex >= 0 && rowIndex <= this.m_rows - 1)
        return new Vector((double[]) this.m_vecs[rowIndex].m_vec.Clone());
      throw new MatrixRowIndexIsOutOfRangeException(nameof (GetRowVector), rowIndex);
    }

    public Vector GetColVector(int colIndex)
    {
      if (colIndex >= 0 && colIndex <= this.m_cols - 1)
        return new Vector(Enumerable.Range(0, this.m_rows).Select(i => this[i, colIndex]).ToArray());
      throw new MatrixRowIndexIsOutOfRangeException(nameof (GetColVector), colIndex);
    }

    /// <summary>
    /// Swaps the two row references in m_vecs, so no elements are copied. Equal indexes are a no-op
    /// after the range check.
    /// </summary>
    public void ReplaceRows(int i1, int i2)
    {
      if (i1 < 0 || i2 < 0 || (i1 > this.m_rows - 1 || i2 > this.m_rows - 1))
        throw new MatrixReplaceRowsIndexesIsOutOfRangeException(i1, i2);
      if (i1 == i2)
        return;
      Vector vector = this.m_vecs[i1];
      this.m_vecs[i1] = this.m_vecs[i2];
      this.m_vecs[i2] = vector;
    }

    /// <summary>
    /// Columns are not separate objects, so the swap exchanges the two entries in every row one at
    /// a time.
    /// </summary>
    public void ReplaceCols(int i1, int i2)
    {
      if (i1 < 0 || i2 < 0 || (i1 > this.m_cols - 1 || i2 > this.m_cols - 1))
        throw new MatrixReplaceColsIndexesIsOutOfRangeException(i1, i2);
      if (i1 == i2)
        return;
      for (int i = 0; i < this.m_rows; ++i)
      {
        double temp = this[i, i1];
        this[i, i1] = this[i, i2];
        this[i, i2] = temp;
      }
    }

    internal void ChangeColumn(FSharpFunc<double, FSharpFunc<double, double>> operation, int columnindex, double value)
    {
      if (columnindex >= 0 && columnindex <= this.m_cols - 1)
      {
        for (int i = 0; i < this.m_rows; ++i)
          this[i, columnindex] = FSharpFunc<double, double>.InvokeFast<double>(operation, this[i, columnindex], value);
      }
      else
      {
        throw new MatrixColumnIndexIsOutOfRangeException(nameof (ChangeColumn), columnindex);
      }
    }

    /// <summary>
    /// Passes the stored row Vector itself to the operation, so row functions from RowOperation
    /// change the matrix in place.
    /// </summary>
    internal T ChangeRow<T>(FSharpFunc<Vector, FSharpFunc<double, T>> operation, int rowindex, double value)
    {
      if (rowindex >= 0 && rowindex <= this.m_rows - 1)
        return FSharpFunc<Vector, double>.InvokeFast<T>(operation, this.m_vecs[rowindex], value);
      throw new MatrixRowIndexIsOutOfRangeException(nameof (ChangeRow), rowindex);
    }

    public void AddToColumn(int colIndex, double v)
    {
      this.ChangeColumn(Matrix.BinaryOperation((x, y) => x + y), colIndex, v);
    }

    public void SubtractFromColumn(int colIndex, double v)
    {
      this.ChangeColumn(Matrix.BinaryOperation((x, y) => x - y), colIndex, v);
    }

    public void MultiplyColumn(int colIndex, double v)
    {
      this.ChangeColumn(Matrix.BinaryOperation((x, y) => x * y), colIndex, v);
    }

    /// <summary>
    /// Like DivideRow below, this rejects only an exact 0.0 divisor, before any entry changes.
    /// </summary>
    public void DivideColumn(int colIndex, double v)
    {
      if (v == 0.0)
        throw new MatrixColumnDivisionByZeroException();
      this.ChangeColumn(Matrix.BinaryOperation((x, y) => x / y), colIndex, v);
    }

    public void AddToRow(int rowIndex, double v)
    {
      this.ChangeRow<Unit>(Matrix.RowOperation((x, y) => x + y), rowIndex, v);
    }

    public void SubtractFromRow(int rowIndex, double v)
    {
      this.ChangeRow<Unit>(Matrix.RowOperation((x, y) => x - y), rowIndex, v);
    }

    public void MultiplyRow(int rowIndex, double v)
    {
      this.ChangeRow<Unit>(Matrix.RowOperation((x, y) => x * y), rowIndex, v);
    }

    public void DivideRow(int rowIndex, double v)
    {
      if (v == 0.0)
        throw new MatrixRowDivisionByZeroException();
      this.ChangeRow<Unit>(Matrix.RowOperation((x, y) => x / y), rowIndex, v);
    }

    /// <summary>
    /// Writes rows in a bracketed list style with six decimals and invariant culture. For example,
    /// the 1x2 matrix [[1, 2]] gives the lines "  [|", "    [|   1.000000;   2.000000;|]" and "
    /// |]".
    /// </summary>
    public string SPrint()
    {
      StringBuilder builder = new StringBuilder();
      builder.AppendLine("  [|");
      for (int i = 0; i < this.m_rows; ++i)
      {
        builder.Append("    [|");
        for (int j = 0; j < this.m_cols; ++j)
          builder.Append(string.Format(CultureInfo.InvariantCulture, "   {0:F6};", this[i, j]));
        builder.AppendLine("|]");
      }
      builder.AppendLine("  |]");
      return builder.ToString();
    }

    public void Print()
    {
      Console.Out.Write(this.SPrint());
    }

    /// <summary>
    /// Returns true only when every row has the length of row 0. A null array, an empty array or a
    /// null row raises an exception inside the try, which turns into false.
    /// </summary>
    internal static bool _hasSameDims(double[][] mass)
    {
      try
      {
        int length = mass[0].Length;
        for (int index = 0; index < mass.Length; ++index)
        {
          if (mass[index].Length != length)
            return false;
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Copies every row array with Array.Clone before building the new matrix, so the clone and the
    /// original do not share element storage.
    /// </summary>
    public Matrix Clone()
    {
      return new Matrix(this.m_vecs.Select(vec => (double[]) vec.m_vec.Clone()).ToArray());
    }

    /// <summary>
    /// Enumerates the row Vector objects in order, not individual doubles.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.m_vecs.GetEnumerator();
    }
  }
}
