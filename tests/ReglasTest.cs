/*
 * Tests the detector's pieces one class at a time: chromosome coding, crossing and mutation;
 * population selection; the image stages from grey conversion to eye candidates; face features;
 * and the eigenface model. The constructor resets the settings before each test, so a threshold
 * changed in one test does not reach the next. Small grey images are built pixel by pixel with
 * Gris and read back through their red channel.
 */
using System;
using System.Collections;
using System.Drawing;
using Xunit;

namespace FaceDetector.Tests
{
	/// <summary>
	/// The rules behind the main window's actions, grouped by class.
	/// </summary>
	public class ReglasTest
	{
		/// <summary>
		/// Each rule starts from the default settings, in the tests' own registry.
		/// </summary>
		public ReglasTest()
		{
			// Clears the AutoCaras singleton, disposes the settings and deletes the registry key.
			// xUnit makes a new instance for each test, so every test starts from the default
			// thresholds.
			Comun.Reiniciar();
		}

		/// <summary>
		/// A grey image of this width from its values, row after row.
		/// </summary>
		private static Imagen Gris(int ancho, params int[] valores)
		{
			// The height is the count of values divided by the width, so the values should fill
			// whole rows: Gris(5, fifteen values) gives a 5x3 image.
			Bitmap bmp = new Bitmap(ancho, valores.Length / ancho);
			for (int i = 0; i < valores.Length; i++)
				bmp.SetPixel(i % ancho, i / ancho, Color.FromArgb(valores[i], valores[i], valores[i]));
			Imagen im = new Imagen();
			im.setImage(bmp);
			return im;
		}

		private static int Rojo(IImagen im, int x, int y)
		{
			// A grey pixel has equal channels, so red stands for its grey level.
			return ((Bitmap) im.getImage()).GetPixel(x, y).R;
		}

		#region Cromosoma
		[Fact]
		public void CromosomaCodificaLosIndicesConElBitBajoPrimero()
		{
			// The expected ADN is 5 as 1,0,1,0,0 and then 3 as 1,1,0,0,0: low bit first, five bits
			// per index when the third argument is 20. With 16, each index takes four bits, eight
			// in all.
			Assert.Equal(new object[] {true, false, true, false, false, true, true, false, false, false},
				new Cromosoma(5, 3, 20).getAdn().ToArray());
			Assert.Equal(8, new Cromosoma(1, 2, 16).getLongitud());
		}

		[Fact]
		public void CromosomaIgualSinImportarElOrden()
		{
			Assert.True(new Cromosoma(3, 7, 20).Equals(new Cromosoma(7, 3, 20)));
			Assert.False(new Cromosoma(3, 7, 20).Equals(new Cromosoma(3, 8, 20)));
		}

		[Fact]
		public void CruzaMarcaSoloLosCromosomasQueCambian()
		{
			Cromosoma a = new Cromosoma(1, 2, 4), b = new Cromosoma(2, 1, 4);
			// Crossing (1,2) with (2,1) at 0 and 4 is expected to leave both chromosomes the same
			// unordered pair, so neither is marked as changed.
			a.setValue(0);
			b.setValue(0);
			a.cruza(b, 0, 4);
			Assert.False(a.conCambios() || b.conCambios());

			Cromosoma c = new Cromosoma(1, 2, 4), d = new Cromosoma(3, 0, 4);
			c.setValue(0);
			d.setValue(0);
			// Crossing (1,2) with (3,0) at 2 and 0 is expected to swap the first index, giving
			// (3,2) and (1,0), and to mark both as changed.
			c.cruza(d, 2, 0);
			Assert.True(new Cromosoma(3, 2, 4).Equals(c) && new Cromosoma(1, 0, 4).Equals(d));
			Assert.True(c.conCambios() && d.conCambios());
		}

		[Fact]
		public void MutaCambiaUnSoloBit()
		{
			Cromosoma c = new Cromosoma(5, 3, 20);
			c.setValue(0);
			// The ADN is cloned before muta, so the loop below compares the old and new bits one
			// by one.
			ArrayList antes = (ArrayList) c.getAdn().Clone();
			c.muta();
			int distintos = 0;
			for (int i = 0; i < antes.Count; i++)
				if (!antes[i].Equals(c.getAdn()[i]))
					distintos++;
			Assert.Equal(1, distintos);
			Assert.True(c.conCambios());
		}
		#endregion

		#region Poblacion
		/// <summary>
		/// Each chromosome gets the pair (0, i+1), so no two are equal, and its value is the given
		/// fitness.
		/// </summary>
		private static Poblacion Poblacion(params float[] valores)
		{
			ArrayList lista = new ArrayList();
			for (int i = 0; i < valores.Length; i++)
			{
				Cromosoma c = new Cromosoma(0, i + 1, 16);
				c.setValue(valores[i]);
				lista.Add(c);
			}
			Poblacion p = new Poblacion(null);
			p.setCromosomas(lista);
			return p;
		}

