/*
 * Removes any scene object named Sound as soon as this component wakes.
 */
using UnityEngine;

public class BackGroundAudio : MonoBehaviour {
	
	void Awake () {
		GameObject obj = GameObject.Find("Sound");
		if (obj) Destroy(obj);
	}
}
