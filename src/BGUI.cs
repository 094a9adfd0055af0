using UnityEngine;

public class BGUI : MonoBehaviour {
	
	public GUISkin skin;
	private float menuW, menuH;
	private int sizeFont;
	private string menuScene = "menuColl";
		
		
	
	void Start () {
		// Both sides are ints, so the width drops its remainder: 1280/7 gives 182.
		menuW = Screen.width / 7;
		// Height is 40/229 of the screen: 720 gives about 125.8.
		menuH = 40f * Screen.height / 229f;
		// 7/305 of the width, rounded: 1280 gives 29.38, so 29.
		sizeFont = Mathf.RoundToInt( 7 * Screen.width/305f);
	}
	
	/**
	* Disegna il pulsante Back nell'angolo in alto a sinistra.
	*/  
    void OnGUI(){
		// Font size is set on the shared skin asset, so other users of this skin see it too.
		GUI.skin = skin;
		skin.button.fontSize = sizeFont;
		
		GUILayout.BeginArea(new Rect(0,0,menuW,menuH));
		// customStyles[0] must exist in the skin or this index throws.
		GUILayout.BeginVertical(skin.customStyles[0]);
		if(GUILayout.Button("Back")) // btt_back
			BackButtonF();
		GUILayout.EndVertical();
		GUILayout.EndArea();
    }
	
	/**
	 * Metodo per la gestione dell'evento del'interazione con il pulsante Back 
	 */
	private void BackButtonF(){
		Application.LoadLevel (menuScene);
    }
}
