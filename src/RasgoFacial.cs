/*
 * Facial features, each stored as a single point in the coordinates of the image it is drawn on;
 * each subclass chooses the mark: eyebrows as a short horizontal line, eyes and mouth corners as a
 * cross, nostrils as one point.
 */
using System.Drawing;

namespace FaceDetector {
    /* Clase abstracta -> muéstrame todas tus subclases
     * !!!No es necesario implementar los rasgos faciales como singletons!!! */
    public abstract class RasgoFacial : IRasgoFacial {
        /// <summary>
        /// Set only by the constructor and read by every subclass when drawing.
        /// </summary>
        protected Point posicion;

		//Constructor
        public RasgoFacial(Point p) {
            this.posicion = p;
        }

        public abstract void dibujar(IImagen imag);
	}


    public class Ceja : RasgoFacial {

        //Constructor
        public Ceja(Point p) : base(p) {
        }

        public override void dibujar(IImagen imag) {
        	Point p1, p2;
			p1 = new Point();
			p2 = new Point();
					
			// The line spans 3 pixels either side, so an eyebrow at (50, 20) is drawn from (47,
			// 20) to (53, 20).
			p1.X = this.posicion.X - 3;
			p1.Y = this.posicion.Y;
					
			p2.X = this.posicion.X + 3;
			p2.Y = this.posicion.Y;
							
			imag.dibujaLinea(p1, p2);
        }
    }


    public class Comisura : RasgoFacial {

        //Constructor
        public Comisura(Point p) : base(p) {
        }

        public override void dibujar(IImagen imag) {
			imag.dibujaCruz(this.posicion);
        }
    }
    
    
    public class Ojo : RasgoFacial {

        //Constructor
        public Ojo(Point p) : base(p) {
        }

        public override void dibujar(IImagen imag) {
			imag.dibujaCruz(this.posicion);
       }
    }
    
    public class OrificioNasal : RasgoFacial {

        //Constructor
        public OrificioNasal(Point p) : base(p) {
        }

        public override void dibujar(IImagen imag) {
			imag.dibujaPunto(this.posicion);
        }
    }
}
