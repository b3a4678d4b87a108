/*
 * Declares one member that draws onto a passed-in IImagen and returns nothing.
 */
namespace FaceDetector
{
	public interface IRasgoFacial {
		void dibujar(IImagen imag) ;
	}
	
}
