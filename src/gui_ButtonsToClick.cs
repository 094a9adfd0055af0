/*
 * Draws an immediate-mode GUI menu for the game. While notPressedBack is true, OnGUI draws a
 * right-hand panel with a Create button and a button for each kraken, plus a top-left panel with
 * Back and Minimap. Otherwise it draws a full-screen pause menu whose Save/Exit/Resume step and
 * yes/no step are switched by the button handlers through the show flags and optionSelected. Sizes
 * are worked out once in Start from a 305×229 reference layout, and the static showGUI turns all
 * drawing off.
 */
using UnityEngine;
public class GUI_ButtonsToClick : MonoBehaviour {
	public GameObject barManagerObjectWithScript;
	private BarManagerVisual barManagerscript;
	public GameObject minimap;
	public GameObject krakenPrefab;
	public GameObject _TIMEManager,_SAVEManager;
	public const string ENABLE_CREATE_BUTTON_METHOD = "Enable";
	public const string DISABLE_CREATE_BUTTON_METHOD = "Disable";
	private GameObject target;
	private float t ;
	public float T = 1.0f;
	/// <summary>
	/// Set by Enable and Disable; Create is drawn only while it is true, and clicking Create clears
	/// it.
	/// </summary>
	private bool creationPossible;
	public GUISkin skin; 
	private bool showMinimap=true;
	
	private bool notPressedBack =true;
	private bool showBack =true;
	private bool showSave_Exit_Resume =false;
	private bool showYes_No_Label = false;
	/// <summary>
	/// optionSelected stores one of these so that Yes knows whether it is confirming an exit or a
	/// save.
	/// </summary>
	private const int OPTION_INVALID = 0;
	private const int OPTION_EXIT = 1;
	private const int OPTION_SAVE = 2;
	private int optionSelected;
	private string labelText = string.Empty;
	
	/// <summary>
	/// Static, so DisableGUI stops every instance from drawing; Start sets it back to true, so only
	/// a DisableGUI call made after this Start stays in effect.
	/// </summary>
	private static bool showGUI=true;
	
	private float resolutionW, resolutionH, 
		dynaScaleW, dyneScaleH, staticmenuW, staticmenuH, 
		staticbuttonW, staticbuttonH, buttonW, buttonH,
		menuW, menuH, screenW, screenH;
	private int sizeFont;
	void Start () {
		showMinimap=true;
		showGUI=true;
		SetDimensions();
		barManagerscript =barManagerObjectWithScript.GetComponent<BarManagerVisual>();
	}
	void Update () {
		t += Time.deltaTime;
		if(t >= T){
			t=0;
			FunzioniComuni.enableDisableAggiungiKraken(gameObject);
		}
	}
	
	//funzioni invocate dalla main camera
	private void Enable(){ 
		// The flag is read on the next OnGUI pass, so the Create button appears or disappears
		// there.
		if (!creationPossible)
			creationPossible =true;
	}
	private void Disable(){
		if (creationPossible)
			creationPossible = false;
	}
	
	private void AskPauseGame(){
			_TIMEManager.SendMessage("PauseTime");
	}
	
	private void AskResumeGame(){
			_TIMEManager.SendMessage("PlayTime");
	}
	
	// listener bottoni	
	private void SpawnButtonF(){
		GameObject group = GameObject.Find("MieiKraken");
		GameObject hunter = GameObject.FindGameObjectWithTag("SelectedKraken");
		
		if (hunter != null){
			Debug.Log(name+ "Ci sono " + gTheLittleKraken.InGameKrakens.Count +"Kraks nella lista globale ");
			Debug.Log("Something selected");
			Vector3 pos = hunter.transform.position;
			Quaternion rot = hunter.transform.rotation;

			GameObject newKraken = (GameObject)Instantiate(krakenPrefab, pos, rot);
			newKraken.name = "Kraken";
			newKraken.transform.parent = group.transform;
			
			Debug.Log(name+ "Ci sono " + gTheLittleKraken.InGameKrakens.Count +"Kraks nella lista globale ");
		}
		else{
			Debug.Log("Select a kraken to spawn another kraken");
		}
	}
	
	 private void SelectThis (GameObject krak)
	{
		foreach (GameObject k in gTheLittleKraken.InGameKrakens) {
			if (k.GetInstanceID () == krak.GetInstanceID ()) {
				k.tag = "SelectedKraken";
			} else {
				k.tag = "Kraken";	
			}
		}
		FunzioniComuni.MoveCamera (krak);
	}
	
	private void BackButtonF(){
		AskPauseGame();
		notPressedBack=false;
		showBack=false;
		showSave_Exit_Resume=true;
	}
	/// <summary>
	/// labelText is filled by SureToDo before the yes/no step is shown, and the Save/Exit/Resume
	/// buttons are hidden first, so only one step is drawn.
	/// </summary>
	private void SaveButtonF(){		
		showSave_Exit_Resume=false;
		optionSelected=OPTION_SAVE;
		SureToDo(OPTION_SAVE);
		showYes_No_Label=true;
	}
	
