/*
 * Saves the game state to PlayerPrefs while keeping the stored high-score records. SaveGameStatus
 * is called by name through SendMessage. It wipes every preference except the RECORD array, asks
 * the object tagged "Scores" to save its scores and pauses time. It then marks a save and writes
 * container positions, krakens, ships and harbours. Krakens and ships come from the global
 * gTheLittleKraken lists and harbours from a tag search; each collection is stored as parallel
 * arrays indexed by object, with a bool key telling whether it has any entries.
 */
using UnityEngine;

public class SaveManagerSmartScript : MonoBehaviour {

    /// <summary>
    /// Matches SaveGameStatus so other scripts can call it with SendMessage(SAVE_METHOD).
    /// </summary>
    public const string SAVE_METHOD = "SaveGameStatus";
    
    public GameObject _TIMEManager;

    private string TAG_SHIP = "Ship";
    private string TAG_HARBOUR = "Harbour";
    private string TAG_KRAKEN = "Kraken";
    private string TAG_SELECTED_KRAKEN = "SelectedKraken";

    /// <summary>
    /// Names of the container objects whose positions SaveContainerObjects stores under the MK, MP
    /// and MN keys.
    /// </summary>
    private string CONTAINER_KRAKEN = "MieiKraken";
    private string CONTAINER_SHIPS = "MieNavi";
    private string CONTAINER_HARBS = "MieiPorti";

    private string KEY_HARBOURS_SAVED = "SAVED_HARBS";
    private string KEY_HARBOURS_POSITION = "HARB_POS";
    private string KEY_HARBOURS_POPULATION = "HARB_POP";
    private string KEY_HARBOURS_ROTATION = "HARB_ROT";

    private string KEY_SHIPS_SAVED = "SAVED_SHIPS";
    private string KEY_SHIPS_POSITION = "SHIP_POS";
    private string KEY_SHIPS_ROTATION = "SHIP_ROT";
    private string KEY_SHIPS_NAME = "SHIP_NAM";
    private string KEY_SHIPS_ROUTE = "SHIP_ROU";
    private string KEY_SHIPS_DESTINATION = "SHIP_DES";

    private string KEY_KRAKENS_SAVED = "SAVED_KRAKS";
    private string KEY_KRAKENS_POSITION = "KRAK_POS";
    private string KEY_KRAKENS_CURRENT_ENERGY = "KRAK_CUR";
    private string KEY_KRAKENS_LEVEL = "KRAK_LEV";
    private string KEY_KRAKENS_TAG = "KRAK_TAG";

    private string KEY_GAME_SAVED = "SAVED";
    private string KEY_SCORE_SAVED = "SCORE";

    private string KEY_MIEIKRAKEN = "MK";
    private string KEY_MIENAVI = "MN";
    private string KEY_MIEIPORTI = "MP";  

    /// <summary>
    /// Empties all three global lists that SaveKrakens and SaveShips read from.
    /// </summary>
    private void ClearList()
    {
        gTheLittleKraken.InGameKrakens.Clear();
        gTheLittleKraken.InGameHarbours.Clear();
        gTheLittleKraken.InGameShips.Clear();
    }

    private void DeleteAllButNotRecords()
    {
        //get      
        int[] records = PlayerPrefsX.GetIntArray("RECORD");

        //reset memory
        PlayerPrefs.DeleteAll();

        if (records != null && records.Length > 0)
        {
            PlayerPrefsX.SetIntArray("RECORD", records);
        }
        
    }

    private void SaveScores()
    {
        // The "Scores" object is found by tag and reached only by message name; the SaveScores
        // handler lives on that object.
        GameObject ogg = GameObject.FindGameObjectWithTag("Scores");
        ogg.SendMessage("SaveScores");
    }

    void SaveGameStatus()
    {
        // The wipe must come first: SaveScores and every writer after it run later, so nothing
        // they store is erased. Time is then paused through PAUSE_METHOD, which names
        // TimeManagerScript.PauseTime.
        DeleteAllButNotRecords();
        SaveScores();

        //pause the game 
        _TIMEManager.SendMessage(TimeManagerScript.PAUSE_METHOD);

        //save that game has been saved
        PlayerPrefsX.SetBool(KEY_GAME_SAVED, true);
        
        //call all saving methods
        SaveContainerObjects();
        SaveKrakens();
        SaveShips();
        SaveHarbours();

        Debug.Log("salvato tutto");
    }


    void SaveContainerObjects()
    {
        // Each container is looked up by name; a missing one leaves its key unset.
        GameObject obj = GameObject.Find(CONTAINER_KRAKEN);
        if (obj != null)
        {
            Vector3 pos = obj.transform.position;
            PlayerPrefsX.SetVector3(KEY_MIEIKRAKEN, pos);
        }
        GameObject porti = GameObject.Find(CONTAINER_HARBS);
        if (porti != null)
        {
            Vector3 pos = porti.transform.position;
            PlayerPrefsX.SetVector3(KEY_MIEIPORTI, pos);
        }
        GameObject navi = GameObject.Find(CONTAINER_SHIPS);
        if (navi != null)
        {
            Vector3 pos = navi.transform.position;
            PlayerPrefsX.SetVector3(KEY_MIENAVI, pos);
        }
    }

