// Stand-in for the DotNetMatrix library, which no package registry here serves. It holds only
// the members that AutoCaras calls and hands the work on to MathNet.Numerics.
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;

namespace DotNetMatrix
{
	public class GeneralMatrix
	{
		private Matrix<double> matriz;

		public GeneralMatrix(int filas, int columnas)
		{
			matriz = Matrix<double>.Build.Dense(filas, columnas);
		}

		internal GeneralMatrix(Matrix<double> m)
		{
			matriz = m;
		}

		public double GetElement(int i, int j)
		{
			return matriz[i, j];
		}

		public void SetElement(int i, int j, double valor)
		{
			matriz[i, j] = valor;
		}

		/// <summary>
		/// Eigen decomposition of this matrix, taken as symmetric.
		/// </summary>
		public EigenvalueDecomposition Eigen()
		{
			return new EigenvalueDecomposition(matriz.Evd(Symmetricity.Symmetric));
		}
	}

	public class EigenvalueDecomposition
	{
		private Evd<double> evd;

		internal EigenvalueDecomposition(Evd<double> evd)
		{
			this.evd = evd;
		}

		/// <summary>
		/// The eigenvectors, one a column.
		/// </summary>
		public GeneralMatrix GetV()
		{
			return new GeneralMatrix(evd.EigenVectors);
		}
	}
}
