/*
 * Saves the game state to PlayerPrefs and draws a small progress panel while it does so.
 * SaveGameStatus is reached by name through SendMessage. It wipes all stored preferences, marks
 * that a save exists and pauses time through the time manager. It then writes ships, harbours and
 * krakens as parallel arrays, each collection also getting a bool that says whether it has any
 * entries. Each writer sets its own GUI flag; OnGUI draws the panel and the "Done!" labels from
 * those flags and clears them once all four are set.
 */
using UnityEngine;

public class SaveManagerScript : MonoBehaviour {

    /// <summary>
    /// Matches the name of SaveGameStatus so other scripts can invoke it with
    /// SendMessage(SAVE_METHOD).
    /// </summary>
    public const string SAVE_METHOD = "SaveGameStatus";

    /// <summary>
    /// Receives the "PauseTime" message at the start of every save.
    /// </summary>
    public Transform _TIMEManager;

    public Texture textureBack200_100;

    /// <summary>
    /// One flag per collection writer plus GUIFlag_inSaving for the panel; OnGUI reads them and
    /// ResetFlags clears all four together.
    /// </summary>
    bool GUIFlag_savedShips;
    bool GUIFlag_savedHarb;
    bool GUIFlag_savedKrak;
    bool GUIFlag_inSaving;

    private string TAG_SHIP = "Ship";
    private string TAG_HARBOUR = "Harbour";
    private string TAG_KRAKEN = "Kraken";

    private string LABEL_SHIPS = "Ships:";
    private string LABEL_KRAKENS = "Krakens:";
    private string LABEL_HARBOURS = "Harbours:";
    private string LABEL_SAVING = "... Saving ...";
    private string LABEL_DONE = "Done!";

    /// <summary>
    /// Stored data is found under these exact strings, so they must match the keys any reader uses;
    /// within one prefix every array holds one entry per object at the same index.
    /// </summary>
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
    
    private string KEY_GAME_SAVED = "SAVED";

    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads; Start clears it whenever
    /// a new instance starts.
    /// </summary>
    private static bool savingFlag = false;
    public static bool isSaving()
    {
        return savingFlag;
    }

    // Use this for initialization
    void Start () {
        GUIFlag_savedShips = false;
        GUIFlag_savedHarb = false;
        GUIFlag_inSaving = false;
        GUIFlag_savedKrak = false;
        savingFlag = false;
    }
    
    void OnGUI()
    {
        if (GUIFlag_inSaving)
        {
            // The panel is 200 by 200 and centred; the three row labels sit 30 pixels apart, and
            // each "Done!" below reuses its row's y at x offset +30 so it lines up beside it.
            GUI.DrawTexture(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 200), textureBack200_100);
            GUI.Label(new Rect(Screen.width / 2 - 60, Screen.height / 2 - 50, 160, 30), LABEL_SAVING);
            GUI.Label(new Rect(Screen.width / 2 - 60, Screen.height / 2 - 20, 100, 30), LABEL_SHIPS);
            GUI.Label(new Rect(Screen.width / 2 - 60, Screen.height / 2 + 10, 100, 30), LABEL_HARBOURS);
            GUI.Label(new Rect(Screen.width / 2 - 60, Screen.height / 2 + 40, 100, 30), LABEL_KRAKENS);
        }        

        if(GUIFlag_savedShips)
            GUI.Label(new Rect(Screen.width / 2 + 30, Screen.height / 2 - 20, 100, 30), LABEL_DONE);
        if(GUIFlag_savedHarb)
            GUI.Label(new Rect(Screen.width / 2 + 30, Screen.height / 2 + 10, 100, 30), LABEL_DONE);
        if(GUIFlag_savedKrak)
            GUI.Label(new Rect(Screen.width / 2 + 30, Screen.height / 2 + 40, 100, 30), LABEL_DONE);

