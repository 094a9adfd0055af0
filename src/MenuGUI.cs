/*
 * Draws the main menu each frame with immediate-mode GUI as a centered column of buttons, each of
 * which loads a scene by name or quits the application. Start must run first, because it reads the
 * saved flag that decides whether LoadGame appears and sets the button font size.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGUI : MonoBehaviour {

	public GUISkin skin;
	private int sizeFont;
	private bool somethingToLoad;

	private static string NAME_SCENE_NEWGAME="griglia";
	private static string NAME_SCENE_LOADGAME="loadgame";
	private static string NAME_SCENE_CREDITS="credits";
	

		
	void  OnGUI (){
		GUI.skin = skin;
		skin.button.fontSize = sizeFont;
		
		
		GUILayout.BeginArea (new Rect (Screen.width / 6, 
		                               Screen.height / 3, 
		                               2 * Screen.width / 3, 
		                               Screen.height));
		
		GUILayout.BeginVertical (skin.customStyles[0], 
		                         GUILayout.ExpandWidth (true));
	
		
		if (GUILayout.Button ("NewGame")) {
			Application.LoadLevel(NAME_SCENE_NEWGAME);
		}
		
		// LoadGame is drawn only when the SAVED flag was true at Start.
		if(somethingToLoad){
			if (GUILayout.Button ("LoadGame")) {
				Application.LoadLevel(NAME_SCENE_LOADGAME);
			}
		}	

		if (GUILayout.Button ("HighScores")) {
			Application.LoadLevel("scores");
		}

		
		if (GUILayout.Button ("Credits")) {
			Application.LoadLevel(NAME_SCENE_CREDITS);
		}

		if (GUILayout.Button ("Exit Game")) {
			Application.Quit();
		}

		
		GUILayout.EndVertical ();
		GUILayout.EndArea ();	
	}
	
	
	void Start(){
		somethingToLoad=PlayerPrefsX.GetBool("SAVED");
		
		// The font scales linearly with screen width, so a 610 px wide screen gives 8*610/305 =
		// 16.
		sizeFont = Mathf.RoundToInt (8f* Screen.width/305f); 
	}
	
	void Update(){
		
		
		}
}
