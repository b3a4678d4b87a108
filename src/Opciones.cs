/*
 * Keeps the program's tuning parameters in the registry key Software\FaceDetector behind a single
 * shared instance. Each property reads straight from the key on every get and writes on every set.
 * Fractions are stored as whole hundredths, byte settings go through a string parse, and unset
 * values fall back to the default written in each getter. Dispose closes the key and clears the
 * instance, so the next getInstance opens the key again.
 */
using System;
using Microsoft.Win32;
namespace FaceDetector
{
	/// <summary>
	/// Clase que gestiona el conjunto de parámetros del programa incluyendo la
	/// rutina de almacenamiento de los mismos en el registro.
	/// </summary>
	// Patrón singleton
	public sealed class Opciones : IOpciones, IDisposable
	{
		/// <summary>
		/// Created lazily by getInstance and cleared by Dispose.
		/// </summary>
		private static Opciones instance = null;
		private Microsoft.Win32.RegistryKey clave;
		/// <summary>
		/// Opens HKLM\Software for writing, which needs administrator rights; without them the
		/// settings are kept under the user's own key, HKCU\Software.
		/// </summary>
		private Opciones()
		{
			RegistryKey pkey, ckey;
			try
			{
				pkey = Registry.LocalMachine.OpenSubKey("Software", true);
				ckey = pkey.CreateSubKey("FaceDetector");
			}
			catch (System.Security.SecurityException)
			{
				pkey = Registry.CurrentUser.CreateSubKey("Software");
				ckey = pkey.CreateSubKey("FaceDetector");
			}
			// Only the parent key is closed; the FaceDetector subkey stays open in clave until
			// Dispose.
			pkey.Close();
			clave = ckey;
		}
		
		public static Opciones getInstance()
		{
			if (instance == null)
			{
				// The registry key is opened only when a new instance is built here.
				instance = new Opciones();
			}
			return instance;
		}
		
		public void Dispose()
		{
			this.clave.Close();
			// Clearing the instance lets getInstance build a fresh one with a reopened key.
			instance = null;
		}
		
		public float probSel
		{
			// Stored as an int count of hundredths: the default 90 reads as 0.90. The setter
			// truncates, so 0.157 is saved as 15 and read back as 0.15. A stored value must be a
			// DWORD for the unboxing cast to succeed.
			get {return ((float) (int) clave.GetValue("probSel", 90)) / 100;}
			set {clave.SetValue("probSel", (int) (value * 100));}
		}
		
		public float probCru
		{
			get {return ((float) (int) clave.GetValue("probCru", 80)) / 100;}
			set {clave.SetValue("probCru", (int) (value * 100));}
		}
		
		public float probMut
		{
			get {return ((float) (int) clave.GetValue("probMut", 8)) / 100;}
			set {clave.SetValue("probMut", (int) (value * 100));}
		}
		
		public int tamPobInic
		{
			// Stored as a plain int, with a default of 100.
			get {return (int) clave.GetValue("tamPobInic", 100);}
			set {clave.SetValue("tamPobInic", value);}
		}
		
		public int iter
		{
			get {return (int) clave.GetValue("iter", 100);}
			set {clave.SetValue("iter", value);}
		}

		public byte umbralTl
		{
			// Whether GetValue returns the boxed default or a value written by the setter,
			// ToString followed by byte.Parse turns it into a byte.
			get {return byte.Parse(clave.GetValue("umbralTl", (byte) 70).ToString());}
			set {clave.SetValue("umbralTl", value);}
		}
		
		public byte umbralTv
		{
			get {return byte.Parse(clave.GetValue("umbralTv", (byte) 20).ToString());}
			set {clave.SetValue("umbralTv", value);}
		}
		
		public float umbralF1
		{
			// Same hundredths encoding: the default 1500 is a threshold of 15.0, used by
			// seleccionaCandidatos.
			get {return ((float) (int) clave.GetValue("umbralF1", 1500)) / 100;}
			set {clave.SetValue("umbralF1", (int) (value * 100));}
		}
		
		public float umbralF2
		{
			get {return ((float) (int) clave.GetValue("umbralF2", 1500))/ 100;}
			set {clave.SetValue("umbralF2",(int)( value * 100));}
		}
		
		public float umbralAs
		{
			// The default 10000 encodes 100.0.
			get {return ((float) (int) clave.GetValue("umbralAs", 10000))/ 100;}
			set {clave.SetValue("umbralAs",(int)( value * 100));}
		}
		
		public float pesoW11
		{
			// The default 500 gives the weight 5.0 used by evaluaF1, and pesoW12's 50 gives 0.5.
			get {return ((float) (int) clave.GetValue("pesoW11", 500))/ 100;}
			set {clave.SetValue("pesoW11",(int)( value * 100));}
		}
		
		public float pesoW12
		{
			get {return ((float) (int) clave.GetValue("pesoW12", 50))/ 100;}
			set {clave.SetValue("pesoW12",(int)( value * 100));}
		}
		
		public float pesoW21
		{
			get {return ((float) (int) clave.GetValue("pesoW21", 500))/ 100;}
			set {clave.SetValue("pesoW21",(int)( value * 100));}
		}
		
		public float pesoW22
		{
			get {return ((float) (int) clave.GetValue("pesoW22", 50))/ 100;}
			set {clave.SetValue("pesoW22",(int)( value * 100));}
		}
		public byte elemEstr11
		{
			// All nine elements default to 0, which makes the structuring element flat.
			get {return byte.Parse(clave.GetValue("elemEstr11", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr11", value);}
		}
		public byte elemEstr12
		{
			get {return byte.Parse(clave.GetValue("elemEstr12", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr12", value);}
		}
		public byte elemEstr13
		{
			get {return byte.Parse(clave.GetValue("elemEstr13", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr13", value);}
		}
		public byte elemEstr21
		{
			get {return byte.Parse(clave.GetValue("elemEstr21", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr21", value);}
		}
		public byte elemEstr22
		{
			get {return byte.Parse(clave.GetValue("elemEstr22", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr22", value);}
		}
		public byte elemEstr23
		{
			get {return byte.Parse(clave.GetValue("elemEstr23", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr23", value);}
		}
		public byte elemEstr31
		{
			get {return byte.Parse(clave.GetValue("elemEstr31", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr31", value);}
		}
		public byte elemEstr32
		{
			get {return byte.Parse(clave.GetValue("elemEstr32", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr32", value);}
		}
		public byte elemEstr33
		{
			get {return byte.Parse(clave.GetValue("elemEstr33", (byte) 0).ToString());}
			set {clave.SetValue("elemEstr33", value);}
		}
		
		public float porPadres
		{
			get {return ((float) (int) clave.GetValue("porPadres", 50)) / 100;}
			set {clave.SetValue("porPadres",(int) (value * 100));}
		}
		public float porPadresMejores
		{
			get {return ((float) (int) clave.GetValue("porPadresMejores", 60)) / 100;}
			set {clave.SetValue("porPadresMejores", (int) (value * 100));}
		}
		
		public string dirEntrenamiento
		{
			// When nothing is stored, the default is the process's current directory at the moment
			// of reading, so two reads can differ.
			get {return (string) clave.GetValue("dirEntrenamiento", System.Environment.CurrentDirectory);}
			set {clave.SetValue("dirEntrenamiento", value);}
		}
	}
}
