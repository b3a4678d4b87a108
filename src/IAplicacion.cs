/*
 * Declares only parameterless void commands, so any data they work on must live inside the
 * implementing object.
 */
namespace FaceDetector
{
	public interface IAplicacion
	{
		void cargarImagen();
		void iniciarProceso();
		void mostrarOpciones();
		void mostrarOriginal();
		void mostrarGris();
		void mostrarValle();
		void mostrarRegiones() ;
		void mostrarCandidatos() ;
		void mostrarCaras() ;
		void ejecutar() ;
		void pasoAdelante() ;
		void calculaAutoCaras();
	}
}
