/*
 * Draws probabilities in hundredths from 0.00 to 1.00, both ends included, from one Random that
 * every instance shares and that the first constructor call creates.
 */
using System;

namespace FaceDetector {
	public class Probabilidad {
		private static Random aleatorio = null;

		#region Constructores
		public Probabilidad() {
			/* Crea la semilla de la instancia */
			if(aleatorio == null) {
				aleatorio = new Random();
			}
		}
		#endregion
		#region Acceso
		public float getNew() {
			return (float)(aleatorio.Next(101) / 100d);
		}
		#endregion
	}
}
