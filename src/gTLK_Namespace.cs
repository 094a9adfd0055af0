/*
 * Holds shared string constants and a factory for a plain GUI style. The constants name scenes,
 * tags, container objects, managers, buttons, GUI labels and PlayerPrefs keys. The save keys
 * repeat the literals in the save managers, so a change here must also be made there and in
 * anything that reads the keys back.
 */
using UnityEngine;

public class gTLK_Namespace : MonoBehaviour
{
    /// <summary>
    /// Names of the scene objects that group krakens, harbours and ships; SaveManagerSmartScript
    /// stores their positions.
    /// </summary>
    public const string CONTAINER_KRAKENS_NAME = "MieiKraken";
    public const string CONTAINER_HARBOURS_NAME = "MieiPorti";
    public const string CONTAINER_SHIPS_NAME = "MieNavi";
    
    /// <summary>
    /// Passed to Application.LoadLevel and compared with Application.loadedLevelName, so each must
    /// equal a scene name in the build.
    /// </summary>
    public const string SCENE_MENU_NAME = "menuColl";
    public const string SCENE_NEWGAME_NAME = "griglia";
    public const string SCENE_LOADGAME_NAME = "loadgame";
    public const string SCENE_CREDITS_NAME = "credits";
    public const string SCENE_SCORES_NAME = "scores";
    public const string SCENE_EXITGAME_NAME = "exitgame";
    public const string SCENE_INSTRUCTION_NAME = "instructions";

    public const string TAG_SHIP_NAME = "Ship";
    public const string TAG_KRAKEN_NAME = "Kraken";
    public const string TAG_SELECTED_KRAKEN_NAME = "SelectedKraken";
    public const string TAG_HARBOUR_NAME = "Harbour";
    public const string TAG_GUI_MENUBUTTON = "MenuButton";
    public const string TAG_SELECTED_KRAKEN_CAM = "MainCamera";
    public const string TAG_SELECTED_SELECTOR = "SelettoreKraken";
    public const string TAG_SPECIAL_ATTACK = "TagSpecialAttack";

    public const string MANAGER_GUI_COMPLETE_NAME = "p_GUI_BSKBM";
    public const string MANAGER_GUI_ONLYBACK_NAME = "p_GUI_B";
    public const string MANAGER_TIME_NAME = "p_TIMEManager";
    public const string MANAGER_SAVE_NAME = "p_SAVEManager";
    public const string MANAGER_LOAD_NAME = "p_LOADManager";

    public const string BUTTON_BACK_TEXT = "Back";
    public const string BUTTON_SAVE_TEXT = "Save";
    public const string BUTTON_YES_TEXT = "Yes";
    public const string BUTTON_NO_TEXT = "No";
    public const string BUTTON_EXIT_TEXT = "Exit";
    public const string BUTTON_KRAKEN_MENU_TEXT = "Kraken";
    public const string BUTTON_KRAKEN_TEXT = "Kraken";
    public const string BUTTON_KRAKEN_CREATE_TEXT = "Create";

    /// <summary>
    /// The "\n" sequences split this label over three lines.
    /// </summary>
    public const string LABEL_SURE_TO_SAVE_TEXT = "Do you want to overwrite \n the previous save? \n Save and Exit?";
    public const string LABEL_SHIPS_TEXT = "Ships:";
    public const string LABEL_KRAKENS_TEXT = "Krakens:";
    public const string LABEL_HARBOURS_TEXT = "Harbours:";
    public const string LABEL_LEVEL_TEXT = "Level:";
    public const string LABEL_SAVING_TEXT = "... Saving ...";
    public const string LABEL_LOADING_TEXT = "... Loading ...";
    public const string LABEL_DONE_TEXT = "Done!";

    /// <summary>
    /// Unity appends "(Clone)" to the name of an instantiated object, so these match copies of the
    /// named prefabs created at run time.
    /// </summary>
    public const string GENERATED_VESSEL_NAME = "VesselPrefabMM(Clone)";
    public const string GENERATED_GALLION_NAME = "GallionPrefabMM(Clone)";
    public const string GENERATED_FISHING_NAME = "WoodFishingBoatPrefabMM(Clone)";
    public const string GENERATED_MERCHANT_NAME = "WoodMerchantPrefabMM(Clone)";
    public const string GENERATED_EXPLORER_NAME = "WoodExplorerPrefabMM(Clone)";

    public const string SAVEKEY_HARBOURS_SAVED = "SAVED_HARBS";
    public const string SAVEKEY_HARBOURS_POSITION = "HARB_POS";
    public const string SAVEKEY_HARBOURS_ROTATION = "HARB_ROT";
    public const string SAVEKEY_HARBOURS_POPULATION = "HARB_POP";

    public const string SAVEKEY_SHIPS_SAVED = "SAVED_SHIPS";
    public const string SAVEKEY_SHIPS_POSITION = "SHIP_POS";
    public const string SAVEKEY_SHIPS_NAME = "SHIP_NAM";
    public const string SAVEKEY_SHIPS_ROUTE = "SHIP_ROU";
    public const string SAVEKEY_SHIPS_ROTATION = "SHIP_ROT";
    public const string SAVEKEY_SHIPS_DESTINATION = "SHIP_DES";
    
    public const string SAVEKEY_KRAKENS_SAVED = "SAVED_KRAKS";
    public const string SAVEKEY_KRAKENS_POSITION = "KRAK_POS";
    public const string SAVEKEY_KRAKENS_CURRENT_ENERGY = "KRAK_CUR";
    public const string SAVEKEY_KRAKENS_LEVEL = "KRAK_LEV";

    /// <summary>
    /// SAVED marks that a save exists, while each collection's SAVED_* bool says whether its arrays
    /// were written.
    /// </summary>
    public const string SAVEKEY_GAME_SAVED = "SAVED";
    public const string SAVEKEY_KRAKENS_TAG = "KRAK_TAG";

    public const string SAVEKEY_SCORE = "SCORE";
    /// <summary>
    /// RECORD is the only key that SaveManagerSmartScript keeps through its wipe.
    /// </summary>
    public const string SAVEKEY_RECORD = "RECORD";

    /// <summary>
    /// Keys for the positions of the three container objects.
    /// </summary>
    public const string SAVEKEY_CONTAINER_KRAKENS_POS = "MK";
    public const string SAVEKEY_CONTAINER_SHIPS_POS = "MN";
    public const string SAVEKEY_CONTAINER_HARBOURS_POS = "MP";
    
    void Start()
    {
        // Builds a style and discards the result.
        GetEmptyStyle();
    }

    void Update()
    {
    }

    /// <summary>
    /// Builds a new GUIStyle on every call, so a caller can change its copy without affecting
    /// others. It uses a background from AtlasProvaManager.Empty, centred 12-point text and a font
    /// loaded from Resources by path.
    /// </summary>
    public static GUIStyle GetEmptyStyle()
    {
        return new GUIStyle()
        {
            imagePosition = ImagePosition.ImageAbove,            
            normal = { background = AtlasProvaManager.Empty() },
            alignment = TextAnchor.MiddleCenter,
            stretchWidth = true,
            fontSize = 12,
            font = (Font)Resources.Load("Fonts/braeside lumberboy")
        };
    }
    
}
