/*
 * Restores a saved game behind a loading panel. Start clears the progress flags and calls
 * LoadGameScene. That method reads the PlayerPrefsX save flags, pauses time through _TIMEManager
 * and creates the three container objects. It then rebuilds ships, harbours and krakens from
 * parallel arrays under their containers. Each loader sets its own GUIFlag when done. OnGUI shows
 * a Done label per category and, once all are set, sends PlayTime and clears the flags. Without a
 * saved game it shows a message and returns to the menu scene.
 */
using UnityEngine;

public class LoadManagerScript : MonoBehaviour {
	/// <summary>
	/// Same string as the name of the private LoadGameScene method.
	/// </summary>
	public const string LOAD_METHOD = "LoadGameScene";
	public Transform _TIMEManager;
	public Texture textureBack200_100;
	public GameObject prefabV;
	public GameObject prefabG;
	public GameObject prefabF;
	public GameObject prefabE;
	public GameObject prefabM;
	public GameObject prefabH;
	public GameObject	prefabK;
	public GameObject	prefabC;
	/// <summary>
	/// Unity appends (Clone) to instantiated objects' names, so these match the ship names as
	/// stored and let givePrefByName pick the prefab.
	/// </summary>
	private string VESSEL_NAME 		= "VesselPrefabMM(Clone)";
	private string GALLION_NAME 	= "GallionPrefabMM(Clone)";
	private string FISHING_NAME 	= "WoodFishingBoatPrefabMM(Clone)";
	private string MERCHANT_NAME 	= "WoodMerchantPrefabMM(Clone)";
	private string EXPLORER_NAME 	= "WoodExplorerPrefabMM(Clone)";

	/// <summary>
	/// These flags decide what OnGUI draws; each loader sets its own, and ResetGUIFlags clears them
	/// all.
	/// </summary>
	private bool GUIFlag_inLoading 			= false;
	private bool GUIFlag_shipsLoaded 		= false;
	private bool GUIFlag_kraksLoaded 		= false;
	private bool GUIFlag_harboursLoaded 	= false;
	private bool GUIFlag_nothingToLoad 		= false;

	#region GameStatus
	private string KEY_HARBOURS_SAVED 		= "SAVED_HARBS";
	private string KEY_HARBOURS_POSITION 	= "HARB_POS";
	private string KEY_HARBOURS_POPULATION 	= "HARB_POP";
	private string KEY_HARBOURS_ROTATION 	= "HARB_ROT";
	private string KEY_SHIPS_SAVED 			= "SAVED_SHIPS";
	private string KEY_SHIPS_POSITION 		= "SHIP_POS";
	private string KEY_SHIPS_ROTATION 		= "SHIP_ROT";
	private string KEY_SHIPS_NAME			= "SHIP_NAM";
	private string KEY_SHIPS_ROUTE			= "SHIP_ROU";
	private string KEY_SHIPS_DESTINATION	= "SHIP_DES";
	private string KEY_KRAKENS_SAVED 		= "SAVED_KRAKS";
	private string KEY_KRAKENS_POSITION 	= "KRAK_POS";
	private string KEY_KRAKENS_CURRENT_ENERGY="KRAK_CUR";
	private string KEY_KRAKENS_LEVEL 		= "KRAK_LEV";
	private string KEY_GAME_SAVED 			= "SAVED";
	#endregion

	/// <summary>
	/// Static, so other scripts can query isLoading() without a reference; it is true from
	/// LoadGameScene until ResetGUIFlags or the next Start clears it.
	/// </summary>
	private static bool loadingFlag = false;
	public static bool isLoading(){
		return loadingFlag;
	}

	void Start () {
		GUIFlag_inLoading 			= false;
		GUIFlag_shipsLoaded 		= false;
		GUIFlag_harboursLoaded 		= false;
		GUIFlag_nothingToLoad 		= false;
		GUIFlag_kraksLoaded			= false;
		loadingFlag = false;
		LoadGameScene ();
	}
	
