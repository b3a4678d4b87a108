using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FaceDetector;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FaceDetector.Tests
{
	/// <summary>
	/// What the tests share: a registry of their own, drawn faces, and reflection into the
	/// windows' private parts.
	/// </summary>
	public static class Comun
	{
		public static readonly string Temporal;

		static Comun()
		{
			Temporal = Path.Combine(Path.GetTempPath(), "facedetector-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Temporal);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Temporal, "registro"));
		}

		public static Opciones Opciones()
		{
			return FaceDetector.Opciones.getInstance();
		}

		/// <summary>
		/// A light face, 96x96, with 4x2 eyes 24 px apart, from (34,37) and (58,37), offset by dx.
		/// </summary>
		public static Bitmap DibujarCara(int dx)
		{
			Bitmap bmp = new Bitmap(96, 96);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.FromArgb(200, 200, 200));
				Brush oscuro = new SolidBrush(Color.FromArgb(20, 20, 20));
				Brush medio = new SolidBrush(Color.FromArgb(90, 90, 90));
				foreach (int x in new int[] {36 + dx, 60 + dx})
				{
					g.FillRectangle(oscuro, x - 2, 37, 4, 2);	// ojo
					g.FillRectangle(medio, x - 3, 33, 7, 1);	// ceja
				}
				g.FillRectangle(medio, 45 + dx, 53, 2, 2);	// orificios nasales
				g.FillRectangle(medio, 51 + dx, 53, 2, 2);
				g.FillRectangle(medio, 42 + dx, 65, 12, 2);	// boca
			}
			return bmp;
		}

		/// <summary>
		/// Saves the face as the name's extension says: .gif, .bmp or else .jpg.
		/// </summary>
		public static string GuardarCara(string nombre)
		{
			string fichero = Path.Combine(Temporal, nombre);
			ImageFormat formato = nombre.EndsWith(".gif") ? ImageFormat.Gif
				: nombre.EndsWith(".bmp") ? ImageFormat.Bmp : ImageFormat.Jpeg;
			using (Bitmap bmp = DibujarCara(0))
				bmp.Save(fichero, formato);
			return fichero;
		}

		/// <summary>
		/// A folder of face squares, about as Cara cuts them, for Calcular autocaras.
		/// </summary>
		public static string Entrenamiento()
		{
			string dir = Path.Combine(Temporal, "entrenamiento");
			Directory.CreateDirectory(dir);
			for (int i = 0; i < 4; i++)
			{
				using (Bitmap bmp = DibujarCara(i - 2))
				using (Bitmap cara = bmp.Clone(new Rectangle(26, 30, 45, 45), bmp.PixelFormat))
					cara.Save(Path.Combine(dir, "cara" + i + ".jpg"), ImageFormat.Jpeg);
			}
			return dir;
		}

		/// <summary>
		/// As a new program finds it: an untrained model and the default settings.
		/// </summary>
		public static void Reiniciar()
		{
			typeof(AutoCaras).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			Opciones().Dispose();
			Registry.LocalMachine.DeleteSubKeyTree(@"Software\FaceDetector", false);
		}

		/// <summary>
		/// A new Aplicacion, as Main makes it, on the default settings but for a short run.
		/// </summary>
		public static Aplicacion NuevaAplicacion(int iter)
		{
			Reiniciar();
			Opciones param = Opciones();
			param.iter = iter;
			param.tamPobInic = 20;
			param.dirEntrenamiento = Entrenamiento();
			return new Aplicacion();
		}

		/// <summary>
		/// Stands in for the open dialog that answers OK with this file.
		/// </summary>
		public static void Abrir(Aplicacion app, string fichero)
		{
			Fijar(app, "fichero", fichero);
			app.iniciarProceso();
		}

		public static VentanaPrincipal Ventana(Aplicacion app)
		{
			return (VentanaPrincipal) Campo(app, "vent");
		}

		/// <summary>
		/// A control or menu item of the main window, by its field's name.
		/// </summary>
		public static T Parte<T>(Aplicacion app, string nombre)
		{
			return (T) Campo(Ventana(app), nombre);
		}

		public static string Texto(Aplicacion app, string control)
		{
			return Parte<Control>(app, control).Text;
		}

		/// <summary>
		/// Answers the next modal dialog from a timer with its OK or cancel button, as a user
		/// would, after antes has worked on it.
		/// </summary>
		public static void Responder(DialogResult respuesta, Action<Form> antes = null)
		{
			Timer reloj = new Timer();
			reloj.Interval = 200;
			reloj.Tick += delegate
			{
				Form dialogo = null;
				foreach (Form f in Application.OpenForms)
					if (f.Modal)
						dialogo = f;
				if (dialogo == null)
					return;
				reloj.Stop();
				if (antes != null)
					antes(dialogo);
				IButtonControl boton = respuesta == DialogResult.OK ? dialogo.AcceptButton : dialogo.CancelButton;
				if (boton != null)
					boton.PerformClick();
				else
					dialogo.DialogResult = respuesta;
			};
			reloj.Start();
		}

		public static object Campo(object obj, string nombre)
		{
			return obj.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
		}

		public static void Fijar(object obj, string nombre, object valor)
		{
			obj.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, valor);
		}

		public static object Llamar(object obj, string nombre, params object[] args)
		{
			return obj.GetType().GetMethod(nombre, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
		}
	}
}
