/*
 * Declares scoring members for a face: calcularValorFitness needs an IAutoCaras, while
 * calcularValorAsimetría takes no input.
 */
namespace FaceDetector
{
	public interface ICara
	{
		float calcularValorFitness(IAutoCaras autocaras);
		float calcularValorAsimetría();
		int obtenerRasgosFaciales() ;
		void dibujarCara();
	}
}
