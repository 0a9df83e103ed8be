/*
 * Holds a square matrix together with a vector of eigenvalues; only code in the same assembly can
 * build or reassign the pair.
 */
namespace NumericalData {
    using System;



    [Serializable]
    public class EigenvaluesMatrixTuple {
        internal EigenvaluesMatrixTuple(SquareMatrix matr, Vector evs) {
            m_eigenvalues = evs;
            m_matr = matr;
        }

        public Vector m_eigenvalues { get; internal set; }
        public SquareMatrix m_matr { get; internal set; }
    }

}
