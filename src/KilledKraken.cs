using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a clip when a kraken dies, then removes itself after four seconds.
/// </summary>
public class KilledKraken : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioSource[] arraySounds = gameObject.GetComponents<AudioSource>();

		// Needs at least two AudioSources; the second one plays only when no krakens are left in
		// game.
		if(gTheLittleKraken.InGameKrakens.Count == 0)
			arraySounds[1].Play();
		else
			arraySounds[0].Play();


		StartCoroutine(WaitMessage(4));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private IEnumerator WaitMessage(float delay){
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}
}
