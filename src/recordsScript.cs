/*
 * Loads the best-score records from PlayerPrefs, shows them in text meshes and can merge current
 * counts into them. Start reads the RECORD int array into the R_ fields, and ShowAll writes each
 * field into its text mesh. UpdateRecordsWithLastSaveScores takes the larger of each field and the
 * stored SCORE array, slot by slot. SaveRecords stores that result under RECORD.
 */
using UnityEngine;

public class recordsScript : MonoBehaviour
{
    /*
             * F  FISH
             * E  EXPLORER
             * M  MERCHANT
             * V  WARSHIP
             * G  GALLION
             * Tot TOTALE
 
              *00 FISH
              *01 EXPL
              *02 MERC
              *03 VESS
              *04 GALL
              *05 TOT 
         */
    private const int TOTALE = 0;
    /// <summary>
    /// Indices into the textmeshes array used by ShowAll.
    /// </summary>
    private const int FISH = 1;
    private const int EXPL = 2;
    private const int MERCH = 3;
    private const int VESS = 4;
    private const int GALLION = 5;
    private const int TOTIME = 6;
    private const int SCALETIME = 7;
     
    /// <summary>
    /// Length of the score and record arrays: five ship counts, the total and the game time.
    /// </summary>
    private const int NUMBER_VALUES = 7;

    /**
     * init
     */ 
    public GUISkin skin;    
    public int factor;
    int sizeFont;

    public TextMesh[] textmeshes;

    int R_F;
    int R_E;
    int R_M;
    int R_V;
    int R_G;
    int R_Tot;    
    public float R_GameTime;

    void ShowAll()
    {
        textmeshes[TOTALE].text = R_Tot.ToString();
        textmeshes[FISH].text = R_F.ToString();
        textmeshes[EXPL].text = R_E.ToString();
        textmeshes[MERCH].text = R_M.ToString();
        textmeshes[VESS].text = R_V.ToString();
        textmeshes[GALLION].text = R_G.ToString();
        textmeshes[TOTIME].text = GetTimeScore();
    }

    /// <summary>
    /// Divides the game time by 30 and rounds it, so 95 gives 3.17 and then "3 days"; a quotient
    /// above 9999999 returns "the eternity".
    /// </summary>
    public string GetTimeScore()
    {
        float gameTime = this.R_GameTime;
        string tmp = "days";
        gameTime /= 30.0f;
        if (gameTime > 9999999.0f)
            return "the eternity";

        float rdt = Mathf.Round(gameTime);
        return rdt + " " + tmp;
    }

    string Label()
    {
        return "F" + R_F + " E" + R_E + " M" + R_M + " V" +
                    R_V + " G" + R_G + " Tot" + R_Tot + "gametime" + R_GameTime;
    }

    void SetTotalCounter()
    {
        R_Tot = R_F + R_E + R_M + R_V + R_G;
    }

    //save records in player pref
    //salvo il record attuale tliminandolo già se c'era, uso il nuovo
    private void SaveRecords()
    {
        /*
          *00 FISH
          *01 EXPL
          *02 MERC
          *03 VESS
          *04 GALL
          *05 TOT 
         */
        string keyname = gTLK_Namespace.SAVEKEY_RECORD;
        int[] records = UpdateRecordsWithLastSaveScores();
        PlayerPrefsX.SetIntArray(keyname, records);        
        Debug.Log("records Saved");
    }

    private void SetVarToRecordsLoaded()
    {
        string keyname = gTLK_Namespace.SAVEKEY_RECORD;
        //carico valori
        int[] values = PlayerPrefsX.GetIntArray(keyname);
        // When the array is empty, every field keeps the zero set in Awake.
        if (values.Length > 0)
        {
            R_F = values[0];
            R_E = values[1];
            R_M = values[2];
            R_V = values[3];
            R_G = values[4];
            R_Tot = values[5];
            // Game time is stored as an int and widened back to float here.
            R_GameTime = values[6];

            Debug.Log("recordsScript: LoadRecords");
        }
    }

    private int[] UpdateRecordsWithLastSaveScores()
    {
        string keyname = gTLK_Namespace.SAVEKEY_SCORE;
        //get max score in save
        int[] maxscores = PlayerPrefsX.GetIntArray(keyname);
        // Missing scores count as all zeros, so each output slot falls back to the current field.
        if (maxscores.Length <= 0)
        {
            Debug.Log("no scores, li metto a zero");
            maxscores = new int[NUMBER_VALUES];
        }
        //output
        int[] output = new int[NUMBER_VALUES];
        //confrontala la mia con le precedenti scores
        output[0] = (R_F > maxscores[0]) ? R_F : maxscores[0];
        output[1] = (R_E > maxscores[1]) ? R_E : maxscores[1];
        output[2] = (R_M > maxscores[2]) ? R_M : maxscores[2];
        output[3] = (R_V > maxscores[3]) ? R_V : maxscores[3];
        output[4] = (R_G > maxscores[4]) ? R_G : maxscores[4];
        // The total is recomputed from the five counts just before slot 5 is compared.
        SetTotalCounter();
        output[5] = (R_Tot > maxscores[5]) ? R_Tot : maxscores[5];
        // Game time is rounded to fit the int array; 12.6 becomes 13.
        int rt = Mathf.RoundToInt(R_GameTime);
        output[6] = (rt > maxscores[6]) ? rt : maxscores[6];

        return output;
    }

    void Awake()
    {
        R_F = 0;
        R_G = 0;
        R_V = 0;
        R_E = 0;
        R_M = 0;
        R_Tot = 0;
        R_GameTime = 0;
        factor = 7;
        // Factor times Screen.width is integer math and only the division is done in float: with
        // width 610, 7 * 610 / 305 gives 14.
        sizeFont = Mathf.RoundToInt(factor * Screen.width / 305f);
    }

    void Start()
    {
        SetVarToRecordsLoaded();

        ShowAll();
    }
}
