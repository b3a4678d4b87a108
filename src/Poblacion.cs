using System;
using System.Collections;
using System.Drawing;

namespace FaceDetector {
	public class Poblacion : IPoblacion {
		private ArrayList cromosomas;		// Cromosomas de la población
		private static IOpciones param;		// Parametros de configuración
		private static IList bufferCandidatos;	// Caras candidatas
		private static IImagen imagen;		// Imagen en la que se buscan caras

		#region Constructores
		public Poblacion(IImagen imag) {
			/* Obiene los parámetros de configuración */
			param = Opciones.getInstance();
			/* Crea la población */
			cromosomas = new ArrayList(param.tamPobInic);
			/* Guarda la imagen */
			imagen = imag;
		}
		#endregion
		#region Implementación de IPoblacion
		public void inicia(IList candidatos) {			
			/* Guarda los candidatos para poder evaluar */
			bufferCandidatos = candidatos;
			/* Obtiene el número total de candidatos */
			int T = candidatos.Count;
			int ind1, ind2;	// Primero y segundo ind aleatorios
			
			int i = 0;
			/* Obtiene probabilidades */
			Probabilidad prob = new Probabilidad();
			
			Random aleatorios = new Random();
			/* Genera (tamPobInic) cromosomas; con menos de dos candidatos no hay parejas */
			while((i < param.tamPobInic) && (T > 1)) {
				/* Genera ind1 e ind2 de forma aleatoria */
				ind1 = aleatorios.Next(T);
				ind2 = aleatorios.Next(T);

				/* Comprueba que ind1 != ind2 y -> se selecciona el cromosoma */
				if ((ind1 != ind2) && (prob.getNew() <= param.probSel)) {
					/* Crea el cromosoma */
					ICromosoma c = new Cromosoma(ind1, ind2, T);
					/* Añade el cromosoma a la población */
					cromosomas.Add(c);
					i++;
				}
			}
		}

		/// <summary>
		/// Crosses pairs in place, because pTemp shares the Cromosoma objects. Index ind1 is always
		/// 0, since removing used pairs moves the next untouched chromosome to the front.
		/// </summary>
		public void cruza() {
			Random aleatorios = new Random();
			
			int total = cromosomas.Count;			// Total cromosomas
			int numCrom = (int)Math.Floor((float)total/2);	// Cruzas [total/2]
			ArrayList pTemp = (ArrayList)cromosomas.Clone();// Copia temporal

			/* Selecciona aleatoriamente las parejas que se van a cruzar */
			for(int i = 0; i < numCrom; i++) {
				/* Genera los indices de los cromosomas que se van a cruzar */
				int ind1 = 0;
				int ind2 = aleatorios.Next(total);
				while(ind1 == ind2) {
					ind2 = aleatorios.Next(total);
				}

				/* Selecciona los cromosomas (Evita usar los cromosomas indexados) */
				ICromosoma p1 = (ICromosoma)pTemp[ind1];
				ICromosoma p2 = (ICromosoma)pTemp[ind2];

				/* Calcula limites de corte */
				int limite = p1.getLongitud() + 1;
				int lim1 = aleatorios.Next(limite);
				int lim2 = aleatorios.Next(limite);
				while(lim1 == lim2) {
					lim2 = aleatorios.Next(limite);
				}

				/* Corta y cruza */
				p1.cruza(p2, lim1, lim2);
				
				/* Elimina los padres del vector temporal */
				pTemp.RemoveAt(ind2);
				pTemp.RemoveAt(ind1);
				total = total - 2;
			}
		}
		/* Mutación */
		public void muta() {
			int total = cromosomas.Count; // Total cromosomas
			Probabilidad prob = new Probabilidad();

			for (int i = 0; i < total; i++) {
				/* Obtiene probabilidad de mutar el cromosoma */
				if (prob.getNew() < param.probMut) {
					/* Selecciona el cromosoma */
					ICromosoma c = (ICromosoma)cromosomas[i];
					/* Muta */
					c.muta();
				}
			}
		}

		public void evalua() {
			/* Evalua la población */
			int total = cromosomas.Count;
			
			for (int i = 0; i < total; i++) {
				ICromosoma c = (ICromosoma) cromosomas[i];
				if (c.conCambios()) {
					/* Evalua los cromosomas con modificaciones */
					evaluaCromosoma(c);
				}
			}
		}

