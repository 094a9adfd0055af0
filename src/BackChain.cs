/*
 * Runs the in-game menu, made of 3D button objects that are switched on and off and clicked by
 * casting a ray from the assigned camera. Each frame, Update rebuilds up to five kraken-selection
 * buttons from gTheLittleKraken.InGameKrakens, labels them with BarManagerVisual colour strings,
 * and then handles any click in funzioneIsTouchGui. Back pauses time through _TIMEManager and
 * opens a Save/Exit/Resume panel, and Save and Exit each lead to a yes/no panel; every path except
 * Exit-yes ends by resuming time. Every second it also passes this object to
 * FunzioniComuni.enableDisableAggiungiKraken, and the Enable and Disable methods named by the two
 * constants show or hide the Create button.
 */
using UnityEngine;


public class BackChain : MonoBehaviour {
	public Camera camera;
	// usato per instanziare un kraken, la sfera deve avere modello e collider
	public const string ENABLE_CREATE_BUTTON_METHOD = "Enable";
	public const string DISABLE_CREATE_BUTTON_METHOD = "Disable";
	
	/// <summary>
	/// Caps how many kraken buttons are filled; DisableMenuOFKrakensButtons indexes
	/// BottoneKrakVector up to this count, so that array needs at least five entries, and
	/// TestiBottoniKrakenVector needs one label per index that can be filled.
	/// </summary>
	private const int NUM_OF_K = 5;//numero massimo di bottoni, è aumentabile basta inserire i riferimenti dei bottoni
	/// <summary>
	/// Adds up deltaTime until it reaches T (one second); it is then set back to 0 rather than
	/// reduced by T, so any time beyond the second is dropped.
	/// </summary>
	private float t =0 ;
	private int countKrakens;
	private float T = 1.0f;
	
	public GameObject krakenPrefab;
	public GameObject _TIMEManager,_SAVEManager;
	
	public GameObject Barmanager;
	/// <summary>
	/// Fetched from Barmanager in Start. It turns a kraken into the colour string shown on its
	/// button, and the same string is later matched to find which kraken a button stands for.
	/// </summary>
	private BarManagerVisual scriptColor;
	// lista di game object riferiti alle varie parti del menu
	// sfondo per eventuali options
	public GameObject _Sfondo;
	// tutti i bottoni
	public GameObject BottoneBack;
	public GameObject BottoneCreate;
	public GameObject BottoneExitN;
	public GameObject BottoneExitY;
	public GameObject[] BottoneKrakVector;
	public TextMesh[] TestiBottoniKrakenVector;
	public GameObject BottoneLabelExit;
	public GameObject BottoneLabelSave;
	public GameObject BottoneMinimapS;
	public GameObject BottoneMinimapH;
	public GameObject BottoneMinimap;
	public GameObject BottoneSaveN;
	public GameObject BottoneSaveY;
	public GameObject BottoneSER_Exit;
	public GameObject BottoneSER_Resume;
	public GameObject BottoneSER_Save;
	public GameObject BottoneLabelSER;
	//minimappa
	public GameObject Minimappa;
	private bool isShowMinimap;
	
	/// <summary>
	/// Static, so it is shared by every instance and read through IsTouchedGUI. It is cleared at
	/// the start of each funzioneIsTouchGui and set only in the frame a click hits a MenuButton, so
	/// another script sees true only if it runs after this Update in that frame.
	/// </summary>
	private static bool isTouchedGUI=false;//devo sapere se premo un bottone per evitare selezioni nel background
	
	
	public static bool IsTouchedGUI(){
		return isTouchedGUI;
	}
	
	//funzioni invocate dalla main camera
	private void Enable(){ 
		// Enable and Disable only show or hide the Create button; the spawning itself is done in
		// funzioneIsTouchGui.
		BottoneCreate.SetActive(true);
	}
	private void Disable(){
		BottoneCreate.SetActive(false);
	}
	
	/// <summary>
	/// Start runs after Awake, so the minimap is hidden after DisableAllMinusBack has set the first
	/// layout, and it stays hidden until BottoneMinimapS is clicked.
	/// </summary>
	void Start () {
		isShowMinimap=true;
		scriptColor=Barmanager.GetComponent<BarManagerVisual>();
		 Minimappa.SetActive(false);
	}
	
