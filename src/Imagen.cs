/*
 * Wraps one in-memory image and runs a greyscale eye-finding pipeline on it, plus drawing helpers
 * that mark the results. An image comes in through cargar or setImage, and pasarAGrises makes all
 * three channels equal; every later filter reads only the red channel as the grey level. cierre
 * smooths the image with a 3x3 dilation followed by an erosion, and seleccionaRegiones thresholds
 * this image against a grey original to make a white mask. seleccionaCandidatos then scores each
 * mask pixel with evaluaF1 and evaluaF2 and returns the points that pass. Thresholds, weights and
 * the structuring element are read from the shared Opciones object each time a method runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace FaceDetector
{
	/// <summary>
	/// Descripción breve de Imagen.
	/// </summary>
	public class Imagen: IImagen
	{
		
		/// <summary>
		/// Stays null until cargar or setImage supplies an image; the filters that cast it to
		/// Bitmap print a message and return when the cast fails.
		/// </summary>
		private Image im;
		/// <summary>
		/// Holds the path given to cargar. copiar appends "_copia" to it, and images built by
		/// extraeSubImagen leave it null.
		/// </summary>
		private String fichero;
		private IOpciones param;
		private Color colorLinea;
		
		public Imagen()
		{
			im = null;
			
			// Every instance shares the one Opciones object, so a setting changed there affects
			// the next filter call on any image.
			param = Opciones.getInstance();

			colorLinea = Color.Red;
		}
		
		#region Static methods

		#endregion
		
		#region Implementación de la interfaz IImagen
		public void cargar(String fich)
		{
			// A second load on the same instance is refused, so replacing an image needs setImage
			// or a new Imagen.
			if (im == null)
			{
				// A GIF loads as an indexed bitmap, which SetPixel refuses: every format is copied
				// into a plain Bitmap, and the file is let go.
				using (Image leida = Image.FromFile(fich))
					im = new Bitmap(leida);
				fichero = fich;
			}
			else
				throw new InvalidOperationException("Imagen ya cargada");
		}
		
		public void cierre()
		{
			// Builds the 3x3 structuring element from the nine stored settings. When dilatacion
			// and erosion apply it, row index m is the x offset m-1 and column index n is the y
			// offset n-1.
			byte[][] elemEstr= new byte[3][];
			for (int i = 0; i < 3; i++)
			{
				elemEstr[i] = new byte[3];
			}
			elemEstr[0][0] = param.elemEstr11;
			elemEstr[0][1] = param.elemEstr12;
			elemEstr[0][2] = param.elemEstr13;
			elemEstr[1][0] = param.elemEstr21;
			elemEstr[1][1] = param.elemEstr22;
			elemEstr[1][2] = param.elemEstr23;
			elemEstr[2][0] = param.elemEstr31;
			elemEstr[2][1] = param.elemEstr32;
			elemEstr[2][2] = param.elemEstr33;
			// Dilation followed by erosion is a morphological closing: dark details smaller than
			// the element are filled in. With the default all-zero element, both steps are plain
			// 3x3 max and min filters.
			dilatacion(elemEstr);
			erosion(elemEstr);
		}
		private void dilatacion(byte[][] elemEstr)
		{
			byte max = 0;
			Bitmap imOrig = im as Bitmap;
			byte x;
			if (imOrig == null)
			{
				Console.Write("no es un Bitmap");
				return;
			}
			// Neighbours are read from this untouched copy, so pixels already rewritten during the
			// scan do not feed into later ones.
			Bitmap clon = (Bitmap) imOrig.Clone();
			for (int i = 0; i < imOrig.Width; i++)
			{
				for (int j = 0; j < imOrig.Height; j++)
				{
					for (int m = 0; m < elemEstr.Length; m++)
					{
						for (int n = 0; n < elemEstr[m].Length; n++)
						{
							int posx = i + (m - 1);
							int posy = j + (n - 1);
							// A neighbour outside the image counts as 0, which can never raise the
							// maximum, so a border pixel takes the max over its in-image part
							// only.
							if ((posx < imOrig.Width) && (posx >= 0) && (posy < imOrig.Height)
								&& (posy >= 0))
							{
								x = clon.GetPixel(posx, posy).R;
								int intermedio;
								// Adds the element weight and clamps at 255. For example,
								// neighbours 10, 40 and 200 with weights 0, 0 and 80 give 10, 40
								// and 255, so the pixel becomes 255.
								intermedio = x + elemEstr[m][n];
								if (intermedio < 255)
									x = (byte) intermedio;
								else
									x = 255;
							}
							else
								x = 0;
							if (max < x) max = x;
						}
					}
					imOrig.SetPixel (i, j, Color.FromArgb(max, max, max));
					// max is declared outside the loops, so it has to be reset here before the
					// next pixel.
					max = 0;
				}
			}
			clon.Dispose();
		}
		private void erosion (byte[][] elemEstr)
		{
			byte min = 255;
			Bitmap imOrig = im as Bitmap;
			byte x = 255;
			if (imOrig == null)
			{
				Console.Write("no es un Bitmap");
				return;
			}
			// The copy is read for the same reason as in dilatacion.
			Bitmap clon = (Bitmap) imOrig.Clone();
			for (int i = 0; i < imOrig.Width; i++)
			{
				for (int j = 0; j < imOrig.Height; j++)
				{
					for (int m = 0; m < elemEstr.Length; m++)
					{
						for (int n = 0; n < elemEstr[m].Length; n++)
						{
							int posx = i + (m - 1);
							int posy = j + (n - 1);
							if ((posx < imOrig.Width) && (posx >= 0) && (posy < imOrig.Height)
								&& (posy >= 0))
							{
								x = clon.GetPixel(posx, posy).R;
								int intermedio;
								// Subtracts the weight and clamps at 0. A neighbour outside the
								// image counts as 255, so it never lowers the minimum.
								intermedio = x - elemEstr[m][n];
								if (intermedio >= 0)
									x = (byte) intermedio;
								else
									x = 0;
							}
							else
								x = 255;
							if (min > x) min = x;
						}
					}
					imOrig.SetPixel (i, j, Color.FromArgb(min, min, min));
					min = 255;
				}
			}
			clon.Dispose();
		}
		public IImagen copiar()
		{
			Imagen imagen = new Imagen();
			// The copy owns its own cloned Image, so filters run on it leave this one unchanged.
			// Calling this before an image is loaded fails on the null im.
			imagen.im = (Image) im.Clone();
			imagen.fichero = fichero + "_copia";
			return imagen;
		}
		public void pasarAGrises()
		{
			Bitmap original = im as Bitmap;
			if (original == null)
			{
				Console.Write("no es un Bitmap");
				return;
			}
			for (int i = 0; i < original.Width; i++)
			{
				for (int j = 0; j < original.Height; j++)
				{
					Color x = original.GetPixel(i, j);
					// Weighted sum of the channels with weights that add up to 1, truncated by the
					// cast. R=100, G=50, B=0 gives 22.2 + 35.35 = 57.55, stored as 57.
					byte avg = (byte) (0.222*x.R + 0.707*x.G + 0.071*x.B);
					original.SetPixel (i, j, Color.FromArgb(avg, avg, avg));
				}
			}
		}
		/// <summary>
		/// Subtracts sust in place, pixel by pixel. sust must be an Imagen at least as large as
		/// this one, because both are read at the same coordinates.
		/// </summary>
		public void restar(IImagen sust)
		{
			Bitmap orig = im as Bitmap;
			Bitmap imRes = ((Imagen) sust).im as Bitmap;
			if ((orig == null) || (imRes == null))
			{
			  Console.Write("no es un Bitmap");
			  return;
			}
			for (int i = 0; i < orig.Width; i++)
			{
				for (int j = 0; j < orig.Height; j++)
				{
					Color x = orig.GetPixel(i, j);
					Color z = imRes.GetPixel (i, j);
					// Each channel takes the red difference clamped at 0: 90 minus 120 gives 0,
					// and 120 minus 90 gives 30.
					byte r = (byte) (x.R - z.R <= 0 ? 0 : x.R - z.R);
					byte g = (byte) (x.R - z.R <= 0 ? 0 : x.R - z.R);
					byte b = (byte) (x.R - z.R <= 0 ? 0 : x.R - z.R);
					orig.SetPixel (i, j, Color.FromArgb(r, g, b));
				}
			}
		}
		public Image getImage()
		{
			// Returns the live object, not a copy, so drawing on the result changes this image.
			return im;
		}
		
		/// <summary>
		/// Called on the image to be masked; original supplies the grey levels that are compared
		/// with umbralTl.
		/// </summary>
		public void seleccionaRegiones (IImagen original)
		{
			byte comparador, comparador2;
			byte umbralTl = param.umbralTl;
			byte umbralTv = param.umbralTv;
			Bitmap valle = im as Bitmap;
			Bitmap orig = ((Imagen) original).im as Bitmap;
			if ((orig == null) || (valle == null))
			{
			  Console.Write("no es un Bitmap");
			  return;
			}
			for (int i = 0; i < orig.Width; i++)
			{
				for (int j = 0; j < orig.Height; j++)
				{
					comparador = orig.GetPixel (i, j).R;
					comparador2 = valle.GetPixel (i, j).R;
					// A pixel turns white only when the original is darker than umbralTl (70 by
					// default) and this image is brighter than umbralTv (20 by default). A value
					// equal to either threshold gives black.
					if ((comparador < umbralTl) && (comparador2 > umbralTv))
						valle.SetPixel (i, j, Color.FromArgb(255, 255, 255));
					else
						valle.SetPixel (i, j, Color.FromArgb(0, 0, 0));
				}
			}
		}
		
		/// <summary>
		/// regiones is the white mask to score. This image feeds the valley term of both scores
		/// through its clone and is overwritten with the final mask.
		/// </summary>
		public IList seleccionaCandidatos (IImagen original , IImagen regiones)
		{
			Bitmap valle = im as Bitmap;
			Bitmap orig = ((Imagen) original).im as Bitmap;
			Bitmap regionValle = ((Imagen) regiones).im as Bitmap;
			float umbralF1 = param.umbralF1;
			float umbralF2 = param.umbralF2;
			float f1 = 0;
			float f2 = 0;
			IList ojos = new ArrayList();
			
			if ((orig == null) || (valle == null))
			{
			  Console.Write("no es un Bitmap");
			  return ojos;
			}
			// F1 and F2 read the neighbours from this clone, since the mask is written into valle
			// as the scan goes.
			Bitmap clon = (Bitmap) valle.Clone();
			for (int i = 0; i < orig.Width; i++)
			{
				for (int j = 0; j < orig.Height; j++)
				{
					// Only pixels that are white in the region mask are scored; every other pixel
					// is set to black.
					if (regionValle.GetPixel (i, j).R == 255)
					{
						f1 = evaluaF1 (i, j, orig, clon);
						f2 = evaluaF2 (i, j, orig, clon);
						// Both scores must strictly exceed their thresholds, 15.0 each by default.
						// Points are collected column by column, because x is the outer loop.
						if ((f1 > umbralF1) && (f2 > umbralF2))
						{
							
							valle.SetPixel (i, j, Color.FromArgb(255, 255, 255));
							ojos.Add (new Point(i,j));
						}
						else
							valle.SetPixel (i, j, Color.FromArgb(0, 0, 0));
					}
					else
						valle.SetPixel (i, j, Color.FromArgb(0, 0, 0));
				}
			}
			clon.Dispose();
			
			return ojos;
		}
		
		private float evaluaF1 (int x, int y, Bitmap original, Bitmap valle)
		{
			float f1;
			float peso1 = param.pesoW11;
			float peso2 = param.pesoW12;
			// Averages the pixels two columns to the left and right. A missing side adds 0 but the
			// sum is still halved, which lowers f1 near the left and right edges.
			if (x - 2 >= 0)
				f1 = original.GetPixel(x - 2, y).R;
			else f1 = 0;
			if (x + 2< original.Width)
				f1 += original.GetPixel(x + 2, y).R;
			f1 /= 2;
			// With the default weights 5.0 and 0.5: sides 120 and 100 average 110, and with a 3x3
			// original mean of 60 and a valley mean of 40 the score is 5*(110-60) + 0.5*40 = 270.
			f1 = peso1 * (f1 - media3(x, y, original)) + peso2 * media3(x, y, valle);
			return f1;
		}
		
		private float evaluaF2 (int x, int y, Bitmap original, Bitmap valle)
		{
			float f2;
			float peso1 = param.pesoW21;
			float peso2 = param.pesoW22;
			// Same form as evaluaF1, but using pixels three columns away, the 5x5 means and the
			// weights pesoW21 and pesoW22.
			if (x - 3 >= 0)
				f2 = original.GetPixel(x - 3, y).R;
			else f2 = 0;
			if (x + 3< original.Width)
				f2 += original.GetPixel(x + 3, y).R;
			f2 /= 2;
			f2 = peso1 * (f2 - media5(x, y, original)) + peso2 * media5(x, y, valle);
			return f2;
		}
		
		private float media3 (int x, int y, Bitmap b)
		{
			float media = 0;
			for (int i = -1; i < 2; i++)
			{
				for (int j = -1; j < 2; j ++)
				{
					if ((x + i >= 0) && (x + i < b.Width) && (y + j >= 0) && (y + j < b.Height))
						media += b.GetPixel(x + i, y + j).R;
				}
			}
			// Always divides by 9, even when fewer cells lie inside the image, so a corner pixel's
			// mean is its four in-image values summed and divided by 9.
			media /= 9;
			return media;
		}
		
		private float media5 (int x, int y, Bitmap b)
		{
			float media = 0;
			for (int i = -2; i < 3; i++)
			{
				for (int j = -2; j < 3; j ++)
				{
					if ((x + i >= 0) && (x + i < b.Width) && (y + j >= 0) && (y + j < b.Height))
						media += b.GetPixel(x + i, y + j).R;
				}
			}
			// Same fixed-divisor rule as media3, with 25 cells.
			media /= 25;
			return media;
		}
		
		public IList histograma()
		{
			// One counter per grey level from 0 to 255, indexed by the red value. The zeros are
			// added first so indexing works, and so a non-Bitmap still gets a full list.
			IList result = new ArrayList(256);
			Bitmap im = this.im as Bitmap;
			for (int i = 0; i < 256; i++)
			{
				result.Add(0);
			}
			if (im == null)
			{
				Console.Write("no es un Bitmap");
				return result;
			}
			for (int i = 0; i < im.Width; i++)
			{
				for (int j = 0; j < im.Height; j++)
				{
					result[im.GetPixel(i,j).R] = ((int) result[im.GetPixel(i,j).R]) + 1;
				}
			}
			return result;
		}
		
		public void dibujaCruz(Point punto)
		{
			// Draws horizontal and vertical arms of 7 pixels through punto; each arm clips only
			// along its own axis.
			Bitmap im = this.im as Bitmap;
			for (int i = -3; i <= 3; i++)
			{
				int x = punto.X + i;
				if ((x >= 0) && (x < im.Width))
					im.SetPixel(x, punto.Y, this.colorLinea);
			}
			for (int i = -3; i <= 3; i++)
			{
				int y = punto.Y + i;
				if ((y >= 0) && (y < im.Height))
				im.SetPixel(punto.X, y, this.colorLinea);
			}
		}
		
		/// <summary>
		/// Steps along the longer axis and adds a diagonal step every cnt iterations; an axis
		/// stops once it reaches its end, so the steps left on the other finish the line. On a
		/// horizontal or vertical line the ratio divides by zero and cnt becomes a saturated int,
		/// so the diagonal step never fires. Neither endpoint is bounds-checked, and the origin
		/// pixel itself is never painted.
		/// </summary>
		public void dibujaLinea(Point origen, Point destino)
		{
			float difx, dify;
			Bitmap im = this.im as Bitmap;
			bool mayor;
			int columna = 0, fila = 0;
			int cnt, cuenta;
			int x, y;
			difx = origen.X - destino.X;
			dify = origen.Y - destino.Y;
			if (Math.Abs(difx) >= Math.Abs(dify))
			{
				mayor = true;
				cnt = (int) Math.Ceiling(Math.Abs(difx) / (double) Math.Abs(dify));
			}
			else
			{
				mayor = false;
				cnt = (int) Math.Ceiling(Math.Abs(dify) / (double) Math.Abs(difx));
			}
			if (difx > 0)
				columna = -1; //izq
			else if (difx < 0)
				columna = +1; //dcha
			if (dify > 0)
				fila = -1;//subir
			else if (dify < 0)
				fila = +1; //bajar
			x = origen.X;
			y = origen.Y;
			cuenta = 0;
			// Example from (0,0) to (6,2): cnt = ceil(6/2) = 3, so the steps paint (1,0), (2,0),
			// the diagonal (3,1), then (4,1), (5,1) and the diagonal (6,2), and the loop stops.
			while ((x != destino.X) || (y != destino.Y))
			{
				if (x == destino.X)
					columna = 0;
				if (y == destino.Y)
					fila = 0;
				cuenta++;
				if (cuenta == cnt)
				{
					cuenta = 0;
					x += columna;
					y += fila;
					im.SetPixel(x, y, this.colorLinea);
				}
				else
				{
					if (mayor)
					{
						x += columna;
						im.SetPixel(x, y, this.colorLinea);
					}
					else
					{
						y += fila;
						im.SetPixel(x, y, this.colorLinea);
					}
				}
			}
		}

		public void setImage(Image im)
		{
			// Stores the reference without copying and replaces any image already held, unlike
			// cargar, which refuses a second load.
			this.im = im;
		}
		#endregion
		public void dibujaPunto(Point punto)
		{
			Bitmap im = this.im as Bitmap;
			// Fills a 5x5 square centred on punto, clipped to the image.
			for (int i = -2; i <= 2; i ++)
				for (int j = -2; j <= 2; j++)
				{
					int x = punto.X + i;
					int y = punto.Y + j;
					if ((x >= 0) && (x < im.Width) && (y >= 0) && (y < im.Height))
						im.SetPixel(x, y, colorLinea);
				}
		}
		
		public void dibujaRectangulo(Point topleft, Point bottomright)
		{
			Point topright = new Point(bottomright.X, topleft.Y);
			Point bottomleft = new Point(topleft.X, bottomright.Y);
			// The sides are traced clockwise. dibujaLinea never paints its own origin, but each
			// corner is the end of the previous side, so all four corners get drawn.
			this.dibujaLinea(topleft, topright);
			this.dibujaLinea(topright, bottomright);
			this.dibujaLinea(bottomright, bottomleft);
			this.dibujaLinea(bottomleft, topleft);
		}
		
		public IImagen extraeSubImagen(Point topleft, Point bottomright, bool subsamplear)
		{
			
			// Both corners are inclusive: (10,20) to (37,50) gives 28 by 31. A reversed corner
			// pair falls back to a width or height of 1 instead of a negative size.
			int ancho = bottomright.X - topleft.X + 1;
			int alto = bottomright.Y - topleft.Y + 1;
			if  (ancho <= 0)
				ancho = 1;
			if (alto <= 0)
				alto = 1;
			Rectangle origen = new Rectangle(topleft.X, topleft.Y
				, ancho, alto);
			Imagen im = new Imagen();
			im.im = ((Bitmap) this.im).Clone(origen, ((Bitmap) this.im).PixelFormat);
			if (subsamplear)
				im.im = new Bitmap(im.im, new Size(28,31));
			return im;
			
		}
		
		public double calcularAsimetria()
		{
			int x = 0;
			Bitmap imagen = this.im as Bitmap;
			Color izq, dch;
			int dif;
			double media = Double.PositiveInfinity;
			if (imagen == null)
				Console.Write("no es un Bitmap");
			else
			{
				// Compares each column with its mirror across the vertical centre. For width 5,
				// columns 0 and 4 are compared, then 1 and 3, and the middle column is skipped.
				int mitad = imagen.Width / 2;
				int ladoDcho = imagen.Width - 1;
				for (int i = 0; i < imagen.Height; i++)
				{
					for (int j = 0; j < mitad; j++)
					{
						izq = imagen.GetPixel(j, i);
						dch = imagen.GetPixel(ladoDcho - j, i);
						dif = izq.R - dch.R;
						x += Math.Abs(dif);
					}
				}
				// Mean absolute red difference per compared pair. A Bitmap narrower than 2 pixels
				// gives 0/0 in double arithmetic, so NaN, while a non-Bitmap returns the initial
				// positive infinity.
				media = (double) x / (imagen.Height * mitad);
			}
			return media;
		}
		
		public IList proyeccionGrisY()
		{
			int aux;
			Bitmap imagen = this.im as Bitmap;
			// no redimensionamos tal y como venía antes porque
			// da problemas en el constructor
			IList valores = new ArrayList(imagen.Height);
			for (int i = 0; i < imagen.Height; i++)
			{
				valores.Add(0);
			}
			for (int i = 0; i < imagen.Height; i++)
			{
				aux = 0;
				for (int j = 0; j < imagen.Width; j++)
				{
					aux += imagen.GetPixel(j, i).R;
				}
				// Entry i holds the mean red value of row i.
				valores[i] = (int) Math.Ceiling((double) (aux / imagen.Width));
			}
			return valores;
		}
		
		public IList proyeccionGrisX()
		{
			int aux;
			Bitmap imagen = this.im as Bitmap;
			// no redimensionamos tal y como venía antes porque
			// da problemas en el constructor
			IList valores = new ArrayList(imagen.Width);
			for (int i = 0; i < imagen.Width; i++)
			{
				valores.Add(0);
			}
			for (int i = 0; i < imagen.Width; i++)
			{
				aux = 0;
				for (int j = 0; j < imagen.Height; j++)
				{
					aux += imagen.GetPixel(i, j).R;
				}
				// Entry i holds the mean red value of column i, the counterpart of
				// proyeccionGrisY.
				valores[i] = (int) Math.Ceiling((double) (aux / imagen.Height));
			}
			return valores;
		}
		public IImagen extraeSubImagenInclinada(Point topleft, Point bottomright
			, float inclinacion, float shirring)
		{
			return this;
		}
		
		public void dibujaTrapecio(Point topleft, Point bottomright
			, float inclinacion, float shirring)
		{
			
		}
	}
	
}
