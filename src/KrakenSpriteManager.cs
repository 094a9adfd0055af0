using UnityEngine;

/// <summary>
/// Works out the compass direction from the movement component each frame; it keeps the sprites,
/// renderer and kraken for that direction.
/// </summary>
public class KrakenSpriteManager : MonoBehaviour
{
    // N=0 NE=1 E=2 SE=3 S=4 SW=5 W=6 NW=7

    private const int NORTH = 0;
    private const int EAST  = 2;
    private const int SOUTH = 4;
    private const int WEST  = 6;

    private const int NE    = 1;
    private const int NW    = 7;
    private const int SE    = 3;
    private const int SW    = 5;
    //presentano le sprite dell'kraken in formato .png
    public Sprite[] spritesKraken = new Sprite[8];

    private int direction;
    private int lastDirection;

    private SpriteRenderer spriteRenderer;
    private Kraken thisKraken;

    /*
     * Determina la direzione verso la quale si sta movendo il kraken.
     * N=0 NE=1 E=2 SE=3 S=4 SW=5 W=6 NW=7
     */
    void direzioneMovimento()
    {
        // Without a MovimentoGraduale the previous direction stays.
        MovimentoGraduale movGrad=this.gameObject.GetComponent<MovimentoGraduale>();
        if (movGrad != null)
        {
            int direX = movGrad.direzionex;
            int direZ = movGrad.direzionez;

            // Same mapping as in Kraken: a zero vector gives SOUTH.
            if(direX==0)
            {
                    if(direZ==0){
                        direction = SOUTH;
                    }else
                    {
                        if(direZ>0)
                        {
                            direction = NORTH;
                        }else
                        {
                            direction = SOUTH;
                        }
                    }
            }else
            {
                if(direX>0)
                {
                    if(direZ==0){
                        direction = EAST;
                    }else
                    {
                        if(direZ>0)
                        {
                            direction = NE;
                        }else
                        {
                            direction = SE;
                        }
                    }
                }else
                {
                    if(direZ==0){
                        direction = WEST;
                    }else
                    {
                        if(direZ>0)
                        {
                            direction = NW;
                        }else
                        {
                            direction = SW;
                        }
                    }
                }
                
            }
        }
    }

    // Use this for initialization
    void Start ()
    {   
        thisKraken = this.gameObject.GetComponent<Kraken>();	
        spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
    }
    
	// Update is called once per frame
    void Update ()
    {
        direzioneMovimento();
    }
}
