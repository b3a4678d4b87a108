/*
 * The main window for a staged image-processing run: it builds menus, six image tabs, step and run
 * buttons, read-only statistics boxes and a log, then forwards each user action to the IAplicacion
 * held in aplic. That application calls back into the public methods to show images, counts and
 * log lines, ask for a file, and enable or disable execution. A single PictureBox is shared by all
 * tabs and is moved into the tab of the phase being shown. Ver menu check marks follow the shown
 * view because every view change clears all of them before checking one. Execution controls start
 * disabled until habilitaEjecucion is called.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace FaceDetector
{
	/// <summary>
	/// Ventana principal de la aplicación.
	/// </summary>
	public class VentanaPrincipal : System.Windows.Forms.Form
	{
		/// <summary>
		/// The one picture box shown in every tab; whichever image it holds is also what both save
		/// commands write.
		/// </summary>
		private System.Windows.Forms.PictureBox marcoImagen;
		private System.Windows.Forms.GroupBox panelEstad;
		private System.Windows.Forms.Panel panelDer;
		private System.Windows.Forms.MainMenu menuPrincipal;
		private System.Windows.Forms.MenuItem menuArchivo;
		private System.Windows.Forms.MenuItem menuAbrir;
		private System.Windows.Forms.MenuItem menuGuardar;
		private System.Windows.Forms.MenuItem menuGuardarComo;
		private System.Windows.Forms.MenuItem menuSep1;
		private System.Windows.Forms.MenuItem menuSalir;
		private System.Windows.Forms.MenuItem menuEjecucion;
		private System.Windows.Forms.MenuItem menuPaso;
		private System.Windows.Forms.MenuItem menuCompleta;
		private System.Windows.Forms.MenuItem menuSep2;
		private System.Windows.Forms.MenuItem menuOpciones;
		private System.Windows.Forms.MenuItem menuAcercaDe;
		private System.Windows.Forms.OpenFileDialog dialogoAbrir;
		private System.Windows.Forms.RichTextBox textoLog;
		private System.Windows.Forms.ImageList listaImagenes;
		private System.Windows.Forms.TabControl fichasImagenes;
		private System.Windows.Forms.TabPage fichaOriginal;
		private System.Windows.Forms.TabPage fichaBN;
		private System.Windows.Forms.TabPage fichaValle;
		private System.Windows.Forms.TabPage fichaRegiones;
		private System.Windows.Forms.TabPage fichaCandidatos;
		private System.Windows.Forms.TabPage fichaCaras;
		private System.Windows.Forms.MenuItem menuVer;
		private System.Windows.Forms.MenuItem menuOriginal;
		private System.Windows.Forms.MenuItem menuGrises;
		private System.Windows.Forms.MenuItem menuValles;
		private System.Windows.Forms.MenuItem menuRegiones;
		private System.Windows.Forms.MenuItem menuCandidatos;
		private System.Windows.Forms.MenuItem menuCaras;
		private System.Windows.Forms.Button botonReset;
		private System.Windows.Forms.Button botonPaso;
		private System.Windows.Forms.Button botonCompleta;
		private System.Windows.Forms.SaveFileDialog dialogoGuardar;
		private System.Windows.Forms.MenuItem menuSep3;
		private System.Windows.Forms.MenuItem menuAutocaras;
		private System.Windows.Forms.Label etiqCandidatos;
		private System.Windows.Forms.TextBox txtCandidatos;
		private System.Windows.Forms.TextBox txtIter;
		private System.Windows.Forms.Label etiqIter;
		private System.Windows.Forms.TextBox txtCaras;
		private System.Windows.Forms.Label etiqCaras;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Receives every user action; assigned once in the constructor.
		/// </summary>
		private IAplicacion aplic;

		public VentanaPrincipal(IAplicacion app)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			aplic = app;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the components container, which owns
			// listaImagenes.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.marcoImagen = new System.Windows.Forms.PictureBox();
			this.panelEstad = new System.Windows.Forms.GroupBox();
			this.txtCaras = new System.Windows.Forms.TextBox();
			this.etiqCaras = new System.Windows.Forms.Label();
			this.txtIter = new System.Windows.Forms.TextBox();
			this.etiqIter = new System.Windows.Forms.Label();
			this.txtCandidatos = new System.Windows.Forms.TextBox();
			this.etiqCandidatos = new System.Windows.Forms.Label();
			this.panelDer = new System.Windows.Forms.Panel();
			this.fichasImagenes = new System.Windows.Forms.TabControl();
			this.fichaOriginal = new System.Windows.Forms.TabPage();
			this.fichaBN = new System.Windows.Forms.TabPage();
			this.fichaValle = new System.Windows.Forms.TabPage();
			this.fichaRegiones = new System.Windows.Forms.TabPage();
			this.fichaCandidatos = new System.Windows.Forms.TabPage();
			this.fichaCaras = new System.Windows.Forms.TabPage();
			this.menuPrincipal = new System.Windows.Forms.MainMenu();
			this.menuArchivo = new System.Windows.Forms.MenuItem();
			this.menuAbrir = new System.Windows.Forms.MenuItem();
			this.menuGuardar = new System.Windows.Forms.MenuItem();
			this.menuGuardarComo = new System.Windows.Forms.MenuItem();
			this.menuSep1 = new System.Windows.Forms.MenuItem();
			this.menuSalir = new System.Windows.Forms.MenuItem();
			this.menuVer = new System.Windows.Forms.MenuItem();
			this.menuOriginal = new System.Windows.Forms.MenuItem();
			this.menuGrises = new System.Windows.Forms.MenuItem();
			this.menuValles = new System.Windows.Forms.MenuItem();
			this.menuRegiones = new System.Windows.Forms.MenuItem();
			this.menuCandidatos = new System.Windows.Forms.MenuItem();
			this.menuCaras = new System.Windows.Forms.MenuItem();
			this.menuSep2 = new System.Windows.Forms.MenuItem();
			this.menuOpciones = new System.Windows.Forms.MenuItem();
			this.menuEjecucion = new System.Windows.Forms.MenuItem();
			this.menuPaso = new System.Windows.Forms.MenuItem();
			this.menuCompleta = new System.Windows.Forms.MenuItem();
			this.menuSep3 = new System.Windows.Forms.MenuItem();
			this.menuAutocaras = new System.Windows.Forms.MenuItem();
			this.menuAcercaDe = new System.Windows.Forms.MenuItem();
			this.dialogoAbrir = new System.Windows.Forms.OpenFileDialog();
			this.textoLog = new System.Windows.Forms.RichTextBox();
			this.listaImagenes = new System.Windows.Forms.ImageList(this.components);
			this.botonReset = new System.Windows.Forms.Button();
			this.botonPaso = new System.Windows.Forms.Button();
			this.botonCompleta = new System.Windows.Forms.Button();
			this.dialogoGuardar = new System.Windows.Forms.SaveFileDialog();
			this.panelEstad.SuspendLayout();
			this.panelDer.SuspendLayout();
			this.fichasImagenes.SuspendLayout();
			this.fichaOriginal.SuspendLayout();
			this.SuspendLayout();
			// 
			// marcoImagen
			// 
			this.marcoImagen.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.marcoImagen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.marcoImagen.Location = new System.Drawing.Point(0, 0);
			this.marcoImagen.Name = "marcoImagen";
			this.marcoImagen.Size = new System.Drawing.Size(472, 438);
			this.marcoImagen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.marcoImagen.TabIndex = 0;
			this.marcoImagen.TabStop = false;
			// 
			// panelEstad
			// 
			this.panelEstad.Controls.Add(this.txtCaras);
			this.panelEstad.Controls.Add(this.etiqCaras);
			this.panelEstad.Controls.Add(this.txtIter);
			this.panelEstad.Controls.Add(this.etiqIter);
			this.panelEstad.Controls.Add(this.txtCandidatos);
			this.panelEstad.Controls.Add(this.etiqCandidatos);
			this.panelEstad.Location = new System.Drawing.Point(8, 8);
			this.panelEstad.Name = "panelEstad";
			this.panelEstad.Size = new System.Drawing.Size(288, 232);
			this.panelEstad.TabIndex = 1;
			this.panelEstad.TabStop = false;
			this.panelEstad.Text = "Estadísticas";
			// 
			// txtCaras
			// 
			this.txtCaras.Location = new System.Drawing.Point(208, 176);
			this.txtCaras.Name = "txtCaras";
			this.txtCaras.ReadOnly = true;
			this.txtCaras.Size = new System.Drawing.Size(64, 20);
			this.txtCaras.TabIndex = 5;
			this.txtCaras.Text = "???";
			// 
			// etiqCaras
			// 
			this.etiqCaras.Location = new System.Drawing.Point(16, 178);
			this.etiqCaras.Name = "etiqCaras";
			this.etiqCaras.Size = new System.Drawing.Size(168, 16);
			this.etiqCaras.TabIndex = 4;
			this.etiqCaras.Text = "Número de caras encontradas";
			// 
			// txtIter
			// 
			this.txtIter.Location = new System.Drawing.Point(208, 112);
			this.txtIter.Name = "txtIter";
			this.txtIter.ReadOnly = true;
			this.txtIter.Size = new System.Drawing.Size(64, 20);
			this.txtIter.TabIndex = 3;
			this.txtIter.Text = "???";
			// 
			// etiqIter
			// 
			this.etiqIter.Location = new System.Drawing.Point(16, 114);
			this.etiqIter.Name = "etiqIter";
			this.etiqIter.Size = new System.Drawing.Size(168, 16);
			this.etiqIter.TabIndex = 2;
			this.etiqIter.Text = "Número de iteración:";
			// 
			// txtCandidatos
			// 
			this.txtCandidatos.Location = new System.Drawing.Point(208, 48);
			this.txtCandidatos.Name = "txtCandidatos";
			this.txtCandidatos.ReadOnly = true;
			this.txtCandidatos.Size = new System.Drawing.Size(64, 20);
			this.txtCandidatos.TabIndex = 1;
			this.txtCandidatos.Text = "???";
			// 
			// etiqCandidatos
			// 
			this.etiqCandidatos.Location = new System.Drawing.Point(16, 50);
			this.etiqCandidatos.Name = "etiqCandidatos";
			this.etiqCandidatos.Size = new System.Drawing.Size(168, 16);
			this.etiqCandidatos.TabIndex = 0;
			this.etiqCandidatos.Text = "Número de candidatos iniciales:";
			// 
			// panelDer
			// 
			this.panelDer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelDer.Controls.Add(this.fichasImagenes);
			this.panelDer.Location = new System.Drawing.Point(304, 0);
			this.panelDer.Name = "panelDer";
			this.panelDer.Size = new System.Drawing.Size(480, 464);
			this.panelDer.TabIndex = 2;
			// 
			// fichasImagenes
			// 
			this.fichasImagenes.Controls.Add(this.fichaOriginal);
			this.fichasImagenes.Controls.Add(this.fichaBN);
			this.fichasImagenes.Controls.Add(this.fichaValle);
			this.fichasImagenes.Controls.Add(this.fichaRegiones);
			this.fichasImagenes.Controls.Add(this.fichaCandidatos);
			this.fichasImagenes.Controls.Add(this.fichaCaras);
			this.fichasImagenes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fichasImagenes.Location = new System.Drawing.Point(0, 0);
			this.fichasImagenes.Name = "fichasImagenes";
			this.fichasImagenes.SelectedIndex = 0;
			this.fichasImagenes.Size = new System.Drawing.Size(480, 464);
			this.fichasImagenes.TabIndex = 1;
			this.fichasImagenes.Click += new System.EventHandler(this.fichasImagenes_Click);
			// 
			// fichaOriginal
			// 
			this.fichaOriginal.Controls.Add(this.marcoImagen);
			this.fichaOriginal.Location = new System.Drawing.Point(4, 22);
			this.fichaOriginal.Name = "fichaOriginal";
			this.fichaOriginal.Size = new System.Drawing.Size(472, 438);
			this.fichaOriginal.TabIndex = 0;
			this.fichaOriginal.Text = "Original";
			// 
			// fichaBN
			// 
			this.fichaBN.Location = new System.Drawing.Point(4, 22);
			this.fichaBN.Name = "fichaBN";
			this.fichaBN.Size = new System.Drawing.Size(472, 438);
			this.fichaBN.TabIndex = 1;
			this.fichaBN.Text = "B / N";
			// 
			// fichaValle
			// 
			this.fichaValle.Location = new System.Drawing.Point(4, 22);
			this.fichaValle.Name = "fichaValle";
			this.fichaValle.Size = new System.Drawing.Size(472, 438);
			this.fichaValle.TabIndex = 2;
			this.fichaValle.Text = "Valles";
			// 
			// fichaRegiones
			// 
			this.fichaRegiones.Location = new System.Drawing.Point(4, 22);
			this.fichaRegiones.Name = "fichaRegiones";
			this.fichaRegiones.Size = new System.Drawing.Size(472, 438);
			this.fichaRegiones.TabIndex = 3;
			this.fichaRegiones.Text = "Regiones de ojos";
			// 
			// fichaCandidatos
			// 
			this.fichaCandidatos.Location = new System.Drawing.Point(4, 22);
			this.fichaCandidatos.Name = "fichaCandidatos";
			this.fichaCandidatos.Size = new System.Drawing.Size(472, 438);
			this.fichaCandidatos.TabIndex = 4;
			this.fichaCandidatos.Text = "Ojos candidatos";
			// 
			// fichaCaras
			// 
			this.fichaCaras.Location = new System.Drawing.Point(4, 22);
			this.fichaCaras.Name = "fichaCaras";
			this.fichaCaras.Size = new System.Drawing.Size(472, 438);
			this.fichaCaras.TabIndex = 5;
			this.fichaCaras.Text = "Caras encontradas";
			// 
			// menuPrincipal
			// 
			this.menuPrincipal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuArchivo,
																						  this.menuVer,
																						  this.menuEjecucion,
																						  this.menuAcercaDe});
			// 
			// menuArchivo
			// 
			this.menuArchivo.Index = 0;
			this.menuArchivo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuAbrir,
																						this.menuGuardar,
																						this.menuGuardarComo,
																						this.menuSep1,
																						this.menuSalir});
			this.menuArchivo.Text = "&Archivo";
			// 
			// menuAbrir
			// 
			this.menuAbrir.Index = 0;
			this.menuAbrir.Text = "&Abrir...";
			this.menuAbrir.Click += new System.EventHandler(this.menuAbrir_Click);
			// 
			// menuGuardar
			// 
			this.menuGuardar.Index = 1;
			this.menuGuardar.Text = "&Guardar";
			this.menuGuardar.Click += new System.EventHandler(this.menuGuardar_Click);
			// 
			// menuGuardarComo
			// 
			this.menuGuardarComo.Index = 2;
			this.menuGuardarComo.Text = "Guardar &como...";
			this.menuGuardarComo.Click += new System.EventHandler(this.menuGuardarComo_Click);
			// 
			// menuSep1
			// 
			this.menuSep1.Index = 3;
			this.menuSep1.Text = "-";
			// 
			// menuSalir
			// 
			this.menuSalir.Index = 4;
			this.menuSalir.Text = "&Salir";
			this.menuSalir.Click += new System.EventHandler(this.menuSalir_Click);
			// 
			// menuVer
			// 
			this.menuVer.Index = 1;
			this.menuVer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuOriginal,
																					 this.menuGrises,
																					 this.menuValles,
																					 this.menuRegiones,
																					 this.menuCandidatos,
																					 this.menuCaras,
																					 this.menuSep2,
																					 this.menuOpciones});
			this.menuVer.Text = "&Ver";
			// 
			// menuOriginal
			// 
			this.menuOriginal.Checked = true;
			this.menuOriginal.Index = 0;
			this.menuOriginal.Text = "Imagen o&riginal";
			this.menuOriginal.Click += new System.EventHandler(this.menuOriginal_Click);
			// 
			// menuGrises
			// 
			this.menuGrises.Index = 1;
			this.menuGrises.Text = "Imagen en &grises";
			this.menuGrises.Click += new System.EventHandler(this.menuGrises_Click);
			// 
			// menuValles
			// 
			this.menuValles.Index = 2;
			this.menuValles.Text = "Niveles de &valles";
			this.menuValles.Click += new System.EventHandler(this.menuValles_Click);
			// 
			// menuRegiones
			// 
			this.menuRegiones.Index = 3;
			this.menuRegiones.Text = "Regiones de o&jos";
			this.menuRegiones.Click += new System.EventHandler(this.menuRegiones_Click);
			// 
			// menuCandidatos
			// 
			this.menuCandidatos.Index = 4;
			this.menuCandidatos.Text = "Ojos &candidatos";
			this.menuCandidatos.Click += new System.EventHandler(this.menuCandidatos_Click);
			// 
			// menuCaras
			// 
			this.menuCaras.Index = 5;
			this.menuCaras.Text = "C&aras encontradas";
			this.menuCaras.Click += new System.EventHandler(this.menuCaras_Click);
			// 
			// menuSep2
			// 
			this.menuSep2.Index = 6;
			this.menuSep2.Text = "-";
			// 
			// menuOpciones
			// 
			this.menuOpciones.Index = 7;
			this.menuOpciones.Text = "&Opciones...";
			this.menuOpciones.Click += new System.EventHandler(this.menuOpciones_Click);
			// 
			// menuEjecucion
			// 
			this.menuEjecucion.Enabled = false;
			this.menuEjecucion.Index = 2;
			this.menuEjecucion.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuPaso,
																						   this.menuCompleta,
																						   this.menuSep3,
																						   this.menuAutocaras});
			this.menuEjecucion.Text = "&Ejecución";
			// 
			// menuPaso
			// 
			this.menuPaso.Index = 0;
			this.menuPaso.Text = "&Paso a paso";
			this.menuPaso.Click += new System.EventHandler(this.menuPaso_Click);
			// 
			// menuCompleta
			// 
			this.menuCompleta.Index = 1;
			this.menuCompleta.Text = "&Completa";
			this.menuCompleta.Click += new System.EventHandler(this.menuCompleta_Click);
			// 
			// menuSep3
			// 
			this.menuSep3.Index = 2;
			this.menuSep3.Text = "-";
			// 
			// menuAutocaras
			// 
			this.menuAutocaras.Index = 3;
			this.menuAutocaras.Text = "Calcular &autocaras";
			this.menuAutocaras.Click += new System.EventHandler(this.menuAutoCaras_Click);
			// 
			// menuAcercaDe
			// 
			this.menuAcercaDe.Index = 3;
			this.menuAcercaDe.Text = "Acerda &de...";
			this.menuAcercaDe.Click += new System.EventHandler(this.menuAcercaDe_Click);
			// 
			// dialogoAbrir
			// 
			this.dialogoAbrir.Filter = "Archivos de imagen(*.bmp;*.jpg;*.gif)|*.bmp;*.jpg;*.gif|Todos los archivos (*.*)|*" +
				".*";
			this.dialogoAbrir.Title = "Abrir imagen de origen";
			// 
			// textoLog
			// 
			this.textoLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.textoLog.Location = new System.Drawing.Point(8, 328);
			this.textoLog.Name = "textoLog";
			this.textoLog.ReadOnly = true;
			this.textoLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.textoLog.Size = new System.Drawing.Size(288, 128);
			this.textoLog.TabIndex = 3;
			this.textoLog.Text = "FaceDetector v0.1 log...";
			// 
			// listaImagenes
			// 
			this.listaImagenes.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.listaImagenes.ImageSize = new System.Drawing.Size(16, 16);
			this.listaImagenes.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// botonReset
			// 
			this.botonReset.Enabled = false;
			this.botonReset.Location = new System.Drawing.Point(8, 272);
			this.botonReset.Name = "botonReset";
			this.botonReset.Size = new System.Drawing.Size(96, 23);
			this.botonReset.TabIndex = 4;
			this.botonReset.Text = "Inicializar";
			this.botonReset.Click += new System.EventHandler(this.botonReset_Click);
			// 
			// botonPaso
			// 
			this.botonPaso.Enabled = false;
			this.botonPaso.Location = new System.Drawing.Point(104, 272);
			this.botonPaso.Name = "botonPaso";
			this.botonPaso.Size = new System.Drawing.Size(96, 23);
			this.botonPaso.TabIndex = 5;
			this.botonPaso.Text = "Paso Siguiente";
			this.botonPaso.Click += new System.EventHandler(this.botonPaso_Click);
			// 
			// botonCompleta
			// 
			this.botonCompleta.Enabled = false;
			this.botonCompleta.Location = new System.Drawing.Point(200, 272);
			this.botonCompleta.Name = "botonCompleta";
			this.botonCompleta.Size = new System.Drawing.Size(96, 23);
			this.botonCompleta.TabIndex = 6;
			this.botonCompleta.Text = "Todo";
			this.botonCompleta.Click += new System.EventHandler(this.botonCompleta_Click);
			// 
			// dialogoGuardar
			// 
			this.dialogoGuardar.DefaultExt = "jpg";
			this.dialogoGuardar.Filter = "Archivos de imagen(*.bmp;*.jpg;*.gif)|*.bmp;*.jpg;*.gif|Todos los archivos (*.*)|*" +
				".*";
			this.dialogoGuardar.Title = "Guardar imagen seleccionada";
			// 
			// VentanaPrincipal
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(784, 465);
			this.Controls.Add(this.botonCompleta);
			this.Controls.Add(this.botonPaso);
			this.Controls.Add(this.botonReset);
			this.Controls.Add(this.textoLog);
			this.Controls.Add(this.panelDer);
			this.Controls.Add(this.panelEstad);
			this.Menu = this.menuPrincipal;
			this.Name = "VentanaPrincipal";
			this.Text = "FaceDetector v0.1";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.VentanaPrincipal_Closing);
			this.panelEstad.ResumeLayout(false);
			this.panelDer.ResumeLayout(false);
			this.fichasImagenes.ResumeLayout(false);
			this.fichaOriginal.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void menuAcercaDe_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(this,"FaceDetector v0.1\n\nProcesamiento de Imágenes Digitales\nAna Torres Vidal\nLuis Prieto Sanz","Acerca de...",
				MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		private void VentanaPrincipal_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// System Exit
			Opciones op = Opciones.getInstance();
			// Releases the shared Opciones instance, then ends the message loop of the current
			// thread.
			op.Dispose();
			System.Windows.Forms.Application.ExitThread();
		}

		private void menuOpciones_Click(object sender, System.EventArgs e)
		{
			// The options dialog is handled by the application, not by this window.
			aplic.mostrarOpciones();
		}

		// Visualiza la imagen que se pida
		public void mostrarImagen(Image im,Aplicacion.Fase actual)
		{
			// Clearing first leaves exactly one Ver item checked after the switch sets one.
			uncheckAll();
			marcoImagen.Image = im;
			switch(actual)
			{
				case Aplicacion.Fase.Carga:
					menuOriginal.Checked = true;
					fichasImagenes.SelectedTab = fichaOriginal;
					// A control has one parent, so adding the picture box here takes it out of the
					// tab that held it before.
					fichaOriginal.Controls.Add(marcoImagen);
					break;
				case Aplicacion.Fase.Gris:
					menuGrises.Checked = true;
					fichasImagenes.SelectedTab = fichaBN;
					fichaBN.Controls.Add(marcoImagen);
					break;
				case Aplicacion.Fase.Valle:
					menuValles.Checked = true;
					fichasImagenes.SelectedTab = fichaValle;
					fichaValle.Controls.Add(marcoImagen);
					break;
				case Aplicacion.Fase.Region:
					menuRegiones.Checked = true;
					fichasImagenes.SelectedTab = fichaRegiones;
					fichaRegiones.Controls.Add(marcoImagen);
					break;
				case Aplicacion.Fase.Candidato:
					menuCandidatos.Checked = true;
					fichasImagenes.SelectedTab = fichaCandidatos;
					fichaCandidatos.Controls.Add(marcoImagen);
					break;
				case Aplicacion.Fase.Genetico:
					menuCaras.Checked = true;
					fichasImagenes.SelectedTab = fichaCaras;
					fichaCaras.Controls.Add(marcoImagen);
					break;
				// Genetico and Fin both display in the Caras tab.
				case Aplicacion.Fase.Fin:
					menuCaras.Checked = true;
					fichasImagenes.SelectedTab = fichaCaras;
					fichaCaras.Controls.Add(marcoImagen);
					break;
			}
			// Repaints at once instead of waiting for the next paint message.
			marcoImagen.Refresh();
		}

		private void menuAbrir_Click(object sender, System.EventArgs e)
		{
			// The application chooses the file; mostrarDialogoAbrir is the way it can ask this
			// window for a path.
			aplic.cargarImagen();
		}

		/// <summary>
		/// Returns true with the chosen path on OK; on cancel or close, the path is null and the
		/// result false.
		/// </summary>
		public bool mostrarDialogoAbrir(out string fichero)
		{
			DialogResult resultado = dialogoAbrir.ShowDialog(this);
			if (resultado == DialogResult.OK)
			{
				fichero = dialogoAbrir.FileName;
				return true;
			}
			else
			{
				fichero = null;
				return false;
			}
		}

		public void habilitaEjecucion()
		{
			menuEjecucion.Enabled = true;
			botonPaso.Enabled = true;
			botonCompleta.Enabled = true;
		}

		public void deshabilitaEjecucion()
		{
			menuEjecucion.Enabled = false;
			botonPaso.Enabled = false;
			botonCompleta.Enabled = false;
		}

		private void menuCompleta_Click(object sender, System.EventArgs e)
		{
			aplic.ejecutar();
			// After any run, Reset becomes available so the process can restart; the Reset handler
			// disables it again.
			botonReset.Enabled = true;
		}

		private void botonCompleta_Click(object sender, System.EventArgs e)
		{
			aplic.ejecutar();
			botonReset.Enabled = true;
		}

		private void botonReset_Click(object sender, System.EventArgs e)
		{
			// Restarts the process through the application and disables Reset until the next step
			// or run.
			aplic.iniciarProceso();
			botonReset.Enabled = false;
		}

		/// Información de procesamiento
		public void agregaLinea(string linea)
		{
			// The newline comes first so each entry starts its own paragraph after the header
			// text, and the bullet is set before the entry text is added.
			textoLog.AppendText("\n");
			textoLog.SelectionBullet = true;
			// Each entry is prefixed with the local time, as in "14:03:07 - text"; the time format
			// follows the current culture.
			textoLog.AppendText(DateTime.Now.ToLongTimeString()+" - "+linea);
		}

		/// Borrado del contenido del control textoLog
		public void borraContenido()
		{
			textoLog.Clear();
			// Restores the header text the designer put in the log.
			textoLog.Text = "FaceDetector v0.1 log...";
		}

		private void fichasImagenes_Click(object sender, System.EventArgs e)
		{
			uncheckAll();
			// Indexes follow the order tabs were added: 0 Original, 1 B/N, 2 Valles, 3 Regiones, 4
			// Candidatos, 5 Caras; any other index falls back to the original view.
			switch(fichasImagenes.SelectedIndex)
			{
				case 0:
					menuOriginal.Checked = true;
					aplic.mostrarOriginal();
					break;
				case 1:
					menuGrises.Checked = true;
					aplic.mostrarGris();
					break;
				case 2:
					menuValles.Checked = true;
					aplic.mostrarValle();
					break;
				case 3:
					menuRegiones.Checked = true;
					aplic.mostrarRegiones();
					break;
				case 4:
					menuCandidatos.Checked = true;
					aplic.mostrarCandidatos();
					break;
				case 5:
					menuCaras.Checked = true;
					aplic.mostrarCaras();
					break;
				default:
					menuOriginal.Checked = true;
					aplic.mostrarOriginal();
					break;
			}
		}

		private void menuPaso_Click(object sender, System.EventArgs e)
		{
			// Menu and button versions of step and full run do the same thing.
			aplic.pasoAdelante();
			botonReset.Enabled = true;
		}

		private void botonPaso_Click(object sender, System.EventArgs e)
		{
			aplic.pasoAdelante();
			botonReset.Enabled = true;
		}

		private void uncheckAll()
		{
			// The chained assignment sets all six view items to false; Opciones is not a view and
			// is left alone.
			menuOriginal.Checked = menuGrises.Checked = menuRegiones.Checked = menuCandidatos.Checked = menuCaras.Checked = menuValles.Checked = false;
		}

		private void menuOriginal_Click(object sender, System.EventArgs e)
		{
			uncheckAll();
			menuOriginal.Checked = true;
			aplic.mostrarOriginal();
		}

		private void menuGrises_Click(object sender, System.EventArgs e)
		{
			uncheckAll();
			menuGrises.Checked = true;
			aplic.mostrarGris();
		}

		private void menuValles_Click(object sender, System.EventArgs e)
		{
			uncheckAll();
			menuValles.Checked = true;
			aplic.mostrarValle();
		}

		private void menuRegiones_Click(object sender, System.EventArgs e)
		{
			uncheckAll();
			menuRegiones.Checked = true;
			aplic.mostrarRegiones();
		}

		private void menuCandidatos_Click(object sender, System.EventArgs e)
		{
			uncheckAll();
			menuCandidatos.Checked = true;
			aplic.mostrarCandidatos();
		}

		private void menuCaras_Click(object sender, System.EventArgs e)
		{
			uncheckAll();
			menuCaras.Checked = true;
			aplic.mostrarCaras();
		}

		private void menuSalir_Click(object sender, System.EventArgs e)
		{
			// System Exit
			Opciones op = Opciones.getInstance();
			op.Dispose();
			// Unlike the Closing handler, this exits the whole application rather than only the
			// current thread's loop.
			System.Windows.Forms.Application.Exit();
		}

		private void menuAutoCaras_Click(object sender, System.EventArgs e)
		{
			aplic.calculaAutoCaras();
		}

		public void setCandidatos(int n)
		{
			// Replaces the "???" placeholder with the count given by the application.
			txtCandidatos.Text = n.ToString();
		}

		public void setIter(int n)
		{
			txtIter.Text = n.ToString();
		}

		public void setCaras(int n)
		{
			txtCaras.Text = n.ToString();
		}

		private void menuGuardarComo_Click(object sender, System.EventArgs e)
		{
			DialogResult resultado = dialogoGuardar.ShowDialog(this);
			// Nothing is written if the dialog is cancelled or no image is shown.
			if (resultado == DialogResult.OK && marcoImagen.Image != null)
			{
				marcoImagen.Image.Save(dialogoGuardar.FileName, formatoDe(dialogoGuardar.FileName));
			}
		}

		/// <summary>
		/// The format follows the extension the user typed: .bmp, .gif, or else JPEG.
		/// </summary>
		private static ImageFormat formatoDe(string fichero)
		{
			// ToLower makes the match case-insensitive, so "foto.BMP" is written as BMP; any other
			// extension, such as ".png", is written as JPEG.
			string ext = System.IO.Path.GetExtension(fichero).ToLower();
			return ext == ".bmp" ? ImageFormat.Bmp : ext == ".gif" ? ImageFormat.Gif : ImageFormat.Jpeg;
		}

		private void menuGuardar_Click(object sender, System.EventArgs e)
		{
			DialogResult resultado = dialogoGuardar.ShowDialog(this);
			// Like Guardar como, this asks for a file name every time and uses the same
			// extension-based format.
			if (resultado == DialogResult.OK && marcoImagen.Image != null)
			{
				marcoImagen.Image.Save(dialogoGuardar.FileName, formatoDe(dialogoGuardar.FileName));
			}
		}
	}
}
