/*
 * Makes one ship's decisions from what its ProximityDetector reports: nearby ships, krakens and
 * island positions. About every half second it keeps or picks a kraken target, fires at it through
 * ArmedShip.Shoot, and then blends ShipSteeringEngine's force into the ship's Route. Low life
 * switches the ship to escaping, which clears the target and blocks new ones. Within 200 units of
 * the initial destination, targeting and steering are skipped and the ship heads straight there.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipAI : MonoBehaviour {
    
    Ship thisShip;
    ArmedShip armedShip;
    MilitaryShip militaryShip;

    /// <summary>
    /// Counts seconds since the last decision. Update acts once this passes 0.5 and then resets it.
    /// The near-destination branch returns before the reset, so from then on the route is
    /// recomputed every frame.
    /// </summary>
    float minTimeToUpdate;
    bool isEscaping;

    ShipSteeringEngine shipSteeringEngine;
    Kraken currentTarget;
    /// <summary>
    /// Entries can refer to destroyed objects. selectTarget and the steering engine catch
    /// MissingReferenceException and prune them.
    /// </summary>
    List<Ship> shipsInRange = new List<Ship>();
    List<Kraken> krakenInRange = new List<Kraken>();
    List<Vector3> islandsInRange = new List<Vector3>();

    Vector3 steeringForce;
    Vector3 steeringCorrection;
    /// <summary>
    /// This is the length of the correction added to the unit desired route. For example, (0,0,1)
    /// plus a sideways 0.2 normalizes to about (0.196,0,0.981), a turn of about 11 degrees per
    /// decision.
    /// </summary>
    private float maxSteeringCointribution = 0.2f;

    #region Getters and Setters methods

    public bool IsEscaping
    {
        get { return isEscaping; }

        // Setting true drops the target. Setting false does not restore it.
        set
        {
            if (value == true)
                currentTarget = null;
            isEscaping = value;
        }
    }

    public Kraken CurrentTarget
    {
        // The getter clears the cached target when the probe call throws or when the ship is
        // escaping, so callers get null in either case.
        get 
        {
            if(currentTarget == null)
                return currentTarget;
            
            try
            {
                currentTarget.GetInstanceID(); //per checkare che non sia stato distrutto
            }
            catch(MissingReferenceException){
                currentTarget = null;
            }
          
            if (IsEscaping)
                currentTarget = null;
            
            return currentTarget;
        }

        set
        {
            // While escaping, any new target is ignored, including the one from attackDetected.
            if (IsEscaping == true)
                return;
            currentTarget = value;
        }
    }

    public List<Ship> ShipsInRange
    {
        get { return shipsInRange; }
    }

    public List<Kraken> KrakenInRange
    {
        get { return krakenInRange; }
    }

    public List<Vector3> IslandsInRange
    {
        get { return islandsInRange; }
    }

    #endregion


    // Use this for initialization
    void Start () {  
        thisShip = gameObject.GetComponent<Ship>();
        shipSteeringEngine = new ShipSteeringEngine(gameObject);

        // An unarmed ship keeps armedShip null, which makes targetManager do nothing. militaryShip
        // is only needed for ContinueAttack.
        if (thisShip is ArmedShip)
            armedShip = (ArmedShip)thisShip;

        if (thisShip is MilitaryShip)
            militaryShip = (MilitaryShip)thisShip;
	}
	
	// Update is called once per frame
	void Update () {

        if (minTimeToUpdate > 0.5f)
        {

            // Near the destination, the threshold is reset to 30 and the route aims straight at
            // the target point, which overrides any steering or fighting.
            if (Vector3.Distance(transform.position, thisShip.InitialDestination) < 200)
            {
                thisShip.RotationThreshold = 30;
                thisShip.Route =  thisShip.InitialDestination - transform.position;
                return;
            }

            targetManager();
            calculateNewRoute();
            minTimeToUpdate = 0;
        }

        minTimeToUpdate += Time.deltaTime;
	}

    #region Target methods

    private void targetManager()
    {
        if (armedShip == null)
            return;

        // The low-life check comes first, so an escaping ship neither keeps nor picks a target and
        // does not shoot.
        if (armedShip.IsLifeLow())
            IsEscaping = true;

        if (IsEscaping)
            return;

        //Se il kraken che attaccavo è uscito dal range
        if (CurrentTarget != null && !krakenInRange.Contains(CurrentTarget))
        {
            // A military ship keeps chasing a kraken that left its range while ContinueAttack
            // holds, that is, within 40 seconds of the last hit and not on low life.
            if (militaryShip != null && militaryShip.ContinueAttack())
                return;

            Debug.Log("Current target out of range");
            CurrentTarget = null;
        }

        // Only Offensive ships choose targets themselves. Other armed ships get one only through
        // attackDetected.
        if (CurrentTarget == null && krakenInRange.Count > 0 && thisShip.ShipBehaviour == ShipBehaviour.Offensive)
            selectTarget();

        // Shooting happens once per decision tick, so at most about twice a second from here.
        if(CurrentTarget != null)
            armedShip.Shoot(CurrentTarget);
    }

    /// <summary>
    /// Method to select the new target.
    /// Selects the nearest one
    /// </summary>
    private void selectTarget()
    {
        // A minDistance of 0 means nothing has been chosen yet. Because of <=, ties go to the
        // later kraken: distances 120, 80, 80 select the third.
        float minDistance = 0;
        float distance = 0;
        Kraken selectedKraken = null;
        List<Kraken> deadKrakens = new List<Kraken>();

        foreach (Kraken kraken in krakenInRange)
        {
            try
            {
                distance = Vector3.Distance(transform.position, kraken.transform.position);
                if (distance <= minDistance || minDistance == 0)
                {
                    minDistance = distance;
                    selectedKraken = kraken;
                }
            }
            catch (MissingReferenceException)
            {
                // Destroyed krakens are removed only after the loop, because removing from a List
                // while iterating it throws.
                deadKrakens.Add(kraken);
            }
        }

        foreach(Kraken kraken in deadKrakens)
        {
            krakenExitingRange(kraken);
        }

        // With an empty or fully pruned list, this sets null.
        this.CurrentTarget = selectedKraken;
    }

    /// <summary>
    /// Sent by the Ship, synchronously. Method to register the attack to the ship and to take decisions
    /// </summary>
    /// <param name="attacker"></param>
    public void attackDetected(Kraken attacker)
    {
        // Neutral armed ships fire back at their attacker and Defensive ones never do, and only
        // when no target is already held. The non-short-circuit & evaluates all three tests.
        if (this.CurrentTarget == null & this.armedShip != null & ! (this.thisShip.ShipBehaviour == ShipBehaviour.Defensive))
            this.CurrentTarget = attacker;
    }

    #endregion

    #region Steering Behaviours

    private void calculateNewRoute()
    {
        steeringForce = shipSteeringEngine.calculateNewSteeringForce();
        steeringCorrection = steeringForce.normalized * maxSteeringCointribution;
        // The correction is added to RouteAbsolute, the desired direction, and not to the limited
        // route. The Route setter then snaps the result to 45-degree steps depending on
        // RotationThreshold.
        Vector3 newOrientation = (thisShip.RouteAbsolute + steeringCorrection).normalized;
        thisShip.Route = newOrientation;
    }

    #endregion

    #region AI Update

    public void shipEnteringRange(Ship ship)
    {
        // Add allows duplicates, and Remove deletes only the first match, so each entry needs its
        // own exit.
        shipsInRange.Add(ship);
    }

    //Send by triggerExitCollider, synchronously
    public void shipExitingRange(Ship ship)
    {
        shipsInRange.Remove(ship);
    }

    public void krakenEnteringRange(Kraken kraken)
    {
        krakenInRange.Add(kraken);
    }

    //Send by triggerExitCollider, synchronously
    public void krakenExitingRange(Kraken kraken)
    {
        krakenInRange.Remove(kraken);
    }

    public void islandEnteringRange(Vector3 island)
    {
        islandsInRange.Add(island);
    }

    public void islandExitingRange(Vector3 island)
    {
        islandsInRange.Remove(island);
    }

    #endregion
}
