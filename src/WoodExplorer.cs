using UnityEngine;


public class WoodExplorer : ArmedShip
{
	public			WoodExplorer()
	{
	}	

	// Use this for initialization
	void 			Start ()
    {
        speed =     60;
        maxSpeed =  70;
        maxLife =   1000;
        earnValue = 100;
        life =      maxLife;
        attackValue = 10;// danno inflitto ad ogni colpo
        // Defensive: it fires only back at a kraken that attacks it, and below 30% life it changes
        // behaviour.
        shipBehaviour = ShipBehaviour.Defensive;//non attacca il kraken cercando il confronto, ma quando viene attaccato reagisce
        lifeThreshold=0.3f;//soglia a meno del 30% della vita

        // The stats are set before the base Start, so the base sees these values.
        base.Start();
    }
}
