/*
 * Spawns ships from a harbour on a timer whose period shrinks as the harbour's population grows.
 * It picks each ship type by rolling against cumulative percentage thresholds tied to the kraken
 * expansion level. It registers each ship globally and sends it toward another harbour chosen with
 * odds weighted by population.
 */
using UnityEngine;

public class DepartingShips : MonoBehaviour {
	private 		int			 	population;
	private 		Vector3			harbourPosition;
	private 		Quaternion		harbourRotation;
	private 		GameObject		newShipObj;
	private 		Ship			newShip;
	public 			Object 			woodFishingBoatPrefab;
	public 			Object 			woodExplorerPrefab;
	public 			Object 			woodMerchantPrefab;
	public 			Object 			gallionPrefab;
	public 			Object 			vesselPrefab;
	private 		GameObject 		shipsFolder;
	private         float         	lastShip = 8;

	/**
	 * Getter and setter
	 */
	public int Population
	{
		get //getter
		{
			return population;
		}
		// The assignment only takes effect while the current value is 0, so the first non-zero
		// value set stays fixed.
		set //setter
		{
			//ogni porto ha un numero fisso di navi
			if(population==0)
				population = value;
		}
	}

	// Use this for initialization
	void Start () {
        shipsFolder = GameObject.Find ("MieNavi");
        harbourPosition = this.gameObject.transform.position;
        if(harbourPosition.x<=gTheLittleKraken.mapBordersMax.x/2)
        {
            harbourRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
        }else
        {
            harbourRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		// The period is 10000/population in integer seconds: population 50 gives 200 s. Starting
		// lastShip at 8 spawns on the first frame only when that period is below 8, as with
		// population 2000 giving 5.
		if(lastShip > 10000/population)
		{
			NewShip();
		}
        lastShip+=Time.deltaTime;
	}

	/**
	 * Instantiate new ship in the scene, initializes it and move it to a random position in the map
	 */
	private void NewShip()
	{
        newShipObj = GenerateShip();
        newShipObj.transform.parent = shipsFolder.transform;
        // The ship appears one unit above the harbour, turned 90° about x. The destination is
        // assigned before SetActive(true) and the timer is reset.
        newShipObj.transform.position = harbourPosition + new Vector3(0.0f, 1.0f, 0.0f);
        newShipObj.transform.rotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));
        newShipObj.GetComponent<Ship>().InitialDestination = NewDestination();

        newShipObj.SetActive(true);
        lastShip = 0;
    }

    private GameObject GenerateShip()
    {
    	GameObject nShip;

    	// prendo le percentuali di spawn per le navi in base al livello dell'espansione del kraken
    	int[] arrayPercentuali = gTheLittleKraken.getPercentuali(gTheLittleKraken.livelloEspKraken);

    	// The roll runs from 1 to PERCENT_MAX-1. The array holds rising cumulative bounds, and
    	// each band [bound i-1, bound i) selects one prefab. Any roll outside every band falls
    	// back to the explorer.
    	int randomizer = Random.Range (1 , gTheLittleKraken.PERCENT_MAX );
    	if(randomizer>=1 && randomizer<arrayPercentuali[0])
    	{
    		nShip = (GameObject)Instantiate(woodFishingBoatPrefab);
    	}else
    	{
    		if(randomizer >= arrayPercentuali[0] && randomizer<arrayPercentuali[1])
    		{
    			nShip = (GameObject)Instantiate(woodExplorerPrefab);
    		}else
    		{
    			if(randomizer >= arrayPercentuali[1] && randomizer<arrayPercentuali[2])
    			{
			    	nShip = (GameObject)Instantiate(woodMerchantPrefab);
		    	}else
		    	{
		    		if(randomizer >= arrayPercentuali[2] && randomizer<arrayPercentuali[3])
		    		{
				    	nShip = (GameObject)Instantiate(vesselPrefab);
			    	}else
			    	{
			    		if(randomizer>=arrayPercentuali[3] && randomizer<gTheLittleKraken.PERCENT_MAX)
			    		{
			    			nShip = (GameObject)Instantiate(gallionPrefab);
			    		}else
					    {
					    	nShip = (GameObject)Instantiate(woodExplorerPrefab);
					    }
			    	}
		    	}
    		}
    	}
        gTheLittleKraken.AddInGameShip(nShip);
    	return nShip;
    }

	private Vector3 NewDestination()
    {
        // Picks a weighted harbour other than this one. It rolls 0..pop-1 over the summed
        // populations of the others and walks them, adding up bounds. With others of 3 and 5,
        // rolls 0–2 choose the first and 3–7 choose the second. Vector3.zero is returned if the
        // walk ends without a match.
        int pop = gTheLittleKraken.TotalPopulation - Population;
        int lowerBound=0;
        int randomNumber = UnityEngine.Random.Range(0, pop);
        foreach (DepartingShips harbour in gTheLittleKraken.InGameHarbours)
        {
            if (harbour != this )
            {
                if (randomNumber < harbour.Population + lowerBound)
                {
                    return harbour.transform.position;
                }
                lowerBound += harbour.Population;
            }
        }
        Debug.Log("NESSUNA DESTINAZIONE TROVATA. Random "+randomNumber+" higherBound "+pop+" lowerBound "+lowerBound+" harbourPop "+population+"");
        return Vector3.zero;
    }

    public void increaseHarbourPopulationBy(int percentage)
    {
        population *= 1 + percentage;
    }
}
