using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 3 to 16, 21 and 22: the game scenes, played as the player plays them.
public class Game
{
	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	[Fact]
	public void NewMapPlacesTilesIslandsKrakenAndHarbours()
	{
		Play.Fresh("griglia");
		GrigliaEsagonale grid = FunzioniComuni.getGriglia();
		Assert.Equal(32 * 32, gTheLittleKraken.InGameTiles.Count);
		Assert.NotNull(GameObject.Find("tile_r31_c31"));
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Island").Length);
		for (int i = 0; i < 32; i++)
			foreach (string ring in new[] { "tile_r0_c" + i, "tile_r31_c" + i, "tile_r" + i + "_c0", "tile_r" + i + "_c31" })
				Assert.Equal("Tile", GameObject.Find(ring).tag);
		Kraken kraken = Play.Selected();
		Vector2 cell = FunzioniComuni.getRigaColonnaDellaTile(TileUnder(kraken.transform.position));
		Assert.InRange(cell.x, 1, 30);
		Assert.InRange(cell.y, 1, 30);
		Assert.Equal(kraken.transform.position + new Vector3(0, 400, 0), Camera.main.transform.position);
		Assert.Equal(4, gTheLittleKraken.InGameHarbours.Count);
		foreach (DepartingShips harbour in gTheLittleKraken.InGameHarbours)
		{
			Assert.Contains(harbour.Population, new[] { 400, 500, 600 });
			Assert.True(harbour.enabled);
			Assert.NotEqual(Vector3.zero, harbour.transform.position);
		}
		Assert.Equal(gTheLittleKraken.InGameHarbours.Sum(h => h.Population), gTheLittleKraken.TotalPopulation);
	}

	static GameObject TileUnder(Vector3 p)
	{
		return gTheLittleKraken.InGameTiles.OrderBy(t => Vector3.Distance(Flat(t.transform.position), Flat(p))).First();
	}

	[Fact]
	public void HarboursSendShipsToOtherHarbours()
	{
		Play.Fresh("griglia");
		int busiest = gTheLittleKraken.InGameHarbours.Max(h => h.Population);
		float start = Time.time;
		while (gTheLittleKraken.InGameShips.Count == 0) Play.Frames(1);
		Assert.InRange(Time.time - start, 10000 / busiest - 8.1f, 10000 / busiest - 7.9f);
		Player.Run(30);
		Assert.True(gTheLittleKraken.InGameShips.Count >= 4);
		Vector3[] harbours = gTheLittleKraken.InGameHarbours.Select(h => h.transform.position).ToArray();
		foreach (GameObject ship in gTheLittleKraken.InGameShips)
		{
			Assert.Contains(ship.GetComponent<Ship>().InitialDestination, harbours);
			Assert.EndsWith("PrefabMM(Clone)", ship.name);
			Assert.Equal("MieNavi", ship.transform.parent.name);
		}
	}

	[Fact]
	public void ShipsTurnInStepsAndLeaveAtTheirHarbourOrPastTheBorder()
	{
		Play.Fresh("griglia");
		Vector3 harbour = gTheLittleKraken.InGameHarbours[0].transform.position;
		Ship arriving = Play.Ship<WoodFishingBoat>(harbour + new Vector3(60, 1, 0), harbour);
		Ship leaving = Play.Ship<WoodFishingBoat>(new Vector3(3190, 1, 1300), new Vector3(4000, 0, 1300));
		Play.Frames(3);
		Assert.True(arriving == null);
		Assert.False(leaving == null);
		Player.Run(4);
		Assert.True(leaving == null);
		foreach (GameObject ship in gTheLittleKraken.InGameShips)
			Assert.Equal(0, Mathf.RoundToInt(Quaternion.LookRotation(ship.GetComponent<Ship>().Route).eulerAngles.y) % 45);
	}

