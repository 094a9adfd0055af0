using UnityEngine;


public abstract class ArmedShip : Ship 
{
    protected int attackValue=0;

    private float lastShoot=0;// utile per calcolare l'intervallo tra uno sparo e l'altro
    protected float lifeThreshold=0;//Soglia di sotto alla quale si comporta in maniera differente
    protected float minShootTime=4;//Attacca una volta ogni 4 secondi

    private int fireRange = 500;// Range di attacco delle navi

	
    /// <summary>
    /// Average damage per second, for example 10 damage every 4 seconds gives 2.5.
    /// </summary>
    public float AttackPerSecond 
    {
        get 
        {
            return attackValue / minShootTime;
        }
	}

    public bool IsLifeLow()
    {
    	float healthRemained=(float)life/maxLife;
    	if(healthRemained<lifeThreshold)
    		return true;
    	return false;
    }

    /*
     * Attacca il Kraken
     */
    public void Shoot(Kraken targetKraken)
    {
        AudioSource[] arraySounds = GetComponents<AudioSource>();
        try
        {
            // The shot needs both the cooldown and the 500-unit range, so a ship outside range
            // keeps its cooldown ready.
            if (Time.time - lastShoot >= minShootTime & Vector3.Distance(this.transform.position, targetKraken.transform.position) <= fireRange)
            {
                targetKraken.energiaDisp -= attackValue;
                if(!arraySounds[1].isPlaying)
                {
                    arraySounds[1].PlayDelayed(0.5f);
                }
                thisSpriteManager.BlinkForSeconds(3);
                lastShoot = Time.time;
            }
        }
        catch(MissingReferenceException)
        {
            //do nothing 
        }
        
    }
}
