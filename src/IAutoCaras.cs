/*
 * Declares training on an untyped list, projecting an IImagen into an IList, and scoring such a
 * list as a double.
 */
using System.Collections;

namespace FaceDetector
{
	public interface IAutoCaras
	{
		void entrenarAutoCaras(IList cjtoEntrenamiento) ;
		IList calcularProyeccion(IImagen cara) ;
		double distanciaConMedia(IList proyeccion) ;
		bool estaEntrenado();
	}
}
