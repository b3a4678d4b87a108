using System;
using System.Collections;

namespace FaceDetector {
	public class Cromosoma
		: ICromosoma, IComparable, ICloneable {

		#region Datos
		private ArrayList cromosoma;				// ADN del cromosoma
		private float valor = Single.NegativeInfinity;	// Valor del cromosoma
		private object individuo = null;					// Individuo evaluado
		private bool modificado = true;					// Hay/no modificaciones
		private static Random aleatorios = new Random();	// Generador compartido
		#endregion
		
		#region Constructores
		public Cromosoma() {

		}

		/// <summary>
		/// Each chromosome holds two candidate indices, each written least-significant bit first in
		/// ceil(log2 T) bits. T 20 gives 5 bits, so the total is 10.
		/// </summary>
		public Cromosoma(int N1, int N2, int T) {
			/* Calcula el número de bits necesarios para codificar un numero en [0, T-1]
			 * donde T es el número total de candidatos */
			int bits = this.bitsNecesarios(T);

			/* Inicia el cromosoma */
			cromosoma = new ArrayList();
			/* Añade los N1 y N2 al cromosoma */
			this.pasarAlCromosoma(N1, bits);	// Primer individuo
			this.pasarAlCromosoma(N2, bits);	// Segundo individuo
		}
		#endregion

		#region Implementación de la interfaz ICromosoma
		public ArrayList getAdn() {
			return cromosoma;
		}

		public void setAdn(ArrayList nuevo) {
			cromosoma = nuevo;
		}

		/// <summary>
		/// Swaps the range [min, max) between both chromosomes in place. Afterwards each chromosome
		/// is marked as changed only if its unordered index pair actually differs.
		/// </summary>
		public void cruza(ICromosoma c, int x, int y) {
			/* Ordena los limites */
			int ini = Math.Min(x, y);
			int tam = Math.Max(x, y) - ini;

			/* Copias temporales para determinar si el estado del cromosoma
			 * ha sido modificado */
			Cromosoma pTemp = (Cromosoma)this.copia();
			Cromosoma cSal = (Cromosoma)c.copia();

			/* Trozos */
			ArrayList cComp = c.getAdn();
			IList cTCS = cComp.GetRange(ini, tam); // Recorta Trozo Cromosoma Salida
			IList pTCE = (IList)cromosoma.GetRange(ini, tam).Clone();
			/* Cruza */
			cromosoma.SetRange(ini, cTCS);    // Trozo Cromosoma Entrada en el Cromosoma salir
			cComp.SetRange(ini, pTCE);      // Trozo Cromosoma Salida  en el Cromosoma Entrada
			
			/* Comprueba si los cromosomas cruzados han sido modificados */
			this.modificado = !(pTemp.Equals(this));
			((Cromosoma)c).modificado = !(cSal.Equals(c));
		}

		/// <summary>
		/// One generator is shared by every chromosome, so chromosomes mutated in quick succession
		/// do not all pick the same bit position.
		/// </summary>
		public void muta() {
			/* Selecciona aleatoriamente el bit a mutar */
			int pos = aleatorios.Next() % this.getLongitud();

			/* Cambia el valor del bit */
			cromosoma[pos] = !(bool)cromosoma[pos];

			/* Indica que el cromosoma ha sido modificado */
			this.modificado = true;
		}

		/// <summary>
		/// Copies the bits, value and change flag, but not the evaluated individuo.
		/// </summary>
		public ICromosoma copia() {
			Cromosoma c = new Cromosoma();
			c.valor = this.valor;
			c.modificado = this.modificado;
			c.cromosoma = (ArrayList)cromosoma.Clone();
			return c;
		}
		
		public float getValue() {
			return valor;
		}

		public void setValue(float valor) {
			this.valor = valor;
			modificado = false;
		}

		public void setIndividuo(object obj) {
			individuo = obj;
		}

		public object getIndividuo() {
			return individuo;
		}

		public int getLongitud() {
			return cromosoma.Count;
		}

		/// <summary>
		/// A chromosome with the initial value of negative infinity is treated as defective. So is
		/// one given that value on evaluation.
		/// </summary>
		public bool esDefectuoso() {
			return Single.IsNegativeInfinity(this.getValue());
		}

		public bool conCambios() {
			return this.modificado;
		}
		#endregion
		#region Métodos Privados
		/// <summary>
		/// T 1 gives 0 bits. Exact powers of two give log2 T bits, which is enough for the indices
		/// 0 to T-1.
		/// </summary>
		private int bitsNecesarios(int T) {
			/* El número total de candidatos a cara suele estar entre 3-50.
			 * Por tanto cada candidato estará codificado con 6 bits. Y el
			 * número N1, y el número N2 necesitarán al menos 6 bits cada uno. */
			return (int)Math.Ceiling(Math.Log10(T)/Math.Log10(2.0));
		}
		/// <summary>
		/// Only the low B bits of N are kept, with bit 0 first.
		/// </summary>
		private void pasarAlCromosoma(int N, int B) {
			int[] array = { N, 0 };
			BitArray b = new BitArray(array);
			b.Length = B;
			for(int i = 0; i < B; i++) {
				cromosoma.Add(b[i]);
			}
		}
		#endregion
		#region Implementación de ICloneable e IComparable
		/// <summary>
		/// Orders by fitness value only, so Sort followed by Reverse puts the highest fitness
		/// first.
		/// </summary>
		public int CompareTo(object obj) {
			if(obj is Cromosoma) {
				Cromosoma c = (Cromosoma)obj;
				return this.valor.CompareTo(c.valor);
			}
			throw new System.ArgumentException("object no es un Cromosoma");
		}

		/// <summary>
		/// Compares the index pairs without regard to order, so (3,7) equals (7,3). It temporarily
		/// swaps the cromosoma field to reuse the decoders.
		/// </summary>
		public override bool Equals(Object obj) {
			if(obj is ICromosoma) {
				ICromosoma c = (ICromosoma)obj;
				ArrayList adn = cromosoma;
				/* Obtiene los indices del cromosoma */
				cromosoma = c.getAdn();
				int c1a = this.getPrimerInd();
				int c1b = this.getSegundoInd();
				
				/* Obtiene los indices del cromosoma comparado */
				cromosoma = adn;
				int c2a = this.getPrimerInd();
				int c2b = this.getSegundoInd();
				
				return (Math.Min(c1a, c1b) == Math.Min(c2a, c2b)) &&
					(Math.Max(c1a, c1b) == Math.Max(c2a, c2b));
			}
			throw new System.ArgumentException("object no es un Cromosoma");
		}
		
		public override string ToString() {
			return "("+getPrimerInd()+", "+getSegundoInd()+", ["+valor+"])";   
		}
		
		/// <summary>
		/// Decodes the first half of the bits, least-significant bit first. The bit pattern
		/// true,false,true gives 5.
		/// </summary>
		private int getPrimerInd(){
			int longitud = cromosoma.Count/2;
			int N = 0;
			int pot = 1;
			for (int i = 0; i < longitud; i++) {
				if ((bool)cromosoma[i]) {
					N += pot;
				}
				pot *= 2;
			}
			return N;
		}

		private int getSegundoInd(){
			int longitud = cromosoma.Count;
			int ini = cromosoma.Count/2;
			int N = 0;
			int pot = 1;
			for(int i = ini; i < longitud; i++){
				if((bool)cromosoma[i]) {
					N += pot;
				}
				pot *= 2;
			}
			return N;
		}
		#endregion
		#region Implementacion de la interfaz ICloneable
		public object Clone() {
			return this.copia();
		}
		#endregion
	}
}