		[Fact]
		public void SeleccionaPadresTomaLosMejoresYAlgunosMas()
		{
			Poblacion p = Poblacion(0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
			// porPadres 0.5 of 10 gives 5, made even: 4; porPadresMejores 0.6 of them: the 2 best
			IList padres = p.seleccionaPadres().getCromosomas();
			Assert.Equal(4, padres.Count);
			Assert.Equal(9f, ((ICromosoma) padres[0]).getValue());
			Assert.Equal(8f, ((ICromosoma) padres[1]).getValue());
			Assert.True(((ICromosoma) padres[2]).getValue() < 8 && ((ICromosoma) padres[3]).getValue() < 8);
			Assert.False(p.getCromosomas().Contains(padres[0]) && ReferenceEquals(p.getCromosomas()[0], padres[0]));
		}

		[Fact]
		public void SeleccionaMejoresDejaDefectuososYRepetidos()
		{
			// The population size is set to three, so three of the six chromosomes are expected to
			// survive.
			Comun.Opciones().tamPobInic = 3;
			Poblacion p = Poblacion(1, 2, 3);
			// After the setAdn calls below, the child worth 10 repeats the parent (0,1). The child
			// at negative infinity counts as defective, and the one worth 5 is the new pair (1,3).
			Poblacion hijos = Poblacion(10, float.NegativeInfinity, 5);
			// (1,0) repeats (0,1); (1,3) is new
			((ICromosoma) hijos.getCromosomas()[0]).setAdn(new Cromosoma(1, 0, 16).getAdn());
			((ICromosoma) hijos.getCromosomas()[2]).setAdn(new Cromosoma(1, 3, 16).getAdn());
			p.seleccionaMejores(hijos);
			ArrayList valores = new ArrayList();
			foreach (ICromosoma c in p.getCromosomas())
				valores.Add(c.getValue());
			// Expected: 5 from the new child, then the parents 3 and 2. The repeat worth 10, the
			// defective child and the lowest parent, 1, are dropped.
			Assert.Equal(new object[] {5f, 3f, 2f}, valores.ToArray());
		}
		#endregion

		#region Imagen
		[Fact]
		public void PasarAGrisesPesaLosCanales()
		{
			Bitmap bmp = new Bitmap(1, 1);
			bmp.SetPixel(0, 0, Color.FromArgb(100, 50, 200));
			Imagen im = new Imagen();
			im.setImage(bmp);
			im.pasarAGrises();
			// The expected 71 fits channel weights of about 0.21, 0.72 and 0.07: 21 + 36 + 14 from
			// red 100, green 50 and blue 200.
			Assert.Equal(Color.FromArgb(71, 71, 71).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
		}

		[Fact]
		public void CierreMenosGrisDejaLosValles()
		{
			Imagen gris = Gris(5,
				200, 200, 20, 200, 200,
				200, 200, 20, 200, 200,
				200, 200, 20, 200, 200);
			IImagen valles = gris.copiar();
			// The closing lifts the one-pixel dark column to the 200 around it. Closing minus the
			// original is then 200 - 20 = 180 on that column and 0 where the image was already
			// flat.
			valles.cierre();
			valles.restar(gris);
			Assert.Equal(180, Rojo(valles, 2, 1));
			Assert.Equal(0, Rojo(valles, 0, 1));
			Assert.Equal(0, Rojo(valles, 4, 1));
		}

		[Fact]
		public void RegionOscuraEnElOriginalYClaraEnElValle()
		{
			Imagen valle = Gris(3, 30, 30, 10);
			// Only the first pixel is both light in the valley image (30 against 10) and darker in
			// the original (60 against 80). Only that pixel is expected to come out as 255.
			valle.seleccionaRegiones(Gris(3, 60, 80, 60));
			Assert.Equal(255, Rojo(valle, 0, 0));
			Assert.Equal(0, Rojo(valle, 1, 0));
			Assert.Equal(0, Rojo(valle, 2, 0));
		}

		/// <summary>
		/// The eye candidates of a face, through the stages as Aplicacion runs them.
		/// </summary>
		private static IList Candidatos(Bitmap bmp)
		{
			// The drawn face is already grey. Each later stage works on a copy, so gris stays the
			// untouched original that regions and candidates are compared with.
			Imagen gris = new Imagen();
			gris.setImage(bmp);
			IImagen valles = gris.copiar();
			valles.cierre();
			valles.restar(gris);
			IImagen regiones = valles.copiar();
			regiones.seleccionaRegiones(gris);
			return valles.copiar().seleccionaCandidatos(gris, regiones);
		}

		[Fact]
		public void CandidatosSoloDondePasanF1YF2()
		{
			IList ojos = Candidatos(Comun.DibujarCara(0));
			Assert.NotEmpty(ojos);
			foreach (Point p in ojos)
				Assert.True(p.Y >= 37 && p.Y <= 38 && (Math.Abs(p.X - 36) <= 2 || Math.Abs(p.X - 60) <= 2));

			// With umbralF2 raised to 1000, no candidate is expected to pass.
			Comun.Opciones().umbralF2 = 1000;
			Assert.Empty(Candidatos(Comun.DibujarCara(0)));
		}

		[Fact]
		public void CandidatosNoDependenDelOrdenDeRecorrido()
		{
			// F1 and F2 read the valley image, which must not yet hold the mask of the pixels
			// already scanned: the mirrored face gives the mirrored candidates. With these
			// thresholds the eye's edge columns are on the border.
			Comun.Opciones().umbralF1 = -5;
			Comun.Opciones().umbralF2 = -300;
			ArrayList[] ojos = new ArrayList[2];
			for (int k = 0; k < 2; k++)
			{
				Bitmap bmp = Comun.DibujarCara(0);
				if (k == 1)
					bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
				ojos[k] = new ArrayList();
				foreach (Point p in Candidatos(bmp))
					ojos[k].Add(k == 0 ? p.X * 100 + p.Y : (95 - p.X) * 100 + p.Y);
				ojos[k].Sort();
			}
			Assert.NotEmpty(ojos[0]);
			Assert.Equal(ojos[0].ToArray(), ojos[1].ToArray());
		}

		[Fact]
		public void LineaInclinadaLlegaAlFinal()
		{
			Imagen im = new Imagen();
			im.setImage(new Bitmap(20, 20));
			// 10 by 3 is no whole ratio: the last step down is taken once x is at its end
			im.dibujaLinea(new Point(0, 0), new Point(10, 3));
			// Red at (10,3) but nothing at (11,3): the line reaches its end point and stops there.
			Assert.Equal(Color.Red.ToArgb(), ((Bitmap) im.getImage()).GetPixel(10, 3).ToArgb());
			Assert.Equal(0, ((Bitmap) im.getImage()).GetPixel(11, 3).ToArgb());
		}

		[Fact]
		public void ExtraeSubImagenIncluyeLasEsquinasYSubmuestrea()
		{
			Imagen im = new Imagen();
			im.setImage(new Bitmap(64, 64));
			// From (10,10) to (37,40) inclusive is 28 by 31 pixels. With subsampling on, the 60-px
			// square from (0,0) to (59,59) is expected to come out at the same 28x31 that
			// AutoCaras compares.
			Assert.Equal(new Size(28, 31), im.extraeSubImagen(new Point(10, 10), new Point(37, 40), false).getImage().Size);
			Assert.Equal(new Size(28, 31), im.extraeSubImagen(new Point(0, 0), new Point(59, 59), true).getImage().Size);
		}

		[Fact]
		public void AsimetriaEsLaMediaDeLasDiferenciasEspejo()
		{
			// |10 - 40| + |0 - 1| = 31 over 2 pairs
			Assert.Equal(15.5, Gris(4, 10, 0, 1, 40).calcularAsimetria());
		}

		[Fact]
		public void ProyeccionesEHistograma()
		{
			Imagen im = Gris(2, 10, 21, 30, 40);
			// The rows are 10,21 and 30,40. The Y projection holds the row means 15 (31/2
			// truncated) and 35; the X projection holds the column means 20 and 30 (61/2
			// truncated).
			Assert.Equal(new object[] {15, 35}, new ArrayList(im.proyeccionGrisY()).ToArray());
			Assert.Equal(new object[] {20, 30}, new ArrayList(im.proyeccionGrisX()).ToArray());
			IList hist = im.histograma();
			// There is one bin per grey level: 21 appears once, 20 never.
			Assert.Equal(256, hist.Count);
			Assert.Equal(1, hist[21]);
			Assert.Equal(0, hist[20]);
		}
		#endregion

		#region Cara
		[Fact]
		public void RasgosFacialesDeUnaCaraBienFormadaYDeUnaFuera()
		{
			Imagen im = new Imagen();
			im.setImage(Comun.DibujarCara(0));
			// Eyes given right-first over the drawn eyes, 24 px apart, give 0. The same pair near
			// the top-left corner, where the face cannot fit, gives 1.
			Assert.Equal(0, new Cara(new Point(59, 37), new Point(35, 37), im).obtenerRasgosFaciales());
			Assert.Equal(1, new Cara(new Point(3, 5), new Point(27, 5), im).obtenerRasgosFaciales());
		}

		[Fact]
		public void LasCarasDemasiadoAsimetricasSeDejan()
		{
			Aplicacion app = Comun.NuevaAplicacion(2);
			// Asymmetry is a mean of absolute differences and so never below 0. A threshold of -1
			// is therefore expected to reject every face while candidates are still found.
			Comun.Opciones().umbralAs = -1;
			Comun.Abrir(app, Comun.GuardarCara("asimetria.jpg"));
			app.calculaAutoCaras();
			app.ejecutar();
			Assert.NotEqual("0", Comun.Texto(app, "txtCandidatos"));
			Assert.Equal("0", Comun.Texto(app, "txtCaras"));
		}
		#endregion

		#region AutoCaras
		[Fact]
		public void LaCaraMediaEstaADistanciaCeroYUnaDistintaLejos()
		{
			Comun.NuevaAplicacion(1).calculaAutoCaras();
			AutoCaras ac = AutoCaras.getInstance();
			// imagenMedia is indexed [row, column], 31 by 28. Rebuilt as a bitmap, the mean face
			// should project to distance 0.
			byte[,] media = (byte[,]) Comun.Campo(ac, "imagenMedia");
			Bitmap bmp = new Bitmap(28, 31);
			for (int r = 0; r < 31; r++)
				for (int c = 0; c < 28; c++)
					bmp.SetPixel(c, r, Color.FromArgb(media[r, c], media[r, c], media[r, c]));
			Imagen im = new Imagen();
			im.setImage(bmp);
			Assert.Equal(0, ac.distanciaConMedia(ac.calcularProyeccion(im)));

			Imagen cara = new Imagen();
			cara.setImage(new Bitmap(Comun.DibujarCara(0), new Size(28, 31)));
			// Gris with 868 zeros is an all-black 28x31 image, expected to lie farther from the
			// mean than the drawn face scaled to that size.
			Imagen distinta = Gris(28, new int[28 * 31]);
			Assert.True(ac.distanciaConMedia(ac.calcularProyeccion(distinta))
				> ac.distanciaConMedia(ac.calcularProyeccion(cara)));
		}

		/// <summary>
		/// A 28x31 grey sample: 128 with +d on the left half and -d on the right, or with a block
		/// of d at x.
		/// </summary>
		private static Bitmap Muestra(int d, int x)
		{
			Bitmap bmp = new Bitmap(28, 31);
			for (int r = 0; r < 31; r++)
				for (int c = 0; c < 28; c++)
				{
					// Muestra(90, 2), for instance, is 218 in columns 2-7 of rows 11-30 and 128
					// elsewhere.
					int v = x < 0 ? 128 + (c < 14 ? d : -d) : (c >= x && c < x + 6 && r > 10 ? 128 + d : 128);
					bmp.SetPixel(c, r, Color.FromArgb(v, v, v));
				}
			return bmp;
		}

		[Fact]
		public void LasAutocarasSonOrtogonalesYGuardanElSigno()
		{
			AutoCaras ac = AutoCaras.getInstance();
			ac.entrenarAutoCaras(new ArrayList {Muestra(90, 2), Muestra(-60, 9), Muestra(40, 20)});
			IList autoCaras = (IList) Comun.Campo(ac, "autoCaras");
			double[,] producto = new double[autoCaras.Count, autoCaras.Count];
			for (int i = 0; i < autoCaras.Count; i++)
				for (int j = 0; j < autoCaras.Count; j++)
					for (int r = 0; r < 31; r++)
						for (int c = 0; c < 28; c++)
							producto[i, j] += ((double[,]) autoCaras[i])[r, c] * ((double[,]) autoCaras[j])[r, c];
			// Each product between two different eigenfaces must be near zero relative to both
			// norms. The 1e-6 slack covers eigenfaces whose norm is near zero.
			for (int i = 0; i < autoCaras.Count; i++)
				for (int j = 0; j < i; j++)
					Assert.True(Math.Abs(producto[i, j]) <= 1e-6 * Math.Sqrt(producto[i, i] * producto[j, j]) + 1e-6);

			// The two samples differ from the mean by +d and -d: each lies away from the mean
			ac.entrenarAutoCaras(new ArrayList {Muestra(40, -1), Muestra(-40, -1)});
			Imagen muestra = new Imagen();
			muestra.setImage(Muestra(40, -1));
			Assert.True(ac.distanciaConMedia(ac.calcularProyeccion(muestra)) > 1);
		}
		#endregion
	}
}
