/*
 * Each frame refreshes whether adding krakens is enabled. On every left click it spawns a kraken
 * at a random hexagonal grid cell, parents it under "MieiKraken", adds it to the level-0 tally and
 * recomputes the shared expansion value.
 */
using UnityEngine;

public class AggiungiKraken : MonoBehaviour 
{
	/** 
	 * Prefab per creare l'kraken
	 */
	public 	Transform 	krakenPrefab;
	
	void  Start () 
	{

	}
	
	void  Update () 
	{	
        FunzioniComuni.enableDisableAggiungiKraken();

        AudioSource[] arraySounds=GetComponents<AudioSource>();

        
		if (Input.GetMouseButtonDown(0))
		{
			
			GameObject contenitore=GameObject.Find ("MieiKraken");
			GrigliaEsagonale griglia = FunzioniComuni.getGriglia();
			// Integer Random.Range excludes the upper bound, so indices run 0..righe-1 and
			// 0..colonne-1. The cell's 2D x,y become world x,z at the container's height.
			int randomRiga = UnityEngine.Random.Range(0, griglia.getRighe());
			int randomColonna = UnityEngine.Random.Range(0, griglia.getColonne());
			Vector3 posK = new Vector3(griglia.get(randomRiga,randomColonna).x, contenitore.transform.position.y, griglia.get(randomRiga,randomColonna).y);
			Transform clone = Instantiate(krakenPrefab, posK, Quaternion.identity) as Transform;
			arraySounds[0].Play();
				
			if (clone != null && contenitore != null)
			{
				clone.transform.parent = contenitore.transform;
				clone.transform.name = "kraken";
			}
			gTheLittleKraken.numKrakenPerLiv[0]++;
			gTheLittleKraken.calcolaEspKraken();
		}	
	}
}
