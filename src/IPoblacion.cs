/*
 * Declares a population started from an untyped list; seleccionaPadres returns a second IPoblacion
 * of the same type that seleccionaMejores accepts.
 */
using System.Collections;
namespace FaceDetector
{
	public interface IPoblacion
	{
		void inicia(IList candidatos) ;
		IPoblacion seleccionaPadres() ;
		void cruza() ;
		void muta();
		void evalua();
		void seleccionaMejores(IPoblacion hijos);
		IList getIndividuos();
		IList getCromosomas();
		void setCromosomas(IList lista);
	}
	
}
