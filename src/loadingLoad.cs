using UnityEngine;

public class loadingLoad : MonoBehaviour
{

    void Awake()
    {
        Debug.Log("Schermata di caricamento");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Switches to the scene only once it is fully streamed (progress equals 1), and keeps
        // polling every frame until then.
        if (Application.GetStreamProgressForLevel(gTLK_Namespace.SCENE_LOADGAME_NAME) == 1)
        {
            Application.LoadLevel(gTLK_Namespace.SCENE_LOADGAME_NAME);
        }
    }
}
