/*
 * Restores a saved game in the scene where it starts, without drawing any progress GUI.
 * LoadGameStatus reads the PlayerPrefsX save flags. If a game was saved, it pauses time, creates
 * the three named containers, then loads ships, harbours and krakens in that order, each only if
 * its own flag is set. Each loader rebuilds objects from parallel arrays and parents them under
 * its container when found. Without a saved game it switches to the griglia scene.
 */
using UnityEngine;

public class LoadManagerSmartScript : MonoBehaviour 
{
	/// <summary>
	/// Same string as the name of the private LoadGameStatus method.
	/// </summary>
	public const string LOAD_METHOD = "LoadGameStatus";
	public GameObject _TIMEManager;
	public GameObject prefabV;
	public GameObject prefabG;
	public GameObject prefabF;
	public GameObject prefabE;
	public GameObject prefabM;
	public GameObject prefabH;
	public GameObject prefabK;
	public GameObject prefabC;

	private string TAG_SHIP 				= "Ship";
	private string TAG_HARBOUR 				= "Harbour";
	private string TAG_KRAKEN 				= "Kraken";
	private string TAG_SELECTED_KRAKEN 		= "SelectedKraken";

	/// <summary>
	/// Shared by LoadContainerObjects and the loaders' GameObject.Find calls; if the two sides
	/// differ, objects load without a parent.
	/// </summary>
	private string CONTAINER_KRAKEN 		= "MieiKraken";
	private string CONTAINER_SHIPS 			= "MieNavi";
	private string CONTAINER_HARBS 			= "MieiPorti";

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
	private string KEY_KRAKENS_TAG 			= "KRAK_TAG";

	private string KEY_GAME_SAVED 			= "SAVED";
	private string KEY_SCORE_SAVED 			= "SCORE";

	private string KEY_MIEIKRAKEN 			= "MK";
	private string KEY_MIENAVI 				= "MN";
	private string KEY_MIEIPORTI			= "MP";

	private string VESSEL_NAME 				= "VesselPrefabMM(Clone)";
	private string GALLION_NAME 			= "GallionPrefabMM(Clone)";
	private string FISHING_NAME 			= "WoodFishingBoatPrefabMM(Clone)";
	private string MERCHANT_NAME 			= "WoodMerchantPrefabMM(Clone)";
	private string EXPLORER_NAME 			= "WoodExplorerPrefabMM(Clone)";

	void Start () {
		LoadGameStatus ();
	}
	
	void Update () {
	}

	private void LoadContainerObjects(){
		Vector3 mieiKraken = PlayerPrefsX.GetVector3(KEY_MIEIKRAKEN);
		Vector3 mieNavi = PlayerPrefsX.GetVector3(KEY_MIENAVI);
		Vector3 mieiPorti = PlayerPrefsX.GetVector3(KEY_MIEIPORTI);
		
		GameObject container = (GameObject)Instantiate(prefabC,mieiKraken, Quaternion.identity);
		container.name=CONTAINER_KRAKEN;
		
		GameObject container2 = (GameObject)Instantiate(prefabC,mieNavi, Quaternion.identity);
		container2.name=CONTAINER_SHIPS;
		
		GameObject container3 = (GameObject)Instantiate(prefabC,mieiPorti, Quaternion.identity);
		container3.name=CONTAINER_HARBS;
	}

	private void LoadHarbours()
	{
		GameObject contenitore= GameObject.Find (CONTAINER_HARBS);
		Vector3 [] harbsPosition 	= PlayerPrefsX.GetVector3Array(KEY_HARBOURS_POSITION);
		Vector3 [] harbRotations 	= PlayerPrefsX.GetVector3Array(KEY_HARBOURS_ROTATION);
		int[] harbPopulations 		= PlayerPrefsX.GetIntArray(KEY_HARBOURS_POPULATION);
		// Position count drives the loop, so the rotation and population arrays need at least that
		// many entries.
		int len = harbsPosition.Length;
		if (len > 0) {
			for(int i = 0; i<len ; i++)
			{
				GameObject harbourTemp =(GameObject)Instantiate(prefabH,harbsPosition[i],Quaternion.LookRotation(harbRotations[i]));
				harbourTemp.GetComponent<DepartingShips>().enabled = true;
				harbourTemp.GetComponent<DepartingShips>().Population = harbPopulations[i];
				// This overwrites the LookRotation set at instantiation, so the stored vector ends
				// up applied as Euler angles.
				harbourTemp.transform.eulerAngles = harbRotations[i];

				if(harbourTemp!=null && contenitore!=null)
				{
					harbourTemp.transform.parent= contenitore.transform;
				}
			}
		}

		// Runs only after all harbours exist and are parented.
		gTheLittleKraken.PopulateInGameHarbours ();
	}

