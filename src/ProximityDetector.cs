/*
 * Passes what a ship's trigger collider touches to its ShipAI, sorted by the other collider's tag.
 * Entries go out through SendMessage, and exits call the ShipAI directly, so ShipAI's ship, kraken
 * and island lists grow and shrink with the trigger. Staying inside a Harbour trigger near the
 * ship's initial destination removes the ship from play.
 */
using UnityEngine;

public class ProximityDetector : MonoBehaviour {

	private Ship thisShip;
	private ShipAI shipAI;

	// Use this for initialization
	void Start () {
		// Cached once in Start. The exit handlers and OnTriggerStay use these references directly,
		// so both components must be on the same object.
		thisShip = gameObject.GetComponent<Ship>();
		shipAI = gameObject.GetComponent<ShipAI>();
	}

	void OnTriggerEnter(Collider collidingObject)
	{
        switch (collidingObject.tag)
        {
            case "Ship":
                proximityEnterShip(collidingObject);
                break;
		
		// Kraken and SelectedKraken go to the same list, so a kraken whose tag changes between
		// entering and leaving is still removed on exit.
		case "Kraken":
                proximityEnterKraken(collidingObject);
                break;
		
		case "SelectedKraken":
                proximityEnterKraken(collidingObject);
                break;

            case "Island":
                // Only the island's position is passed, and ShipAI removes it by Vector3 equality
                // on exit, so this relies on the island not moving while in range.
                gameObject.SendMessage("islandEnteringRange", collidingObject.transform.position);
                break;
            default:
                break;
        }
	}
	
	void OnTriggerExit(Collider collidingObject)
	{
        switch (collidingObject.tag)
        {
            case "Ship":
                proximityExitShip(collidingObject);
                break;
            case "Kraken":
                proximityExitKraken(collidingObject);
                break;
            case "SelectedKraken":
                proximityExitKraken(collidingObject);
                break;
            case "Island":
                shipAI.islandExitingRange(collidingObject.transform.position);
                break;
        }
	}
	
	void OnTriggerStay(Collider collidingObject)
	{
		// The 100-unit check means a Harbour trigger far from this ship's initial destination does
		// not remove the ship.
		if (collidingObject.CompareTag("Harbour"))
            if(Vector3.Distance(thisShip.InitialDestination, gameObject.transform.position) < 100)
                gTheLittleKraken.RemoveInGameShip(gameObject);
	}

	private void proximityEnterShip(Collider collidingObject)
	{
		Ship thatShip = collidingObject.GetComponent<Ship>();

		gameObject.SendMessage("shipEnteringRange", thatShip);
	}
	
	private void proximityEnterKraken(Collider collidingObject)
	{
		Kraken kraken = collidingObject.GetComponent<Kraken>();
		gameObject.SendMessage("krakenEnteringRange", kraken);
	}
	
	//Method to trigger when an enemy ship exits
	private void proximityExitShip(Collider collidingObject)
	{
		Ship thatShip = collidingObject.GetComponent<Ship>();
		shipAI.shipExitingRange(thatShip);
	}
	
	//Method to trigger when an enemy kraken exits
	private void proximityExitKraken(Collider collidingObject)
	{
		Kraken kraken = collidingObject.GetComponent<Kraken>();
		shipAI.krakenExitingRange(kraken);
	}
}
