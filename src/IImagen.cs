/*
 * Declares an image wrapper built on System.Drawing that loads from a file path, combines and
 * copies images, cuts out and draws on areas given by Point corners, and reports untyped lists and
 * a double.
 */
using System.Drawing;
using System.Collections;

namespace FaceDetector
{
	public interface IImagen
	{
		void cargar(string fich); 
		void pasarAGrises();
		void cierre() ;
		IImagen copiar() ;
		void restar(IImagen sust);
           Image getImage();
           void seleccionaRegiones(IImagen original) ;
           /// <summary>
           /// Besides this image, takes an original image and a separate regions image; the
           /// returned IList has no element type.
           /// </summary>
           IList seleccionaCandidatos (IImagen original, IImagen regiones) ;
		IImagen extraeSubImagen(Point topleft, Point bottomright, bool subsamplear);
		IImagen extraeSubImagenInclinada(Point topleft, Point bottomright, float inclinacion, float shirring) ;
		void dibujaRectangulo(Point topleft, Point bottomright);
		void dibujaTrapecio(Point topleft, Point bottomright, float inclinacion, float shirring) ;
		void dibujaPunto(Point punto) ;
		void dibujaCruz(Point punto) ;
		void dibujaLinea(Point origen, Point destino) ;
		IList histograma() ;
		IList proyeccionGrisY();
		IList proyeccionGrisX();
		double calcularAsimetria() ;
		void setImage(Image im);
	}
}
