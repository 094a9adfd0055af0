using UnityEngine;
using System.Collections.Generic;

public abstract class Ship : MonoBehaviour {

  /*Le variabili do di grandezza di un oggetto nave.*/ 
  protected Ship thisShip;
  protected ShipAI shipAI;
  protected SpriteManager thisSpriteManager;
  protected float speed;
  protected float maxSpeed;
  protected int maxLife;
  protected int earnValue;
  protected int life;
  protected float timeLastAttackReceived;

  /// <summary>
  /// Angle in degrees that the desired heading must differ from the shown heading before the ship
  /// turns one 45-degree step.
  /// </summary>
  protected int rotationThreshold = 30; /*è la rotazione sulla quale la nave decide se ruotare sulla direzione desiderata oppure cambiare totalmente traiettoria*/
  public Vector3 initialDestination = Vector3.zero; /*è la destinazione iniziale della nave*/
  public Vector3 routeLimited = Vector3.zero; /*è il vettore della direzione reale della nave*/
  public Vector3 routeAbsolute = Vector3.zero; /*è il vettore della direzione desiderata della nave*/

  protected ShipBehaviour shipBehaviour;

  GameObject popUpManagerObject;
  GameObject scoreManager;

  #region Getters and Setters methods

  public ShipBehaviour ShipBehaviour
  {
      get { return this.shipBehaviour; }
  }

  public float Speed
  {
      get { return this.speed; }
  }

  public float MaxSpeed
  {
      get { return this.maxSpeed; }
  }

  public Vector3 InitialDestination
  {
      get { return this.initialDestination; }
      // The setter only takes effect while the value is still zero, so the first destination
      // assigned is kept.
      set
      {
          if (initialDestination == Vector3.zero)
              this.initialDestination = value;
      }
  }

  public int RotationThreshold
  {
      get { return this.rotationThreshold; }
      set
      {
          // Values outside 22..44 are silently ignored and the old threshold stays.
          if (value >= 22 & value < 45)
          {
              this.rotationThreshold = value;
          }
      }
  }

  public Vector3 RouteAbsolute
  {
      get { return this.routeAbsolute.normalized; }
  }

  public Vector3 Route
  {
      get { return this.routeLimited.normalized; }
      set
      {
          //First time
          if (this.routeAbsolute == Vector3.zero)
          {
              // On first assignment the heading snaps to the nearest multiple of 45 degrees,
              // rounding up from 25. For example, 70 degrees gives 70/45 = 1, then 70%45 = 25, so
              // 2, which is 90 degrees.
              Vector3 eulerOrientation = Quaternion.LookRotation(value).eulerAngles;
              int currentMultiplier = (int)eulerOrientation.y / 45;
              if ((int)eulerOrientation.y % 45 >= 25)
                  currentMultiplier++;
              this.routeAbsolute = value.normalized;
              this.routeLimited = RotateCartesianVector(new Vector3(0, 0, 1), currentMultiplier * 45);
              thisSpriteManager.UpdateSprite();
              return;
          }

          Vector3 eulerOrientationLimitedPrevious = Quaternion.LookRotation(Route).eulerAngles;
          int currentMultiplierPrevious = Mathf.RoundToInt(eulerOrientationLimitedPrevious.y / 45);
          int differenceAngle = angleFromVectorToAnother(Route, value);

          // The desired heading is always stored. The shown heading moves only one 45-degree step
          // per call, and only when the gap reaches rotationThreshold.
          this.routeAbsolute = value.normalized;
          if (Mathf.Abs(differenceAngle) >= rotationThreshold)
          {            
              int newMultiplier = currentMultiplierPrevious;
              // A positive difference turns clockwise, a negative one turns counterclockwise.
              if (Mathf.Sign(differenceAngle) == 1)
                  newMultiplier++;
              else
                  newMultiplier--;

              this.routeLimited = RotateCartesianVector(new Vector3(0, 0, 1), newMultiplier * 45).normalized;
              thisSpriteManager.UpdateSprite();
          }
      }
  }

  public int Life
  {
      get { return life; }
  }


#endregion

  protected void Awake()
  {
  	thisSpriteManager = gameObject.GetComponent<SpriteManager>();
  }
  
  // Use this for initialization
  protected void Start () {

      this.thisShip = this;
      shipAI = gameObject.GetComponent<ShipAI>();
      ApproachingTrajectory(InitialDestination);

      popUpManagerObject = GameObject.Find("PopUpManager");
      scoreManager = GameObject.FindGameObjectWithTag("Scores");
	}
	
	// Update is called once per frame
	protected void Update () {
        // Movement runs before the click and life checks, so a ship past the border is removed in
        // this frame.
        shipMovement();

        // Clicks are ignored while a GUI control holds the mouse or the game is paused.
        if(GUIUtility.hotControl==0 && !gTheLittleKraken.getIsPaused())
        if (Input.GetMouseButtonDown(0))
        {
            selezionaNave(Input.mousePosition);
        }

        // A ship is removed one frame after its life reaches zero or below.
        if (life <= 0)
        {
            DestroyShip();	
        }
	}
	
