using System;
using System.Collections;
using System.Drawing;
using Xunit;

namespace FaceDetector.Tests
{
	/// <summary>
	/// The rules that the jobs rest on, a group a class.
	/// </summary>
	public class ReglasTest
	{
		/// <summary>
		/// A grey image of this width from its values, row after row.
		/// </summary>
		private static Imagen Gris(int ancho, params int[] valores)
		{
			Bitmap bmp = new Bitmap(ancho, valores.Length / ancho);
			for (int i = 0; i < valores.Length; i++)
				bmp.SetPixel(i % ancho, i / ancho, Color.FromArgb(valores[i], valores[i], valores[i]));
			Imagen im = new Imagen();
			im.setImage(bmp);
			return im;
		}

		private static int Rojo(IImagen im, int x, int y)
		{
			return ((Bitmap) im.getImage()).GetPixel(x, y).R;
		}

		#region Cromosoma
		[Fact]
		public void CromosomaCodificaLosIndicesConElBitBajoPrimero()
		{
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
			a.setValue(0);
			b.setValue(0);
			a.cruza(b, 0, 4);
			Assert.False(a.conCambios() || b.conCambios());

			Cromosoma c = new Cromosoma(1, 2, 4), d = new Cromosoma(3, 0, 4);
			c.setValue(0);
			d.setValue(0);
			c.cruza(d, 2, 0);
			Assert.True(new Cromosoma(3, 2, 4).Equals(c) && new Cromosoma(1, 0, 4).Equals(d));
			Assert.True(c.conCambios() && d.conCambios());
		}

		[Fact]
		public void MutaCambiaUnSoloBit()
		{
			Cromosoma c = new Cromosoma(5, 3, 20);
			c.setValue(0);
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
			Comun.Reiniciar();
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
			Comun.Reiniciar();
			Comun.Opciones().tamPobInic = 3;
			Poblacion p = Poblacion(1, 2, 3);
			Poblacion hijos = Poblacion(10, float.NegativeInfinity, 5);
			// (1,0) repeats (0,1); (1,3) is new
			((ICromosoma) hijos.getCromosomas()[0]).setAdn(new Cromosoma(1, 0, 16).getAdn());
			((ICromosoma) hijos.getCromosomas()[2]).setAdn(new Cromosoma(1, 3, 16).getAdn());
			p.seleccionaMejores(hijos);
			ArrayList valores = new ArrayList();
			foreach (ICromosoma c in p.getCromosomas())
				valores.Add(c.getValue());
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
			valles.cierre();
			valles.restar(gris);
			Assert.Equal(180, Rojo(valles, 2, 1));
			Assert.Equal(0, Rojo(valles, 0, 1));
			Assert.Equal(0, Rojo(valles, 4, 1));
		}

		[Fact]
		public void RegionOscuraEnElOriginalYClaraEnElValle()
		{
			Comun.Reiniciar();
			Imagen valle = Gris(3, 30, 30, 10);
			valle.seleccionaRegiones(Gris(3, 60, 80, 60));
			Assert.Equal(255, Rojo(valle, 0, 0));
			Assert.Equal(0, Rojo(valle, 1, 0));
			Assert.Equal(0, Rojo(valle, 2, 0));
		}

		[Fact]
		public void CandidatosSoloDondePasanF1YF2()
		{
			Comun.Reiniciar();
			Imagen gris = new Imagen();
			gris.setImage(Comun.DibujarCara(0));
			IImagen valles = gris.copiar();
			valles.cierre();
			valles.restar(gris);
			IImagen regiones = valles.copiar();
			regiones.seleccionaRegiones(gris);
			IList ojos = valles.copiar().seleccionaCandidatos(gris, regiones);
			Assert.NotEmpty(ojos);
			foreach (Point p in ojos)
				Assert.True(p.Y >= 37 && p.Y <= 38 && (Math.Abs(p.X - 36) <= 2 || Math.Abs(p.X - 60) <= 2));

			Comun.Opciones().umbralF2 = 1000;
			Assert.Empty(valles.copiar().seleccionaCandidatos(gris, regiones));
		}

		[Fact]
		public void ExtraeSubImagenIncluyeLasEsquinasYSubmuestrea()
		{
			Imagen im = new Imagen();
			im.setImage(new Bitmap(64, 64));
			Assert.Equal(new Size(28, 31), im.extraeSubImagen(new Point(10, 10), new Point(37, 40), false).getImage().Size);
			Assert.Equal(new Size(28, 31), im.extraeSubImagen(new Point(0, 0), new Point(59, 59), true).getImage().Size);
		}

		[Fact]
		public void AsimetriaEsLaMediaEnteraDeLasDiferenciasEspejo()
		{
			// |10 - 40| + |0 - 1| = 31 over 2 pairs
			Assert.Equal(15.0, Gris(4, 10, 0, 1, 40).calcularAsimetria());
		}

		[Fact]
		public void ProyeccionesEHistograma()
		{
			Imagen im = Gris(2, 10, 21, 30, 40);
			Assert.Equal(new object[] {15, 35}, new ArrayList(im.proyeccionGrisY()).ToArray());
			Assert.Equal(new object[] {20, 30}, new ArrayList(im.proyeccionGrisX()).ToArray());
			IList hist = im.histograma();
			Assert.Equal(256, hist.Count);
			Assert.Equal(1, hist[21]);
			Assert.Equal(0, hist[20]);
		}
		#endregion

		#region Cara
		[Fact]
		public void RasgosFacialesDeUnaCaraBienFormadaYDeUnaFuera()
		{
			Comun.Reiniciar();
			Imagen im = new Imagen();
			im.setImage(Comun.DibujarCara(0));
			Assert.Equal(0, new Cara(new Point(59, 37), new Point(35, 37), im).obtenerRasgosFaciales());
			Assert.Equal(1, new Cara(new Point(3, 5), new Point(27, 5), im).obtenerRasgosFaciales());
		}

		[Fact]
		public void LasCarasDemasiadoAsimetricasSeDejan()
		{
			Aplicacion app = Comun.NuevaAplicacion(2);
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
			Imagen distinta = Gris(28, new int[28 * 31]);
			Assert.True(ac.distanciaConMedia(ac.calcularProyeccion(distinta))
				> ac.distanciaConMedia(ac.calcularProyeccion(cara)));
		}
		#endregion
	}
}
