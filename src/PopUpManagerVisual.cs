/*
 * Shows and hides in-game popups by toggling the parent object of each assigned child, so every
 * child used here needs a parent. BoatDestroy, Fury, LevelUP and GameOver each show a popup and
 * start a WaitMessage coroutine that hides it after a delay, and nothing in this class calls them.
 * The super-attack popup instead follows, every frame, whether the tagged label's guiText is
 * enabled. GameOver also disables the buttons, sends SaveScores to the scores object and loads the
 * scores scene.
 */
using UnityEngine;
using System.Collections;

public class PopUpManagerVisual : MonoBehaviour {

	public GameObject minimap;
	public GameObject energy_text;
	public GameObject sprite_LU;
	public GameObject sprite_GO;
	public GameObject sprite_KF;
	public GameObject sprite_SAtt;
	private GameObject scoresManager;
	GameObject guilabelSa;//Guilabel super attack
	
	// Use this for initialization
	void Start () {

		guilabelSa=GameObject.FindGameObjectWithTag("TagSpecialAttack");

		scoresManager=GameObject.FindGameObjectWithTag("Scores");
		//hide all
		HideParent (energy_text);
		HideParent (sprite_GO);
		HideParent (sprite_LU);
		HideParent (sprite_KF);
		HideParent (sprite_SAtt);
	}
	
	// Update is called once per frame
	void Update () {

		if(guilabelSa!=null && guilabelSa.guiText!=null && guilabelSa.guiText.enabled){
			SuperAttack();
		}else{
			HideParent(sprite_SAtt);
		}
		
	}

	void HideParent(GameObject child){
		child.transform.parent.gameObject.SetActive (false);
	}

	void ShowParent(GameObject child){
		child.transform.parent.gameObject.SetActive (true);
	}

	void BoatDestroy(int cont){


		ShowParent (energy_text);
		energy_text.GetComponent<TextMesh> ().text = cont.ToString ();
		StartCoroutine(WaitMessage (3,energy_text));
	}

	void Fury(){
		if (gTheLittleKraken.InGameKrakens.Count != 0) {
			Debug.Log ("FK");
			ShowParent (sprite_KF);
			StartCoroutine(WaitMessage (20,sprite_KF));
		}
	}
	void SuperAttack(){
		Debug.Log ("SAtt");
		ShowParent (sprite_SAtt);
	}

	void LevelUP(){
		Debug.Log ("LUP");
		ShowParent (sprite_LU);
		StartCoroutine(WaitMessage (3,sprite_LU));
	}

	void GameOver(){
		Debug.Log ("GO");
		ShowParent (sprite_GO);
		GUI_ButtonsToClick.DisableGUI();
		scoresManager.SendMessage ("SaveScores");
		minimap.SetActive (false);
		StartCoroutine(WaitMessage (5,sprite_GO));
		// The scene loads after 4 s, before the 5 s hide of the game-over popup can run.
		StartCoroutine(CloseAll(4));

	}

	IEnumerator WaitMessage(float delay, GameObject what) {
		yield return new WaitForSeconds(delay);
		HideParent (what);
	}

	IEnumerator CloseAll(float delay) {
		yield return new WaitForSeconds(delay);
		Application.LoadLevel("scores");
	}

}
