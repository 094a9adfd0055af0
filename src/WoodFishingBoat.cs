using UnityEngine;

/**
 *	Barca da pesca. N.B. non ha la cannonata!
 */ 
public class WoodFishingBoat : Ship 
{
	public			WoodFishingBoat()
	{
	}	

	// Use this for initialization
	void 			Start ()
    {
        speed =     60;
        maxSpeed =  70;
        maxLife =   500;
        earnValue = 40;
        life =      maxLife;
        // It has no attack value and only takes damage; the base Start runs after the stats are
        // set.
        shipBehaviour = ShipBehaviour.Defensive;
        base.Start();
    }
}
