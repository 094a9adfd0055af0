/*
 * Builds one ship's steering vector each time ShipAI decides, from weighted pushes away from
 * nearby ships, non-target krakens, islands and map borders, plus a pull toward the initial
 * destination or the current target. It reads ShipAI's range lists and the ship's current Route,
 * prunes destroyed entries from those lists, and sets the ship's RotationThreshold to loosen or
 * tighten how readily the Route snaps to a new 45-degree heading. Border or island pressure, when
 * present, replaces every other contribution.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipSteeringEngine {

    ShipAI shipAI;
    Ship thisShip;

    /// <summary>
    /// This is the distance within which other ships are avoided, and also the gate for the
    /// map-border check.
    /// </summary>
    int sightRange = 300;

    float shipAvoidance = 0.6f;
    float islandAvoidance = 1.0f;
    float mapBorderAvoidance = 2.0f;
    float initialDestinationSeeking = 0.8f;
    float krakenNotTargetedAvoidance = 1.0f;
    float krakenTargetedSeek = 2.0f;
    /// <summary>
    /// Collision memory shrinks by 5% per call. After 14 calls about 0.95^14 ≈ 0.49 of it remains.
    /// </summary>
    float collisionDecrement = 0.95f;

    Vector3 shipSteeringForce;
    Vector3 krakenSteeringForce;
    Vector3 mapBordersSteeringForce;
    Vector3 currentCollisionSteeringForce = Vector3.zero;
    Vector3 newCollisionSteeringForce;
    Vector3 currentTargetSteeringForce;
    Vector3 islandAvoidanceSteeringForce;
    Vector3 initialDestinationSteeringForce;
    Vector3 steeringForce;

    public ShipSteeringEngine(GameObject shipObj)
    {
        this.shipAI = shipObj.GetComponent<ShipAI>();
        this.thisShip = shipObj.GetComponent<Ship>();
    }

    public Vector3 calculateNewSteeringForce()
    {

        // Everything is reset because the contributions accumulate with +=, and the border force
        // is only assigned inside its own condition. Without the reset, a stale push would carry
        // into later calls.
        steeringForce = Vector3.zero;
        shipSteeringForce = Vector3.zero;
        krakenSteeringForce = Vector3.zero;
        mapBordersSteeringForce = Vector3.zero;
        newCollisionSteeringForce = Vector3.zero;
        currentTargetSteeringForce = Vector3.zero;
        islandAvoidanceSteeringForce = Vector3.zero;
        initialDestinationSteeringForce = Vector3.zero;

        // The kraken and ship passes also remove destroyed entries from ShipAI's lists as a side
        // effect.
        shipsSteerContribution();
        krakenSteerContribution();
        islandsSteerContribution();
        mapBordersSteerContribution();

        // Hazards win outright: only the border and island forces are returned, and a threshold of
        // 25 lets the Route change heading after a smaller deviation. The collision memory is not
        // decayed on this path.
        if (mapBordersSteeringForce != Vector3.zero || islandAvoidanceSteeringForce != Vector3.zero)
        {
            thisShip.RotationThreshold = 25;
            return mapBordersSteeringForce + islandAvoidanceSteeringForce;
        }

        currentCollisionSteeringForce = currentCollisionSteeringForce * collisionDecrement + newCollisionSteeringForce;
        steeringForce = shipSteeringForce + krakenSteeringForce + currentCollisionSteeringForce 
            + mapBordersSteeringForce + islandAvoidanceSteeringForce;

        // With no target, or while escaping, the ship is pulled back toward its initial
        // destination at weight 0.8.
        if ((shipAI.IsEscaping || shipAI.CurrentTarget == null))
        {
            initialDestinationSteeringForce = steerSeek(thisShip.InitialDestination);
            steeringForce += initialDestinationSteeringForce * initialDestinationSeeking;
        }

        if (shipAI.CurrentTarget != null && !shipAI.IsEscaping)
        {
            currentTargetSteeringForce = steerSeek(shipAI.CurrentTarget.transform.position);
            float distance = Vector3.Distance(thisShip.transform.position, shipAI.CurrentTarget.transform.position);
            // The pull grows with distance: at 250 units the seek force is scaled by 250/100·2 =
            // 5, and at 50 units by 1.
            steeringForce += currentTargetSteeringForce * distance / 100 * krakenTargetedSeek;
        }

        // A calm sea raises the threshold to 35, so small corrections do not flip the 45-degree
        // heading. Any avoidance keeps it at 30. All of 25, 30 and 35 fall within the 22–44 range
        // the setter accepts.
        if (newCollisionSteeringForce == Vector3.zero && shipSteeringForce == Vector3.zero 
            && krakenSteeringForce == Vector3.zero && islandAvoidanceSteeringForce == Vector3.zero)
        {
            thisShip.RotationThreshold = 35;
        }
        else
        {
            thisShip.RotationThreshold = 30;
        }


        return steeringForce;
    }

    #region Kraken Update

    //Calculate the steering force caused by the krakens
    private void krakenSteerContribution()
    {
        // Defensive ships flee every kraken. Armed offensive ships that are not escaping flee all
        // but their current target. Unarmed or escaping offensive ships flee all of them, and
        // Neutral ships ignore krakens.
        switch (thisShip.ShipBehaviour)
        {
            case (ShipBehaviour.Defensive):
                krakenSteeringForce = defensiveBehaviour();
                break;
            case (ShipBehaviour.Offensive):
                if (thisShip is ArmedShip && !shipAI.IsEscaping)
                    krakenSteeringForce = offensiveBehaviour();
                else
                    krakenSteeringForce = defensiveBehaviour();
                break;
            default:
                krakenSteeringForce = neutralBehaviour();
                break;
        }     
    }

    private Vector3 defensiveBehaviour()
    {
        return krakensSteerContribution(null);
    }
    private Vector3 neutralBehaviour()
    {
        return Vector3.zero;
    }

    private Vector3 offensiveBehaviour()
    {
        return krakensSteerContribution(shipAI.CurrentTarget);
    }
    #endregion

    /// <summary>
    /// Calculate the new steering force caused by the krakens in range
    /// </summary>
    /// <param name="shipTarget">The Kraken not to avoid (the current target)</param>
    /// <returns></returns>
    private Vector3 krakensSteerContribution(Kraken shipTarget)
    {
        List<Kraken> deadKrakens = new List<Kraken>();
        Vector3 steeringContribution = Vector3.zero;
        float distance;

        foreach (Kraken kraken in shipAI.KrakenInRange)
        {
            try
            {
                distance = Vector3.Distance(thisShip.transform.position, kraken.transform.position);
                if (kraken != shipTarget)
                {
                    // Nearer krakens push harder: at 50 units the away force is doubled (100/50),
                    // and at 200 units it is halved.
                    steeringContribution += steerAway(kraken.transform.position) * krakenNotTargetedAvoidance * 100 / distance;
                }
            }
            catch (MissingReferenceException)
            {
                deadKrakens.Add(kraken);
            }
        }

        // Destroyed krakens are removed after the loop, because the list cannot change while it is
        // being iterated.
        foreach (Kraken kraken in deadKrakens)
        {
            shipAI.krakenExitingRange(kraken);
        }

        return steeringContribution;
    }

    #region Ships Update

    /// <summary>
    /// Calculate the new steering force from the allied ships in range
    /// </summary>
    private void shipsSteerContribution()
    {
        List<Ship> deadShips = new List<Ship>();

        foreach (Ship ship in shipAI.ShipsInRange)
        {
            try
            {
                shipSteeringForce += singleShipSteerContribution(ship);
            }
            catch (MissingReferenceException)
            {
                deadShips.Add(ship);
            }
            
        }

        foreach (Ship ship in deadShips)
        {
            shipAI.shipExitingRange(ship);
        }

        // The ship weight of 0.6 is applied once to the summed pushes.
        shipSteeringForce = shipSteeringForce * shipAvoidance;
    }

    /// <summary>
    /// Calculate the steering force from the nearest allied ship
    /// </summary>
    /// <param name="otherShip">The nearest ship to avoid</param>
    /// <returns>The force of the contribute of the otherShip to avoid collision</returns>
    private Vector3 singleShipSteerContribution(Ship otherShip)
    {
        Vector3 shipSteerContribution = Vector3.zero;
        float distance = Vector3.Distance(thisShip.transform.position, otherShip.transform.position);
        
        // This is the signed angle from this ship's route to the direction pointing from the other
        // ship toward this one.
        int angleFrom = Ship.angleFromVectorToAnother(thisShip.Route, thisShip.transform.position - otherShip.transform.position);

        // Only the lighter ship yields, since mass is earnValue. A Gallion (100) yields to a
        // Vessel (3000), the Vessel ignores the Gallion, and ships of equal mass both yield.
        if (distance < sightRange && thisShip.compareTo(otherShip) <= 0 && Mathf.Abs(angleFrom) <= 60)
        {
            // When nearly aligned, within 20 degrees, a unit vector rotated 30 degrees to one side
            // is used regardless of distance. Mathf.Sign of 0 is 1, so an angle of 0 still picks a
            // side.
            if (Mathf.Abs(angleFrom) <= 20)
                shipSteerContribution += Ship.RotateCartesianVector((thisShip.transform.position - otherShip.transform.position).normalized,
                    -30 * (int)Mathf.Sign(angleFrom));
            else
                shipSteerContribution += steerAway(otherShip.transform.position) * 300 / distance;
        }

        return shipSteerContribution;
    }
    #endregion

    #region Island Update

    private void islandsSteerContribution()
    {
        List<Vector3> deadIslands = new List<Vector3>();
        float distance;
        int angleIslandForAvoidance;

        foreach (Vector3 island in shipAI.IslandsInRange)
        {
            try
            {
                // This uses the same 60-degree test as for ships, measured to the direction from
                // the island toward the ship.
                angleIslandForAvoidance = Ship.angleFromVectorToAnother(thisShip.Route, thisShip.transform.position - island);
                if (Mathf.Abs(angleIslandForAvoidance) <= 60)
                {
                    distance = Vector3.Distance(thisShip.transform.position, island);

                    Vector3 tempV = Ship.RotateCartesianVector((thisShip.transform.position - island).normalized,
                        -45 * (int)Mathf.Sign(angleIslandForAvoidance));
                    
                    // The rotated push is 45 degrees off that direction and scales as
                    // 500/distance. At 250 units its length is 2.
                    islandAvoidanceSteeringForce += tempV.normalized * 500 / distance;
                }

            }
            catch (MissingReferenceException)
            {
                deadIslands.Add(island);
            }
        }

        foreach (Vector3 island in deadIslands)
        {
            shipAI.islandExitingRange(island);
        }

        // The island weight is 1.0, so the sum is kept as is.
        islandAvoidanceSteeringForce = islandAvoidanceSteeringForce * islandAvoidance;
    }
    #endregion

    #region Map update
    private void mapBordersSteerContribution()
    {
        Vector3 mapBordersSteerContribution = Vector3.zero;


        Vector3 shipPosition = thisShip.transform.position;
        Vector3 mapBordersMax = gTheLittleKraken.mapBordersMax;
        Vector3 mapBordersMin = gTheLittleKraken.mapBordersMin;

        //vettori distanza (x,z,-x,-z)
        Vector3 diff = mapBordersMax - shipPosition - new Vector3(200, 0, 200);
        Vector3 diffOpp = shipPosition - mapBordersMin - new Vector3(200, 0, 200);

        // Distances are taken to lines 200 units inside the borders, so each edge the ship is
        // heading toward within 400 units adds a push.
        if (diff.x < sightRange || diff.z < sightRange || diffOpp.x < sightRange || diffOpp.z < sightRange)
        {
            // An edge counts only while the ship is moving toward it. The outer gate uses
            // sightRange (300), which is wider than these 200-unit tests, so in that band no edge
            // is added and the force ends up zero.
            if (diff.x < 200 & thisShip.Route.x > 0)
            {
                float new_z;
                // This predicts where the route meets the border. With Route (0.6,0,0.8) and
                // diff.x = 100, temp_d ≈ 166.7 and new_z ≈ 133.3, so the hit point is at max.x,
                // 133.3 further along z.
                float temp_d = diff.x / thisShip.Route.x;
                new_z = thisShip.Route.z * temp_d;

                Vector3 mirrorPosition = new Vector3(mapBordersMax.x, 0, shipPosition.z + new_z);

                // The signed angle to the edge normal picks which way to rotate the push from the
                // hit point back to the ship. A zero angle is replaced by 1 so that one side is
                // always chosen.
                int premult = Ship.angleFromVectorToAnother(thisShip.Route, new Vector3(1, 0, 0));
                if (premult == 0)
                    premult = 1;
                mapBordersSteerContribution += Ship.RotateCartesianVector((shipPosition -
                    mirrorPosition).normalized, -45 * (int)Mathf.Sign(premult));
            }

            if (diff.z < 200 & thisShip.Route.z > 0)
            {
                float new_x;

                float temp_d = diff.z / thisShip.Route.z;
                new_x = thisShip.Route.x * temp_d;

                Vector3 mirrorPosition = new Vector3(shipPosition.x + new_x, 0, mapBordersMax.z);

                int premult = Ship.angleFromVectorToAnother(thisShip.Route, new Vector3(0, 0, 1));
                if (premult == 0)
                    premult = 1;
                mapBordersSteerContribution += Ship.RotateCartesianVector((shipPosition -
                    mirrorPosition).normalized, -45 * (int)Mathf.Sign(premult));
            }

            if (diffOpp.x < 200 & thisShip.Route.x < 0)
            {
                float new_z;

                // Route.x is negative here, and the * -1 makes temp_d positive so the predicted
                // hit point lies ahead of the ship.
                float temp_d = diffOpp.x / thisShip.Route.x * -1;
                new_z = thisShip.Route.z * temp_d;

                Vector3 mirrorPosition = new Vector3(mapBordersMin.x, 0, shipPosition.z + new_z);
                int premult = Ship.angleFromVectorToAnother(thisShip.Route, new Vector3(-1, 0, 0));
                if (premult == 0)
                    premult = 1;
                mapBordersSteerContribution += Ship.RotateCartesianVector((shipPosition -
                    mirrorPosition).normalized, -45 * (int)Mathf.Sign(premult));
            }

            if (diffOpp.z < 200 & thisShip.Route.z < 0)
            {
                float new_x;

                // Route.z is negative here, and the * -1 keeps temp_d positive, just as in the
                // min.x case.
                float temp_d = diffOpp.z / thisShip.Route.z * -1;
                new_x = thisShip.Route.x * temp_d;

                Vector3 mirrorPosition = new Vector3(shipPosition.x + new_x, 0, mapBordersMin.z);
                int premult = Ship.angleFromVectorToAnother(thisShip.Route, new Vector3(0, 0, -1));
                if (premult == 0)
                    premult = 1;
                mapBordersSteerContribution += Ship.RotateCartesianVector((shipPosition -
                    mirrorPosition).normalized, -45 * (int)Mathf.Sign(premult));
            }
            // The border weight of 2.0 is the largest of all the weights.
            mapBordersSteeringForce = mapBordersSteerContribution * mapBorderAvoidance;

        }
    }
    #endregion

    #region Seek Behaviours

    /// <summary>
    /// Return the force to seek the desired position
    /// </summary>
    private Vector3 steerSeek(Vector3 positionToSeek)
    {
        // The result is the desired unit direction minus the current route. It is zero when the
        // ship is already on course and has length 2 when the ship faces the opposite way.
        Vector3 direction = (positionToSeek - thisShip.transform.position).normalized;

        return (direction - thisShip.Route);
    }

    /// <summary>
    /// Return the force to run away from the desired position
    /// </summary>
    private Vector3 steerAway(Vector3 positionToRunAway)
    {
        // This is the mirror of steerSeek: the desired direction points from the given position
        // toward the ship.
        Vector3 direction = (thisShip.transform.position - positionToRunAway).normalized;

        return (direction - thisShip.Route);
    }

    private Vector3 steerSlowingDown()
    {
        return Vector3.zero;
    }

    #endregion
}
