/*
 * Runs the whole detection through Aplicacion on a drawn face and on a blank image. Comun sets
 * each run up with few iterations, a small population and a drawn training folder. Each test then
 * checks the counters the window shows.
 */
using Xunit;

namespace FaceDetector.Tests
{
	public class DeteccionTest
	{
		[Theory]
		[InlineData("cara.jpg")]
		[InlineData("cara.gif")]
		public void CompletaEncuentraLaCara(string nombre)
		{
			Aplicacion app = Comun.NuevaAplicacion(5);
			Comun.Abrir(app, Comun.GuardarCara(nombre));
			app.calculaAutoCaras();
			app.ejecutar();
			Assert.True(int.Parse(Comun.Texto(app, "txtCandidatos")) > 0);
			Assert.Equal(Comun.Opciones().iter.ToString(), Comun.Texto(app, "txtIter"));
			Assert.True(int.Parse(Comun.Texto(app, "txtCaras")) > 0);

			// A second run after the first has finished is expected to log that the algorithm is
			// done and to leave the execution menu disabled.
			app.ejecutar();
			Assert.Contains("Algoritmo ya finalizado", Comun.Texto(app, "textoLog"));
			Assert.False(Comun.Parte<System.Windows.Forms.MenuItem>(app, "menuEjecucion").Enabled);
		}

		[Fact]
		public void CompletaSinCandidatosNoEncuentraCaras()
		{
			Aplicacion app = Comun.NuevaAplicacion(2);
			string fichero = System.IO.Path.Combine(Comun.Temporal, "vacia.bmp");
			using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(64, 64))
				bmp.Save(fichero);
			Comun.Abrir(app, fichero);
			app.calculaAutoCaras();
			app.ejecutar();
			Assert.Equal("0", Comun.Texto(app, "txtCandidatos"));
			Assert.Equal("2", Comun.Texto(app, "txtIter"));
			Assert.Equal("0", Comun.Texto(app, "txtCaras"));
		}
	}
}
