using System.Drawing.Imaging;
using Xunit;

namespace FaceDetector.Tests
{
	public class DeteccionTest
	{
		[Fact]
		public void CompletaEncuentraLaCara()
		{
			Aplicacion app = Comun.NuevaAplicacion(5);
			Comun.Abrir(app, Comun.GuardarCara("cara.jpg", ImageFormat.Jpeg));
			app.calculaAutoCaras();
			app.ejecutar();
			Assert.True(int.Parse(Comun.Texto(app, "txtCandidatos")) > 0);
			Assert.Equal(Comun.Opciones().iter.ToString(), Comun.Texto(app, "txtIter"));
			Assert.True(int.Parse(Comun.Texto(app, "txtCaras")) > 0);
		}
	}
}
