using UnityEngine;
using System.Collections;

/// <summary>
/// Wreck object that deletes itself four seconds after it appears.
/// </summary>
public class DestroyedShip : MonoBehaviour 
{
	public 						DestroyedShip()
	{
	}
	// Use this for initialization
	void 						Start () 
    {
        StartCoroutine(WaitMessage(4));
	}
	
	// Update is called once per frame
	void 						Update () 
    {
	}


    IEnumerator WaitMessage(float delay) 
    {
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }
}
