/*
 * Switches the global pause state held by gTheLittleKraken and starts each scene unpaused.
 * PauseTime and PlayTime are reached by name through SendMessage with PAUSE_METHOD and
 * PLAY_METHOD; each then copies the resulting paused state into showPauseLabel.
 */
using UnityEngine;

public class TimeManagerScript : MonoBehaviour {

    public const string PAUSE_METHOD = "PauseTime";
    public const string PLAY_METHOD = "PlayTime";
    	
    // Use this for initialization
    void Awake() {
        // Entering the new-game scene empties the global kraken list.
        if (Application.loadedLevelName == "griglia")
        {
            Debug.Log("TimeManagerScript: Start() refresh list kraken in newgame scene");
            gTheLittleKraken.InGameKrakens.Clear();
        }
	}

    void Start()
    {
        PlayTime();
    }

    bool showPauseLabel;

    void OnGUI()
    {
    }

    bool getFlagTimeStop()
    {
        return gTheLittleKraken.getIsPaused();
    }

    void PauseTime()
    {        
        PauseGameGlobal();

        ShowLabel();        
    }
    void PlayTime()
    {
        PlayGameGlobal();

        ShowLabel();        
    }

    void ShowLabel()
    {
        showPauseLabel = getFlagTimeStop();
    }

    void PauseGameGlobal()
    {
        gTheLittleKraken.PauseGame();
    }

    void PlayGameGlobal()
    {
        gTheLittleKraken.ResumeGame();
    }
}
