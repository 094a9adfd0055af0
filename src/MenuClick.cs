/*
 * Handles menu clicks in a fixed chain. Update reacts to a left-button press.
 * getTransformPressedByCamera raycasts from cameraMenu through the mouse position, and
 * isAMenuButton checks the MenuButton tag. loadScene then maps the hit object's name to a scene
 * load or to quitting. A name that is not listed only produces a log message.
 */
using UnityEngine;

public class MenuClick : MonoBehaviour {
	public Camera cameraMenu;
	
	/// <summary>
	/// The button names must match the scene objects' names exactly, because loadScene compares
	/// them with string.Equals, which is ordinal and case-sensitive.
	/// </summary>
	private static string TAG_MENUBUTTON = "MenuButton";
	private static string NAME_BUTTON_NEWGAME 	= "button_newgame";
	private static string NAME_BUTTON_EXIT_GAME	= "button_exitgame";
	private static string NAME_BUTTON_LOAD_GAME = "button_loadgame";
	private static string NAME_BUTTON_CREDITS	= "button_credits";
	
	private static string NAME_SCENE_NEWGAME 	= "griglia";
	private static string NAME_SCENE_LOADGAME = "loadgame";
	private static string NAME_SCENE_CREDITS	= "credits";
	
	


	
	// Use this for initialization
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {

	
		
		if(Input.GetMouseButtonDown(0))
		{
			Transform transformHit =getTransformPressedByCamera(cameraMenu);
			
			if(transformHit!=null)
			{
				if(isAMenuButton(transformHit))
				{
					loadScene(transformHit.name);
				}else
				{
				}
			
			}else{}
		}

	}
	
	
	//calcola la trasformazione dell'oggetto colpito dal camera.
	Transform getTransformPressedByCamera(Camera cameraMenu)
	{
		Vector3 vettore = Input.mousePosition;
		Ray ray = cameraMenu.ScreenPointToRay(vettore);
		
		RaycastHit hit;
		
		// Reach is 100 units, so buttons further from the camera register no hit. The log prints
		// GUIUtility.hotControl rather than the hit object's name.
		if(Physics.Raycast(ray, out hit, 100f))
		{
			Debug.Log("getTransformPressedByCamera : ho hittato"+GUIUtility.hotControl);
			return hit.collider.transform;
			
		}
		
		return null;
	}
	
	bool isAMenuButton(Transform transformHit)
	{
		if(transformHit.tag==TAG_MENUBUTTON)
		{
			return true;
		}
		
		return false;
	}
	
	//questo metodo in base al nome ricevuto caricherà la scena corretta
	//o esegue il codice corretto:) 
	void loadScene(string nameObject)
	{
		// Exactly one branch runs per click; for example, an object named "button_loadgame" loads
		// the loadgame scene.
		if(string.Equals(NAME_BUTTON_EXIT_GAME, nameObject) ){
			Debug.Log("MenuClick: Da Unity non si vede ma l'applicazione si chiude");
			Application.Quit();
		}else if(string.Equals(nameObject, NAME_BUTTON_NEWGAME) ){
			Debug.Log("MenuClick: NewGame scene");
			Application.LoadLevel(MenuClick.NAME_SCENE_NEWGAME);
		}else if(string.Equals(nameObject, NAME_BUTTON_LOAD_GAME))
		{
			Debug.Log("MenuClick: LoadGame scene");
			Application.LoadLevel(NAME_SCENE_LOADGAME);
		}
		else if (string.Equals (nameObject, NAME_BUTTON_CREDITS)) {
			Debug.Log("MenuClick: Credits scene");
			Application.LoadLevel(NAME_SCENE_CREDITS);
		}else
		{
			Debug.Log("MenuClick: nessun bottone di quelli in lista trovato");
		}
		
	}
	
}