	private void LoadShips()
	{
		GameObject contenitore= GameObject.Find (CONTAINER_SHIPS);
		Vector3[] shipsPosition = PlayerPrefsX.GetVector3Array (KEY_SHIPS_POSITION);
		string[] shipsName = PlayerPrefsX.GetStringArray (KEY_SHIPS_NAME);
		Vector3[] shipsRoute = PlayerPrefsX.GetVector3Array (KEY_SHIPS_ROUTE);
		Vector3[] shipsDestination = PlayerPrefsX.GetVector3Array (KEY_SHIPS_DESTINATION);
		Vector3[] shipsRotation = PlayerPrefsX.GetVector3Array(KEY_SHIPS_ROTATION);
		int shipLen = shipsPosition.Length;

		if (shipLen > 0) {
			for (int i = 0; i < shipLen; i++) 
			{
				string nameTemp 		= shipsName [i];
				Vector3 shipPos			= shipsPosition [i];
				Vector3 shipRoute		= shipsRoute [i];
				Vector3 shipDestination = shipsDestination [i];
				Vector3 shipRotation 	= shipsRotation [i];
				
				GameObject shipPrefTemp = givePrefByName(nameTemp);
				GameObject shipTemp =(GameObject)Instantiate(shipPrefTemp,shipPos,Quaternion.identity);
				// The ship spawns with identity rotation, and the saved vector is then applied as
				// Euler angles.
				shipTemp.transform.eulerAngles=shipRotation;
				shipTemp.GetComponent<Ship>().Route=shipRoute;
				shipTemp.GetComponent<Ship>().InitialDestination=shipDestination;
				
				if(shipTemp!=null && contenitore!=null)
				{
					shipTemp.transform.parent= contenitore.transform;
				}

				// Each ship is registered with gTheLittleKraken after parenting, whether or not
				// the container was found.
				gTheLittleKraken.AddInGameShip(shipTemp);
			}
		}
	}

	private void LoadKrakens(){
		// The literal matches CONTAINER_KRAKEN, so this finds the container made by
		// LoadContainerObjects.
		GameObject contenitore= GameObject.Find ("MieiKraken");
		Vector3 [] kraksPosition 			= PlayerPrefsX.GetVector3Array(KEY_KRAKENS_POSITION);
		int [] krakCurrentEnergies 			= PlayerPrefsX.GetIntArray(KEY_KRAKENS_CURRENT_ENERGY);
		int [] krakLevels 					= PlayerPrefsX.GetIntArray(KEY_KRAKENS_LEVEL);
		// Parallel to the position array like the others; each kraken gets back the tag it was
		// saved with.
		string [] krakTags 					= PlayerPrefsX.GetStringArray (KEY_KRAKENS_TAG);
		int krakLen = kraksPosition.Length ;
		if (krakLen > 0) {
			for(int i = 0; i<krakLen; i++)
			{
				int krakLv 		= krakLevels[i];
				int krakEnergy 	= krakCurrentEnergies[i];
				Vector3 krakPos	= kraksPosition[i];
				string krakTag	= krakTags[i];

				GameObject krakenTemp =(GameObject)Instantiate(prefabK,krakPos,Quaternion.identity);
				krakenTemp.GetComponent<Kraken>().livello 		= krakLv;
				krakenTemp.GetComponent<Kraken>().energiaDisp	= krakEnergy;
				krakenTemp.tag = krakTag;
				// For a kraken saved with the SelectedKraken tag, the camera is moved onto it. For
				// example, saved tags {"Kraken", "SelectedKraken"} move the camera to the second
				// kraken.
				if(krakenTemp.tag==TAG_SELECTED_KRAKEN)
				{
					FunzioniComuni.MoveCamera(krakenTemp);
					krakenTemp.tag="SelectedKraken";
				}
				krakenTemp.transform.name="Kraken";

				if(krakenTemp!=null && contenitore!=null)
				{
					krakenTemp.transform.parent= contenitore.transform;
				}

				Debug.Log("LEV curr "+krakenTemp.GetComponent<Kraken>().livello);
				Debug.Log("EN curr "+krakenTemp.GetComponent<Kraken>().energiaDisp);
			}
		}
	} 

	private void LoadGameStatus()
	{
		bool gameWasSaved = PlayerPrefsX.GetBool (KEY_GAME_SAVED);
		bool shipSaved = PlayerPrefsX.GetBool (KEY_SHIPS_SAVED);
		bool harboSaved = PlayerPrefsX.GetBool (KEY_HARBOURS_SAVED);
		bool kraksSaved = PlayerPrefsX.GetBool (KEY_KRAKENS_SAVED);
		
		// SAVED gates all loading; the category flags only choose which loaders run.
		if (gameWasSaved) 
		{
			_TIMEManager.SendMessage ("PauseTime");
			// Containers come first, because every loader looks up its parent by name.
			LoadContainerObjects();		//carico i contenitori
			if(shipSaved)LoadShips();	//carico navi
			if(harboSaved)LoadHarbours();//carico porti
			if(kraksSaved)LoadKrakens();// carico kraken

		} else 
		{
			Application.LoadLevel("griglia");
		}
	}

	private GameObject givePrefByName(string name)
	{
		// Matches the stored clone name exactly; an unmatched name is logged and then gets
		// prefabE.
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
			Debug.Log("Qualcosa non è andato nel pref "+ name + " non corrisponde");
		return prefabE;		
	}
}
