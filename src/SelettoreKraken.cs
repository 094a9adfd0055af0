/*
 * Each frame, shows this marker over whichever object carries the "SelectedKraken" tag, following
 * its position, and hides the renderer when no such object exists.
 */
using UnityEngine;

public class SelettoreKraken : MonoBehaviour
{
	public SelettoreKraken()
	{
	}	
	void Start ()
    {	
	}
	
    void Update ()
    {
        GameObject selectedKraken=GameObject.FindGameObjectWithTag("SelectedKraken");
        
        // Se esiste un selectedKraken mostro il selettore
        if(selectedKraken!=null)
        {
            gameObject.renderer.enabled=true;
            gameObject.transform.position=selectedKraken.transform.position;
        }
        else
        {
            gameObject.renderer.enabled=false;
        }
	}
}
