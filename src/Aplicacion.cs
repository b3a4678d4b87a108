/*
 * Runs a loaded image through a fixed series of stages, each kept in its own IImagen field and
 * shown in VentanaPrincipal: grayscale, valley extraction, region and candidate selection, a
 * generation loop over an IPoblacion, and then filtering and drawing of the ICara results. The
 * field actual records the last finished stage. ejecutar runs every remaining stage in enum order,
 * while pasoAdelante runs only one. iniciarProceso resets the state for a new file. Both run paths
 * stop with an error box until calculaAutoCaras has trained the AutoCaras singleton.
 */
using System;
using System.Drawing;
using System.Collections;

namespace FaceDetector
{
	public class Aplicacion : IAplicacion
	{
		/// <summary>
		/// The declared order matters: the goto chain in ejecutar walks these phases from the
		/// current one to Caras.
		/// </summary>
		public enum Fase {Carga, Gris, Valle, Region, Candidato, Genetico, Caras, Fin};
		private IImagen origen;
		private IImagen gris;
		private IImagen  valles;
		private IImagen	 regiones;
		private IImagen	 candidatos;
		private IImagen	 final;
		private String fichero;
		private VentanaPrincipal vent;
		private VentanaOpciones opc;
		private IPoblacion cromosomas;
		private IList caras;
		private IList ojosIniciales;
		private IOpciones param;
		/// <summary>
		/// Holds the last finished stage, so it selects which step runs next.
		/// </summary>
		private Fase actual;
		/// <summary>
		/// Counts the generations run so far; it is compared against param.iter.
		/// </summary>
		private int iteracion;

		public Aplicacion()
		{
			vent = new VentanaPrincipal(this);
			opc = new VentanaOpciones();
			param = Opciones.getInstance();
			// Clearing these makes the mostrar methods show nothing until their stage has run.
			origen = gris = valles = regiones = candidatos = null;
			actual = Fase.Carga;
			iteracion = 0;
			opc.cargaOpciones();
			vent.Show();
		}

		public void cargarImagen()
		{
			// fichero is filled through out, and the image is loaded only when the dialog reports
			// success.
			if (vent.mostrarDialogoAbrir(out fichero))
				this.iniciarProceso();

		}

		public void iniciarProceso()
		{
			origen = new Imagen();
			// Clearing the later stages together with actual and iteracion stops a new image from
			// showing results left over from the previous file.
			gris = valles = regiones = candidatos = final = null;
			actual = Fase.Carga;
			iteracion = 0;
			vent.setIter(iteracion);
			vent.setCaras(0);
			vent.setCandidatos(0);

			origen.cargar(this.fichero);
			// The population is built on the new origen, so any earlier generations are discarded.
			cromosomas = new Poblacion(origen);
			vent.borraContenido();
			vent.Text = "FaceDetector v0.1 - [" + fichero + "]";
			vent.mostrarImagen(origen.getImage(), Fase.Carga);
			vent.agregaLinea("Imagen cargada");

			vent.habilitaEjecucion();
		}

		/// <summary>
		/// Punto de entrada principal de la aplicación.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			new Aplicacion();
			System.Windows.Forms.Application.Run();
		}

		public void mostrarOpciones()
		{
			System.Windows.Forms.DialogResult result = opc.ShowDialog(vent);

			if (result == System.Windows.Forms.DialogResult.OK)
				opc.actualizaOpciones();
			else opc.cargaOpciones();
		}

		private void pasarAGrises()
		{
			gris = origen.copiar();
			gris.pasarAGrises();

			vent.agregaLinea("Conversión a grises de la imagen");
			vent.mostrarImagen(gris.getImage(), Fase.Gris);
			actual = Fase.Gris;
			System.Windows.Forms.Application.DoEvents();
		}

		private void extraerValles()
		{
			// gris is copied and not changed, because seleccionaRegiones and seleccionaCandidatos
			// read it later as a reference.
			valles = gris.copiar();
			valles.cierre();
			valles.restar(gris);

			vent.agregaLinea("Extracción de zonas de valle");
			vent.mostrarImagen(valles.getImage(), Fase.Valle);
			actual = Fase.Valle;
			System.Windows.Forms.Application.DoEvents();
		}

