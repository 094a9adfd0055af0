using UnityEngine;

/// <summary>
/// Stats are set before base.Start so they are in place before the ship takes its first route.
/// </summary>
public class Vessel : MilitaryShip {

	// Use this for initialization
	void Start () {
        speed = 40f;
        maxSpeed = 50f;
        maxLife = 30000;
        earnValue = 3000;
        life = maxLife;
        attackValue = 60;
        shipBehaviour = ShipBehaviour.Offensive;
        lifeThreshold = 0.1f;
        base.Start();
	}
}
