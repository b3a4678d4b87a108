/*
 * Declares a genetic-algorithm chromosome made of genes held in an untyped ArrayList, a float
 * value, an attached object, crossover with another ICromosoma, and mutation.
 */
using System.Collections;
namespace FaceDetector
{
	public interface ICromosoma
	{
		void cruza (ICromosoma padre2, int x, int y) ;
		void muta() ;
		float getValue() ;
		void setValue (float valor) ;
		int getLongitud() ;
		/// <summary>
		/// The ArrayList from getAdn and setAdn carries no element type, so callers must agree on
		/// what the genes hold.
		/// </summary>
		ArrayList getAdn() ;
		void setAdn (ArrayList nuevo) ;
		ICromosoma copia() ;
		bool esDefectuoso();
		bool conCambios();
		void setIndividuo(object obj);
		object getIndividuo();
	}
}
