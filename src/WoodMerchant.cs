using UnityEngine;

public class WoodMerchant : ArmedShip {

	// Use this for initialization
	void Start () {
        // Stats are set before base.Start so they are in place before the ship takes its first
        // route.
        speed = 50f;
        maxSpeed = 60f;
        maxLife = 5000;
        earnValue = 600;
        // Must follow maxLife so the ship starts at full life.
        life = maxLife;
        attackValue = 28;
        shipBehaviour = ShipBehaviour.Neutral;
        lifeThreshold = 0.3f;
        base.Start();
	}

}