	void OnGUI(){
		if (GUIFlag_inLoading) {
			// The panel is centred: at 1920x1080 the 200x200 texture starts at (860, 440).
			// Category labels sit at centre-60 and their Done labels at centre+30, on rows at -20,
			// +10 and +40.
			GUI.DrawTexture(new Rect((Screen.width/2-100),(Screen.height/2-100), 200,200), textureBack200_100);
			GUI.Label(new Rect((Screen.width/2-60),(Screen.height/2-50),160,30), "LOADING...");
			GUI.Label(new Rect((Screen.width/2-60),(Screen.height/2-20),100,30), "ships: ");
			GUI.Label(new Rect((Screen.width/2-60),(Screen.height/2+10),100,30), "harbours:");
			GUI.Label(new Rect((Screen.width/2-60),(Screen.height/2+40),100,30), "krakens:");
		}
		if (GUIFlag_shipsLoaded) {
			GUI.Label(new Rect((Screen.width/2+30),(Screen.height/2-20),100,30), " Done ");
		}
		if (GUIFlag_harboursLoaded) {
			GUI.Label(new Rect((Screen.width/2+30),(Screen.height/2+10),100,30), "  Done ");
		}
		if(GUIFlag_kraksLoaded){
			GUI.Label(new Rect((Screen.width/2+30),(Screen.height/2+40),100,30), "  Done ");
		}
		// LoadGameScene runs to completion inside Start, so every flag is already set when OnGUI
		// first runs; PlayTime is sent on that pass, and the reset keeps it from being sent again.
		if (GUIFlag_harboursLoaded && GUIFlag_shipsLoaded && GUIFlag_inLoading && GUIFlag_kraksLoaded) {
			_TIMEManager.SendMessage ("PlayTime");
			ResetGUIFlags ();
		}
		// Set only when no game was saved; the message is drawn and the menu scene is requested on
		// the same pass.
		if (GUIFlag_nothingToLoad) {
			GUI.DrawTexture(new Rect((Screen.width/2-100),(Screen.height/2-100), 200,200), textureBack200_100);
			GUI.Label(new Rect((Screen.width/2-60),(Screen.height/2-50),160,30), "Non ci sono partite \n da caricare");
			Application.LoadLevel("menuColl");
		}
	}

	private void ResetGUIFlags(){
		GUIFlag_nothingToLoad = false;
		GUIFlag_inLoading 	= false;
		GUIFlag_shipsLoaded 	= false;
		GUIFlag_harboursLoaded= false;
		GUIFlag_kraksLoaded	= false;
		loadingFlag = false;
	}

	private void LoadGameScene(){
		// Cleared here and again in LoadKrakens so the list holds only krakens created by this
		// load.
		gTheLittleKraken.InGameKrakens.Clear ();
		GUIFlag_inLoading = true;
		loadingFlag = true;
		// SAVED gates everything; the three category flags matter only when it is true.
		bool gameWasSaved = PlayerPrefsX.GetBool (KEY_GAME_SAVED);
		bool shipSaved = PlayerPrefsX.GetBool (KEY_SHIPS_SAVED);
		bool harboSaved = PlayerPrefsX.GetBool (KEY_HARBOURS_SAVED);
		bool kraksSaved = PlayerPrefsX.GetBool (KEY_KRAKENS_SAVED);

		if (gameWasSaved) {
			// Time stays paused until OnGUI sees every loader finished and sends PlayTime.
			_TIMEManager.SendMessage ("PauseTime");
			// Containers must exist before the loaders run, since each loader finds its parent
			// with GameObject.Find by these names.
			LoadMTFObjects();

			if (shipSaved) {
				LoadShips();
			}else GUIFlag_shipsLoaded = true;
			if (harboSaved) {
				LoadHarbours();
			}else GUIFlag_harboursLoaded = true;
			if (kraksSaved) {
				LoadKrakens();
			}else GUIFlag_kraksLoaded = true;

		} else {
			GUIFlag_inLoading=false;
			GUIFlag_nothingToLoad = true;
		}
	}

	// carica i vari oggetti generici container dei kraken, navi e porti
	private void LoadMTFObjects(){
		// Each container's position comes from its own key; all three are copies of prefabC with
		// no rotation.
		string KEY_MIEIKRAKEN = "MK";
		string KEY_MIENAVI = "MN";
		string KEY_MIEIPORTI= "MP";
		Vector3 mieiKraken = PlayerPrefsX.GetVector3(KEY_MIEIKRAKEN);
		Vector3 mieNavi = PlayerPrefsX.GetVector3(KEY_MIENAVI);
		Vector3 mieiPorti = PlayerPrefsX.GetVector3(KEY_MIEIPORTI);
		
		GameObject container = (GameObject)Instantiate(prefabC,mieiKraken, Quaternion.identity);
		container.name="MieiKraken";
		
		GameObject container2 = (GameObject)Instantiate(prefabC,mieNavi, Quaternion.identity);
		container2.name="MieNavi";
		
		GameObject container3 = (GameObject)Instantiate(prefabC,mieiPorti, Quaternion.identity);
		container3.name="MieiPorti";
	}

