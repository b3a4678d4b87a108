using System;
using System.Drawing;
using System.Collections;
using DotNetMatrix;

namespace FaceDetector
{
	/// <summary>
	/// Singleton eigenface model; the first training image fixes rows and cols for everything after
	/// it.
	/// </summary>
	public class AutoCaras : IAutoCaras
	{
		private byte[,] imagenMedia;
		private static AutoCaras instance = null;
		private IList autoCaras;
		private int rows, cols;
		private bool entrenado;

		private AutoCaras()
		{
			entrenado = false;
		}

		public static AutoCaras getInstance()
		{
			if (instance == null)
			{
				instance = new AutoCaras();
			}

			return instance;
		}

		public bool estaEntrenado()
		{
			return entrenado;
		}

		public void entrenarAutoCaras(IList cjtoEntrenamiento)
		{
			Bitmap bmp;
			// Needs at least one sample, and every sample must be at least as large as the first
			// one.
			bmp = cjtoEntrenamiento[0] as Bitmap;
			rows = bmp.Height;
			cols = bmp.Width;
			imagenMedia = new byte[rows, cols];

			//Calculo la imagen media
			int[,,] imContraste = new int[cjtoEntrenamiento.Count, rows, cols];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					double pixel = 0;
					for (int n = 0; n < cjtoEntrenamiento.Count; n++)
					{
						bmp = cjtoEntrenamiento[n] as Bitmap;
						// Only the red channel is read, so the samples are taken as grey.
						pixel += bmp.GetPixel(c, r).R;
					}
					pixel /= cjtoEntrenamiento.Count;
					imagenMedia[r, c] = (byte)pixel;
				}
			}

			//Calculo contrastes
			for (int n = 0; n < cjtoEntrenamiento.Count; n++)
			{
				bmp = cjtoEntrenamiento[n] as Bitmap;

				for (int r = 0; r < rows; r++)
				{
					for (int c = 0; c < cols; c++)
					{
						// The difference keeps its sign, so the samples vary around the mean.
						imContraste[n, r, c] = imagenMedia[r, c]
							- bmp.GetPixel(c, r).R;
					}
				}
			}


			//Calculo las autocaras
			// This is an N x N matrix over the N samples instead of one over pixels; for 10
			// samples it is 10x10, not 868x868.
			GeneralMatrix matrizCovarianza =
				new GeneralMatrix(cjtoEntrenamiento.Count,
				cjtoEntrenamiento.Count);
			for (int i = 0; i < cjtoEntrenamiento.Count; i++)
			{
				for (int j = 0; j < cjtoEntrenamiento.Count; j++)
				{
					double valorEnCurso = 0;
					for (int r = 0; r < rows; r++)
					{
						for (int c = 0; c < cols; c++)
						{
							valorEnCurso += imContraste[i, r, c] * imContraste[j, r, c];
						}
					}
					matrizCovarianza.SetElement(i, j, valorEnCurso);
				}
			}

			EigenvalueDecomposition EVD = matrizCovarianza.Eigen();
			GeneralMatrix V = EVD.GetV();

			autoCaras = new ArrayList(cjtoEntrenamiento.Count);
			for (int n = 0; n < cjtoEntrenamiento.Count; n++)
			{
				autoCaras.Add(new double[rows, cols]);
				for (int r = 0; r < rows; r++)
				{
					for (int c = 0; c < cols; c++)
					{
						double sumDe = 0, sumNum = 0;
						for (int m = 0; m < cjtoEntrenamiento.Count; m++)
						{
							// Each eigenface mixes the difference images, weighted by one column
							// of V, which is one eigenvector.
							sumNum += V.GetElement(m, n) * imContraste[m, r, c];
							sumDe += 255.0 * Math.Abs(V.GetElement(m, n));
						}
						// Scales by 255 over the sum of the weights' sizes, which is never zero;
						// the eigenface keeps the sign of each pixel.
						sumNum *= 255.0 / sumDe;
						((double[,])autoCaras[n])[r, c] = sumNum;
					}
				}
			}

			entrenado = true;
		}

		public IList calcularProyeccion(IImagen cara)
		{
			Bitmap bmp = cara.getImage() as Bitmap;
			IList proyeccion = new ArrayList(autoCaras.Count);

			for (int i = 0; i < autoCaras.Count; i++)
			{
				double sum = 0;
				for (int r = 0; r < rows; r++)
				{
					for (int c = 0; c < cols; c++)
					{
						sum += ((double[,])autoCaras[i])[r,c] * bmp.GetPixel(c, r).R;
					}
				}
				proyeccion.Add(sum);
			}

			return proyeccion;
		}

		public double distanciaConMedia(IList proyeccion)
		{
			// The mean image is rebuilt and projected again on every call.
			Imagen imMedia = new Imagen();
			Bitmap bmpMedia = new Bitmap(cols, rows);

			for(int r=0; r<rows; r++)
			{
				for(int c=0;c<cols;c++)
				{
					bmpMedia.SetPixel(c, r, Color.FromArgb(
						imagenMedia[r,c], imagenMedia[r, c], imagenMedia[r, c]));
				}
			}

			imMedia.setImage(bmpMedia);
			IList proyeccionMedia = calcularProyeccion(imMedia);
			bmpMedia.Dispose();

			double distancia = 0;
			for (int i = 0; i < proyeccion.Count; i++)
			{
				double sum1 = (double)proyeccionMedia[i];
				double sum2 = (double)proyeccion[i];
				distancia += (sum1 - sum2)*(sum1 - sum2);
			}
			// Euclidean distance between the two projections; a smaller value means the input is
			// closer to the mean face.
			distancia = Math.Sqrt(distancia);

			return distancia;
		}
	}
}
