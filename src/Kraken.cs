/** 
 * In questo script:
 * - Implementazione del movimento dell'Kraken.
 */
using UnityEngine;

/// <summary>
/// Each kraken runs three one-second repeating calls (energy drain, chasing navePuntata, attacking
/// naveAttaccata) plus per-frame input, levelling and animation in Update. Level tallies and the
/// shared fury flag live in gTheLittleKraken.
/// </summary>
public class Kraken : MonoBehaviour 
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

    /// <summary>
    /// Starts each level at half of energiaMax for that level. Reaching the maximum promotes the
    /// kraken, and dropping to 0 or below demotes it.
    /// </summary>
    public 	int 	energiaDisp;			// Energia disponibile del kraken
    /// <summary>
    /// Indexes every KrakenConstant array, so it must stay within 0..livelloMax-1.
    /// </summary>
    public 	int 	livello;				// Livello del kraken
    public 	float 	distanzaTarget;
    public GameObject navePuntata;
    /// <summary>
    /// Set by controllaSeAttacca to navePuntata while that ship is within 160 units, otherwise
    /// null.
    /// </summary>
    public GameObject naveAttaccata;

    /// <summary>
    /// Incremented by each attacca call up to 20. When an attack lands at 20, the fury flag is
    /// cleared and the count restarts. KillKraken zeroes it on every kraken.
    /// </summary>
    private 	int 		contaSecondi;	// Azzerata ogni volta che viene selezionato il kraken, corrisponde all'intervallo di tempo per il danno della Furia
    /// <summary>
    /// Shared by the mouse path in Update and the touch path in isASwipe.
    /// </summary>
    private 	float 		startTime;
    public 		Vector2 	startPos;
    public 		Vector2 	finalPos;
    public 		Vector3 	startPosMouse;
    public 		Vector3 	finalPosMouse;
    //distanza minima percorribile per uno swipe
    private     int     	minSwipeDistance = 150;
    //distanza dalla camera al Kraken
    private     float     	distanceFromCamera = -0.5f;
    private 	bool 		couldBeSwipe;

    public bool mouseSwipe;
    /// <summary>
    /// Set when a drag line passes within 50 units of the attacked ship. attacca consumes it for
    /// the special attack.
    /// </summary>
    public bool controlloSwipe;

    private 	GameObject 	barManagerObject;
    private 	GameObject 	popUpManagerObject;
    private 	GameObject 	gui_object;
    /// <summary>
    /// Chooses which sprite object Update shows and which one resizeKrakenByLevel scales.
    /// </summary>
    private 	bool 		isMoving = true;            // true = kraken si sta muovendo, false = kraken sta attaccando
    private 	Animator 	animatorMovemet;            // Animatori per switchare le animazioni
    private     Animator     animatorAttack;            // Animatori per switchare le animazioni

    public 	    GameObject 	spriteKrakenMovement;       // Oggetto delle sprite del kraken in movimento
    public 	    GameObject 	spriteKrakenAttack;         // Oggetto delle sprite del kraken che attacca
    private     Vector3  	dimensionSprite;

    public    GameObject mortoPrefab;

    // MUOVERSI:
    // N=0 NE=1 E=2 SE=3 S=4 SW=5 W=6 NW=7
    private     int         direction;

    /// <summary>
    /// Number of points sampled along a drag in controllaSeGestureSpeciale.
    /// </summary>
    private static int numPuntiPerVettore = 20;
    
	/// <summary>
	/// Runs before Start, so level, scale and energy are ready before the repeating calls begin. At
	/// level 0 energy becomes 200/2 = 100.
	/// </summary>
	void  Awake()
	{
        dimensionSprite = new Vector3 (1f, 1f, 1f);

        animatorMovemet = spriteKrakenMovement.GetComponent<Animator>();
        animatorAttack = spriteKrakenAttack.GetComponent<Animator>();
        livello = 0;

        animatorAttack.SetInteger("L", livello);
        animatorMovemet.SetInteger("L", livello);
        setSpriteDimension();

        energiaDisp = KrakenConstant.energiaMax[livello] / 2;
    }

	void  Start () 
    {	
        contaSecondi=0;
        // All three calls repeat every second with no initial delay, independent of frame rate.
        InvokeRepeating("consumoEnergia", 0.0F, 1.0F);                // Consumo dell'energia ogni secondo
		InvokeRepeating("muovitiVersoLaNave", 0.0F, 1.0F);			// Ripeto la chiamata ogni secondo.
		InvokeRepeating("attacca", 0.0F, 1.0F);					// Ripeto chiamata ogni secondo
		// These lookups must come before the SendMessage calls below and before any repeating call
		// uses them.
		barManagerObject = GameObject.Find ("BarManager");
        popUpManagerObject= GameObject.Find ("PopUpManager");
        gui_object = GameObject.Find ("GUI_Objects");

        gTheLittleKraken.AddInGameKraken(this.gameObject);
        barManagerObject.SendMessage("Birth",this.gameObject);
        barManagerObject.SendMessage("UpdateAllBars");
    }

    /*
     * Determina la direzione verso la quale si sta movendo il kraken.
     * N=0 NE=1 E=2 SE=3 S=4 SW=5 W=6 NW=7
     */
    void direzioneMovimento()
    {
        // Maps only the signs of MovimentoGraduale's direction to the eight-way index. For
        // example, direX=1 and direZ=-3 give SE (3), and a zero vector gives SOUTH. Without the
        // component, direction keeps its previous value.
        MovimentoGraduale movGrad=this.gameObject.GetComponent<MovimentoGraduale>();
        if (movGrad != null)
        {
            int direX = movGrad.direzionex;
            int direZ = movGrad.direzionez;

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

    void setSpriteDimension()
    {
         // Scales x and y per level: 0→0.5, 1→0.8, 2→1, 3→1.2, 4 and above→1.3. z stays 1.
         if(livello == 0)
        {
            dimensionSprite = new Vector3 (0.5f, 0.5f, 1f);
        }

        if(livello == 1)
        {
            dimensionSprite = new Vector3 (0.8f, 0.8f, 1f);
        }

        if(livello == 2)
        {
            dimensionSprite = new Vector3 (1f, 1f, 1f);
        }

        if(livello == 3)
        {
            dimensionSprite = new Vector3 (1.2f, 1.2f, 1f);
        }

        if(livello >= 4)
        {
            dimensionSprite = new Vector3 (1.3f, 1.3f, 1f);
        }

        resizeKrakenByLevel();
    }

    void resizeKrakenByLevel()
    {
        // Only the currently visible sprite object is scaled. Because Update calls this every
        // frame, the other object picks up the scale on the frame after isMoving flips.
        if (isMoving)
        {
            spriteKrakenMovement.transform.localScale = dimensionSprite; 
        } else
        {
            spriteKrakenAttack.transform.localScale = dimensionSprite;
        }
    }
	
	void  Update () 
    {
        resizeKrakenByLevel();

        if (isMoving)
        {
            spriteKrakenAttack.SetActive(false);
            spriteKrakenMovement.SetActive(true);
            // animatorMovemet is repointed at whichever sprite is active, so the direction and
            // level values below reach the visible animation.
            animatorMovemet = spriteKrakenMovement.GetComponent<Animator>();
        } else
        {
            spriteKrakenAttack.SetActive(true);
            spriteKrakenMovement.SetActive(false);
            animatorMovemet = spriteKrakenAttack.GetComponent<Animator>();
        }

        direzioneMovimento();
        animatorMovemet.SetInteger("D", direction);
        animatorMovemet.SetInteger("L", livello);

        AudioSource[] arraySounds=GetComponents<AudioSource>();

        // The seventh sound loops, restarting whenever it stops, for as long as the global fury
        // flag stays set.
        if(!arraySounds[6].isPlaying && gTheLittleKraken.isKrakenDead)
        {
            arraySounds[6].Play();
        }
        

        // (nota: tutto ciò viene svolto per ogni kraken attivo in questo momento).
		if( Input.GetMouseButtonDown(0) )
        {
            // Every kraken receives the same click, but selezionaKraken's raycast lets only the
            // one hit react.
            startPosMouse = Input.mousePosition;
            couldBeSwipe = true;
            startTime = Time.time;
            selezionaKraken(Input.mousePosition);
        }

		// Zero energy drops one level, or kills the kraken at level 0.
		if(energiaDisp <= 0)
        {
			involuzioneKraken();                                    // kraken muore
		}

		// With livelloMax 6, levels 0–4 can promote; level 5 only has its energy clamped to 6400.
		// For example, level 1 at 400 energy becomes level 2 with 800/2 = 400.
		if (livello+1 < KrakenConstant.livelloMax ) 
        {
			if (energiaDisp >= KrakenConstant.energiaMax[livello]) 
            {   
				evoluzioneKraken();
				arraySounds[0].Play();
			}
		}else
        {
			if(energiaDisp >= KrakenConstant.energiaMax[livello])
				energiaDisp = KrakenConstant.energiaMax[livello];
		}

		controllaSeAttacca();
		
		// A release counts as a swipe when the pointer moved at least 150 pixels. A drag from
		// (100,100) to (220,190) measures exactly 150 and qualifies.
		if( Input.GetMouseButtonUp(0) )
        {
            float elapsedTime = Time.time - startTime;
            finalPosMouse = Input.mousePosition;
            float distance = (finalPosMouse - startPosMouse).magnitude;

            if (couldBeSwipe && elapsedTime > 0.0f && distance >= minSwipeDistance )
            {
                Debug.Log("Swipe col Mouse!");
                mouseSwipe = true;
                Vector3 attacked = new Vector3();
                if(naveAttaccata!=null)
                {
                    attacked = naveAttaccata.transform.position;
                }
                Ray rayStart = Camera.main.ScreenPointToRay(startPosMouse);
                // A negative distance moves half a unit back along the ray from its origin at the
                // camera's near plane.
                Vector3 startPosPixel = rayStart.origin + rayStart.direction*distanceFromCamera;

                Ray rayEnd = Camera.main.ScreenPointToRay(finalPosMouse);
                Vector3 endPosPixel = rayEnd.origin + rayEnd.direction*distanceFromCamera;

                // The gesture test runs only while a ship is being attacked and its world x lies
                // within 200 units of that projected start point.
                if(naveAttaccata!=null && Mathf.Abs(attacked.x-startPosPixel.x)<200)
                {
                     Debug.Log("DISTANZA= " + Vector3.Distance(attacked, startPosPixel));
                    // The gesture check reads screen points laid on the x-z plane, as it lays the ship.
                    controllaSeGestureSpeciale(new Vector3(startPosMouse.x, 0, startPosMouse.y), new Vector3(finalPosMouse.x, 0, finalPosMouse.y));
                }
            }
        }
	}

    
    
	/**
	 * Verifica se c'è stato uno swipe sull'schermo.
	 * 
	 * @param touches Array con la lista di tutti gli eventi di touch sull'schermo in 
	 * questo momento
	 * @return True se tra gli eventi c'è anche uno swipe
	 */
	public bool isASwipe(Touch[] touches)
	{
		// Only single-touch input counts. Began and Ended arrive on separate calls, so the start
		// position and time persist in fields, and true is returned only on the Ended call.
		bool controllo=false;
		if(touches.Length==1)
		{
			foreach (Touch touch in touches) 
			{
				if (touch.phase == TouchPhase.Began) 
                {
					couldBeSwipe = true;
					startPos = touch.position;
					startTime = Time.time;
				} else if (touch.phase == TouchPhase.Ended) 
                {
					float elapsedTime = Time.time - startTime;
					finalPos = touch.position;
					float distance = (finalPos - startPos).magnitude;

					if (couldBeSwipe && elapsedTime > 0.0f && distance >= minSwipeDistance )
                    {
						Debug.Log("Swipe col Touch!");
						controllo=true;
					}
				}
			}
		}
		return controllo;
	}
    

    /**
     * Permette all'Kraken di muoversi verso la nave puntata, per ora non considera gli ostacoli
     */
    public void muovitiVersoLaNave()
    {
    	// Runs each second. It removes every MovimentoGraduale and adds a fresh one aimed at the
    	// ship's x,z at the kraken's own height, so only the newest target drives movement.
    	if(navePuntata!=null)
    	{
    		Vector3 puntata = new Vector3(navePuntata.transform.position.x, this.gameObject.transform.position.y, navePuntata.transform.position.z);
			MovimentoGraduale[] arrayMov = this.gameObject.GetComponents<MovimentoGraduale>();
			foreach(MovimentoGraduale mv in arrayMov)
				Destroy(mv);
			MovimentoGraduale moving = (MovimentoGraduale)this.gameObject.AddComponent("MovimentoGraduale");
			moving.posizioneFinale = puntata;
			moving.partenza();
    	}
    }

    /*
     * Permette il bind tra il kraken al click e la sua selezione
     */
    public void selezionaKraken(Vector3 click)
    {
        GameObject ButtonManager = GameObject.Find("ButtonsManager");
        AudioSource[] arraySounds=ButtonManager.GetComponents<AudioSource>();

        Ray ray = Camera.main.ScreenPointToRay(click);
        RaycastHit hit;

        // Any collider hit first blocks the selection, because only a hit whose object is this
        // kraken counts.
        if (Physics.Raycast(ray, out hit))
        {

            if (hit.transform.gameObject == this.gameObject)
            {
                arraySounds[1].Play();
                System.Collections.Generic.List<GameObject> krakens = FunzioniComuni.getAllKraken();
                foreach (GameObject kr in krakens)
                {
                    kr.tag = "Kraken";
                }
                this.gameObject.tag = "SelectedKraken";
                GameObject selectorObject = GameObject.FindGameObjectWithTag("SelettoreKraken");

                // The selector is placed 10 units above the kraken.
                selectorObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 10f, this.gameObject.transform.position.z);
                Debug.Log("kraken selezionato: " + this.gameObject.name + ", ID: " + this.gameObject.GetInstanceID());
                FunzioniComuni.MoveCamera(this.gameObject);
            }
        }
    }

    public int getEnergiaDisp()
    {
        return energiaDisp;
    }

    public void consumoEnergia()
    {
        // Drains the per-level cost each second, clamped at 0. At level 2 the cost is 5, so energy
        // 3 becomes 0.
        if(energiaDisp > 0 && KrakenConstant.consumo[livello] > 0)
        {
             energiaDisp = energiaDisp - KrakenConstant.consumo[livello] > 0 ? energiaDisp - KrakenConstant.consumo[livello] : 0;
        }
    }

    public void evoluzioneKraken()
    {
        if( (livello+1) < KrakenConstant.livelloMax)
        {
			// Moves this kraken from one per-level tally to the next before the level changes,
			// keeping the counts consistent for calcolaEspKraken.
			gTheLittleKraken.numKrakenPerLiv[livello]--;
			gTheLittleKraken.numKrakenPerLiv[livello+1]++;
			livello = livello+1;
			setSpriteDimension();
			energiaDisp = KrakenConstant.energiaMax[livello] / 2;

			Debug.Log( this.gameObject.name + ": Livello aumentato. Nuovo livello: " + livello );
            if (this.tag == "SelectedKraken")
            {
                popUpManagerObject.SendMessage("LevelUP");
            }

			gTheLittleKraken.calcolaEspKraken();
		}
    }

    public void involuzioneKraken()
    {
        AudioSource[] arraySounds=GetComponents<AudioSource>();       
		// Above level 0 the kraken drops a level with half the lower maximum: level 3 becomes
		// level 2 with 800/2 = 400 energy. At level 0 it leaves the tally and dies.
		if(livello-1 >= 0)
        {
			gTheLittleKraken.numKrakenPerLiv[livello]--;
			gTheLittleKraken.numKrakenPerLiv[livello-1]++;
            arraySounds[1].Play();
			livello = livello-1;
			setSpriteDimension();
			energiaDisp = KrakenConstant.energiaMax[livello] / 2;

			Debug.Log( this.gameObject.name + ": Livello diminuito. Nuovo livello: " + livello );
		}else
        {
			gTheLittleKraken.numKrakenPerLiv[livello]--;
            arraySounds[2].Play();
			KillKraken();
		}
		gTheLittleKraken.calcolaEspKraken();
    }

    // Uccide il kraken
    private void KillKraken()
    {
        // If the dying kraken was selected, the selection passes to the first other entry in
        // InGameKrakens. That entry is found by instance id, since the list still contains this
        // kraken here.
        if(this.gameObject.tag == "SelectedKraken")
        {
            // tolgo il tag di selezione dall'kraken che sta per morire.
            this.gameObject.tag = "Kraken";
            // ne cerco un'altro che diventerà quello selezionato.
            foreach(GameObject obj in gTheLittleKraken.InGameKrakens)
            {
                if(this.gameObject.GetInstanceID()!=obj.GetInstanceID())
                {
                    obj.tag = "SelectedKraken";
                    FunzioniComuni.MoveCamera(obj);
                    break;
                }
            }
        }
        barManagerObject.SendMessage("Death",this.gameObject);
        Debug.Log("RIMUOVO DALLA LISTA GLOBALE");        
        GameObject morto= (GameObject)Instantiate(mortoPrefab, this.gameObject.transform.position, Quaternion.identity);

        // The corpse is rotated 90° about x like the other sprites.
        morto.transform.eulerAngles = new Vector3(90f, 0f, 0f);

        gTheLittleKraken.RemoveInGameKraken(this.gameObject);
        barManagerObject.SendMessage("UpdateAllBars");

        // Checked after removal, so the last kraken's death moves the camera to null and raises
        // game over.
        if (gTheLittleKraken.InGameKrakens.Count == 0)
        {
            Debug.Log("chiamo gameover");
            FunzioniComuni.MoveCamera(null);
            popUpManagerObject.SendMessage("GameOver");
		}
        
        // Sets the shared fury flag and zeroes every remaining kraken's counter, so each kraken's
        // 20-call fury window starts over.
        gTheLittleKraken.isKrakenDead = true;
        popUpManagerObject.SendMessage("Fury");
        System.Collections.Generic.List<GameObject> krakens = FunzioniComuni.getAllKraken();

        foreach (GameObject kr in krakens)
        {
            Kraken k = kr.GetComponent<Kraken>();
			k.contaSecondi = 0;
        }
        
	}
	
	/*
	 * setta nave puntata e attaccata
	 */
	public void controllaSeAttacca()
	{
        GrigliaEsagonale griglia = FunzioniComuni.getGriglia();
        float raggiHalfDiag = 150;
        if (navePuntata != null)
        {
            // ovvero annullo l'obbiettivo se sono troppo lontano nonostante il range di tiro sia sufficiente 
            distanzaTarget = Vector3.Distance(this.gameObject.transform.position, navePuntata.transform.position);
            // Targets farther than 160 units (150 + 10) are chased. Targets within that distance
            // are attacked in place; at 155, for example, isMoving becomes false.
            if ( distanzaTarget > raggiHalfDiag + 10)
            {
                naveAttaccata = null;
                isMoving = true;
            }
            else
            {
                naveAttaccata = navePuntata;
                isMoving = false;
            }                          
        }
        else
        {
            // With no target, the boat bar is hidden only for the selected kraken, and the kraken
            // returns to its moving sprite.
            if(this.tag=="SelectedKraken")
            {
                barManagerObject.SendMessage("BoatBarHide");
            }
            isMoving = true;
        }
	}

    public void controllaSeGestureSpeciale(Vector3 startPosMouse, Vector3 finalPosMouse)
    {
        // Converts the ship's world position into an offset from the selected kraken, shifted by
        // half the screen width and height. This treats the selected kraken as the screen centre
        // so the result compares with pixel coordinates.
        Vector3 posNaveAttaccata = naveAttaccata.transform.position;
        GameObject kraken = GameObject.FindGameObjectWithTag("SelectedKraken");
        posNaveAttaccata.x = posNaveAttaccata.x - kraken.transform.position.x + Screen.width / 2;
        posNaveAttaccata.y = posNaveAttaccata.y - kraken.transform.position.y;
        posNaveAttaccata.z = posNaveAttaccata.z - kraken.transform.position.z + Screen.height / 2;
        Debug.Log("Posizione iniziale= "+startPosMouse+" Posizione finale= "+finalPosMouse+"Nave attaccata= "+posNaveAttaccata);

        // Samples 20 points from the start toward the end. The last point sits 19 steps along, at
        // 95% of the drag: a drag from x=0 to x=400 tests x=0, 20, …, 380.
        float step_x = (finalPosMouse.x - startPosMouse.x) / numPuntiPerVettore;
        float step_y = (finalPosMouse.y - startPosMouse.y) / numPuntiPerVettore;
        float step_z = (finalPosMouse.z - startPosMouse.z) / numPuntiPerVettore;

        float x = startPosMouse.x;
        float y = startPosMouse.y;
        float z = startPosMouse.z;
        Vector3 posPunti = new Vector3(x, y, z);
        for (int i = 0; i < numPuntiPerVettore; i++)
        {
            // A point within 50 units of the ship arms the special attack and stops sampling.
            if (Vector3.Distance(posPunti, posNaveAttaccata) <= 50)
            {
                controlloSwipe = true;
                mouseSwipe = false;
                break;
            }
            else
            {
                Debug.Log(Vector3.Distance(posPunti, posNaveAttaccata));                    
            }
            x = x + step_x;
            y = y + step_y;
            z = z + step_z;
            posPunti.x = x;
            posPunti.y = y;
            posPunti.z = z;
        }
       
        // Cleared whether or not the gesture matched.
        mouseSwipe = false;
    }  

	/**
	 * Attacco ad intervalli di 1 sec
	 */
	public void attacca()
    {
        AudioSource[] arraySounds=GetComponents<AudioSource>();
        AudioSource[] shipSount=new AudioSource[2];
        if(naveAttaccata!=null)
        {
            // The fishing boat is matched by its clone name and gets a single AudioSource. Other
            // ships use every AudioSource they hold.
            if(naveAttaccata.gameObject.name!="WoodFishingBoatPrefabMM(Clone)")
            {
                shipSount = naveAttaccata.GetComponents<AudioSource>();
                
            }
            else
            {
                shipSount[0] = naveAttaccata.GetComponent<AudioSource>();
            }                        
        }


        
        // Counts up to 20 on every call, even with no target. It then holds at 20 until an attack
        // resets it.
        if(contaSecondi < 20)
        {
            contaSecondi++;
        }
            

		if(naveAttaccata!=null)
		{
			Component statsNaveAttaccata = naveAttaccata.GetComponent("Ship");
            // Integer Random.Range excludes the maximum, so level 0 rolls 50..89.
            int attaccoKrakenTemp = UnityEngine.Random.Range(KrakenConstant.attaccoMin[livello], KrakenConstant.attaccoMax[livello]);

            // During fury both bounds grow by 10%, giving 55..98 at level 0. Fury takes precedence
            // over the special attack.
            if (gTheLittleKraken.isKrakenDead)
            {
                int attMin = Mathf.RoundToInt(KrakenConstant.attaccoMin[livello] * 1.1f);
                int attMax = Mathf.RoundToInt(KrakenConstant.attaccoMax[livello] * 1.1f);
                attaccoKrakenTemp = UnityEngine.Random.Range(attMin, attMax);
                Debug.Log("Furia dei Kraken: attacco #" + contaSecondi);
            }
            else if (controlloSwipe && GameObject.FindGameObjectWithTag("TagSpecialAttack").guiText.enabled == true && energiaDisp <= 20 * KrakenConstant.consumo[livello])
            {
                int attMin = Mathf.RoundToInt(KrakenConstant.attaccoMin[livello] * 1.25f);
                int attMax = Mathf.RoundToInt(KrakenConstant.attaccoMax[livello] * 1.25f);
                attaccoKrakenTemp = UnityEngine.Random.Range(attMin, attMax);
                Debug.Log("Attacco speciale");
                arraySounds[3].Play();
                gTheLittleKraken.contaSecAttSpeciale = 0;
                GameObject.FindGameObjectWithTag("TagSpecialAttack").guiText.enabled = false;
                controlloSwipe = false;
            }
                ((Ship)statsNaveAttaccata).IsAttacked(this, attaccoKrakenTemp);

			arraySounds[5].Play();
            if(!shipSount[0].isPlaying)
            {
                shipSount[0].Play();
            }
            
            if (this.tag == "SelectedKraken")
            {
                barManagerObject.SendMessage("BoatBarShow", naveAttaccata);
            }

            // Fury ends on the attack that brings the counter to 20.
            if (contaSecondi == 20)
            {
                gTheLittleKraken.isKrakenDead = false;
                contaSecondi = 0;
            }
		}
	}
}
