/*
 * Shows a scene for four seconds, then loads the next scene in build order; a left mouse click
 * before that goes to the menu scene instead.
 */
using UnityEngine;
using System.Collections;

public class loadingNextScener : MonoBehaviour {

    void Awake()
    {
        StartCoroutine(WaitMessage(4.0f));
    }

    void Update()
    {
        //premendo il mouse passa al menu
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel(gTLK_Namespace.SCENE_MENU_NAME);
        }
    }

    IEnumerator WaitMessage(float delay)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
