/*
 * Pages through instruction screens, showing one page object at a time. Clicks are raycast from
 * the camera: Next and Prec step pageNumber and switch the page objects and the arrow buttons, and
 * Back loads "menuColl".
 */
using UnityEngine;


public class BackInstructions : MonoBehaviour {
	public Camera camera;
	public GameObject[] pagesVector;
	public GameObject bottoneAvanti;
	public GameObject bottoneIndietro;
	/// <summary>
	/// Start walks this many entries, so pagesVector needs at least seven pages, numbered 0 to 6.
	/// </summary>
	private const int PAGES_NUMBER =7;
	
	private int pageNumber;
	
	void Start () {
		pageNumber=0;
		for (int i=0 ; i<PAGES_NUMBER ; i++) {
			pagesVector[i].SetActive(false);
		}
		// Opens on page 0 with Prec hidden, because there is no earlier page.
		pagesVector[pageNumber].SetActive(true);
		bottoneIndietro.SetActive(false);
		bottoneAvanti.SetActive(true);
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
							Debug.Log("BACK");
							audio.Play();
							Application.LoadLevel("menuColl");
						}
						if (touchedTrasform.gameObject.name=="BottoneNext"){
							Debug.Log("NEXT");
							audio.Play();
							pagesVector[pageNumber].SetActive(false);
							bottoneAvanti.SetActive(false);
							// Going forward from 0 to 1 reveals Prec. Reaching 6 hides Next, and
							// because a hidden button's collider cannot be hit, pageNumber cannot
							// go past 6.
							pageNumber++;
							pagesVector[pageNumber].SetActive(true);
							bottoneAvanti.SetActive(true);
							if(pageNumber==1){
								bottoneIndietro.SetActive(true);
							}
							if(pageNumber==6){
								bottoneAvanti.SetActive(false);
							}
						}
						if (touchedTrasform.gameObject.name=="BottonePrec"){
							audio.Play();
							Debug.Log("PREC");
							pagesVector[pageNumber].SetActive(false);
							bottoneIndietro.SetActive(false);
							// The mirror of Next: reaching 0 hides Prec, so the index cannot go
							// below 0. Coming back from 6 to 5 shows Next again after it was
							// hidden on the last page.
							pageNumber--;
							pagesVector[pageNumber].SetActive(true);
							bottoneIndietro.SetActive(true);
							if(pageNumber==0){
								bottoneIndietro.SetActive(false);
							}
							if(pageNumber==5){
								bottoneAvanti.SetActive(true);
							}
						}
				}
			}
			else{
				
			}
		}
	}
	
	/// <summary>
	/// Logs whether the 1000-unit ray hit anything and returns the hit collider's transform, or
	/// null.
	/// </summary>
	private Transform getTransformPressedByCamera(Camera cameraMenu){
        Vector3 mousePos = Input.mousePosition;

        Ray ray = cameraMenu.ScreenPointToRay(mousePos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 1000)) {
			Debug.Log("getTransformPressedByCamera : ho hittato"+hit.collider.transform.name);
			return hit.collider.transform;
        }
		Debug.Log("getTransformPressedByCamera :non ho hittato");
		return null;

    }
}
