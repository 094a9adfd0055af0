using UnityEngine;

public class loadingNew : MonoBehaviour
{

    void Awake() {        
        Debug.Log("Schermata di caricamento");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Waits until the new-game scene is fully streamed before loading it.
        if (Application.GetStreamProgressForLevel(gTLK_Namespace.SCENE_NEWGAME_NAME) == 1)
        {
            Application.LoadLevel(gTLK_Namespace.SCENE_NEWGAME_NAME);
        }
    }
}
