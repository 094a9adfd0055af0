/*
 * Drives the scores screen. On each left click it raycasts from the assigned camera. When the ray
 * hits a collider tagged MenuButton, it plays the attached AudioSource and then either saves the
 * records and returns to the menu scene, or swaps which of the two panels is visible.
 */
using UnityEngine;

public class BackScores : MonoBehaviour 
{
	public Camera camera;
	public GameObject scores;
	public GameObject records;
	public GameObject scoresAndRecordManager;
	/// <summary>
	/// True while the records panel is showing, so the next switch click reveals the scores panel.
	/// </summary>
	private bool isScores;

	void Start () 
	{
		isScores = true;
		records.SetActive (true);
		scores.SetActive (false);
	}
		
	void Update () 
	{
		AudioSource audio = gameObject.GetComponent<AudioSource>();
		if(Input.GetMouseButtonDown(0)){
			Transform t = getTransformPressedByCamera(camera);
			if(t!=null){
				if(t.tag == "MenuButton")
				{
					Debug.Log("MI HAI COLPITO");		
					audio.Play();		
					if(t.gameObject.name=="BottoneBack")
					{
						// SendMessage runs synchronously, so SaveRecords finishes before LoadLevel
						// is requested.
						scoresAndRecordManager.SendMessage("SaveRecords");
						Application.LoadLevel("menuColl");
					}

					if(t.name=="BottoneSwitch")
					{
						if(isScores)
						{
							scores.SetActive (true);
							records.SetActive (false);
							isScores = !isScores;
						}else
						{
							records.SetActive (true);
							scores.SetActive (false);
							isScores = !isScores;
						}

					}
				}
			}else
			{
				
			}
		}
	}
	
	
	Transform getTransformPressedByCamera(Camera cameraMenu)
	{
		Vector3 vettore = Input.mousePosition;
		Ray ray = cameraMenu.ScreenPointToRay(vettore);
		
		RaycastHit hit;
		
		// Only colliders within 1000 units of the camera count; a miss returns null and the click
		// is ignored.
		if(Physics.Raycast(ray, out hit, 1000))
		{
			Debug.Log("getTransformPressedByCamera : ho hittato"+hit.collider.transform.name);
			return hit.collider.transform;
			
		}
		
		return null;
	}
}