	private void ExitButtonF(){
		showSave_Exit_Resume=false;
		optionSelected=OPTION_EXIT;
		SureToDo(OPTION_EXIT);
		showYes_No_Label=true;
	}
	private void ResumeButtonF(){
		showSave_Exit_Resume=false;
		notPressedBack=true;
		showBack=true;
		AskResumeGame();
	}
	
	
	/// <summary>
	/// Exit clears the list through _SAVEManager and loads "menuColl". Save sends SaveGameStatus,
	/// closes the confirmation, brings back the main panels and resumes time. Any other option
	/// matches no case, and the dialog stays open.
	/// </summary>
	private void YesButtonF(int option){
		switch (option) {
		case OPTION_EXIT:
				_SAVEManager.SendMessage("ClearList");
				Application.LoadLevel("menuColl");
			break;
		case OPTION_SAVE:
				_SAVEManager.SendMessage("SaveGameStatus");
			
				Debug.Log("Aggiungi feedback");
			showYes_No_Label=false;
			notPressedBack=true;
			showBack=true;
			AskResumeGame();
			break;
		}
	}
	
	/// <summary>
	/// Cancels either confirmation the same way: the main panels come back and time resumes.
	/// </summary>
	private void NoButtonF(){
		showYes_No_Label=false;
		notPressedBack=true;
		showBack=true;
		AskResumeGame();
	}
	
	/// <summary>
	/// Any option other than OPTION_EXIT and OPTION_SAVE leaves labelText unchanged.
	/// </summary>
	private void SureToDo(int option){
		switch(option){
			case OPTION_EXIT:
				labelText="Sure To Exit? \n Your not saved progress will be lost";
				break;
			case OPTION_SAVE:
				labelText="Sure To Save? \n It will delete the previous save";
				break;
		}
	}
	
	
	
	public static void DisableGUI(){
		showGUI=false;
	}
	
	/// <summary>
	/// Scales a 305×229 reference layout to the screen. At 1220×916 both scales are 4, giving
	/// buttons of 288×152, menus of 320×564 and a font size of 36. It runs only from Start, so
	/// later screen size changes are not picked up.
	/// </summary>
	private void SetDimensions () {
		resolutionW = 305;
		resolutionH = 229;
		dynaScaleW = Screen.width / resolutionW;
		dyneScaleH = Screen.height / resolutionH;
		staticmenuW = 80f;
		staticmenuH = 141f ;
		staticbuttonW = 72f;
		staticbuttonH = 38 ;
		buttonW = staticbuttonW * dynaScaleW;
		buttonH = staticbuttonH * dyneScaleH;
		menuW = staticmenuW * dynaScaleW;
		menuH = staticmenuH * dyneScaleH;
		screenW = resolutionW*dynaScaleW;
		screenH = resolutionH*dyneScaleH;
		sizeFont = Mathf.RoundToInt(9*dynaScaleW);

	}
	
	private void OnGUI() {
		GUI.skin = skin;
		// Writes the font sizes into the shared skin on every OnGUI call.
		skin.box.fontSize = sizeFont;
		skin.button.fontSize = sizeFont;
		skin.label.fontSize= sizeFont;
		if (showGUI) {
		
			if (notPressedBack) {
				int number = gTheLittleKraken.InGameKrakens.Count;
				// The right-hand panel is one menu wide and spans the full scaled height.
				GUILayout.BeginArea (new Rect (screenW - menuW, 0, menuW, screenH));
				GUILayout.BeginVertical (skin.customStyles [0]);
			
				if (creationPossible) {
					GUILayout.Box ("New Kraken");
					if (GUILayout.Button ("Create")) {
						SpawnButtonF ();
						creationPossible = false;
					}
				}
				GUILayout.Box("Select a Kraken");
			
				// Draws a button for every kraken, with no cap of five. A click selects that exact
				// object directly instead of matching its colour text.
				foreach (GameObject k in gTheLittleKraken.InGameKrakens) {
					if (GUILayout.Button (barManagerscript.ColorStringOfKraken (k), "Button")) {
						target = k;
						SelectThis (target);
					}
				}
			
				GUILayout.EndVertical ();
				GUILayout.EndArea ();
			
				// The top-left panel holds BACK and MINIMAP.
				GUILayout.BeginArea (new Rect (0, 0, menuW, menuH));
				GUILayout.BeginVertical (skin.customStyles [0]);
			
				if (GUILayout.Button ("BACK")) {
					BackButtonF ();
				}
			
				if (GUILayout.Button ("MINIMAP")) {
					showMinimap = !showMinimap;
					minimap.SetActive (showMinimap);
					
				}
				GUILayout.EndVertical ();
				GUILayout.EndArea ();
			} else {
				GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));	
				GUILayout.BeginVertical (skin.customStyles [0]);
				
				GUILayout.Box("Select an option");
				
				// The handlers clear one flag before setting the other, so either Save/Exit/Resume
				// or the yes/no confirmation is drawn under the shared box.
				if(showSave_Exit_Resume){
						if (GUILayout.Button ("Save")) {
							SaveButtonF ();
						}
						if (GUILayout.Button ("Exit")) {
							ExitButtonF ();
						}
						if (GUILayout.Button ("Resume Game")) {
							ResumeButtonF ();
						}
				}
				if(showYes_No_Label){
					GUILayout.Label (labelText);
					if (GUILayout.Button ("Yes")) {
							YesButtonF (optionSelected);
					}
					if (GUILayout.Button ("No")) {
							NoButtonF ();
					}
				}
				GUILayout.EndVertical ();
				GUILayout.EndArea ();
			}
		}
	}
}
