/*
 * Checks the rules the scene tests build on: hex-grid geometry, heading arithmetic, tile-name
 * parsing and the expansion level on directly made objects, then ship types and destinations,
 * heading steps, kraken colours, reward sharing, combat and steering inside a fresh griglia scene.
 * Private methods are reached by reflection to sample many results in a row. The assembly-wide
 * CollectionBehavior attribute runs all tests one after another, since they share static game
 * state and one prefs file.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the jobs rest on.
public class Rules
{
	/// <summary>
	/// Invokes a non-public, parameterless instance method by name. Private methods declared only
	/// on a base class are not found with these flags, and a missing name makes GetMethod return
	/// null, so the call throws.
	/// </summary>
	static object Private(object target, string method)
	{
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
	}

	[Fact]
	public void HexGridShiftsEvenRowsByHalfAColumn()
	{
		// A grid of 3 rows, 4 columns and size 2. Row 0 starts √3/2 to the right while row 1
		// starts at x = 0, 1.5 further along y. Indices past the end wrap: row 3 is row 0, and
		// column 4 of row 0 lands on row 1, column 0.
		GrigliaEsagonale grid = new GrigliaEsagonale(3, 4, 2f);
		Assert.Equal(Mathf.Sqrt(3f) / 2f, grid.get(0, 0).x, 4);
		Assert.Equal(0f, grid.get(1, 0).x, 4);
		Assert.Equal(1.5f, grid.get(1, 0).y, 4);
		Assert.Equal(grid.get(1, 0), grid.get(0, 4));
		Assert.Equal(grid.get(0, 0), grid.get(3, 0));
	}

	[Fact]
	public void HeadingDifferenceIsSignedAndTurnsByWholeSteps()
	{
		// The difference is signed. Going from 350° to 10° gives +20, not −340.
		Assert.Equal(90, Ship.angleFromVectorToAnother(Vector3.forward, Vector3.right));
		Assert.Equal(-90, Ship.angleFromVectorToAnother(Vector3.forward, new Vector3(-1, 0, 0)));
		Assert.Equal(20, Ship.angleFromVectorToAnother(Ship.RotateCartesianVector(Vector3.forward, 350), Ship.RotateCartesianVector(Vector3.forward, 10)));
		Vector3 turned = Ship.RotateCartesianVector(Vector3.forward, 45);
		// A 45° turn of forward gives (√0.5, 0, √0.5), turning toward +x.
		Assert.Equal(Mathf.Sqrt(0.5f), turned.x, 4);
		Assert.Equal(Mathf.Sqrt(0.5f), turned.z, 4);
	}

	[Fact]
	public void TileNamesGiveRowAndColumn()
	{
		Assert.Equal(new Vector2(3, 17), FunzioniComuni.getRigaColonnaDellaTile(new GameObject("tile_r3_c17")));
		// A malformed name or null gives (0, 0), the same result as the tile in row 0, column 0.
		Assert.Equal(new Vector2(0, 0), FunzioniComuni.getRigaColonnaDellaTile(new GameObject("tile_wrong")));
		Assert.Equal(new Vector2(0, 0), FunzioniComuni.getRigaColonnaDellaTile(null));
	}

	[Fact]
	public void ExpansionLevelRisesOneThresholdPerCount()
	{
		// The level rises at most one step per call toward the highest kraken level. With krakens
		// at levels 2 and 3, two calls reach 2, and two more end at 3.
		gTheLittleKraken.livelloEspKraken = 0;
		gTheLittleKraken.numKrakenPerLiv = new[] { 1, 0, 0, 0, 0, 0 };
		gTheLittleKraken.calcolaEspKraken();
		Assert.Equal(0, gTheLittleKraken.livelloEspKraken);
		gTheLittleKraken.numKrakenPerLiv = new[] { 0, 0, 1, 1, 0, 0 };
		gTheLittleKraken.calcolaEspKraken();
		gTheLittleKraken.calcolaEspKraken();
		Assert.Equal(2, gTheLittleKraken.livelloEspKraken);
		gTheLittleKraken.calcolaEspKraken();
		gTheLittleKraken.calcolaEspKraken();
		Assert.Equal(3, gTheLittleKraken.livelloEspKraken);
	}

	// Types fall in the cumulative bands of the expansion level; destinations by population.
	[Fact]
	public void ShipTypesFollowTheBandsAndDestinationsThePopulations()
	{
		Play.Fresh("griglia");
		DepartingShips harbour = gTheLittleKraken.InGameHarbours[0];
		foreach (int level in new[] { 0, 9 })
		{
			gTheLittleKraken.livelloEspKraken = level;
			// Draws 1000 ships per expansion level through the private GenerateShip and sorts them
			// by name prefix.
			string[] names = Enumerable.Range(0, 1000).Select(i => ((GameObject)Private(harbour, "GenerateShip")).name).ToArray();
			int[] bands = gTheLittleKraken.getPercentuali(level);
			// The bands are cumulative thresholds out of 100. For example, {40,70,85,95} gives
			// widths 39, 30, 15, 10 and 5, so about 390 fishing boats are expected out of 1000,
			// within ±40.
			int[] widths = { bands[0] - 1, bands[1] - bands[0], bands[2] - bands[1], bands[3] - bands[2], 100 - bands[3] };
			string[] types = { "WoodFishing", "WoodExplorer", "WoodMerchant", "Vessel", "Gallion" };
			for (int t = 0; t < 5; t++)
				Assert.InRange(names.Count(n => n.StartsWith(types[t])), widths[t] * 10 - 40, widths[t] * 10 + 40);
		}
		// Over 2000 draws no ship targets its own harbour, and each other harbour is drawn in
		// proportion to its share of the others' population: 500 out of 1500 expects about 666,
		// within ±90.
		Vector3[] destinations = Enumerable.Range(0, 2000).Select(i => (Vector3)Private(harbour, "NewDestination")).ToArray();
		int others = gTheLittleKraken.TotalPopulation - harbour.Population;
		Assert.DoesNotContain(harbour.transform.position, destinations);
		foreach (DepartingShips other in gTheLittleKraken.InGameHarbours.Where(h => h != harbour))
			Assert.InRange(destinations.Count(d => d == other.transform.position), 2000 * other.Population / others - 90, 2000 * other.Population / others + 90);
	}

	// The shown heading snaps to 45 degrees, then turns one step once the wish is 30 degrees off.
	[Fact]
	public void HeadingTurnsOneStepAtATimeWithItsSprite()
	{
		Play.Fresh("griglia");
		Ship ship = Play.Ship<WoodFishingBoat>(new Vector3(1000, 1, 1000), new Vector3(2000, 0, 1000));
		SpriteManager sprites = ship.GetComponent<SpriteManager>();
		// (1, 0, 0.2) snaps to due east with sprite 2. (1, 0, −0.5) is about 27° off, under 30°,
		// so the heading stays east.
		ship.Route = new Vector3(1, 0, 0.2f);
		Assert.Equal(Vector3.right, ship.Route);
		Assert.Same(sprites.spritesShip[2], ship.GetComponent<SpriteRenderer>().sprite);
		ship.Route = new Vector3(1, 0, -0.5f);
		Assert.Equal(Vector3.right, ship.Route);
		// The wish of 225° moves the heading only one 45° step, from 90° to 135°, with sprite 3.
		// Asking for 0° then steps back to 90°, not all the way.
		ship.Route = new Vector3(-1, 0, -1);
		Assert.Equal(90 + 45, Mathf.RoundToInt(Quaternion.LookRotation(ship.Route).eulerAngles.y));
		Assert.Same(sprites.spritesShip[3], ship.GetComponent<SpriteRenderer>().sprite);
		ship.Route = new Vector3(0, 0, 1);
		Assert.Equal(90, Mathf.RoundToInt(Quaternion.LookRotation(ship.Route).eulerAngles.y));
	}

	[Fact]
	public void FiveKrakensTakeFiveColoursAndAFreedColourIsReused()
	{
		Play.Fresh("griglia");
		GameObject bars = GameObject.Find("BarManager");
		// The selected kraken and the first four births take five distinct colours, none of them
		// gray; the sixth kraken gets gray.
		GameObject[] krakens = new[] { Play.Selected().gameObject }.Concat(Enumerable.Range(0, 5).Select(i => new GameObject("k" + i))).ToArray();
		foreach (GameObject k in krakens.Skip(1)) bars.SendMessage("Birth", k);
		Color[] colours = krakens.Select(BarManagerVisual.ColorKraken).ToArray();
		Assert.Equal(5, colours.Take(5).Distinct().Count());
		Assert.DoesNotContain(Color.gray, colours.Take(5));
		Assert.Equal(Color.gray, colours[5]);
		// A death frees its colour, and the next birth takes that same colour.
		bars.SendMessage("Death", krakens[3]);
		GameObject next = new GameObject("next");
		bars.SendMessage("Birth", next);
		Assert.Equal(colours[3], BarManagerVisual.ColorKraken(next));
	}

	// A sunk ship's value is split among its attackers, who are then released; a kraken's death
	// starts the Fury for the others and hands the selection on.
	[Fact]
	public void SunkShipIsSharedAndADeathStartsTheFury()
	{
		Play.Fresh("griglia");
		Kraken first = Play.Selected();
		GameObject prefab = GameObject.Find("ButtonsManager").GetComponent<BackChain>().krakenPrefab;
		Kraken second = ((GameObject)Object.Instantiate(prefab, first.transform.position, Quaternion.identity)).GetComponent<Kraken>();
		Play.Frames(1);
		Ship ship = Play.Ship<WoodMerchant>(first.transform.position + new Vector3(50, 1, 0), Play.Away(first.transform.position));
		Play.Frames(1);
		// Both krakens count as attackers; only the first is also aiming at the ship.
		first.naveAttaccata = second.naveAttaccata = first.navePuntata = ship.gameObject;
		int one = first.energiaDisp, two = second.energiaDisp;
		// After 5000 damage and the ship's destruction, each attacker gains 300 and both lose
		// their target.
		ship.IsAttacked(first, 5000);
		ship.DestroyShip();
		Assert.Equal(one + 300, first.energiaDisp);
		Assert.Equal(two + 300, second.energiaDisp);
		Assert.Null(first.navePuntata);
		Assert.Null(second.naveAttaccata);

		// The first kraken dies at level 0 with no energy. The second one takes the selection and
		// the camera, and the Fury popup appears.
		first.energiaDisp = 0;
		first.livello = 0;
		Play.Frames(2);
		Assert.True(first == null);
		Assert.True(gTheLittleKraken.isKrakenDead);
		Assert.Equal("SelectedKraken", second.tag);
		Assert.NotNull(GameObject.Find("PopUpFury"));
		Assert.Equal(second.transform.position + new Vector3(0, 400, 0), Camera.main.transform.position);
	}

	// Fire needs the 4 s cooldown and 500 units; military ships hold their target for 40 s;
	// a ship whose life is low flees.
	[Fact]
	public void ArmedShipsObeyRangeCooldownPersistenceAndFlight()
	{
		Play.Fresh("griglia");
		Player.Run(4);
		Kraken kraken = Play.Selected();
		Vector3 k = kraken.transform.position;
		WoodMerchant merchant = Play.Ship<WoodMerchant>(k + new Vector3(0, 1, 600), Play.Away(k));
		Play.Frames(1);
		int energy = kraken.energiaDisp;
		// A shot from 600 units away does nothing. At 400 units the first shot costs 28, and the
		// shot straight after it is held back by the cooldown.
		merchant.Shoot(kraken);
		Assert.Equal(energy, kraken.energiaDisp);
		merchant.transform.position = k + new Vector3(0, 1, 400);
		merchant.Shoot(kraken);
		merchant.Shoot(kraken);
		Assert.Equal(energy - 28, kraken.energiaDisp);

		Assert.False(merchant.GetComponent<ShipAI>().IsEscaping);
		// 3600 damage brings the merchant's life low; within 0.6 s it is escaping and has dropped
		// its target.
		merchant.IsAttacked(kraken, 3600);
		Player.Run(0.6f);
		Assert.True(merchant.IsLifeLow());
		Assert.True(merchant.GetComponent<ShipAI>().IsEscaping);
		Assert.Null(merchant.GetComponent<ShipAI>().CurrentTarget);

		Vessel vessel = Play.Ship<Vessel>(Play.Away(k), k);
		Play.Frames(1);
		// The vessel keeps attacking after being hit, and stops holding on once 41 s have passed.
		vessel.IsAttacked(kraken, 1);
		Assert.True(vessel.ContinueAttack());
		Player.Run(41);
		Assert.False(vessel.ContinueAttack());
	}

	// Defensive ships steer away from a kraken in sight; offensive ones toward their target;
	// a ship heading for a border turns back before it.
	[Fact]
	public void SteeringFleesOrSeeksTheKraken()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		Vector3 k = kraken.transform.position;
		// A fishing boat and a galleon sit 200 units west and east of the kraken and 60 units
		// north, both bound straight north. The galleon's target is set to the kraken, and islands
		// are cleared so that only the kraken shapes the force.
		WoodFishingBoat boat = Play.Ship<WoodFishingBoat>(k + new Vector3(-200, 1, 60), k + new Vector3(-200, 0, 2000));
		Gallion gallion = Play.Ship<Gallion>(k + new Vector3(200, 1, 60), k + new Vector3(200, 0, 2000));
		WoodFishingBoat leaving = Play.Ship<WoodFishingBoat>(new Vector3(2700, 1, 1300), new Vector3(4000, 0, 2600));
		Play.Frames(1);
		gallion.GetComponent<ShipAI>().CurrentTarget = kraken;
		foreach (Ship ship in new Ship[] { boat, gallion })
		{
			ship.GetComponent<ShipAI>().IslandsInRange.Clear();
			Vector3 force = new ShipSteeringEngine(ship.gameObject).calculateNewSteeringForce();
			// A negative dot product means the force points away from the kraken, a positive one
			// toward it.
			float toKraken = Vector3.Dot(force, k - ship.transform.position);
			Assert.True(ship == boat ? toKraken < 0 : toKraken > 0);
		}
		// Bound for x = 4000 from x = 2700, this ship's force must point clearly west, back into
		// the map.
		leaving.GetComponent<ShipAI>().IslandsInRange.Clear();
		Assert.True(new ShipSteeringEngine(leaving.gameObject).calculateNewSteeringForce().x < -0.5f);
	}
}