    void SaveKrakens()
    {
        // Only krakens registered in the global list are saved; index i in that list is index i in
        // all four arrays.
        int len = gTheLittleKraken.InGameKrakens.Count;

        if (len > 0)
        {
            PlayerPrefsX.SetBool(KEY_KRAKENS_SAVED, true);

            int[] gKrakensLevel = new int[len];
            int[] gKrakensEnergy = new int[len];
            Vector3[] gKrakensPos = new Vector3[len];
            string[] gKRakensTags = new string[len];            
            
            for (int i = 0; i < len; ++i)
            {
                GameObject gK = gTheLittleKraken.InGameKrakens[i];

                gKrakensLevel[i] = gK.GetComponent<Kraken>().livello;
                gKrakensEnergy[i] = gK.GetComponent<Kraken>().energiaDisp;
                gKrakensPos[i] = gK.transform.position;
                // Each kraken's current tag goes to KRAK_TAG, so the save keeps which tag it had
                // and not only that it was a kraken.
                gKRakensTags[i] = gK.tag;
            }
            //Save values
            PlayerPrefsX.SetVector3Array(KEY_KRAKENS_POSITION, gKrakensPos);
            PlayerPrefsX.SetIntArray(KEY_KRAKENS_CURRENT_ENERGY, gKrakensEnergy);
            PlayerPrefsX.SetIntArray(KEY_KRAKENS_LEVEL, gKrakensLevel);
            PlayerPrefsX.SetStringArray(KEY_KRAKENS_TAG, gKRakensTags);
        }
        else
        {
            PlayerPrefsX.SetBool(KEY_KRAKENS_SAVED, false);
        }
    }

    void SaveShips()
    {
        // Ships also come from the global list, so list order fixes the index across the five ship
        // arrays.
        int len = gTheLittleKraken.InGameShips.Count;

        if (len > 0)
        {
            PlayerPrefsX.SetBool(KEY_SHIPS_SAVED, true);

            Vector3[] gShipsPos = new Vector3[len];
            string[] gShipsName = new string[len];
            Vector3[] gShipsRoute = new Vector3[len];
            Vector3[] gShipsDestination = new Vector3[len];

            Vector3[] gShipsRotation = new Vector3[len];

            for (int i = 0; i < len; ++i)
            {
                GameObject gShip = gTheLittleKraken.InGameShips[i];

                gShipsPos[i] = gShip.transform.position;
                gShipsName[i] = gShip.name;
                // The route stored under SHIP_ROU is the Ship component's RouteAbsolute.
                gShipsRoute[i] = gShip.GetComponent<Ship>().RouteAbsolute;
                gShipsDestination[i] = gShip.GetComponent<Ship>().InitialDestination;
                gShipsRotation[i] = gShip.transform.eulerAngles;
            }

            //Save values
            PlayerPrefsX.SetVector3Array(KEY_SHIPS_POSITION, gShipsPos);
            PlayerPrefsX.SetStringArray(KEY_SHIPS_NAME, gShipsName);
            PlayerPrefsX.SetVector3Array(KEY_SHIPS_ROUTE, gShipsRoute);
            PlayerPrefsX.SetVector3Array(KEY_SHIPS_DESTINATION, gShipsDestination);
            PlayerPrefsX.SetVector3Array(KEY_SHIPS_ROTATION, gShipsRotation);
        }
        else
        {
            PlayerPrefsX.SetBool(KEY_SHIPS_SAVED, false);

        }
    }

    void SaveHarbours()
    {
        // Harbours are still found by the "Harbour" tag, which returns only active objects.
        GameObject[] gHarboursArray = GameObject.FindGameObjectsWithTag(TAG_HARBOUR);

        int len = gHarboursArray.Length;

        if (len > 0)
        {
            PlayerPrefsX.SetBool(KEY_HARBOURS_SAVED, true);

            //declarations
            Vector3[] gHarboursPos = new Vector3[len];
            Vector3[] gHarboursRot = new Vector3[len];
            int[] gHarboursPop = new int[len];

            //values
            for (int i = 0; i < len; ++i)
            {
                gHarboursPos[i] = gHarboursArray[i].transform.position;
                gHarboursRot[i] = gHarboursArray[i].transform.eulerAngles;
                gHarboursPop[i] = gHarboursArray[i].GetComponent<DepartingShips>().Population;
            }

            //save array of harbours
            PlayerPrefsX.SetVector3Array(KEY_HARBOURS_POSITION, gHarboursPos);
            PlayerPrefsX.SetVector3Array(KEY_HARBOURS_ROTATION, gHarboursRot);
            PlayerPrefsX.SetIntArray(KEY_HARBOURS_POPULATION, gHarboursPop);
        }
        else
        {
            // With no harbours only the false flag is written; the wipe has already removed any
            // older harbour arrays.
            PlayerPrefsX.SetBool(KEY_HARBOURS_SAVED, false);

        }
    }

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
