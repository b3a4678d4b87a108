/*
 * A Windows Forms options dialog that shows and edits the settings held in the shared object
 * returned by Opciones.getInstance, spread over three tabs: preprocessing, genetic algorithm and
 * images. cargaOpciones copies every setting into its text box as text, and actualizaOpciones
 * parses the boxes back and writes them into that same shared object. Neither method is called
 * inside the form, so the caller decides when to load values before showing the dialog and when to
 * store them after it closes. The Aceptar and Cancelar buttons only set the dialog result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FaceDetector {
	public class VentanaOpciones:Form {
		/// <summary>
		/// Shared settings instance, assigned in the constructor; every write from
		/// actualizaOpciones changes it for the rest of the program, not a private copy.
		/// </summary>
		private IOpciones param;
		private TabControl fichas;
		private TabPage fichaPreProc;
		private TabPage fichaGenetico;
		private TabPage fichaImagenes;
		private Button btnAceptar;
		private Button btnCancelar;
		private GroupBox grpElemEstr;
		private TextBox elemEstr11;
		private TextBox elemEstr12;
		private TextBox elemEstr13;
		private TextBox elemEstr22;
		private TextBox elemEstr21;
		private TextBox elemEstr31;
		private TextBox elemEstr32;
		private TextBox elemEstr33;
		private TextBox elemEstr23;
		private GroupBox grpUmbrales;
		private GroupBox grpPesos;
		private Label etiqTl;
		private Label etiqTv;
		private Label etiqF1;
		private Label etiqF2;
		private TextBox txtTl;
		private TextBox txtTv;
		private TextBox txtF1;
		private TextBox txtF2;
		private TextBox txtW11;
		private Label etiqW12;
		private Label etiqW11;
		private TextBox txtW12;
		private TextBox txtW21;
		private Label etiqW22;
		private Label etiqW21;
		private TextBox txtW22;
		private Label etiqTam;
		private TextBox txtTam;
		private Label etiqIter;
		private TextBox txtIter;
		private TextBox txtSel;
		private Label etiqCru;
		private Label etiqSel;
		private TextBox txtCru;
		private Label etiqMut;
		private TextBox txtMut;
		private Label etiqPadres;
		private Label etiqMejores;
		private TextBox txtPadres;
		private TextBox txtMejores;
		private Label etiqAsim;
		private TextBox txtAsim;
		private FolderBrowserDialog dialogoDirectorio;
		private Button btnEntrenamiento;
		private Label etiqEntrenamiento;
		private TextBox txtEntrenamiento;
		/// <summary>
		/// Never assigned a container here, so Dispose skips it and only the base form is disposed.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		
		public VentanaOpciones() {
			InitializeComponent();
			param = Opciones.getInstance(); // toma la instancia del patrón singleton
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.fichas = new System.Windows.Forms.TabControl();
			this.fichaPreProc = new System.Windows.Forms.TabPage();
			this.grpPesos = new System.Windows.Forms.GroupBox();
			this.txtW21 = new System.Windows.Forms.TextBox();
			this.etiqW22 = new System.Windows.Forms.Label();
			this.etiqW21 = new System.Windows.Forms.Label();
			this.txtW22 = new System.Windows.Forms.TextBox();
			this.txtW11 = new System.Windows.Forms.TextBox();
			this.etiqW12 = new System.Windows.Forms.Label();
			this.etiqW11 = new System.Windows.Forms.Label();
			this.txtW12 = new System.Windows.Forms.TextBox();
			this.grpUmbrales = new System.Windows.Forms.GroupBox();
			this.txtTl = new System.Windows.Forms.TextBox();
			this.etiqTv = new System.Windows.Forms.Label();
			this.etiqTl = new System.Windows.Forms.Label();
			this.etiqF1 = new System.Windows.Forms.Label();
			this.etiqF2 = new System.Windows.Forms.Label();
			this.txtTv = new System.Windows.Forms.TextBox();
			this.txtF1 = new System.Windows.Forms.TextBox();
			this.txtF2 = new System.Windows.Forms.TextBox();
			this.grpElemEstr = new System.Windows.Forms.GroupBox();
			this.elemEstr11 = new System.Windows.Forms.TextBox();
			this.elemEstr12 = new System.Windows.Forms.TextBox();
			this.elemEstr13 = new System.Windows.Forms.TextBox();
			this.elemEstr22 = new System.Windows.Forms.TextBox();
			this.elemEstr21 = new System.Windows.Forms.TextBox();
			this.elemEstr31 = new System.Windows.Forms.TextBox();
			this.elemEstr32 = new System.Windows.Forms.TextBox();
			this.elemEstr33 = new System.Windows.Forms.TextBox();
			this.elemEstr23 = new System.Windows.Forms.TextBox();
			this.fichaGenetico = new System.Windows.Forms.TabPage();
			this.etiqMejores = new System.Windows.Forms.Label();
			this.txtMejores = new System.Windows.Forms.TextBox();
			this.etiqPadres = new System.Windows.Forms.Label();
			this.txtPadres = new System.Windows.Forms.TextBox();
			this.txtTam = new System.Windows.Forms.TextBox();
			this.etiqTam = new System.Windows.Forms.Label();
			this.etiqIter = new System.Windows.Forms.Label();
			this.txtIter = new System.Windows.Forms.TextBox();
			this.txtSel = new System.Windows.Forms.TextBox();
			this.etiqCru = new System.Windows.Forms.Label();
			this.etiqSel = new System.Windows.Forms.Label();
			this.txtCru = new System.Windows.Forms.TextBox();
			this.etiqMut = new System.Windows.Forms.Label();
			this.txtMut = new System.Windows.Forms.TextBox();
			this.fichaImagenes = new System.Windows.Forms.TabPage();
			this.btnEntrenamiento = new System.Windows.Forms.Button();
			this.etiqEntrenamiento = new System.Windows.Forms.Label();
			this.txtEntrenamiento = new System.Windows.Forms.TextBox();
			this.etiqAsim = new System.Windows.Forms.Label();
			this.txtAsim = new System.Windows.Forms.TextBox();
			this.btnAceptar = new System.Windows.Forms.Button();
			this.btnCancelar = new System.Windows.Forms.Button();
			this.dialogoDirectorio = new System.Windows.Forms.FolderBrowserDialog();
			this.fichas.SuspendLayout();
			this.fichaPreProc.SuspendLayout();
			this.grpPesos.SuspendLayout();
			this.grpUmbrales.SuspendLayout();
			this.grpElemEstr.SuspendLayout();
			this.fichaGenetico.SuspendLayout();
			this.fichaImagenes.SuspendLayout();
			this.SuspendLayout();
			// 
			// fichas
			// 
			this.fichas.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.fichaPreProc,
				this.fichaGenetico,
				this.fichaImagenes});
			this.fichas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fichas.Location = new System.Drawing.Point(0, 0);
			this.fichas.Name = "fichas";
			this.fichas.SelectedIndex = 0;
			this.fichas.Size = new System.Drawing.Size(392, 381);
			this.fichas.TabIndex = 0;
			// 
			// fichaPreProc
			// 
			this.fichaPreProc.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.grpPesos,
				this.grpUmbrales,
				this.grpElemEstr});
			this.fichaPreProc.Location = new System.Drawing.Point(4, 22);
			this.fichaPreProc.Name = "fichaPreProc";
			this.fichaPreProc.Size = new System.Drawing.Size(384, 355);
			this.fichaPreProc.TabIndex = 0;
			this.fichaPreProc.Text = "Pre-Procesamiento";
			// 
			// grpPesos
			// 
			this.grpPesos.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.txtW21,
				this.etiqW22,
				this.etiqW21,
				this.txtW22,
				this.txtW11,
				this.etiqW12,
				this.etiqW11,
				this.txtW12});
			this.grpPesos.Location = new System.Drawing.Point(16, 176);
			this.grpPesos.Name = "grpPesos";
			this.grpPesos.Size = new System.Drawing.Size(352, 112);
			this.grpPesos.TabIndex = 2;
			this.grpPesos.TabStop = false;
			this.grpPesos.Text = "Pesos";
			// 
			// txtW21
			// 
			this.txtW21.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtW21.Location = new System.Drawing.Point(272, 29);
			this.txtW21.Name = "txtW21";
			this.txtW21.Size = new System.Drawing.Size(56, 22);
			this.txtW21.TabIndex = 10;
			this.txtW21.Text = "";
			this.txtW21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// etiqW22
			// 
			this.etiqW22.Location = new System.Drawing.Point(200, 72);
			this.etiqW22.Name = "etiqW22";
			this.etiqW22.Size = new System.Drawing.Size(56, 16);
			this.etiqW22.TabIndex = 8;
			this.etiqW22.Text = "W22";
			// 
			// etiqW21
			// 
			this.etiqW21.Location = new System.Drawing.Point(200, 32);
			this.etiqW21.Name = "etiqW21";
			this.etiqW21.Size = new System.Drawing.Size(56, 16);
			this.etiqW21.TabIndex = 7;
			this.etiqW21.Text = "W21";
			// 
			// txtW22
			// 
			this.txtW22.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtW22.Location = new System.Drawing.Point(272, 69);
			this.txtW22.Name = "txtW22";
			this.txtW22.Size = new System.Drawing.Size(56, 22);
			this.txtW22.TabIndex = 9;
			this.txtW22.Text = "";
			this.txtW22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtW11
			// 
			this.txtW11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtW11.Location = new System.Drawing.Point(104, 29);
			this.txtW11.Name = "txtW11";
			this.txtW11.Size = new System.Drawing.Size(56, 22);
			this.txtW11.TabIndex = 6;
			this.txtW11.Text = "";
			this.txtW11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// etiqW12
			// 
			this.etiqW12.Location = new System.Drawing.Point(32, 72);
			this.etiqW12.Name = "etiqW12";
			this.etiqW12.Size = new System.Drawing.Size(56, 16);
			this.etiqW12.TabIndex = 4;
			this.etiqW12.Text = "W12";
			// 
			// etiqW11
			// 
			this.etiqW11.Location = new System.Drawing.Point(32, 32);
			this.etiqW11.Name = "etiqW11";
			this.etiqW11.Size = new System.Drawing.Size(56, 16);
			this.etiqW11.TabIndex = 3;
			this.etiqW11.Text = "W11";
			// 
			// txtW12
			// 
			this.txtW12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtW12.Location = new System.Drawing.Point(104, 69);
			this.txtW12.Name = "txtW12";
			this.txtW12.Size = new System.Drawing.Size(56, 22);
			this.txtW12.TabIndex = 5;
			this.txtW12.Text = "";
			this.txtW12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// grpUmbrales
			// 
			this.grpUmbrales.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.txtTl,
				this.etiqTv,
				this.etiqTl,
				this.etiqF1,
				this.etiqF2,
				this.txtTv,
				this.txtF1,
				this.txtF2});
			this.grpUmbrales.Location = new System.Drawing.Point(208, 16);
			this.grpUmbrales.Name = "grpUmbrales";
			this.grpUmbrales.Size = new System.Drawing.Size(160, 144);
			this.grpUmbrales.TabIndex = 1;
			this.grpUmbrales.TabStop = false;
			this.grpUmbrales.Text = "Umbrales";
			// 
			// txtTl
			// 
			this.txtTl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtTl.Location = new System.Drawing.Point(88, 16);
			this.txtTl.Name = "txtTl";
			this.txtTl.Size = new System.Drawing.Size(56, 22);
			this.txtTl.TabIndex = 2;
			this.txtTl.Text = "";
			this.txtTl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// etiqTv
			// 
			this.etiqTv.Location = new System.Drawing.Point(16, 48);
			this.etiqTv.Name = "etiqTv";
			this.etiqTv.Size = new System.Drawing.Size(56, 16);
			this.etiqTv.TabIndex = 1;
			this.etiqTv.Text = "Tv";
			// 
			// etiqTl
			// 
			this.etiqTl.Location = new System.Drawing.Point(16, 16);
			this.etiqTl.Name = "etiqTl";
			this.etiqTl.Size = new System.Drawing.Size(56, 16);
			this.etiqTl.TabIndex = 0;
			this.etiqTl.Text = "Tl";
			// 
			// etiqF1
			// 
			this.etiqF1.Location = new System.Drawing.Point(16, 80);
			this.etiqF1.Name = "etiqF1";
			this.etiqF1.Size = new System.Drawing.Size(56, 16);
			this.etiqF1.TabIndex = 1;
			this.etiqF1.Text = "F1";
			// 
			// etiqF2
			// 
			this.etiqF2.Location = new System.Drawing.Point(16, 112);
			this.etiqF2.Name = "etiqF2";
			this.etiqF2.Size = new System.Drawing.Size(56, 16);
			this.etiqF2.TabIndex = 1;
			this.etiqF2.Text = "F2";
			// 
			// txtTv
			// 
			this.txtTv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtTv.Location = new System.Drawing.Point(88, 48);
			this.txtTv.Name = "txtTv";
			this.txtTv.Size = new System.Drawing.Size(56, 22);
			this.txtTv.TabIndex = 2;
			this.txtTv.Text = "";
			this.txtTv.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtF1
			// 
			this.txtF1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtF1.Location = new System.Drawing.Point(88, 80);
			this.txtF1.Name = "txtF1";
			this.txtF1.Size = new System.Drawing.Size(56, 22);
			this.txtF1.TabIndex = 2;
			this.txtF1.Text = "";
			this.txtF1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txtF2
			// 
			this.txtF2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtF2.Location = new System.Drawing.Point(88, 112);
			this.txtF2.Name = "txtF2";
			this.txtF2.Size = new System.Drawing.Size(56, 22);
			this.txtF2.TabIndex = 2;
			this.txtF2.Text = "";
			this.txtF2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// grpElemEstr
			// 
			this.grpElemEstr.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.elemEstr11,
				this.elemEstr12,
				this.elemEstr13,
				this.elemEstr22,
				this.elemEstr21,
				this.elemEstr31,
				this.elemEstr32,
				this.elemEstr33,
				this.elemEstr23});
			this.grpElemEstr.Location = new System.Drawing.Point(16, 16);
			this.grpElemEstr.Name = "grpElemEstr";
			this.grpElemEstr.Size = new System.Drawing.Size(176, 144);
			this.grpElemEstr.TabIndex = 0;
			this.grpElemEstr.TabStop = false;
			this.grpElemEstr.Text = "Elemento Estructural";
			// 
			// elemEstr11
			// 
			this.elemEstr11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr11.Location = new System.Drawing.Point(16, 24);
			this.elemEstr11.Name = "elemEstr11";
			this.elemEstr11.Size = new System.Drawing.Size(32, 22);
			this.elemEstr11.TabIndex = 0;
			this.elemEstr11.Text = "0";
			this.elemEstr11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr12
			// 
			this.elemEstr12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr12.Location = new System.Drawing.Point(72, 24);
			this.elemEstr12.Name = "elemEstr12";
			this.elemEstr12.Size = new System.Drawing.Size(32, 22);
			this.elemEstr12.TabIndex = 0;
			this.elemEstr12.Text = "0";
			this.elemEstr12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr13
			// 
			this.elemEstr13.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr13.Location = new System.Drawing.Point(128, 24);
			this.elemEstr13.Name = "elemEstr13";
			this.elemEstr13.Size = new System.Drawing.Size(32, 22);
			this.elemEstr13.TabIndex = 0;
			this.elemEstr13.Text = "0";
			this.elemEstr13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr22
			// 
			this.elemEstr22.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr22.Location = new System.Drawing.Point(72, 64);
			this.elemEstr22.Name = "elemEstr22";
			this.elemEstr22.Size = new System.Drawing.Size(32, 22);
			this.elemEstr22.TabIndex = 0;
			this.elemEstr22.Text = "0";
			this.elemEstr22.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr21
			// 
			this.elemEstr21.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr21.Location = new System.Drawing.Point(16, 64);
			this.elemEstr21.Name = "elemEstr21";
			this.elemEstr21.Size = new System.Drawing.Size(32, 22);
			this.elemEstr21.TabIndex = 0;
			this.elemEstr21.Text = "0";
			this.elemEstr21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr31
			// 
			this.elemEstr31.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr31.Location = new System.Drawing.Point(16, 104);
			this.elemEstr31.Name = "elemEstr31";
			this.elemEstr31.Size = new System.Drawing.Size(32, 22);
			this.elemEstr31.TabIndex = 0;
			this.elemEstr31.Text = "0";
			this.elemEstr31.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr32
			// 
			this.elemEstr32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr32.Location = new System.Drawing.Point(72, 104);
			this.elemEstr32.Name = "elemEstr32";
			this.elemEstr32.Size = new System.Drawing.Size(32, 22);
			this.elemEstr32.TabIndex = 0;
			this.elemEstr32.Text = "0";
			this.elemEstr32.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr33
			// 
			this.elemEstr33.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr33.Location = new System.Drawing.Point(128, 104);
			this.elemEstr33.Name = "elemEstr33";
			this.elemEstr33.Size = new System.Drawing.Size(32, 22);
			this.elemEstr33.TabIndex = 0;
			this.elemEstr33.Text = "0";
			this.elemEstr33.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// elemEstr23
			// 
			this.elemEstr23.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.elemEstr23.Location = new System.Drawing.Point(128, 64);
			this.elemEstr23.Name = "elemEstr23";
			this.elemEstr23.Size = new System.Drawing.Size(32, 22);
			this.elemEstr23.TabIndex = 0;
			this.elemEstr23.Text = "0";
			this.elemEstr23.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// fichaGenetico
			// 
			this.fichaGenetico.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.etiqMejores,
				this.txtMejores,
				this.etiqPadres,
				this.txtPadres,
				this.txtTam,
				this.etiqTam,
				this.etiqIter,
				this.txtIter,
				this.txtSel,
				this.etiqCru,
				this.etiqSel,
				this.txtCru,
				this.etiqMut,
				this.txtMut});
			this.fichaGenetico.Location = new System.Drawing.Point(4, 22);
			this.fichaGenetico.Name = "fichaGenetico";
			this.fichaGenetico.Size = new System.Drawing.Size(384, 355);
			this.fichaGenetico.TabIndex = 1;
			this.fichaGenetico.Text = "Alg. Genético";
			// 
			// etiqMejores
			// 
			this.etiqMejores.Location = new System.Drawing.Point(40, 267);
			this.etiqMejores.Name = "etiqMejores";
			this.etiqMejores.Size = new System.Drawing.Size(160, 16);
			this.etiqMejores.TabIndex = 6;
			this.etiqMejores.Text = "Porcentaje de padres mejores";
			// 
			// txtMejores
			// 
			this.txtMejores.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtMejores.Location = new System.Drawing.Point(272, 264);
			this.txtMejores.Name = "txtMejores";
			this.txtMejores.Size = new System.Drawing.Size(72, 22);
			this.txtMejores.TabIndex = 7;
			this.txtMejores.Text = "";
			// 
			// etiqPadres
			// 
			this.etiqPadres.Location = new System.Drawing.Point(40, 227);
			this.etiqPadres.Name = "etiqPadres";
			this.etiqPadres.Size = new System.Drawing.Size(160, 16);
			this.etiqPadres.TabIndex = 4;
			this.etiqPadres.Text = "Porcentaje de padres";
			// 
			// txtPadres
			// 
			this.txtPadres.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPadres.Location = new System.Drawing.Point(272, 224);
			this.txtPadres.Name = "txtPadres";
			this.txtPadres.Size = new System.Drawing.Size(72, 22);
			this.txtPadres.TabIndex = 5;
			this.txtPadres.Text = "";
			// 
			// txtTam
			// 
			this.txtTam.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtTam.Location = new System.Drawing.Point(272, 24);
			this.txtTam.Name = "txtTam";
			this.txtTam.Size = new System.Drawing.Size(72, 22);
			this.txtTam.TabIndex = 3;
			this.txtTam.Text = "";
			// 
			// etiqTam
			// 
			this.etiqTam.Location = new System.Drawing.Point(40, 27);
			this.etiqTam.Name = "etiqTam";
			this.etiqTam.Size = new System.Drawing.Size(160, 16);
			this.etiqTam.TabIndex = 0;
			this.etiqTam.Text = "Tamaño de población inicial";
			// 
			// etiqIter
			// 
			this.etiqIter.Location = new System.Drawing.Point(40, 67);
			this.etiqIter.Name = "etiqIter";
			this.etiqIter.Size = new System.Drawing.Size(192, 16);
			this.etiqIter.TabIndex = 0;
			this.etiqIter.Text = "Número de iteraciones del algoritmo";
			// 
			// txtIter
			// 
			this.txtIter.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtIter.Location = new System.Drawing.Point(272, 64);
			this.txtIter.Name = "txtIter";
			this.txtIter.Size = new System.Drawing.Size(72, 22);
			this.txtIter.TabIndex = 3;
			this.txtIter.Text = "";
			// 
			// txtSel
			// 
			this.txtSel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSel.Location = new System.Drawing.Point(272, 104);
			this.txtSel.Name = "txtSel";
			this.txtSel.Size = new System.Drawing.Size(72, 22);
			this.txtSel.TabIndex = 3;
			this.txtSel.Text = "";
			// 
			// etiqCru
			// 
			this.etiqCru.Location = new System.Drawing.Point(40, 147);
			this.etiqCru.Name = "etiqCru";
			this.etiqCru.Size = new System.Drawing.Size(160, 16);
			this.etiqCru.TabIndex = 0;
			this.etiqCru.Text = "Probabilidad de cruce";
			// 
			// etiqSel
			// 
			this.etiqSel.Location = new System.Drawing.Point(40, 107);
			this.etiqSel.Name = "etiqSel";
			this.etiqSel.Size = new System.Drawing.Size(160, 16);
			this.etiqSel.TabIndex = 0;
			this.etiqSel.Text = "Probabilidad de selección";
			// 
			// txtCru
			// 
			this.txtCru.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCru.Location = new System.Drawing.Point(272, 144);
			this.txtCru.Name = "txtCru";
			this.txtCru.Size = new System.Drawing.Size(72, 22);
			this.txtCru.TabIndex = 3;
			this.txtCru.Text = "";
			// 
			// etiqMut
			// 
			this.etiqMut.Location = new System.Drawing.Point(40, 187);
			this.etiqMut.Name = "etiqMut";
			this.etiqMut.Size = new System.Drawing.Size(160, 16);
			this.etiqMut.TabIndex = 0;
			this.etiqMut.Text = "Probabilidad de mutación";
			// 
			// txtMut
			// 
			this.txtMut.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtMut.Location = new System.Drawing.Point(272, 184);
			this.txtMut.Name = "txtMut";
			this.txtMut.Size = new System.Drawing.Size(72, 22);
			this.txtMut.TabIndex = 3;
			this.txtMut.Text = "";
			// 
			// fichaImagenes
			// 
			this.fichaImagenes.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.btnEntrenamiento,
				this.etiqEntrenamiento,
				this.txtEntrenamiento,
				this.etiqAsim,
				this.txtAsim});
			this.fichaImagenes.Location = new System.Drawing.Point(4, 22);
			this.fichaImagenes.Name = "fichaImagenes";
			this.fichaImagenes.Size = new System.Drawing.Size(384, 355);
			this.fichaImagenes.TabIndex = 2;
			this.fichaImagenes.Text = "Imágenes";
			// 
			// btnEntrenamiento
			// 
			this.btnEntrenamiento.Location = new System.Drawing.Point(264, 80);
			this.btnEntrenamiento.Name = "btnEntrenamiento";
			this.btnEntrenamiento.Size = new System.Drawing.Size(80, 24);
			this.btnEntrenamiento.TabIndex = 8;
			this.btnEntrenamiento.Text = "Examinar...";
			this.btnEntrenamiento.Click += new System.EventHandler(this.btnEntrenamiento_Click);
			// 
			// etiqEntrenamiento
			// 
			this.etiqEntrenamiento.Location = new System.Drawing.Point(40, 84);
			this.etiqEntrenamiento.Name = "etiqEntrenamiento";
			this.etiqEntrenamiento.Size = new System.Drawing.Size(232, 16);
			this.etiqEntrenamiento.TabIndex = 6;
			this.etiqEntrenamiento.Text = "Directorio del conjunto de entrenamiento";
			// 
			// txtEntrenamiento
			// 
			this.txtEntrenamiento.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtEntrenamiento.Location = new System.Drawing.Point(40, 112);
			this.txtEntrenamiento.Name = "txtEntrenamiento";
			this.txtEntrenamiento.Size = new System.Drawing.Size(304, 22);
			this.txtEntrenamiento.TabIndex = 7;
			this.txtEntrenamiento.Text = "";
			// 
			// etiqAsim
			// 
			this.etiqAsim.Location = new System.Drawing.Point(40, 27);
			this.etiqAsim.Name = "etiqAsim";
			this.etiqAsim.Size = new System.Drawing.Size(160, 16);
			this.etiqAsim.TabIndex = 4;
			this.etiqAsim.Text = "Umbral de asimetría";
			// 
			// txtAsim
			// 
			this.txtAsim.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtAsim.Location = new System.Drawing.Point(272, 24);
			this.txtAsim.Name = "txtAsim";
			this.txtAsim.Size = new System.Drawing.Size(72, 22);
			this.txtAsim.TabIndex = 5;
			this.txtAsim.Text = "";
			// 
			// btnAceptar
			// 
			this.btnAceptar.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAceptar.Location = new System.Drawing.Point(168, 328);
			this.btnAceptar.Name = "btnAceptar";
			this.btnAceptar.Size = new System.Drawing.Size(96, 32);
			this.btnAceptar.TabIndex = 1;
			this.btnAceptar.Text = "&Aceptar";
			// 
			// btnCancelar
			// 
			this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancelar.Location = new System.Drawing.Point(280, 328);
			this.btnCancelar.Name = "btnCancelar";
			this.btnCancelar.Size = new System.Drawing.Size(96, 32);
			this.btnCancelar.TabIndex = 2;
			this.btnCancelar.Text = "&Cancelar";
			// 
			// dialogoDirectorio
			// 
			this.dialogoDirectorio.Description = "Seleccione el directorio con imágenes para extraer autocaras";
			this.dialogoDirectorio.ShowNewFolderButton = false;
			// 
			// VentanaOpciones
			// 
			this.AcceptButton = this.btnAceptar;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancelar;
			this.ClientSize = new System.Drawing.Size(392, 381);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.btnCancelar,
				this.btnAceptar,
				this.fichas});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VentanaOpciones";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Opciones";
			this.fichas.ResumeLayout(false);
			this.fichaPreProc.ResumeLayout(false);
			this.grpPesos.ResumeLayout(false);
			this.grpUmbrales.ResumeLayout(false);
			this.grpElemEstr.ResumeLayout(false);
			this.fichaGenetico.ResumeLayout(false);
			this.fichaImagenes.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the boxes with ToString, which formats floats in the current culture, the same
		/// culture that float.Parse in actualizaOpciones expects, so an unedited value survives a
		/// round trip.
		/// </summary>
		public void cargaOpciones() {
			// ficha PreProc
			// elemento estructural
			elemEstr11.Text = param.elemEstr11.ToString();
			elemEstr12.Text = param.elemEstr12.ToString();
			elemEstr13.Text = param.elemEstr13.ToString();
			elemEstr21.Text = param.elemEstr21.ToString();
			elemEstr22.Text = param.elemEstr22.ToString();
			elemEstr23.Text = param.elemEstr23.ToString();
			elemEstr31.Text = param.elemEstr31.ToString();
			elemEstr32.Text = param.elemEstr32.ToString();
			elemEstr33.Text = param.elemEstr33.ToString();
			// umbrales
			txtTl.Text = param.umbralTl.ToString();
			txtTv.Text = param.umbralTv.ToString();
			txtF1.Text = param.umbralF1.ToString();
			txtF2.Text = param.umbralF2.ToString();
			// pesos
			txtW11.Text = param.pesoW11.ToString();
			txtW12.Text = param.pesoW12.ToString();
			txtW21.Text = param.pesoW21.ToString();
			txtW22.Text = param.pesoW22.ToString();
			// ficha Genetico
			txtTam.Text = param.tamPobInic.ToString();
			txtIter.Text = param.iter.ToString();
			txtSel.Text = param.probSel.ToString();
			txtCru.Text = param.probCru.ToString();
			txtMut.Text = param.probMut.ToString();
			txtPadres.Text = param.porPadres.ToString();
			txtMejores.Text = param.porPadresMejores.ToString();
			// ficha Imagenes
			txtAsim.Text = param.umbralAs.ToString();
			txtEntrenamiento.Text = param.dirEntrenamiento.ToString();
		}

		/// <summary>
		/// Fields are written one by one in this order, so if any Parse throws FormatException or
		/// OverflowException, the fields before it already hold the new values and the rest keep
		/// the old ones.
		/// </summary>
		public void actualizaOpciones() {
			// ficha PreProc
			// elemento estructural
			param.elemEstr11 = byte.Parse(elemEstr11.Text);
			param.elemEstr12 = byte.Parse(elemEstr12.Text);
			param.elemEstr13 = byte.Parse(elemEstr13.Text);
			param.elemEstr21 = byte.Parse(elemEstr21.Text);
			param.elemEstr22 = byte.Parse(elemEstr22.Text);
			param.elemEstr23 = byte.Parse(elemEstr23.Text);
			param.elemEstr31 = byte.Parse(elemEstr31.Text);
			param.elemEstr32 = byte.Parse(elemEstr32.Text);
			param.elemEstr33 = byte.Parse(elemEstr33.Text);
			// umbrales
			param.umbralTl = byte.Parse(txtTl.Text);
			param.umbralTv = byte.Parse(txtTv.Text);
			param.umbralF1 = float.Parse(txtF1.Text);
			param.umbralF2 = float.Parse(txtF2.Text);
			// pesos
			param.pesoW11 = float.Parse(txtW11.Text);
			param.pesoW12 = float.Parse(txtW12.Text);
			param.pesoW21 = float.Parse(txtW21.Text);
			param.pesoW22 = float.Parse(txtW22.Text);
			// ficha Genetico
			param.tamPobInic = int.Parse(txtTam.Text);
			param.iter = int.Parse(txtIter.Text);
			param.probSel = float.Parse(txtSel.Text);
			param.probCru = float.Parse(txtCru.Text);
			param.probMut = float.Parse(txtMut.Text);
			param.porPadres = float.Parse(txtPadres.Text);
			param.porPadresMejores = float.Parse(txtMejores.Text);
			// ficha Imagenes
			param.umbralAs = float.Parse(txtAsim.Text);
			// The path is stored exactly as typed, with no check that the folder exists.
			param.dirEntrenamiento = txtEntrenamiento.Text;
		}

		/// <summary>
		/// Opens the folder picker, which has no new-folder button; only OK replaces the path, so
		/// cancelling keeps the previous text.
		/// </summary>
		private void btnEntrenamiento_Click(object sender, System.EventArgs e) {
			DialogResult dresult;
			dresult = dialogoDirectorio.ShowDialog(this);
			if (dresult == DialogResult.OK) {
				txtEntrenamiento.Text = dialogoDirectorio.SelectedPath;
			}
		}
	}
}
