using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace FaceDetector {
	public partial class Cara : ICara {
		#region Datos
		private const double INCLINACIONMAXIMA = Math.PI / 2;
		private IImagen imagen;		// Imagen global
		private Point p1, p2;		// Puntos correctos detectados por HMM
		private IImagen cara;		// Region de la cara en global
		private bool caraValida;	// Esta/no esta completa la cara en la imagen
		private int Hface;			// Dimensiones de la cara
		private int Deye;			// Distancia entre ojos
		private int Weye;			// Dimensiones de los ojos
		private int Heye;
		private double inclinacion;	// Inclinacion de la cara
		private Point posicion;		// Positcion en global de la cara
		private ArrayList rasgos;	// Rasgos faciales detectados
		private float valorFitness;	// Valor de Fitness de la cara [ PCA o FLD ]
		private float valorAsimetria; // Valor de Fitness de la cara [ Asimetria ]
		#endregion
		#region Constructores
		/// <summary>
		/// The two eye candidates may come in either order: p1 is kept as the left one. The face
		/// square starts Weye left of and Heye above the left eye.
		/// </summary>
		public Cara(Point ojo1, Point ojo2, IImagen imag) {
			imagen = imag;
			/* Ordena los ojos: p1 el izquierdo */
			p1 = (ojo1.X <= ojo2.X) ? ojo1 : ojo2;
			p2 = (ojo1.X <= ojo2.X) ? ojo2 : ojo1;
			/* Dimensiones de la cara */
			calcularDeye();
			calcularHface();
			calcularHeye();
			calcularWeye();
			calcularInclinacion();
			posicion = new Point(p1.X - Weye, p1.Y - Heye);
			valorFitness = Single.NegativeInfinity;
			rasgos = new ArrayList();
			/* Segmenta la cara */
			calcularCara();
		}
		#endregion
		#region Implementación de la interfaz ICara
		/// <summary>
		/// Scores the face by the inverse of its distance to the mean in face space, so a nearer
		/// match gives a larger value. The projector used is always AutoCaras.getInstance(), not
		/// the argument passed in.
		/// </summary>
		public float calcularValorFitness(IAutoCaras autocaras) {
			IAutoCaras ac;
			ac = AutoCaras.getInstance();
			// When the face is invalid or tilted beyond plus or minus INCLINACIONMAXIMA, the
			// stored valorFitness is returned unchanged, so a caller sees whatever value the field
			// held before.
			if (caraValida) {
				if ((inclinacion <= Cara.INCLINACIONMAXIMA) &&
					(inclinacion >= -Cara.INCLINACIONMAXIMA)) {
					/* Recorta la imagen desde (0,0) hasta (Hface, Hface) */
					IImagen caraRecortada = cara.extraeSubImagen(new Point(0, 0),
					  							new Point(this.Hface, this.Hface),
												true);
					/* Proyecta la cara */
					IList proyeccion = ac.calcularProyeccion(caraRecortada);
					/* Calcula el valor de fitness */
					valorFitness = (float)(1 / ac.distanciaConMedia(proyeccion));
				}
			}
			return valorFitness;
		}
		
		/// <summary>
		/// Asymmetry is only computed for a valid face; otherwise the previously stored value is
		/// returned.
		/// </summary>
		public float calcularValorAsimetría() {
			if (caraValida) {
				/* Salva la cara recortada */
				cara.getImage().Save(Path.Combine(Environment.GetFolderPath(
					Environment.SpecialFolder.ApplicationData), "caraRecortada.jpg"));
				/* Calcula el valor de la asimetria */
				valorAsimetria = (float)cara.calcularAsimetria();
			}
			return valorAsimetria;
		}

		/// <summary>
		/// Returns 0 on success. Otherwise it returns the code of the first step that failed: 1 for
		/// eyes, 2 for nose, 3 for lips and 5 for the nostril X position. An invalid face returns 1
		/// and leaves rasgos empty.
		/// </summary>
		public int obtenerRasgosFaciales() {
			int regionCorrecta = 1;
			rasgos = new ArrayList();
			
			if (caraValida) {
				/* Extrae las regiones de ojos, nariz y labios */
				IImagen regOjos, regNariz, regLabios;
				// The eight points are filled in pairs: brows 0-1, eyes 2-3, nostrils 4-5 and
				// mouth corners 6-7. The X pass and the global pass index these slots directly, so
				// the Y pass must add all eight first.
				ArrayList coordenadas = new ArrayList(8);
				regOjos = obtenerRegionOjos();
				regNariz = obtenerRegionNariz();
				regLabios = obtenerRegionLabios();
				/* Procesa cada región para extraer los rasgos faciales */
				/* Calcula las coordenadas Y de los rasgos faciales */
				regionCorrecta = obtenerCoordenadasY(regOjos, regNariz, regLabios,
					coordenadas);
				/* Calcula las coordenadas X de los rasgos faciales */
				if (regionCorrecta == 0)
					regionCorrecta = obtenerCoordenadasX(regOjos, regNariz, regLabios,
					coordenadas);
				/* Calcula las cordenadas globales */
				if (regionCorrecta == 0)
					obtenerCoordenadasGlobales(coordenadas);
			}
			return regionCorrecta;
		}

		public void dibujarCara() {
			/* Dibuja los rasgos faciales */
			for (int i = 0; i < rasgos.Count; i++) {
				((IRasgoFacial)rasgos[i]).dibujar(this.imagen);
			}
			/* Dibuja la cara */
			imagen.dibujaRectangulo(posicion, new Point(posicion.X + Hface, posicion.Y + Hface));
			/* Guarda la cara */
			imagen.getImage().Save(Path.Combine(Environment.GetFolderPath(
				Environment.SpecialFolder.ApplicationData), "salida.jpg"));
		}
		#endregion
		#region Métodos locales
		#region Cálculo de las dimensiones y coordenadas de la cara
		private void calcularDeye(){
			// The Euclidean distance is truncated to an int. For example, points (10,20) and
			// (40,60) give 50.
			Deye = (int)Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
		}
		
		private void calcularHface(){
			// The face is a square 1.8 times the eye distance. Deye 50 gives Hface 90.
			Hface = (int)Math.Ceiling(1.8 * Deye);
		}
		
		private void calcularHeye(){
			// Hface / 5 is integer division, so Ceiling has no effect. Hface 93 gives 18, not 19.
			Heye = (int)Math.Ceiling((double)(Hface / 5));
		}
		
		private void calcularWeye(){
			Weye = (int)Math.Ceiling(0.225 * Hface);
		}
		
		/// <summary>
		/// Tilt is measured in radians, with image Y flipped so that upward counts as positive. A
		/// vertical pair is treated as maximum tilt.
		/// </summary>
		private void calcularInclinacion(){
			int distY = p2.Y - p1.Y;
			int distX = p2.X - p1.X;
			if (distX == 0){ //Importante para evitar la excepcion de DIVISION POR CERO
				inclinacion = Cara.INCLINACIONMAXIMA;
				return;
			}
			// Atan keeps the result in (-pi/2, pi/2), so the check against INCLINACIONMAXIMA only
			// excludes the case where distX is zero.
			inclinacion = Math.Atan((double)(-distY) / (double)distX);
		}
		
		/// <summary>
		/// Validity is checked only at the top-left and bottom-right corners. The crop is extracted
		/// only when both lie inside the image.
		/// </summary>
		private void calcularCara() {
			/* Altura Y maxima y anchura X maxima de cara en imagen global */
			int maxX = posicion.X + Hface;
			int maxY = posicion.Y + Hface;
			Point pEsqInfDerecha = new Point(maxX, maxY);
			/* Comprobacion de si el area determinada por cara es/no correcta */
			caraValida = esPuntoCorrecto(this.posicion) && esPuntoCorrecto(pEsqInfDerecha);
			/* Si la cara es correcta la segmenta */
			if (caraValida) {
				cara = imagen.extraeSubImagen(this.posicion,
		                          				pEsqInfDerecha, false);
				cara.getImage().Save(Path.Combine(Environment.GetFolderPath(
					Environment.SpecialFolder.ApplicationData), "caraRecortada.jpg"));
			}
		}
		
		private bool esPuntoCorrecto(Point p) {
			Image img = imagen.getImage();
			return (p.X >= 0 && p.X < img.Width && p.Y >= 0 && p.Y < img.Height);
		}
		
		private IImagen obtenerRegionOjos() {
			IImagen ojos;
			Point pEsqSupIzq, pEsqInfDer;
			int X, Y;
			// Hface / 3 is integer division, so Ceiling rounds nothing. Hface 90 gives 30. The
			// same holds in every region method below.
			int tercio = (int)Math.Ceiling((double)(Hface / 3));

			/* Determina las coordenadas de la región */
			X = (int)Math.Ceiling(0.12 * tercio);
			Y = 0;
			pEsqSupIzq = new Point(X, Y);

			X = this.Hface - (int)Math.Ceiling(0.12 * tercio);
			Y = tercio;
			pEsqInfDer = new Point(X, Y);

			/* Segmenta la región */
			ojos = cara.extraeSubImagen(pEsqSupIzq, pEsqInfDer, false);
			/* Salva la región */
			ojos.getImage().Save(Path.Combine(Environment.GetFolderPath(
				Environment.SpecialFolder.ApplicationData), "ojos.jpg"));

			return ojos;
		}
		
		private IImagen obtenerRegionNariz() {
			IImagen nariz;
			Point pEsqSupIzq, pEsqInfDer;
			int X, Y;
			int tercio = (int)Math.Ceiling((double)(Hface / 3));

			/* Determina las coordenadas de la región */
			X = p1.X - posicion.X;
			Y = tercio + 1;
			pEsqSupIzq = new Point(X, Y);

			X = p2.X - posicion.X;
			Y = 2 * tercio;
			pEsqInfDer = new Point(X, Y);

			/* Segmenta la región */
			nariz = cara.extraeSubImagen(pEsqSupIzq, pEsqInfDer, false);
			/* Salva la región */
			nariz.getImage().Save(Path.Combine(Environment.GetFolderPath(
				Environment.SpecialFolder.ApplicationData), "nariz.jpg"));

			return nariz;
		}
		
		private IImagen obtenerRegionLabios() {
			IImagen labios;
			Point pEsqSupIzq, pEsqInfDer;
			int X, Y;
			int tercio = (int)Math.Ceiling((double)(Hface / 3));

			/* Determina las coordenadas de la región */
			X = (int)Math.Ceiling(0.12 * tercio + tercio/3);
			Y = 2 * tercio + 1;
			pEsqSupIzq = new Point(X, Y);

			X = this.Hface - (int)Math.Ceiling(0.12 * tercio + tercio/3);
			Y = 3 * tercio;
			pEsqInfDer = new Point(X, Y);

			/* Segmenta la región */
			labios = cara.extraeSubImagen(pEsqSupIzq, pEsqInfDer, false);
			/* Salva la región */
			labios.getImage().Save(Path.Combine(Environment.GetFolderPath(
				Environment.SpecialFolder.ApplicationData), "labios.jpg"));

			return labios;
		}
		#endregion

		#region Rasgos faciales - coordenadas Y
		/// <summary>
		/// The three steps run in order and stop at the first nonzero code, so puntos only receives
		/// pairs for regions that succeeded.
		/// </summary>
		private int obtenerCoordenadasY(IImagen reg1, IImagen reg2, IImagen reg3,
			ArrayList puntos) {
			int regionCorrecta;
			
			regionCorrecta = obtenerCoordenadasYReg1(reg1, puntos);
			if (regionCorrecta == 0) {
				regionCorrecta = obtenerCoordenadasYReg2(reg2, puntos);
				if (regionCorrecta == 0) {
					regionCorrecta = obtenerCoordenadasYReg3(reg3, puntos);
				}
			}
			return regionCorrecta;
		}
		
		/// <summary>
		/// X is only computed for the nose and the lips. The eye and brow slots keep X 0 until the
		/// global pass.
		/// </summary>
		private int obtenerCoordenadasX(IImagen reg1, IImagen reg2, IImagen reg3,
			ArrayList puntos) {
			int regionCorrecta;
			regionCorrecta = obtenerCoordenadasXReg2(reg2, puntos);
			if (regionCorrecta == 0) {
				regionCorrecta = obtenerCoordenadasXReg3(reg3, puntos); 
			}
			return regionCorrecta;
		}
		
		/* Obtiene las coordenadas Y de las cejas y ojos, guardándolas en el array
		 * de puntos */
		private int obtenerCoordenadasYReg1(IImagen reg1, ArrayList puntos) {
			IList proyY = reg1.proyeccionGrisY(); // Proyección de la región1
			int regionCorrecta = 1;

			/* Determina el mínimo en la primera mitad de la proyección */
			int mitad = proyY.Count/2;
			int i;
			IList primeraMitad = new ArrayList();
			for (i = 0; i < mitad; i++) {
				primeraMitad.Add(proyY[i]);
			}
			int minimo = this.minimo(primeraMitad);
			/* Si el mínimo está en la zona correcta, comprueba el segundo mínimo */
			if ((minimo > (mitad/3))) {
				regionCorrecta = 0;
				/* Calculamos las coordenadas del rasgo facial para la i*/
				Point i_coord = new Point(0, minimo); // Mínimo, ceja i
				puntos.Add(i_coord);
        		
				puntos.Add(i_coord);  // Ojo i
			}

			/* Intenta encontrar los puntos por el otro lado */
			if (regionCorrecta == 0) {
				regionCorrecta = 1;
				/* Obtiene la segunda mitad de la proyección */
				IList segundaMitad = new ArrayList();
				for (i = mitad; i < proyY.Count; i++) {
					segundaMitad.Add(proyY[i]);
				}
				int minimo2 = this.minimo(segundaMitad);
				/* Encuentra el mínimo */
				if ((minimo2 < mitad/2)) {
					regionCorrecta = 0;
					minimo2 += mitad;
					/* Calculamos las coordenadas del rasgo facial para la i*/
					Point i_coord = new Point(0, minimo2); // Mínimo, ceja i
					puntos.Add(i_coord); // Ojo i
					puntos.Add(i_coord);
				}
			}

			return regionCorrecta;
		}

		/// <summary>
		/// The darkest row must lie below the top third of the band to count as the nostrils.
		/// </summary>
		private int obtenerCoordenadasYReg2(IImagen reg2, ArrayList puntos) {
			IList proyY = reg2.proyeccionGrisY(); // Proyección de la región
			int regionCorrecta = 2;

			/* Busca la fosa nasal (mínimos relativos) */
			int minimo2 = this.minimo(proyY);

			/* Comprueba si esta en la zona correcta */
			if (minimo2 > (proyY.Count/3)) {
				regionCorrecta = 0;
				/* Calculamos las coordenadas del rasgo facial para la i*/
				Point i_coord = new Point(0, minimo2); // Orificios nasales
				puntos.Add(i_coord); // Narize
				puntos.Add(i_coord);
			}

			return regionCorrecta;
		}

		/// <summary>
		/// The darkest row must lie below the top quarter of the band to count as the lip line.
		/// </summary>
		private int obtenerCoordenadasYReg3(IImagen reg3 , ArrayList puntos) {
			IList proyY = reg3.proyeccionGrisY(); // Proyección de la región
			int regionCorrecta = 3;

			/* Busca la línea de los labios (mínimo) */
			int minimo3 = this.minimo(proyY);

			/* Comprueba si esta en la zona correcta */
			if (minimo3 > (proyY.Count/4)) {
				/* Comprobara la coordenada X de las comisuras de los labios*/
				regionCorrecta = 0;
				Point i_coord = new Point(0, minimo3); // Comisura de los labios
				puntos.Add(i_coord);
				puntos.Add(i_coord);
			}

			return regionCorrecta;
		}
		#endregion
		#region Rasgos faciales - coordenadas X
		private int obtenerCoordenadasXReg1(IImagen reg1, ArrayList puntos) {
			// De momento no se calculan las coordenadas X de la región 1
			return 0;
		}
		
		private int obtenerCoordenadasXReg2(IImagen reg2, ArrayList puntos) {
			IList proyX = reg2.proyeccionGrisX(); // Proyección de la región
			int regionCorrecta = 5;

			/* Determina el mínimo en la primera mitad de la proyección */
			int mitad = proyX.Count/2;
			IList primeraMitad = new ArrayList();
			for (int i = 0; i < mitad; i++) {
				primeraMitad.Add(proyX[i]);
			}
			int minimo = this.minimo(primeraMitad);
			/* Si el mínimo está en la zona correcta, comprueba el segundo mínimo */
			if ((minimo > (mitad/2))) {
				regionCorrecta = 0;
        		
				/* Modifica las coordenadas */
				Point i_coord = (Point)puntos[4];
				i_coord.X = minimo; // Orificio nasal izquierdo
			    puntos[4] = i_coord;
			}
			
			/* Intenta encontrar los puntos por el otro lado, solo para la nariz */
			if (regionCorrecta == 0) {
				regionCorrecta = 5;
				/* Obtiene la segunda mitad de la proyección */
				IList segundaMitad = new ArrayList();
				for (int i = mitad; i < proyX.Count; i++) {
					segundaMitad.Add(proyX[i]);
				}
				int minimo2 = this.minimo(segundaMitad);
				/* Encuentra el mínimo */
				if ((minimo2 < mitad/2)) {
					regionCorrecta = 0;
					minimo2 += mitad;
        	
					/* Modifica las coordenadas */
					Point i_coord = (Point)puntos[5];
					i_coord.X = minimo2; // Orificio nasal derecho
					puntos[5] = i_coord;
				}
			}
			
			return regionCorrecta;
		}
		
		/// <summary>
		/// This always returns 0. The lip X positions it computes are not written into puntos.
		/// </summary>
		private int obtenerCoordenadasXReg3(IImagen reg3, ArrayList puntos) {
			
			IList proyX = reg3.proyeccionGrisX(); // Proyección de la región
			int regionCorrecta = 6;
			int mitad = proyX.Count / 2;
			int i;
			IList primeraMitad = new ArrayList();
			for (i = 0; i < mitad; i++) {
				primeraMitad.Add(proyX[i]);
			}
			int minimo = this.minimo(primeraMitad);
			int maximo = this.maximo(primeraMitad);
				
			/* Obtiene coordenadas X de inicio y final del labio */
			int xc1 = this.obtenerXpReg3(1);
			regionCorrecta = 0;
			
			/* Intenta encontrar los puntos por el otro lado, sólo para los labios */
			if (regionCorrecta == 0) {
				regionCorrecta = 1;
				/* Obtiene la segunda mitad de la proyección */
				IList segundaMitad = new ArrayList();
				for (i = mitad; i < proyX.Count; i++) {
					segundaMitad.Add(proyX[i]);
				}
				minimo = this.minimo(segundaMitad);
				maximo = this.maximo(segundaMitad);
				int xc2 = this.obtenerXpReg3(2);
				regionCorrecta = 0;
			}
			return regionCorrecta;
		}
		
		/// <summary>
		/// Returns the X of eye n (1 or 2) relative to the lip band's left edge. It subtracts the
		/// face origin and the band margin X3.
		/// </summary>
		private int obtenerXpReg3(int n) {
			int xp;
    		
			/* Posiciones ajustadas a ojos */
			int tercio = (int)Math.Ceiling((double)(Hface / 3));
			int X3 = (int)Math.Ceiling(0.12 * tercio + tercio/3);
			if (n == 1) {
				xp = p1.X;
			} else {
				xp = p2.X;
			}
			xp = xp - posicion.X - X3;
			
			return xp;
		}
		#endregion
		
		/// <summary>
		/// Returns the index of the first smallest value. An empty list returns Int32.MaxValue,
		/// which then fails every zone check.
		/// </summary>
		private int minimo(IList proyeccion) {
			int valor;
			int minimoV = Int32.MaxValue;
			int posMin = Int32.MaxValue;
			int n = proyeccion.Count;
			for (int i = 0; i < n; i++) {
				valor = (int)proyeccion[i];
				if (valor < minimoV) {
					minimoV = valor;
					posMin = i;
				}
			}
			return posMin;
		}
		
		/// <summary>
		/// Returns the index of the first largest value. An empty list returns Int32.MinValue.
		/// </summary>
		private int maximo(IList proyeccion) {
			int valor;
			int maximoV = Int32.MinValue;
			int posMax = Int32.MinValue;
			int n = proyeccion.Count;
			for (int i = 0; i < n; i++) {
				valor = (int)proyeccion[i];
				if (valor > maximoV) {
					maximoV = valor;
					posMax = i;
				}
			}
			return posMax;
		}
		
		/// <summary>
		/// Converts local results to image coordinates and fills rasgos in a fixed order: brow,
		/// brow, eye, eye, nostril, nostril, corner, corner.
		/// </summary>
		private void obtenerCoordenadasGlobales(ArrayList puntos) {
			int tercio = (int)Math.Ceiling((double)(this.Hface / 3));
			int Ycoord, Xcoord;

			/* Coordenadas de la región de los ojos */
			Point PCej1 = (Point)puntos[0];
			Point PCej2 = (Point)puntos[1];
			
      		Point P1 = (Point)puntos[2];
			Point P2 = (Point)puntos[3];

			// rs is the gap from brow to eye within the band. Because each pair stores one point
			// twice, this is 0 when only one eye search added points.
			int rs = P1.Y - PCej1.Y;
    		         
			PCej1.Y = this.p1.Y - rs;
			PCej1.X = this.p1.X;
			this.rasgos.Add(new Ceja(PCej1));
			
			PCej2.Y = this.p2.Y - rs;
			PCej2.X = this.p2.X;
			this.rasgos.Add(new Ceja(PCej2));
			
			P1.Y = this.p1.Y;
			P1.X = this.p1.X;
			this.rasgos.Add(new Ojo(P1));

			P2.Y = this.p2.Y;
			P2.X = this.p2.X;
			this.rasgos.Add(new Ojo(P2));
	
			Point PF1 = (Point)puntos[4];
			Point PF2 = (Point)puntos[5];

			// Nostril offsets are shifted by the top of the middle third and by the left eye X,
			// which is the band's global left edge.
			Ycoord = tercio + this.posicion.Y;
			Xcoord = this.p1.X;
			PF1.X = PF1.X + Xcoord;
			PF1.Y = PF1.Y + Ycoord;	
			rasgos.Add(new OrificioNasal(PF1));

			PF2.X = PF2.X + Xcoord;
			PF2.Y = PF2.Y + Ycoord;
			rasgos.Add(new OrificioNasal(PF2));

			Point PC1 = (Point)puntos[6];
			Point PC2 = (Point)puntos[7];
			
			// The lip Y is shifted by the top of the lower third. The corner X is taken from the
			// eye X positions, not from the lip projection.
			Ycoord = 2 * tercio + this.posicion.Y;
			PC1.X = this.p1.X;
			PC1.Y = PC1.Y + Ycoord;
			rasgos.Add(new Comisura(PC1));
    		
			PC2.X = this.p2.X;
			PC2.Y = PC2.Y + Ycoord;
			rasgos.Add(new Comisura(PC2));
    
		}
		#endregion
	}
}