		/// <summary>
		/// Merges the non-defective chromosomes of P2 that are not already equal by index pair. It
		/// then keeps the first tamPobInic, in fitness order once there are more than that.
		/// </summary>
		public void seleccionaMejores(IPoblacion P2) {
			/* Obtiene los cromosomas */
			ArrayList c1 = this.cromosomas;
			/* Sin la libre circulación de cromosomas */
			ICromosoma c;
			IList c2 = P2.getCromosomas();
			/* Recoge los cromosomas e ignora los defectuosos */
			IEnumerator e = c2.GetEnumerator();
			e.Reset();
			while(e.MoveNext()) {
				c = (ICromosoma)e.Current;
				if (!c.esDefectuoso() && !cromosomas.Contains(c))
					c1.Add(c);
			}
			
			/* Comprueba si se dispone de suficientes cromosomas */
			if(c1.Count > param.tamPobInic) {
				/* Ordena los cromosomas segun su valor */
				c1.Sort();
				c1.Reverse();
			}

			/* Genera la nueva población */
			if(c1.Count > 0) {
				cromosomas = new ArrayList();
				// When c1 holds at least one but fewer than tamPobInic chromosomes, indexing past
				// its end throws.
				for(int i = 0; i < param.tamPobInic; i++) {
					cromosomas.Add(c1[i]);
				}
			}
		}

		/// <summary>
		/// The parents are the top porPadresMejores share of an even-sized parent count, plus a
		/// random pick from the rest. All of them are copies, so crossing them leaves this
		/// population unchanged.
		/// </summary>
		public IPoblacion seleccionaPadres() {
			/* Crea padres */
			Poblacion padres = new Poblacion(imagen);

			/* Variables locales */
			int total = 0;
			ArrayList mejValsTemp;			// Temporal de mejores valores
			ArrayList peorValsTemp = new ArrayList();	// Temporal de peores valores

			/* Número de padres de la población total [TamPadres = porPadres*100] */
			int numPadres = (int)(param.porPadres * this.cromosomas.Count);
			/* El número de padres debe ser par */
			if((numPadres % 2) == 1) {
				numPadres--;
			}

			/* Calcula el número de mejores padres */
			int numMejPadres = (int)(param.porPadresMejores * numPadres);
			/* Crea array de mejores valores */
			mejValsTemp = new ArrayList(numMejPadres);

			/* Calcula el número de peores padres */
			int numPeorPadres = numPadres - numMejPadres;
			
			/* Ordena la población de cromosomas */
			cromosomas.Sort();
			cromosomas.Reverse();

			/* Guarda los mejores cromosomas */
			mejValsTemp = (ArrayList)cromosomas.GetRange(0, numMejPadres).Clone();
			/* Guarda los peores cromosomas para una posterior selección aleatoria */
			if ((numPadres - numMejPadres) > 0) {
				total = cromosomas.Count - numMejPadres;
				ArrayList peorValsTemp2 =
					(ArrayList)cromosomas.GetRange(numMejPadres, total).Clone();
				/* Selecciona aleatoriamente los peores cromosomas */
				peorValsTemp = seleccionaAleatoriamente(peorValsTemp2, numPeorPadres);
			}
			
			/* Genera a los padres de la población */
			for(int i = 0; i < numMejPadres; i++) {
				padres.cromosomas.Add(((ICromosoma)mejValsTemp[i]).copia());
			}
			for(int i = 0; i < numPeorPadres; i++) {
				padres.cromosomas.Add(((ICromosoma)peorValsTemp[i]).copia());
			}
			return padres;
		}

		public IList getIndividuos() {
			IList individuos = new ArrayList();
			int total = cromosomas.Count;
			for (int i = 0; i < total; i++) {
				Object ind = ((ICromosoma)cromosomas[i]).getIndividuo();
				if(ind != null) {
					individuos.Add(ind);
				}
			}
			return individuos;
		}
		
		public IList getCromosomas() {
			return cromosomas;
		}

		public void setCromosomas(IList lista) {
			if(lista.Count > 0) {
				cromosomas = (ArrayList)((ArrayList)lista).Clone();
			}
		}
		#endregion
		
