using UnityEngine;

public class GUI_SettaColoreKrakeninGUI : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		if (transform.parent!=null){
			Color color=BarManagerVisual.ColorKraken(transform.parent.gameObject);
			Debug.Log("color = "+color);
			// Sets the material colour from the parent creature; needs a renderer on this object.
			renderer.material.color=color;
		}
		else
			Debug.Log("no parent to color object");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