		private void seleccionarRegiones()
		{
			regiones = valles.copiar();
			regiones.seleccionaRegiones(gris);

			vent.agregaLinea("Selección de regiones de posibles ojos");
			vent.mostrarImagen(regiones.getImage(), Fase.Region);
			actual = Fase.Region;
			System.Windows.Forms.Application.DoEvents();
		}

		private void seleccionarCandidatos()
		{
			// The candidates start from a copy of valles, not regiones; regiones is only passed in
			// as an argument.
			candidatos = valles.copiar();
			ojosIniciales = candidatos.seleccionaCandidatos(gris, regiones);

			vent.agregaLinea("Selección de candidatos de las regiones");
			vent.mostrarImagen(candidatos.getImage(), Fase.Candidato);
			vent.setCandidatos(ojosIniciales.Count);
			actual = Fase.Candidato;

			System.Windows.Forms.Application.DoEvents();
		}

		private void algGenetico()
		{
			// The population is set up only while no generation has run. If pasoAdelante has
			// already advanced, for example to iteracion 3 with param.iter 50, the loop runs the
			// remaining 47.
			if (iteracion == 0)
			{
				cromosomas.inicia(ojosIniciales);
				cromosomas.evalua();
				vent.setIter(iteracion);
			}

			while (iteracion < param.iter)
			{
				pasoAlgGenetico();

				iteracion++;
				vent.setIter(iteracion);
			}

			actual = Fase.Genetico;
		}

		private void pasoAlgGenetico()
		{
			IPoblacion hijos;

			// The parents are drawn from cromosomas. The children are crossed, mutated and scored
			// before seleccionaMejores merges them back.
			hijos = cromosomas.seleccionaPadres();
			hijos.cruza();
			hijos.muta();
			hijos.evalua();

			cromosomas.seleccionaMejores(hijos);
			vent.agregaLinea("Poblacion numero " + iteracion + cromosomas.ToString());

			// DoEvents keeps the window responsive during the long loop; ejecutar turns the run's
			// controls off meanwhile, so a click does not start it again.
			System.Windows.Forms.Application.DoEvents();
		}

		private void dibujarCaras()
		{
			ICara cara;
			int tamCaras = caras.Count;

			// Each face that passed obtenerCaras is drawn, and its asymmetry value is printed to
			// the console.
			for (int i = 0; i < tamCaras; i++)
			{
				cara = caras[i] as ICara;
				cara.dibujarCara();
				Console.WriteLine(cara.calcularValorAsimetría());
			}

			vent.mostrarImagen(origen.getImage(), Fase.Fin);
			actual = Fase.Fin;

			System.Windows.Forms.Application.DoEvents();
		}