	private void LoadKrakens(){
		GameObject contenitore= GameObject.Find ("MieiKraken");
		// The arrays are parallel: entry i of each describes the same kraken. The position array's
		// length sets the count, so the energy and level arrays need at least that many entries.
		Vector3 [] kraksPosition 			= PlayerPrefsX.GetVector3Array(KEY_KRAKENS_POSITION);
		int [] krakCurrentEnergies 			= PlayerPrefsX.GetIntArray(KEY_KRAKENS_CURRENT_ENERGY);
		int [] krakLevels 					= PlayerPrefsX.GetIntArray(KEY_KRAKENS_LEVEL);
		int krakLen = kraksPosition.Length ;
		gTheLittleKraken.InGameKrakens.Clear ();
		if (krakLen > 0) {
			for(int i = 0; i<krakLen; i++)
			{
				Debug.Log("LOAD:"+i+"[]*******************");
				Debug.Log("LEV loaded "+krakLevels[i]);
				Debug.Log("EN loaded "+krakCurrentEnergies[i]);
				GameObject krakenTemp =(GameObject)Instantiate(prefabK,kraksPosition[i],Quaternion.identity);
				krakenTemp.GetComponent<Kraken>().livello=krakLevels[i];
				krakenTemp.GetComponent<Kraken>().energiaDisp=krakCurrentEnergies[i];
				krakenTemp.renderer.material.color=Color.blue;
				Debug.Log("Instantiate*"+krakenTemp.GetInstanceID()+"******************");
				krakenTemp.transform.name="Kraken";
				if(krakenTemp==null){Debug.Log("krak nullo");}
				if(contenitore==null){Debug.Log("cont nullo");}
				if(krakenTemp!=null && contenitore!=null)
				{
					// Parenting is skipped if the container was not found; the kraken is still
					// registered below.
					krakenTemp.transform.parent= contenitore.transform;
				}
				gTheLittleKraken.AddInGameKraken(krakenTemp);
				Debug.Log("LEV curr "+krakenTemp.GetComponent<Kraken>().livello);
				Debug.Log("EN curr "+krakenTemp.GetComponent<Kraken>().energiaDisp);

			}
		}
		// Set even when the position array is empty, so OnGUI can still complete.
		GUIFlag_kraksLoaded = true;
	}

	private void LoadHarbours(){
		GameObject contenitore= GameObject.Find ("MieiPorti");
		Vector3 [] harbsPosition 	= PlayerPrefsX.GetVector3Array(KEY_HARBOURS_POSITION);
		Vector3 [] harbRotations 	= PlayerPrefsX.GetVector3Array(KEY_HARBOURS_ROTATION);
		int[] harbPopulations 		= PlayerPrefsX.GetIntArray(KEY_HARBOURS_POPULATION);
		int len = harbsPosition.Length;
		if (len > 0) {
			for(int i = 0; i<len ; i++){
				// The stored rotation vector is used as a look direction for LookRotation, not as
				// Euler angles.
				GameObject harbourTemp =(GameObject)Instantiate(prefabH,harbsPosition[i],Quaternion.LookRotation(harbRotations[i]));
				harbourTemp.GetComponent<DepartingShips>().enabled = true;
				harbourTemp.GetComponent<DepartingShips>().Population = harbPopulations[i];
				harbourTemp.renderer.material.color=Color.blue;
				if(harbourTemp!=null && contenitore!=null)
				{
					harbourTemp.transform.parent= contenitore.transform;
				}
			}
		}
		GUIFlag_harboursLoaded = true;
		// Runs only after every harbour has been instantiated and parented.
		gTheLittleKraken.PopulateInGameHarbours ();
	}

	private void LoadShips(){
		GameObject contenitore= GameObject.Find ("MieNavi");
		Vector3[] shipsPosition = PlayerPrefsX.GetVector3Array (KEY_SHIPS_POSITION);
		string[] shipsName = PlayerPrefsX.GetStringArray (KEY_SHIPS_NAME);
		Vector3[] shipsRoute = PlayerPrefsX.GetVector3Array (KEY_SHIPS_ROUTE);
		Vector3[] shipsDestination = PlayerPrefsX.GetVector3Array (KEY_SHIPS_DESTINATION);
		Vector3[] shipsRotation = PlayerPrefsX.GetVector3Array(KEY_SHIPS_ROTATION);
		int shipLen = shipsPosition.Length;
		if (shipLen > 0) {
			for (int i = 0; i < shipLen; i++) {
				string nameTemp 		= shipsName [i];
				Vector3 shipPos			= shipsPosition [i];
				Vector3 shipRoute		= shipsRoute [i];
				Vector3 shipDestination = shipsDestination [i];
				Vector3 shipRotation 	= shipsRotation [i];

				// Unknown stored names fall back to prefabE.
				GameObject shipPrefTemp = givePrefByName(nameTemp);
				GameObject shipTemp =(GameObject)Instantiate(shipPrefTemp,shipPos,Quaternion.LookRotation(shipRotation));
				shipTemp.GetComponent<Ship>().Route=shipRoute;
				shipTemp.GetComponent<Ship>().InitialDestination=shipDestination;

				if(shipTemp!=null && contenitore!=null)
				{
					shipTemp.transform.parent= contenitore.transform;
				}
				// Loaded ships are tinted red, while loaded harbours and krakens are tinted blue.
				shipTemp.renderer.material.color=Color.red;
			
		
		}
	}
	GUIFlag_shipsLoaded = true;
}
	/// <summary>
	/// Compares exact names, including the (Clone) suffix. For example, "GallionPrefabMM(Clone)"
	/// returns prefabG, while "GallionPrefabMM" or any other string returns prefabE.
	/// </summary>
	private GameObject givePrefByName(string name){
		if(name==EXPLORER_NAME)
			return prefabE;
		else if(name==FISHING_NAME)
			return prefabF;
		else if(name==GALLION_NAME)
			return prefabG;
		else if(name==VESSEL_NAME)
			return prefabV;
		else if(name==MERCHANT_NAME)
			return prefabM;
		else 
			return prefabE;		
	}
}