	/// <summary>
	/// Before the first frame, only Back and the three minimap buttons are left visible; every
	/// panel, label, confirm button and kraken button is hidden.
	/// </summary>
	void Awake(){
		DisableAllMinusBack();
	}

	
	void DisableAllMinusBack(){
		_Sfondo.SetActive(false);
		BottoneBack.SetActive(true);
		BottoneCreate.SetActive(false);
		BottoneExitN.SetActive(false);
		BottoneExitY.SetActive(false);
		DisableMenuOFKrakensButtons();
		BottoneLabelExit.SetActive(false);
		BottoneLabelSave.SetActive(false);
		BottoneMinimap.SetActive(true);
		BottoneMinimapS.SetActive(true);
		BottoneMinimapH.SetActive(true);
		BottoneSaveN.SetActive(false);
		BottoneSaveY.SetActive(false);
		BottoneSER_Exit.SetActive(false);
		BottoneSER_Resume.SetActive(false);
		BottoneSER_Save.SetActive(false);
		BottoneLabelSER.SetActive(false);
	}
	
	/// <summary>
	/// Loops to the fixed NUM_OF_K and not to the array's length.
	/// </summary>
	void DisableMenuOFKrakensButtons(){
		for(int i = 0 ; i< NUM_OF_K ; i++){
			BottoneKrakVector[i].SetActive(false);
		}
	}
	
	void AskPauseGame(){
			_TIMEManager.SendMessage("PauseTime");
	}
	
	void AskResumeGame(){
			_TIMEManager.SendMessage("PlayTime");
	}
	
	// Update is called once per frame
	void Update () {
		// At about 60 frames per second this call happens roughly once every 60 frames.
		t += Time.deltaTime;
			if(t >= T){
				t=0;
				FunzioniComuni.enableDisableAggiungiKraken(gameObject);
			}
		
		// Clamps the count to NUM_OF_K: 7 krakens give 5 visible buttons, and 3 krakens give 3.
		countKrakens=( gTheLittleKraken.InGameKrakens.Count > NUM_OF_K ) ? NUM_OF_K : gTheLittleKraken.InGameKrakens.Count;
		
		// Labels are rewritten every frame, so a button's text follows whichever kraken is at that
		// list index now; the click handlers rely on this text and not on the index.
		for (int i = 0; i< countKrakens; ++i){
			TestiBottoniKrakenVector[i].text=scriptColor.ColorStringOfKraken(gTheLittleKraken.InGameKrakens[i]);
			BottoneKrakVector[i].SetActive(true);
		}
		
		// Hides every button past the filled ones; with 3 krakens and 5 buttons, indices 3 and 4
		// are hidden.
		for (int i = countKrakens; i< BottoneKrakVector.Length; ++i){
			BottoneKrakVector[i].SetActive(false);
		}
		
		// Clicks are handled after the buttons are refreshed, so a click is checked against this
		// frame's labels and visibility.
		funzioneIsTouchGui();
			
	}//fine update
	
	/// <summary>
	/// Clones krakenPrefab at the position and rotation of the object tagged SelectedKraken and
	/// parents it under the object named MieiKraken. With nothing selected, it only logs a message.
	/// </summary>
	void SpawnButtonF(){
		GameObject group = GameObject.Find("MieiKraken");
		GameObject hunter = GameObject.FindGameObjectWithTag("SelectedKraken");
		
		if (hunter != null){
			Debug.Log(name+ "Ci sono "+ gTheLittleKraken.InGameKrakens.Count +"Kraks nella lista globale ");
			Debug.Log("Something selected");
			Vector3 pos = hunter.transform.position;
			Quaternion rot = hunter.transform.rotation;

			GameObject newKraken = (GameObject)Instantiate(krakenPrefab, pos, rot);
			newKraken.name = "Kraken";
			newKraken.transform.parent = group.transform;
			
			Debug.Log(name+ "Ci sono "+gTheLittleKraken.InGameKrakens.Count +"Kraks nella lista globale ");
		}
		else{
			Debug.Log("Select a kraken to spawn another kraken");
		}
	}
	
	 /// <summary>
	 /// Retags every kraken in the global list so that only the one with krak's instance ID carries
	 /// SelectedKraken; that tag is how SpawnButtonF finds where to spawn. The camera is then moved
	 /// to krak.
	 /// </summary>
	 void SelectThis (GameObject krak)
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
	