	public void selezionaNave(Vector3 click)
	{

		//crea il raggio che collider√† con una delle navi
		Ray rayToClick = Camera.main.ScreenPointToRay (click);

		//Variabile in cui inseriri le informazioni della nave selezionata
		RaycastHit hitInfo;

		//controlla collisioni e restituisce le info relative alla nave in hitInfo
		//e, se siamo qui, il collider a cui verr√† confrontato il raggio sar√† per forza
		//un BoxCollider di una nave(se ci sono sovrapposizioni prende il pi√π vicino alla telecamera come √® bene che faccia)
		if (Physics.Raycast (rayToClick, out hitInfo)) 
        {
			//se la nave in cui ho appena cliccato non √® quella in cui lo script √® attaccato
			//prendo l'oggetto con il taggato SelectedKraken e gli comunico a chi √® puntato
			//con lo script Kraken
			if(hitInfo.transform.gameObject == this.gameObject)
            {
                // Clicking this ship points the currently selected kraken at it.
                GameObject selectedKraken = GameObject.FindGameObjectWithTag("SelectedKraken");
                if (selectedKraken != null)
                {
                    selectedKraken.GetComponent<Kraken>().navePuntata = this.gameObject;
                }
            }
        }
	}
    
    public void DestroyShip()
    {
        List<GameObject> attackingKrakens = FunzioniComuni.getKrakenAttaccanti(this.gameObject);
        if (attackingKrakens.Count != 0)
        {

            // Rewards are paid only when the ship was sunk. Krakens are released in every case
            // where there are attackers.
            if (life <= 0)
            {
                // Integer division; the remainder is lost. For example, 600 shared by 4 krakens
                // gives 150 each.
                int earnPerKraken = earnValue / attackingKrakens.Count;

                foreach (GameObject item in attackingKrakens)
                {

                    Kraken kr = (Kraken)item.GetComponent("Kraken");
                    if (kr != null)
                    {
                        kr.energiaDisp += earnPerKraken;
                        Debug.Log("Il kraken '" + item.name + "' ha guadagnato " + earnPerKraken + " punti vita");
                    }
                }

                // The pop-up shows the share of one kraken, not the total.
                popUpManagerObject.SendMessage("BoatDestroy", earnPerKraken);
            }

            foreach (GameObject item in attackingKrakens)
            {

                Kraken kr = (Kraken)item.GetComponent("Kraken");
                if (kr != null)
                {
                    kr.navePuntata = null;
                    kr.naveAttaccata = null;
                }
            }

            Debug.Log("La nave '" + this.gameObject.name + "' è stata distrutta");
            scoreManager.SendMessage("IncrementCounterOfBoat", this.gameObject);

        }

        // Runs even when no kraken was attacking, as when a ship drifts off the map.
        gTheLittleKraken.RemoveInGameShip(this.gameObject);

    }

    private void shipMovement()
    {
        Vector3 routeShip = Route * speed * Time.deltaTime;
        Vector3 nextPosition = routeShip + this.gameObject.transform.position;


        // Ships may go 200 units past the map borders before they are removed. ShipSteeringEngine
        // turns them back from 400 units inside.
        if (nextPosition.x > gTheLittleKraken.mapBordersMax.x + 200)
            DestroyShip();
        if (nextPosition.x < gTheLittleKraken.mapBordersMin.x - 200)
            DestroyShip();
        if (nextPosition.z > gTheLittleKraken.mapBordersMax.z + 200)
            DestroyShip();
        if (nextPosition.z < gTheLittleKraken.mapBordersMin.z - 200)
            DestroyShip();

        this.transform.Translate(routeShip, Space.World);
    }

    public void IsAttacked(Kraken attacker, int damage)
    {
        // This time stamp drives MilitaryShip.ContinueAttack.
        timeLastAttackReceived = Time.time;
        life -= damage;
        shipAI.attackDetected(attacker);
    }

    public void LeavingTrajectory(Vector3 targetPosition)
    {
        ApproachingTrajectory(targetPosition);
        // Turns the ship to face the target, then rotates it 180 degrees to head away.
        this.Route = RotateCartesianVector(this.Route, 180);
    }

    public void ApproachingTrajectory(Vector3 targetPosition)
    {
        this.Route = targetPosition - transform.position;
    }

    #region Geometric methods

    /// <summary>
    /// Works on yaw only. The result is a unit vector on the XZ plane; any Y part of the input is
    /// dropped.
    /// </summary>
    public static Vector3 RotateCartesianVector(Vector3 vector, int rotationAngle)
    {
        Vector3 eulerOriginalOrientation;
        eulerOriginalOrientation = Quaternion.LookRotation(vector).eulerAngles;
        eulerOriginalOrientation = eulerOriginalOrientation + new Vector3(0, 1, 0) * rotationAngle;
        float verseX = Mathf.Sin(eulerOriginalOrientation.y * Mathf.PI / 180);
        float verseZ = Mathf.Cos(eulerOriginalOrientation.y * Mathf.PI / 180);
        return new Vector3(verseX, 0, verseZ);
    }

    public static int angleFromVectorToAnother(Vector3 from, Vector3 to)
    {
        // Positive means turning clockwise around Y. For example, from 10 to 350 gives 340, which
        // is reported as -20.
        int difference =(int)(Quaternion.LookRotation(to).eulerAngles.y - Quaternion.LookRotation(from).eulerAngles.y);
        if (difference > 180)
            return difference - 360;
        else if (difference < -180)
            return difference + 360;
        else
            return difference;
    }

    #endregion

    #region Battle logic

    /// <summary>
    /// Ships are compared by earnValue. A negative result means this ship is lighter.
    /// </summary>
    public int compareTo(Ship otherShip)
    {
        return this.shipMass() - otherShip.shipMass();
    }

    public int shipPriority()
    {
        // Ranks ship types from 2 to 5; any other type gets 1.
        if (this.thisShip is WoodExplorer)
            return 2;
        if (this.thisShip is WoodMerchant)
            return 3;
        if (this.thisShip is Vessel)
            return 4;
        if (this.thisShip is Gallion)
            return 5;
        return 1;    
    }

    public int shipMass()
    {
        return this.earnValue;
    }

    #endregion
}
