/*
 * Precomputes the centres of a rows-by-columns hexagonal grid as (x, z) pairs in a flat row-major
 * array. Rows lie deltaZ apart, and even rows are shifted half a cell right so that the hexagons
 * interlock.
 */
using UnityEngine;

public class GrigliaEsagonale {
	private int righe;
	private int colonne;
	private float deltaZ;
	private float deltaX;
	private Vector2[] centriEsagoni;
	private float diametro = 2.0f;

	public GrigliaEsagonale (int righe = 3, int colonne = 3, float diametro = 2.0f) {
		this.righe = righe;
		this.colonne = colonne;
		this.diametro = diametro;
		// With diametro 2, deltaZ is 1.5 and deltaX is about 1.732, which is diametro times √3/2.
		deltaZ = 3.0f*diametro/4.0f;
		deltaX = 2.0f*Mathf.Sqrt(3.0f)*deltaZ/3.0f;
		centriEsagoni = new Vector2[righe*colonne];
		
		for (int i=0 ; i<righe ; i++ ) {
			float xTemp = (i%2==0)? deltaX/2 : 0;
			float zTemp = deltaZ * i;
			
			for (int j=0 ; j<colonne ; j++) {
				centriEsagoni[i*colonne+j].x = xTemp;
				centriEsagoni[i*colonne+j].y = zTemp;
				xTemp = xTemp + deltaX;
			}
		}
	}
	
	public float getDeltaX() {
		return deltaX;
	}
	
	public float getDeltaZ() {
		return deltaZ;
	}
	
	public float getDiametroTile() {
		return diametro;
	}

	public int getRighe() {
		return righe;
	}
	
	public int getColonne() {
		return colonne;
	}
	
	public Vector2 get(int riga, int colonna) {
		// Indices past the end of the array fall back to the first centre.
		return (riga*colonne+colonna < righe*colonne) ? centriEsagoni[riga*colonne + colonna] : centriEsagoni[0];
	}
}