		//funzione di controllo dei touch nella gui
	
	public void funzioneIsTouchGui (){
	// Each button branch hides the current panel and shows the next one, chosen by the hit
	// object's name. The names are all different, so at most one branch runs per click even though
	// the ifs are not chained.
	isTouchedGUI=false;
		
		Transform touchedTrasform=getTransformPressedByCamera(camera);
		
		// Menu buttons play the first AudioSource and kraken buttons play the second, so the
		// object needs at least two, in that order.
		AudioSource[] audioVector=gameObject.GetComponents<AudioSource>();
		if (touchedTrasform!=null && touchedTrasform.tag=="MenuButton"){
				isTouchedGUI=true;
				Debug.Log("MI HAI COLPITO");
				if (touchedTrasform.gameObject.name=="BottoneBack"){
					Debug.Log("BACK");
						audioVector[0].Play();
						// disabilito bottoni del menu
						BottoneBack.SetActive(false);
						// Time is paused as the pause panel opens; the SaveY, SaveN, ExitN and
						// Resume branches resume it.
						AskPauseGame();
						_Sfondo.SetActive(true);
						BottoneLabelSER.SetActive(true);
						BottoneSER_Exit.SetActive(true);
						BottoneSER_Save.SetActive(true);
						BottoneSER_Resume.SetActive(true);
				}
				if (touchedTrasform.gameObject.name=="BottoneSER_Save"){
					Debug.Log("SAVE");
						audioVector[0].Play();
						// disabilito bottoni del menu
						BottoneLabelSER.SetActive(false);
						BottoneSER_Exit.SetActive(false);
						BottoneSER_Save.SetActive(false);
						BottoneSER_Resume.SetActive(false);
						BottoneLabelSave.SetActive(true);
						BottoneSaveY.SetActive(true);
						BottoneSaveN.SetActive(true);	
				}
				if (touchedTrasform.gameObject.name=="BottoneSaveY"){				
					Debug.Log("SaveY");
						audioVector[0].Play();
						// disabilitare bottoni del menu
						BottoneLabelSave.SetActive(false);
						BottoneSaveY.SetActive(false);
						BottoneSaveN.SetActive(false);
						_Sfondo.SetActive(false);
						_SAVEManager.SendMessage("SaveGameStatus");
						BottoneBack.SetActive(true);
						AskResumeGame();
				}
				if (touchedTrasform.gameObject.name=="BottoneSaveN"){
					Debug.Log("SAVEN");
						audioVector[0].Play();
						// disabilitare bottoni del menu
						BottoneLabelSave.SetActive(false);
						BottoneSaveY.SetActive(false);
						BottoneSaveN.SetActive(false);
						_Sfondo.SetActive(false);
						BottoneBack.SetActive(true);
						AskResumeGame();	
				}
				if (touchedTrasform.gameObject.name=="BottoneSER_Exit"){
					Debug.Log("Exit");
						audioVector[0].Play();
						// disabilito bottoni del menu
						BottoneLabelSER.SetActive(false);
						BottoneSER_Exit.SetActive(false);
						BottoneSER_Save.SetActive(false);
						BottoneSER_Resume.SetActive(false);
						BottoneLabelExit.SetActive(true);
						BottoneExitY.SetActive(true);
						BottoneExitN.SetActive(true);	
				}
				if (touchedTrasform.gameObject.name=="BottoneExitY"){
					Debug.Log("ExitY");
						audioVector[0].Play();
						// disabilitare bottoni del menu
						BottoneLabelExit.SetActive(false);	
						BottoneExitY.SetActive(false);
						BottoneExitN.SetActive(false);	
						AskResumeGame();
						_SAVEManager.SendMessage("ClearList");
						Application.LoadLevel("menuColl");
				}
				if (touchedTrasform.gameObject.name=="BottoneExitN"){
					Debug.Log("ExitN");
						audioVector[0].Play();
						// disabilitare bottoni del menu
						BottoneLabelExit.SetActive(false);
						BottoneExitN.SetActive(false);
						BottoneExitY.SetActive(false);
						_Sfondo.SetActive(false);
						BottoneBack.SetActive(true);
						AskResumeGame();	
				}
				if (touchedTrasform.gameObject.name=="BottoneSER_Resume"){
					Debug.Log("Resume");
						audioVector[0].Play();
						// disabilitare bottoni del menu
						BottoneLabelSER.SetActive(false);
						BottoneSER_Exit.SetActive(false);
						BottoneSER_Save.SetActive(false);
						BottoneSER_Resume.SetActive(false);
						_Sfondo.SetActive(false);
						BottoneBack.SetActive(true);
						AskResumeGame();
				}
				if (touchedTrasform.gameObject.name=="BottoneMinimapS"){
					Debug.Log("MappaS");
						audioVector[0].Play();
						Minimappa.SetActive(true);
				}
				if (touchedTrasform.gameObject.name=="BottoneMinimapH"){					
					Debug.Log("MappaH");
						audioVector[0].Play();
						Minimappa.SetActive(false);
				}
				if (touchedTrasform.gameObject.name=="BottoneCreate"){
					Debug.Log("Create");
					audioVector[0].Play();
					SpawnButtonF();
					// Create hides itself after a spawn, so one click adds at most one kraken
					// until Enable shows the button again.
					BottoneCreate.SetActive(false);
				}
				
				if (touchedTrasform.gameObject.name=="BottoneKrak0"){
					Debug.Log("K0");
					audioVector[1].Play();
					// Finds krakens by label text, not by index. If two krakens share a colour
					// string, SelectThis runs for each of them, and since it retags the whole list
					// each time, the later one in list order ends up selected.
					string colore=TestiBottoniKrakenVector[0].text;
					foreach(GameObject _krak in gTheLittleKraken.InGameKrakens){
						if (scriptColor.ColorStringOfKraken(_krak)==colore){
							SelectThis(_krak);
						}
					}
					Debug.Log("no nei k"+colore);
				}
				
				if (touchedTrasform.gameObject.name=="BottoneKrak1"){
					Debug.Log("K1");
					audioVector[1].Play();
					string colore=TestiBottoniKrakenVector[1].text;
					foreach(GameObject _krak in gTheLittleKraken.InGameKrakens){
						if (scriptColor.ColorStringOfKraken(_krak)==colore){
							SelectThis(_krak);
						}
					}
					Debug.Log("no nei k"+colore);
				}
				
				if (touchedTrasform.gameObject.name=="BottoneKrak2"){
					Debug.Log("K2");
					audioVector[1].Play();
					string colore=TestiBottoniKrakenVector[2].text;
					foreach(GameObject _krak in gTheLittleKraken.InGameKrakens){
						if (scriptColor.ColorStringOfKraken(_krak)==colore){
							SelectThis(_krak);
						}
					}
					Debug.Log("no nei k"+colore);
				}
				
				if (touchedTrasform.gameObject.name=="BottoneKrak3"){
					Debug.Log("K3");
					audioVector[1].Play();
					string colore=TestiBottoniKrakenVector[3].text;
					foreach(GameObject _krak in gTheLittleKraken.InGameKrakens){
						if (scriptColor.ColorStringOfKraken(_krak)==colore){
							SelectThis(_krak);
						}
					}
					Debug.Log("no nei k"+colore);
				} 
		
				if (touchedTrasform.gameObject.name=="BottoneKrak4"){		
					Debug.Log("K4");
					audioVector[1].Play();
					string colore=TestiBottoniKrakenVector[4].text;
					foreach(GameObject _krak in gTheLittleKraken.InGameKrakens){
						if (scriptColor.ColorStringOfKraken(_krak)==colore){
							SelectThis(_krak);
						}
					}	
				}
			}
	}
	/// <summary>
	/// Returns a transform only in the frame the left button goes down and a ray of up to 1000
	/// units hits a collider; otherwise it returns null, so funzioneIsTouchGui can call it every
	/// frame.
	/// </summary>
	private Transform getTransformPressedByCamera(Camera cameraMenu){
        if (Input.GetMouseButtonDown(0)){
			Vector3 mousePos = Input.mousePosition;
	        
			Ray ray = cameraMenu.ScreenPointToRay(mousePos);
	        RaycastHit hit;
	
	        if (Physics.Raycast(ray, out hit, 1000)) {
				Debug.Log("getTransformPressedByCamera : ho hittato"+hit.collider.transform.name);
				return hit.collider.transform;
	        }
			return null;
      	}
		return null;
    }
}