        // SaveGameStatus sets every flag within one call, so the first OnGUI pass after a save
        // finds all four set, draws the panel and labels, and then clears them.
        if(GUIFlag_savedHarb && GUIFlag_savedShips && GUIFlag_inSaving && GUIFlag_savedKrak)
            ResetFlags();
    }

    void ResetFlags()
    {
        GUIFlag_inSaving = false;
        GUIFlag_savedShips = false;
        GUIFlag_savedHarb = false;
        GUIFlag_savedKrak = false;
        savingFlag = false;
    }

    void ClearList()
    {
        Debug.Log("ELIMINO LISTA KRAK GLOBALE");
        gTheLittleKraken.InGameKrakens.Clear();
    }

    void SaveGameStatus()
    {
        // PlayerPrefs.DeleteAll runs before anything is written, so arrays from an earlier save
        // are gone even when a collection is now empty; it also removes every other stored
        // preference.
        GUIFlag_inSaving = true;
        // Set before any writing so isSaving reports true for the whole save; only ResetFlags and
        // Start set it back.
        savingFlag = true;

        //KILL other saved values
        PlayerPrefs.DeleteAll();

        //save that game has been saved
        PlayerPrefsX.SetBool(KEY_GAME_SAVED, true);

        //pause the game 
        _TIMEManager.SendMessage("PauseTime");
        
        //call all saving methods
        FindShips();
        FindHarbours();
        FindKrakens();    
    }

    void FindMTFObjects() {
        // Stores the positions of three objects found by name under short keys; any object not
        // found is skipped and its key stays unset.
        GameObject obj = GameObject.Find("MieiKraken");
        if (obj != null)
        {
            Vector3 pos = obj.transform.position;
            PlayerPrefsX.SetVector3("MK", pos);
        }
        GameObject porti = GameObject.Find("MieiPorti");
        if (porti != null)
        {
            Vector3 pos = porti.transform.position;
            PlayerPrefsX.SetVector3("MP", pos);
        }
        GameObject navi = GameObject.Find("MieNavi");
        if (navi != null)
        {
            Vector3 pos = navi.transform.position;
            PlayerPrefsX.SetVector3("MN", pos);
        }
    }

    void FindShips()
    {
        // FindGameObjectsWithTag returns only active objects, and the order of this array fixes
        // the index used in all five ship arrays.
        GameObject[] gShipsArray = GameObject.FindGameObjectsWithTag(TAG_SHIP);

        int len = gShipsArray.Length;

        if (len > 0)
        {
            // SAVED_SHIPS tells a reader whether the ship arrays were written; in the empty branch
            // only the false flag is stored.
            PlayerPrefsX.SetBool(KEY_SHIPS_SAVED, true);

            Vector3[] gShipsPos = new Vector3[len];
            string[] gShipsName = new string[len];
            Vector3[] gShipsRoute = new Vector3[len];
            Vector3[] gShipsDestination = new Vector3[len];
            
            Vector3[] gShipsRotation = new Vector3[len];

            for (int i = 0; i < len; ++i)
            {
                gShipsPos[i] = gShipsArray[i].transform.position;
                gShipsName[i] = gShipsArray[i].name;
                gShipsRoute[i] = gShipsArray[i].GetComponent<Ship>().Route;
                gShipsDestination[i] = gShipsArray[i].GetComponent<Ship>().InitialDestination;
                // Rotation is stored as Euler angles in degrees so it fits the Vector3 array
                // format.
                gShipsRotation[i] = gShipsArray[i].transform.eulerAngles;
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
        // Set in both branches, so the panel shows "Done!" for ships even when none were found.
        GUIFlag_savedShips = true;
    }

    void FindHarbours()
    {
        // Harbours follow the same pattern: position, Euler rotation and the Population of
        // DepartingShips, one index per harbour.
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
            PlayerPrefsX.SetBool(KEY_HARBOURS_SAVED, false);

        }       
        GUIFlag_savedHarb = true;
    }
    
    void FindKrakens()
    {
        Debug.Log("SaveManagerScript: FindKrakens starts°°°°°°°°°°°°°°°°");
        // Krakens come from FunzioniComuni.getAllKraken rather than a tag search; the order of
        // this array sets the index shared by the three kraken arrays.
        GameObject[] gKrakensArray = FunzioniComuni.getAllKraken().ToArray();

        int len = gKrakensArray.Length;
        if (len > 0)
        {
            PlayerPrefsX.SetBool(KEY_KRAKENS_SAVED, true);

            Vector3[] gKrakensPos = new Vector3[len];
            
            int[] gKrakensEnergy = new int[len];
            int[] gKrakensLevel = new int[len];

            for (int i = 0; i < len; ++i)
            {
                Debug.Log("SAVE:" + i + " [" + gKrakensArray[i].tag + "]*******************");
                gKrakensPos[i] = gKrakensArray[i].transform.position;
                // Level comes from Kraken.livello and energy from Kraken.energiaDisp, both stored
                // as int arrays.
                gKrakensLevel[i] = gKrakensArray[i].GetComponent<Kraken>().livello;
                Debug.Log("LEV" + gKrakensLevel[i]);
                gKrakensEnergy[i] = gKrakensArray[i].GetComponent<Kraken>().energiaDisp;
                Debug.Log("EN" + gKrakensEnergy[i]);
            }
            //Save values
            PlayerPrefsX.SetVector3Array(KEY_KRAKENS_POSITION, gKrakensPos);
            PlayerPrefsX.SetIntArray(KEY_KRAKENS_CURRENT_ENERGY, gKrakensEnergy);
            PlayerPrefsX.SetIntArray(KEY_KRAKENS_LEVEL, gKrakensLevel);
        }
        else
        {
            PlayerPrefsX.SetBool(KEY_KRAKENS_SAVED, false);
        }
        // Set even when no kraken was found, completing the four flags OnGUI waits for.
        GUIFlag_savedKrak = true;
    }

}
