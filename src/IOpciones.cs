/*
 * Declares only get-set properties, grouped by blank lines into Single and Int32 values, Byte and
 * Single umbral values, float pesoW values, Byte elemEstr values, two Single por values and a
 * string.
 */
using System;

namespace FaceDetector
{
	public interface IOpciones{
		Single probSel {get; set;}
		Single probCru {get; set;}
		Single probMut {get; set;}
		Int32 tamPobInic {get; set;}
		Int32 iter {get; set;}
		
		Byte umbralTl {get; set;}
		Byte umbralTv {get; set;}
		Single umbralF1 {get; set;}
		Single umbralF2 {get; set;}
		Single umbralAs {get; set;}
		
		float pesoW11 {get; set;}
		float pesoW12 {get; set;}
		float pesoW21 {get; set;}
		float pesoW22 {get; set;}
		
		/// <summary>
		/// The nine elemEstr suffixes run from 11 to 33, forming a 3x3 grid, and the Byte type
		/// limits each value to 0–255.
		/// </summary>
		Byte elemEstr11 {get; set;}
		Byte elemEstr12 {get; set;}
		Byte elemEstr13 {get; set;}
		Byte elemEstr21 {get; set;}
		Byte elemEstr22 {get; set;}
		Byte elemEstr23 {get; set;}
		Byte elemEstr31 {get; set;}
		Byte elemEstr32 {get; set;}
		Byte elemEstr33 {get; set;}
		
		Single porPadres {get; set;}
		Single porPadresMejores {get; set;}
		
		string dirEntrenamiento {get; set;}
	}
}
