/*
 * Drives each action of the main window through Aplicacion and checks the enabled controls, the
 * selected tab, the shown image, the log and the counters. Dialogs are answered by
 * Comun.Responder's timer, so it is armed before the call that opens them. Opening a file sets the
 * private field and calls iniciarProceso in place of the dialog. The exit test runs in an
 * AppDomain of its own.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FaceDetector.Tests
{
	/// <summary>
	/// One test for each action of the main window, run through Aplicacion as Main builds it.
	/// </summary>
	public class TrabajosTest
	{
		/// <summary>
		/// True only when the execution menu and both run buttons are on, as they should be once an
		/// image is loaded.
		/// </summary>
		private static bool Habilitado(Aplicacion app)
		{
			return Comun.Parte<MenuItem>(app, "menuEjecucion").Enabled
				&& Comun.Parte<Button>(app, "botonPaso").Enabled
				&& Comun.Parte<Button>(app, "botonCompleta").Enabled;
		}

		private static TabPage Ficha(Aplicacion app)
		{
			return Comun.Parte<TabControl>(app, "fichasImagenes").SelectedTab;
		}

		private static Image Mostrada(Aplicacion app)
		{
			return Comun.Parte<PictureBox>(app, "marcoImagen").Image;
		}

		private static string Caja(Aplicacion app, string nombre)
		{
			// Reads a text box of the options form held in Aplicacion's opc field, not the main
			// window's counter of the same name.
			return ((TextBox) Comun.Campo(Comun.Campo(app, "opc"), nombre)).Text;
		}

		[Fact]
		public void InicioDeshabilitaLaEjecucionYCargaLasOpciones()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			Assert.False(Comun.Parte<MenuItem>(app, "menuEjecucion").Enabled);
			Assert.False(Comun.Parte<Button>(app, "botonReset").Enabled);
			Assert.False(Comun.Parte<Button>(app, "botonPaso").Enabled);
			Assert.False(Comun.Parte<Button>(app, "botonCompleta").Enabled);
			Assert.Equal("3", Caja(app, "txtIter"));
			Assert.Equal(Comun.Opciones().dirEntrenamiento, Caja(app, "txtEntrenamiento"));
		}

		[Fact]
		public void AbrirMuestraLaImagenYUnDialogoCanceladoNoCambiaNada()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			string log = Comun.Texto(app, "textoLog");
			// Cancelling the open dialog is expected to leave the log unchanged and running
			// disabled.
			Comun.Responder(DialogResult.Cancel);
			app.cargarImagen();
			Assert.Equal(log, Comun.Texto(app, "textoLog"));
			Assert.False(Habilitado(app));

			Comun.Abrir(app, Comun.GuardarCara("abrir.bmp"));
			Assert.Equal(96, Mostrada(app).Width);
			Assert.Equal("fichaOriginal", Ficha(app).Name);
			Assert.Contains("Imagen cargada", Comun.Texto(app, "textoLog"));
			Assert.Equal("0", Comun.Texto(app, "txtCandidatos"));
			Assert.Equal("0", Comun.Texto(app, "txtIter"));
			Assert.Equal("0", Comun.Texto(app, "txtCaras"));
			Assert.True(Habilitado(app));
		}

		[Fact]
		public void OpcionesAceptarGuardaYCancelarRepone()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			// The boxes are edited before OK. 0.085 is written in the current culture, so it
			// parses back, and is expected to be stored as 0.08.
			Comun.Responder(DialogResult.OK, delegate(Form f)
			{
				((TextBox) Comun.Campo(f, "txtMut")).Text = (0.085).ToString();
				((TextBox) Comun.Campo(f, "txtTl")).Text = "65";
				((TextBox) Comun.Campo(f, "txtAsim")).Text = "42";
			});
			app.mostrarOpciones();
			Assert.Equal(0.08f, Comun.Opciones().probMut);
			Assert.Equal(65, Comun.Opciones().umbralTl);
			Assert.Equal(42f, Comun.Opciones().umbralAs);

			// Cancel after editing txtIter must keep the stored 3 in both the settings and the
			// box.
			Comun.Responder(DialogResult.Cancel, delegate(Form f)
			{
				((TextBox) Comun.Campo(f, "txtIter")).Text = "999";
			});
			app.mostrarOpciones();
			Assert.Equal(3, Comun.Opciones().iter);
			Assert.Equal("3", Caja(app, "txtIter"));
		}

		[Fact]
		public void CalcularAutocarasEntrena()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			app.calculaAutoCaras();
			Assert.Contains("Autocaras calculadas", Comun.Texto(app, "textoLog"));
			Assert.True(AutoCaras.getInstance().estaEntrenado());
		}

		[Fact]
		public void CompletaSinAutocarasNoEjecutaNada()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			Comun.Abrir(app, Comun.GuardarCara("sin.jpg"));
			// Responder is armed for the dialog that ejecutar may open without trained eigenfaces.
			// No grey stage should run, and the original tab stays selected.
			Comun.Responder(DialogResult.OK);
			app.ejecutar();
			Assert.DoesNotContain("grises", Comun.Texto(app, "textoLog"));
			Assert.Equal("fichaOriginal", Ficha(app).Name);
		}

		[Fact]
		public void PasoAPasoRecorreCadaFaseHastaLasCaras()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			Comun.Abrir(app, Comun.GuardarCara("paso.jpg"));
			app.calculaAutoCaras();
			// Nine steps: grey, valley, regions, five on the candidates tab, then faces. The
			// stepped run's counters are then compared with a complete run on the same image.
			string[] fichas = {"fichaBN", "fichaValle", "fichaRegiones", "fichaCandidatos",
				"fichaCandidatos", "fichaCandidatos", "fichaCandidatos", "fichaCandidatos", "fichaCaras"};
			foreach (string ficha in fichas)
			{
				app.pasoAdelante();
				Assert.Equal(ficha, Ficha(app).Name);
			}
			Aplicacion completa = Comun.NuevaAplicacion(3);
			Comun.Abrir(completa, Comun.GuardarCara("paso.jpg"));
			completa.calculaAutoCaras();
			completa.ejecutar();
			Assert.Equal(Comun.Texto(completa, "txtCandidatos"), Comun.Texto(app, "txtCandidatos"));
			Assert.Equal(Comun.Texto(completa, "txtIter"), Comun.Texto(app, "txtIter"));
			Assert.True(int.Parse(Comun.Texto(app, "txtCaras")) > 0);
		}

		[Fact]
		public void InicializarBorraLasFases()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			string fichero = Comun.GuardarCara("inicio.jpg");
			Comun.Abrir(app, fichero);
			app.calculaAutoCaras();
			for (int i = 0; i < 4; i++)
				app.pasoAdelante();
			// Opening the file again after four steps must reset the stages: the views keep
			// showing the original and the counters return to 0.
			Comun.Abrir(app, fichero);
			Image original = Mostrada(app);
			app.mostrarGris();
			app.mostrarCandidatos();
			Assert.Same(original, Mostrada(app));
			Assert.Equal("fichaOriginal", Ficha(app).Name);
			Assert.Equal("0", Comun.Texto(app, "txtCandidatos"));
			Assert.Equal("0", Comun.Texto(app, "txtIter"));
		}

		[Fact]
		public void CadaVistaMuestraSuFase()
		{
			Aplicacion app = Comun.NuevaAplicacion(2);
			Comun.Abrir(app, Comun.GuardarCara("vistas.jpg"));
			app.calculaAutoCaras();
			app.ejecutar();
			// The three arrays run in parallel, pairing each view with the Aplicacion field it
			// should show and its tab. mostrarCaras is checked apart, by its tab only.
			Action[] vistas = {app.mostrarGris, app.mostrarValle, app.mostrarRegiones, app.mostrarCandidatos, app.mostrarOriginal};
			string[] fases = {"gris", "valles", "regiones", "candidatos", "origen"};
			string[] fichas = {"fichaBN", "fichaValle", "fichaRegiones", "fichaCandidatos", "fichaOriginal"};
			for (int i = 0; i < vistas.Length; i++)
			{
				vistas[i]();
				Assert.Same(((IImagen) Comun.Campo(app, fases[i])).getImage(), Mostrada(app));
				Assert.Equal(fichas[i], Ficha(app).Name);
			}
			app.mostrarCaras();
			Assert.Equal("fichaCaras", Ficha(app).Name);
		}

		[Fact]
		public void GuardarComoEscribeLaImagenMostrada()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			Comun.Abrir(app, Comun.GuardarCara("guardar.jpg"));
			string destino = Path.Combine(Comun.Temporal, "guardada.jpg");
			((SaveFileDialog) Comun.Campo(Comun.Ventana(app), "dialogoGuardar")).FileName = destino;
			Comun.Responder(DialogResult.OK);
			Comun.Llamar(Comun.Ventana(app), "menuGuardarComo_Click", null, null);
			using (Image guardada = Image.FromFile(destino))
				Assert.Equal(Mostrada(app).Size, guardada.Size);
		}

		[Fact]
		public void SalirCierraLaVentanaYLiberaLasOpciones()
		{
			// In a domain of its own, so that the end of the message loop reaches no other test
			AppDomain dominio = AppDomain.CreateDomain("salir", null, AppDomain.CurrentDomain.SetupInformation);
			// Salir runs inside the new domain, so its results come back only through SetData and
			// are read here with GetData.
			dominio.DoCallBack(Salir);
			Assert.True((bool) dominio.GetData("ventanaLiberada"));
			Assert.True((bool) dominio.GetData("opcionesLiberadas"));
		}

		private static void Salir()
		{
			Aplicacion app = Comun.NuevaAplicacion(3);
			Opciones antes = Comun.Opciones();
			VentanaPrincipal vent = Comun.Ventana(app);
			Comun.Llamar(vent, "menuSalir_Click", null, null);
			AppDomain.CurrentDomain.SetData("ventanaLiberada", vent.IsDisposed);
			// getInstance returning another object after exit shows that the old settings were
			// released.
			AppDomain.CurrentDomain.SetData("opcionesLiberadas", antes != Comun.Opciones());
		}
	}
}