	[Fact]
	public void KrakenHuntsTheClickedShipAndSinksIt()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		Ship ship = Play.Ship<WoodFishingBoat>(kraken.transform.position + new Vector3(120, 1, 0), Play.Away(kraken.transform.position));
		Play.Frames(1);
		Play.Click(kraken.gameObject);
		Play.Click(ship.gameObject);
		Assert.Same(ship.gameObject, kraken.navePuntata);
		Player.Run(3);
		Assert.Same(ship.gameObject, kraken.naveAttaccata);
		Assert.True(ship.Life < 500);
		Assert.Equal(ship.Life.ToString(), GameObject.Find("BoatLife").GetComponent<TextMesh>().text);
		int energy = kraken.energiaDisp;
		float start = Time.time;
		while (ship != null) Play.Frames(1);
		Assert.InRange(kraken.energiaDisp - energy + (Time.time - start), 39, 41);
		Assert.Null(kraken.navePuntata);
		Assert.Equal("40", GameObject.Find("PopUpEnergy").GetComponent<TextMesh>().text);
		Assert.NotNull(GameObject.Find("Relitto(Clone)"));
		GameObject.FindGameObjectWithTag("Scores").SendMessage("SaveScores");
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 1 }, PlayerPrefsX.GetIntArray("SCORE").Take(6));
	}

	[Fact]
	public void KrakenDrainsEvolvesDevolvesAndDiesIntoGameOver()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		int energy = kraken.energiaDisp;
		Player.Run(2.1f);
		Assert.Equal(energy - 2, kraken.energiaDisp);
		kraken.energiaDisp = 200;
		Play.Frames(1);
		Assert.Equal(1, kraken.livello);
		Assert.Equal(200, kraken.energiaDisp);
		Assert.NotNull(GameObject.Find("PopUpLevelUp"));
		kraken.energiaDisp = 0;
		Play.Frames(1);
		Assert.Equal(0, kraken.livello);
		Assert.Equal(100, kraken.energiaDisp);
		kraken.energiaDisp = 0;
		Play.Frames(2);
		Assert.True(kraken == null);
		Assert.NotNull(GameObject.Find("PopUpGameOver"));
		Assert.True(PlayerPrefs.HasKey("SCORE"));
		Player.Run(3.9f);
		Assert.Equal("griglia", Play.Scene);
		Player.Run(0.2f);
		Assert.Equal("scores", Play.Scene);
	}

	// Offensive ships pick the kraken in range and fire; neutral ones only once attacked; defensive never.
	[Fact]
	public void ArmedShipsFireByTheirBehaviour()
	{
		Play.Fresh("griglia");
		Player.Run(4);
		Kraken kraken = Play.Selected();
		Vector3 k = kraken.transform.position;
		int untouched = kraken.energiaDisp;
		WoodMerchant neutral = Play.Ship<WoodMerchant>(k + new Vector3(0, 1, 250), Play.Away(k));
		WoodExplorer defensive = Play.Ship<WoodExplorer>(k + new Vector3(0, 1, -250), Play.Away(k));
		Player.Run(1);
		Assert.InRange(untouched - kraken.energiaDisp, 0, 1);
		int energy = kraken.energiaDisp;
		neutral.IsAttacked(kraken, 1);
		defensive.IsAttacked(kraken, 1);
		Player.Run(0.6f);
		Assert.InRange(energy - kraken.energiaDisp, 28, 29);
		Assert.Same(kraken, neutral.GetComponent<ShipAI>().CurrentTarget);
		Assert.Null(defensive.GetComponent<ShipAI>().CurrentTarget);

		Gallion offensive = Play.Ship<Gallion>(k + new Vector3(250, 1, 0), Play.Away(k));
		energy = kraken.energiaDisp;
		Player.Run(0.6f);
		Assert.Same(kraken, offensive.GetComponent<ShipAI>().CurrentTarget);
		Assert.InRange(energy - kraken.energiaDisp, 40, 41);
	}
}
