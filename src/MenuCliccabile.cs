/*
 * Handles main menu clicks. Each left click raycasts from the assigned camera up to 1000 units. A
 * hit on a collider tagged MenuButton plays the attached sound, then loads a scene or quits
 * according to the object's name.
 */
using UnityEngine;

public class MenuCliccabile : MonoBehaviour 
{
	public Camera camera;

	void Start () 
	{

	}
		
	void Update () 
	{
		AudioSource audio = gameObject.GetComponent<AudioSource>();
		if(Input.GetMouseButtonDown(0)){
			Transform t = getTransformPressedByCamera(camera);
			if(t!=null){
				if(t.tag == "MenuButton")
				{
					audio.Play();
					if(t.gameObject.name=="BottoneNewGame")
					{
						Application.LoadLevel("LoadingNewGame");
					}

					if(t.name=="BottoneLoadGame")
					{
						// Load Game opens LoadingLoadGame only when CheckLoad finds the SAVED flag
						// set; otherwise it falls back to the new-game loading scene.
						if(CheckLoad()){
							Application.LoadLevel("LoadingLoadGame");
						}else
						{
							Application.LoadLevel("LoadingNewGame");
						}
					}
					if(t.name=="BottoneHighScores")
					{
						Application.LoadLevel("scores");
					}
					if(t.name=="BottoneCredits")
					{
						Application.LoadLevel("credits");
					}
					if(t.name=="BottoneInstructions")
					{
						Application.LoadLevel("instructions");
					}

					if(t.name=="BottoneExitGame")
					{
						// Application.Quit has no effect in the editor, so only the log line shows
						// there.
						Application.Quit();
						Debug.Log("chiudo");
					}
				}
			}else
			{
				
			}
		}
	}

	bool CheckLoad()
	{
		return PlayerPrefsX.GetBool("SAVED");
	}


	Transform getTransformPressedByCamera(Camera cameraMenu)
	{
		Vector3 vettore = Input.mousePosition;
		Ray ray = cameraMenu.ScreenPointToRay(vettore);

		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000))
		{
			Debug.Log("getTransformPressedByCamera : ho hittato"+hit.collider.transform.name);
			return hit.collider.transform;

		}

		return null;
	}
}
