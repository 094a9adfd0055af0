/*
 * Gives a Gallion its speed, life, reward, attack and offensive stance before base.Start runs, so
 * the shared start-up sees these values.
 */
using UnityEngine;

public class Gallion : MilitaryShip {

    // Use this for initialization
    void Start()
    {
        speed = 30f;
        maxSpeed = 40f;
        maxLife = 3000;
        earnValue = 100;
        life = maxLife;
        attackValue = 40;
        shipBehaviour = ShipBehaviour.Offensive;
        lifeThreshold = 0.1f;
        base.Start();

    }

}