		#region Clase Object
		public override string ToString() {
			string pobStr = "";
			/* Ordena la población */
			cromosomas.Sort();
			cromosomas.Reverse();
			/* Recorre la lista */
			foreach(Cromosoma c in cromosomas) {
				pobStr += "\n  " + c.ToString();
				/* Obtiene el array de individuos del cromosoma */
				Point p1, p2;
				ArrayList adn = c.getAdn();
				int c1 = this.getPrimerInd(adn);
				int c2 = this.getSegundoInd(adn);

				/* Comprueba orden de los puntos */
				if(c2 < c1) {
					int temp;
					temp = c1;
					c1 = c2;
					c2 = temp;
				}
				
				/* Calcula los puntos del cromosoma */
				p1 = (Point)bufferCandidatos[c1];
				p2 = (Point)bufferCandidatos[c2];

				pobStr += "=> (" + p1.ToString() + ", " + p2.ToString() + ")";
			}
			return pobStr;
		}
		#endregion
		#region Métodos privados
		/* Selecciona aleatoriamente los mejores cromosomas del vector introducido */
		private ArrayList seleccionaAleatoriamente(IList lista, int N) {
			ArrayList indices = new ArrayList();
			ArrayList seleccionados = new ArrayList();
			Random aleatorio = new Random();
			int indice, pos;
			
			/* Crea un array con los indices de cada elemento de la lista */
			for(int i = 0; i < lista.Count; i++) {
				indices.Add(i);
			}

			/* Selecciona aleatoriamente N cromosomas de la lista */
			for(int i = 0; i < N; i++) {
				pos = aleatorio.Next(indices.Count);
				indice = (int)indices[pos];
				indices.RemoveAt(pos);
				seleccionados.Add(lista[indice]);
			}
			return seleccionados;
		}
		
		/* Calcula el valor de fitness de cada cromosoma */
		private void evaluaCromosoma(ICromosoma C) {
			float valorEval;
			/* Comprueba que a) Tiene los puntos en un orden concreto
			 * b) ambos puntos existen y c) los puntos no son iguales */
			int T = bufferCandidatos.Count;
			ArrayList adn = C.getAdn();
			int c1 = this.getPrimerInd(adn);
			int c2 = this.getSegundoInd(adn);
			if((c1 + 1 > T) || (c2 + 1 > T) || (c1 == c2)) {
				valorEval = Single.NegativeInfinity;
            } else {
            	/* Valora el cromosoma */
            	valorEval = this.calcularValorCromosoma(C, c1, c2);
            }
            /* Guarda el valor del cromosoma */
            C.setValue(valorEval);
         }
		
		/* Calcula el valor de fitness de cada cara */
		private float calcularValorCromosoma(ICromosoma C, int ind1, int ind2) {
			float fitness;
			/* Obtiene las coordernadas de los dos candidatos a cara */
			Point p1 = (Point)bufferCandidatos[ind1];
			Point p2 = (Point)bufferCandidatos[ind2];

			/* Obtiene la instancia de AutoCaras */
			IAutoCaras ac = AutoCaras.getInstance();

			/* Crea la cara candidata */
			ICara cara = new Cara(p1, p2, imagen);
			
			fitness = cara.calcularValorFitness(ac);

			// Only faces with a finite fitness are attached. getIndividuos skips chromosomes that
			// have none.
			if(float.IsNegativeInfinity(fitness) == false) {
				/* Guarda el individuo del cromosoma */
				C.setIndividuo(cara);
			}
			return fitness;
		}
		
		private int getPrimerInd(ArrayList adn) {
			/* Primero N representa la cara de la Izquierda */
			int longitud = adn.Count/2;
			int N = 0;
			int pot = 1;
			for (int i = 0; i < longitud; i++) {
				if ((bool)adn[i]) {
					N += pot;
				}
				pot *= 2;
			}
			return N;
		}
		
		private int getSegundoInd(ArrayList adn) {
			/* Segundo N representa la cara de la Derecha */
			int longitud = adn.Count;
			int ini = adn.Count/2;
			int N = 0;
			int pot = 1;
			for(int i = ini; i < longitud; i++){
				if((bool)adn[i]) {
					N += pot;
				}
				pot *= 2;
			}
			return N;
		}
		
		#endregion
	}
}
