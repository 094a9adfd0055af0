using UnityEngine;
//codice che deve essere attaccato allo sprite della sfera in game per settare il colore al giusto sprite
public class GUI_ColorSphere : MonoBehaviour {
	//sprite del kraken colorati di rosso, giallo e verde
	public Sprite[] spriteColorVector;
	
	void Start () {
		// Colour comes from the parent creature; without a parent the sprite is left as is.
		if (transform.parent!=null){
			Color color=BarManagerVisual.ColorKraken(transform.parent.gameObject);
			// setto lo sprite facendo un cast su un indice con valore da 0 a 2 , specificato in base al colore
			int id=BarManagerVisual.GetColorId(color);
			Debug.Log("color = "+color+"id "+id);
			transform.GetComponent<SpriteRenderer>().sprite=spriteColorVector[id];
		}
		else
			Debug.Log("no parent to color object");
	}
	
	void Update () {
		
	}
}