		public void ejecutar()
		{
			if (!AutoCaras.getInstance().estaEntrenado())
			{
                System.Windows.Forms.MessageBox.Show("Autocaras no calculadas aun!!",
                                "Ejecución fallida", System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// Execution stays disabled for the whole run. Only the Fin branch returns without
			// enabling it again.
			vent.deshabilitaEjecucion();
			// Each case falls through with goto case into the next phase. A run started at
			// Candidato, for example, goes straight to the generation loop and skips the earlier
			// image stages.
			switch (actual)
			{
				case Fase.Carga:
                    pasarAGrises();
					goto case Fase.Gris;
				case Fase.Gris:
					extraerValles();
					goto case Fase.Valle;
				case Fase.Valle:
					seleccionarRegiones();
					goto case Fase.Region;
				case Fase.Region:
					seleccionarCandidatos();
					goto case Fase.Candidato;
				case Fase.Candidato:
					algGenetico();
					goto case Fase.Genetico;
				case Fase.Genetico:
                    obtenerCaras();
					goto case Fase.Caras;
				case Fase.Caras:
					vent.setCaras(caras.Count);
					dibujarCaras();
					break;
				case Fase.Fin:
					vent.agregaLinea("Algoritmo ya finalizado");
					vent.deshabilitaEjecucion();
					return;
				default:
					throw new ApplicationException("Error en la ejecución del algoritmo");
			}
			vent.habilitaEjecucion();
		}

		public void pasoAdelante()
		{
			if (!AutoCaras.getInstance().estaEntrenado())
			{
                System.Windows.Forms.MessageBox.Show("Autocaras no calculadas aun!!",
                    "Ejecución fallida", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}

			// Only one phase advances per call. The Region case also seeds and scores the
			// population, which ejecutar does at the start of algGenetico.
			switch (actual)
			{
				case Fase.Carga:
					pasarAGrises();
					break;
				case Fase.Gris:
					extraerValles();
					break;
				case Fase.Valle:
					seleccionarRegiones();
					break;
				case Fase.Region:
					seleccionarCandidatos();
					cromosomas.inicia(ojosIniciales);
					cromosomas.evalua();
					vent.setIter(iteracion);
					break;
				case Fase.Candidato:
					pasoAlgGenetico();
					iteracion++;
					vent.setIter(iteracion);
					// The phase stays at Candidato for one call per generation. With param.iter at
					// 3, three calls are needed before obtenerCaras becomes reachable.
					if (iteracion >= param.iter)
						actual = Fase.Genetico;
					break;
				case Fase.Genetico:
                    obtenerCaras();
					break;
				case Fase.Caras:
					vent.setCaras(caras.Count);
					dibujarCaras();
					break;
				case Fase.Fin:
					vent.agregaLinea("Algoritmo ya finalizado");
					vent.deshabilitaEjecucion();
					return;
				default:
					throw new ApplicationException("Error en la ejecución del algoritmo");
			}
		}

		public void mostrarOriginal()
		{
			if (origen != null)
				vent.mostrarImagen(origen.getImage(), Fase.Carga);
		}

		public void mostrarGris()
		{
			if (gris != null)
				vent.mostrarImagen(gris.getImage(), Fase.Gris);
		}

		public void mostrarValle()
		{
			if (valles != null)
				vent.mostrarImagen(valles.getImage(), Fase.Valle);
		}

		public void mostrarRegiones()
		{
			if (regiones != null)
				vent.mostrarImagen(regiones.getImage(), Fase.Region);
		}

		public void mostrarCandidatos()
		{
			if (candidatos != null)
				vent.mostrarImagen(candidatos.getImage(), Fase.Candidato);
		}

		public void mostrarCaras()
		{
			// Faces have no image of their own, so the original image is shown again under the
			// Genetico phase.
			if (origen != null)
				vent.mostrarImagen(origen.getImage(), Fase.Genetico);
		}

		public void calculaAutoCaras()
		{
			IList cjtoEntrenamiento = new ArrayList();
			IAutoCaras autoCaras = AutoCaras.getInstance();
			// Only .jpg files directly in dirEntrenamiento are read.
			String[] ficheros = System.IO.Directory.GetFiles(
                    param.dirEntrenamiento, "*.jpg");

			foreach (String f in ficheros)
			{
				// Each sample is scaled to 28 wide by 31 high, which gives 868 pixels per face.
				// The loaded file image is disposed once the resized Bitmap copy exists.
				using (Image muestra = Image.FromFile(f))
					cjtoEntrenamiento.Add(new Bitmap(muestra, new Size(28,31)));
			}

			autoCaras.entrenarAutoCaras(cjtoEntrenamiento);
			vent.agregaLinea("Autocaras calculadas");
		}

        private void obtenerCaras()
		{
			caras = cromosomas.getIndividuos();
			int tam = caras.Count - 1;
            ICara cara;

			// The loop walks backwards so that RemoveAt only shifts entries that have already been
			// checked. With 4 faces, removing index 2 leaves indices 0 and 1 in place for the next
			// steps.
			for (int i = tam; i >= 0; i--)
			{
                cara = caras[i] as ICara;
				// A face is dropped when its asymmetry exceeds umbralAs or when
				// obtenerRasgosFaciales returns anything other than 0.
				if (cara.calcularValorAsimetría() > param.umbralAs)
					caras.RemoveAt(i);
				else if (cara.obtenerRasgosFaciales() != 0)
					caras.RemoveAt(i);
			}
			
			actual = Fase.Caras;
		}
	}
}
