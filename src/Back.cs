/*
 * Returns to the "menuColl" scene after playing this object's AudioSource, when a left click's ray
 * from the assigned camera hits an object tagged MenuButton and named BottoneBack.
 */
using UnityEngine;


public class Back : MonoBehaviour {
	public Camera camera;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		AudioSource audio=gameObject.GetComponent<AudioSource>();
		if (Input.GetMouseButtonDown(0))
		{
			Transform touchedTrasform=getTransformPressedByCamera(camera);
			if (touchedTrasform!=null){
				if (touchedTrasform.tag=="MenuButton"){
						Debug.Log("MI HAI COLPITO");
						if (touchedTrasform.gameObject.name=="BottoneBack"){
							audio.Play();
							Application.LoadLevel("menuColl");
						}
				}
			}
			else{
				
			}
		}
	}
	
	private Transform getTransformPressedByCamera(Camera cameraMenu){
        Vector3 mousePos = Input.mousePosition;

        Ray ray = cameraMenu.ScreenPointToRay(mousePos);
        RaycastHit hit;

        // The ray reaches 1000 units, and the transform of the collider it hits is returned; a
        // click that hits nothing gives null, and Update then does nothing.
        if (Physics.Raycast(ray, out hit, 1000)) {
			return hit.collider.transform;
        }
		return null;

    }
}
