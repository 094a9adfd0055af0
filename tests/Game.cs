/*
 * Plays the griglia scene through Play and Player: each test starts with Play.Fresh, which empties
 * the saved prefs and the static gTheLittleKraken lists and fixes the random seed at 3 unless a
 * seed is given. It then advances frames or seconds, clicks objects and buttons, and checks kraken
 * fields, tagged scene objects, TextMesh labels and PlayerPrefs. Because every test reads and
 * writes the same static state, the tests only hold when run one after another, and each rebuilds
 * that state first. The small static helpers find tiles, quadrants, labels and colours for the
 * assertions.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 3 to 16, 21 and 22: the game scenes, played as the player plays them.
public class Game
{
	/// <summary>
	/// Drops the height so that distances are measured on the sea plane only, and a kraken or ship
	/// raised above the tiles still matches the tile beneath it.
	/// </summary>
	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	[Fact]
	public void NewMapPlacesTilesIslandsKrakenAndHarbours()
	{
		// Seed 3 by default, so the island, harbour and kraken layout is the same on every run.
		Play.Fresh("griglia");
		GrigliaEsagonale grid = FunzioniComuni.getGriglia();
		Assert.Equal(32 * 32, gTheLittleKraken.InGameTiles.Count);
		Assert.NotNull(GameObject.Find("tile_r31_c31"));
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Island").Length);
		// Checks the outer ring, meaning rows 0 and 31 and columns 0 and 31, where every cell must
		// stay plain Tile and never Island; the corners are visited twice, which changes nothing.
		for (int i = 0; i < 32; i++)
			foreach (string ring in new[] { "tile_r0_c" + i, "tile_r31_c" + i, "tile_r" + i + "_c0", "tile_r" + i + "_c31" })
				Assert.Equal("Tile", GameObject.Find(ring).tag);
		Kraken kraken = Play.Selected();
		// The kraken's cell is the nearest tile centre, decoded from that tile's name into (row,
		// column).
		Vector2 cell = FunzioniComuni.getRigaColonnaDellaTile(TileUnder(kraken.transform.position));
		// InRange is inclusive, so 1 to 30 keeps the kraken off the 32-cell border ring.
		Assert.InRange(cell.x, 1, 30);
		Assert.InRange(cell.y, 1, 30);
		// The camera starts exactly 400 units straight above the selected kraken.
		Assert.Equal(kraken.transform.position + new Vector3(0, 400, 0), Camera.main.transform.position);
		Assert.Equal(4, gTheLittleKraken.InGameHarbours.Count);
		foreach (DepartingShips harbour in gTheLittleKraken.InGameHarbours)
		{
			Assert.Contains(harbour.Population, new[] { 400, 500, 600 });
			Assert.True(harbour.enabled);
			Assert.NotEqual(Vector3.zero, harbour.transform.position);
		}
		// TotalPopulation must equal the plain sum, for example 400 + 500 + 600 + 500 = 2000.
		Assert.Equal(gTheLittleKraken.InGameHarbours.Sum(h => h.Population), gTheLittleKraken.TotalPopulation);
		Assert.Equal(4, Quadrants());
	}

	/// <summary>
	/// Sorts each harbour into a quadrant by splitting the map at x = 1500 and z = 1300; a harbour
	/// at (1000, y, 2000) becomes (true, false). Counting the distinct pairs gives 4 only when the
	/// four harbours lie in four different quadrants.
	/// </summary>
	static int Quadrants()
	{
		return gTheLittleKraken.InGameHarbours.Select(h => (h.transform.position.x < 1500, h.transform.position.z < 1300)).Distinct().Count();
	}

	// Seed 202 lays the islands so that every cell of the top-left quadrant is near one: its
	// harbour still takes a cell of that quadrant, and the map starts.
	[Fact]
	public void NewMapStartsWhenAQuadrantHasNoCellAwayFromIslands()
	{
		// Runs the map set-up on a worker task and waits at most 60 s; Wait returns false on
		// timeout, so a set-up that does not finish fails the test instead of blocking the run.
		Assert.True(System.Threading.Tasks.Task.Run(() => Play.Fresh("griglia", 202)).Wait(System.TimeSpan.FromSeconds(60)));
		// Confirms the premise of seed 202: every cell in rows and columns 1 to 12 reports islands
		// nearby.
		Assert.True(Enumerable.Range(1, 12).All(r => Enumerable.Range(1, 12).All(c => FunzioniComuni.ciSonoIsoleVicine(new Vector2(r, c)))));
		Assert.Equal(4, gTheLittleKraken.InGameHarbours.Count);
		Assert.Equal(4, Quadrants());
	}

	static GameObject TileUnder(Vector3 p)
	{
		// Takes the nearest tile by flat distance; First throws when the tile list is empty.
		return gTheLittleKraken.InGameTiles.OrderBy(t => Vector3.Distance(Flat(t.transform.position), Flat(p))).First();
	}

	[Fact]
	public void HarboursSendShipsToOtherHarbours()
	{
		Play.Fresh("griglia");
		int busiest = gTheLittleKraken.InGameHarbours.Max(h => h.Population);
		float start = Time.time;
		while (gTheLittleKraken.InGameShips.Count == 0) Play.Frames(1);
		// Integer division sets the expected wait for the first ship: with a busiest population of
		// 500, 10000 / 500 = 20, so the first ship must appear between 11.9 and 12.1 s. With 600
		// the window is 7.9 to 8.1 s, and with 400 it is 16.9 to 17.1 s.
		Assert.InRange(Time.time - start, 10000 / busiest - 8.1f, 10000 / busiest - 7.9f);
		Player.Run(30);
		Assert.True(gTheLittleKraken.InGameShips.Count >= 4);
		Vector3[] harbours = gTheLittleKraken.InGameHarbours.Select(h => h.transform.position).ToArray();
		foreach (GameObject ship in gTheLittleKraken.InGameShips)
		{
			// Each ship's first destination is exactly the position of some harbour.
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
		// One ship is set 60 units from the harbour it is bound for. The other sits near the east
		// edge and is bound for x = 4000, off the map.
		Ship arriving = Play.Ship<WoodFishingBoat>(harbour + new Vector3(60, 1, 0), harbour);
		Ship leaving = Play.Ship<WoodFishingBoat>(new Vector3(3190, 1, 1300), new Vector3(4000, 0, 1300));
		Play.Frames(3);
		// Unity's overloaded == reports a destroyed object as equal to null, so this checks
		// destruction; Assert.Null would see a live C# reference.
		Assert.True(arriving == null);
		Assert.False(leaving == null);
		Player.Run(4);
		Assert.True(leaving == null);
		// Every surviving ship's heading, rounded to whole degrees, is a multiple of 45.
		foreach (GameObject ship in gTheLittleKraken.InGameShips)
			Assert.Equal(0, Mathf.RoundToInt(Quaternion.LookRotation(ship.GetComponent<Ship>().Route).eulerAngles.y) % 45);
	}

	[Fact]
	public void KrakenHuntsTheClickedShipAndSinksIt()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		// Play.Away sends the ship to the map corner far from the kraken, so it does not reach a
		// harbour and vanish during the hunt.
		Ship ship = Play.Ship<WoodFishingBoat>(kraken.transform.position + new Vector3(120, 1, 0), Play.Away(kraken.transform.position));
		Play.Frames(1);
		Play.Click(kraken.gameObject);
		// Clicking the kraken first and then the ship makes that ship the kraken's navePuntata.
		Play.Click(ship.gameObject);
		Assert.Same(ship.gameObject, kraken.navePuntata);
		Player.Run(3);
		Assert.Same(ship.gameObject, kraken.naveAttaccata);
		Assert.True(ship.Life < 500);
		// The BoatLife label shows the attacked ship's current life as plain text.
		Assert.Equal(ship.Life.ToString(), GameObject.Find("BoatLife").GetComponent<TextMesh>().text);
		int energy = kraken.energiaDisp;
		float start = Time.time;
		while (ship != null) Play.Frames(1);
		// The kraken loses energy over time while it fights, so the elapsed seconds are added
		// back. For example, a gain of 34 over 6 s gives 40, the reward that the PopUpEnergy label
		// also shows.
		Assert.InRange(kraken.energiaDisp - energy + (Time.time - start), 39, 41);
		Assert.Null(kraken.navePuntata);
		Assert.Equal("40", GameObject.Find("PopUpEnergy").GetComponent<TextMesh>().text);
		Assert.NotNull(GameObject.Find("Relitto(Clone)"));
		GameObject.FindGameObjectWithTag("Scores").SendMessage("SaveScores");
		// SCORE index 0 counts fishing boats and index 5 holds the total, as the scores and
		// records tests show, so one sunk fishing boat gives 1 at both.
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 1 }, PlayerPrefsX.GetIntArray("SCORE").Take(6));
	}

	[Fact]
	public void KrakenDrainsEvolvesDevolvesAndDiesIntoGameOver()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		int energy = kraken.energiaDisp;
		Player.Run(2.1f);
		// 2.1 s of play costs 2 energy, one per whole second.
		Assert.Equal(energy - 2, kraken.energiaDisp);
		// At 200 energy a level-0 kraken rises to level 1 within one frame and keeps all 200
		// energy.
		kraken.energiaDisp = 200;
		Play.Frames(1);
		Assert.Equal(1, kraken.livello);
		Assert.Equal(200, kraken.energiaDisp);
		Assert.NotNull(GameObject.Find("PopUpLevelUp"));
		kraken.livello = KrakenConstant.livelloMax - 1;
		kraken.energiaDisp = 7000;
		Play.Frames(1);
		// Just below the top level, 7000 energy becomes 6400 in one frame.
		Assert.Equal(6400, kraken.energiaDisp);
		// Energy 0 at level 1 drops the kraken to level 0 and refills it to 100, instead of
		// killing it.
		kraken.livello = 1;
		kraken.energiaDisp = 0;
		Play.Frames(1);
		Assert.Equal(0, kraken.livello);
		Assert.Equal(100, kraken.energiaDisp);
		// Energy 0 at level 0 destroys the kraken within two frames, brings up the game-over popup
		// and writes SCORE.
		kraken.energiaDisp = 0;
		Play.Frames(2);
		Assert.True(kraken == null);
		Assert.NotNull(GameObject.Find("PopUpGameOver"));
		Assert.True(PlayerPrefs.HasKey("SCORE"));
		// The scores scene follows the death after about 4 s: the game is still in griglia at 3.9
		// s and in scores at 4.1 s.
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
		// Lets 4 s of play pass before any ship is placed, as the range-and-cooldown test in Rules
		// does before its first shot.
		Player.Run(4);
		Kraken kraken = Play.Selected();
		Vector3 k = kraken.transform.position;
		int untouched = kraken.energiaDisp;
		WoodMerchant neutral = Play.Ship<WoodMerchant>(k + new Vector3(0, 1, 250), Play.Away(k));
		WoodExplorer defensive = Play.Ship<WoodExplorer>(k + new Vector3(0, 1, -250), Play.Away(k));
		Player.Run(1);
		// A loss of 0 to 1 over one second is the time drain alone, so neither the neutral nor the
		// defensive ship has fired yet.
		Assert.InRange(untouched - kraken.energiaDisp, 0, 1);
		int energy = kraken.energiaDisp;
		// One point of damage is enough to count as an attack.
		neutral.IsAttacked(kraken, 1);
		defensive.IsAttacked(kraken, 1);
		Player.Run(0.6f);
		// A loss of 28 or 29 is one merchant shot of 28, the cost the Rules test measures, plus at
		// most one drain tick; the explorer adds nothing.
		Assert.InRange(energy - kraken.energiaDisp, 28, 29);
		Assert.Same(kraken, neutral.GetComponent<ShipAI>().CurrentTarget);
		Assert.Null(defensive.GetComponent<ShipAI>().CurrentTarget);

		Gallion offensive = Play.Ship<Gallion>(k + new Vector3(250, 1, 0), Play.Away(k));
		energy = kraken.energiaDisp;
		Player.Run(0.6f);
		Assert.Same(kraken, offensive.GetComponent<ShipAI>().CurrentTarget);
		// 40 to 41 is the galleon's shot plus at most one drain tick.
		Assert.InRange(energy - kraken.energiaDisp, 40, 41);
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	/// <summary>
	/// Clicks the buttons in order through ButtonsCamera. Each name is looked up only when its turn
	/// comes, so a button that the previous click revealed is found.
	/// </summary>
	static void Buttons(params string[] names)
	{
		foreach (string name in names) Play.Click(name, "ButtonsCamera");
	}

	[Fact]
	public void SwipeAcrossTheAttackedShipStrikesHarder()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		// 20 energy outlasts the roughly 15.5 s of drain before the swipe, for example 20 − 15 =
		// 5, so the kraken neither devolves nor dies while the special-attack label is awaited.
		kraken.energiaDisp = 20;
		GUIText label = GameObject.FindGameObjectWithTag("TagSpecialAttack").guiText;
		// The special-attack label is still hidden after 14 s and shown by 15.5 s.
		Player.Run(14);
		Assert.False(label.enabled);
		Player.Run(1.5f);
		Assert.True(label.enabled);
		kraken.energiaDisp = 20;
		Ship ship = Play.Ship<WoodFishingBoat>(kraken.transform.position + new Vector3(100, 1, 0), Play.Away(kraken.transform.position));
		// Sets the target directly instead of clicking it, so that the drag is the only input.
		kraken.navePuntata = ship.gameObject;
		Play.Frames(1);
		Vector3 p = Play.ScreenOf(ship.gameObject, Camera.main);
		// A 200-pixel horizontal drag through the ship's screen point counts as the swipe.
		Player.Drag(p.x - 100, p.y, p.x + 100, p.y);
		Assert.True(kraken.controlloSwipe);
		int life = ship.Life;
		while (ship.Life == life) Play.Frames(1);
		// The swipe strike removes 62 to 112 life in one hit; the label and the swipe flag are
		// reset afterwards.
		Assert.InRange(life - ship.Life, 62, 112);
		Assert.False(label.enabled);
		Assert.False(kraken.controlloSwipe);
	}

	[Fact]
	public void CreateAddsAKrakenWhileTheLimitAllows()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		Player.Run(1.1f);
		// No Create button exists while the expansion level is 0.
		Assert.Null(GameObject.Find("BottoneCreate"));
		// Reaching level 1 raises gTheLittleKraken.livelloEspKraken to 1, which allows one extra
		// kraken.
		kraken.energiaDisp = 200;
		Play.Frames(1);
		Assert.Equal(1, gTheLittleKraken.livelloEspKraken);
		Player.Run(1.1f);
		Buttons("BottoneCreate");
		Play.Frames(1);
		Assert.Equal(2, gTheLittleKraken.InGameKrakens.Count);
		GameObject born = gTheLittleKraken.InGameKrakens[1];
		Assert.Equal("MieiKraken", born.transform.parent.name);
		// The new kraken appears at the parent's exact position, under MieiKraken.
		Assert.Equal(kraken.transform.position, born.transform.position);
		Player.Run(1.1f);
		// After one birth the button is gone again, because the limit for this expansion level has
		// been used.
		Assert.Null(GameObject.Find("BottoneCreate"));
	}

	[Fact]
	public void HudShowsTheSelectedKrakenTheOthersAndTheSelector()
	{
		Play.Fresh("griglia");
		Kraken first = Play.Selected();
		BackChain menu = GameObject.Find("ButtonsManager").GetComponent<BackChain>();
		// A second kraken is placed 300 units east by instantiating the menu's prefab directly.
		GameObject second = (GameObject)Object.Instantiate(menu.krakenPrefab, first.transform.position + new Vector3(300, 0, 0), Quaternion.identity);
		Player.Run(1.1f);
		// Forces the bars to refresh instead of waiting for their own update.
		GameObject.Find("BarManager").SendMessage("UpdateAllBars");
		Assert.Equal("0", Text("SelectedLevel"));
		// At level 0 the energy label shows the current energy over 200.
		Assert.Equal(first.energiaDisp + "/200", Text("SelectedEnergy"));
		Assert.Equal("0", Text("MiniBar0Level"));
		// Only the unselected kraken gets a mini bar, so MiniBar0 exists and MiniBar1 does not.
		Assert.Null(GameObject.Find("MiniBar1"));
		Color one = BarManagerVisual.ColorKraken(first.gameObject), two = BarManagerVisual.ColorKraken(second);
		Assert.NotEqual(one, two);
		// Maps each kraken's colour to its sprite through the colour id. The selected kraken's
		// colour must appear on SelectedColor and the other kraken's colour on MiniBar0Color, in
		// that order.
		Assert.Equal(new[] { one, two }.Select(c => BarManagerVisual.GetColorId(c)).Select(i => GameObject.Find("BarManager").GetComponent<BarManagerVisual>().colorSpriteVector[i]),
			new[] { GameObject.Find("SelectedColor"), GameObject.Find("MiniBar0Color") }.Select(g => g.GetComponent<SpriteRenderer>().sprite));
		Assert.Equal(first.transform.position, GameObject.Find("SelettoreKraken").transform.position);
		// The bar width is 278 times the energy over 200; for example, 150 energy gives 208.5,
		// compared to three decimals.
		Assert.Equal(278f * first.energiaDisp / 200, GameObject.Find("SelectedBarEnergy").transform.localScale.x, 3);
	}

	[Fact]
	public void InGameMenuPausesSavesExitsAndSelectsByColour()
	{
		Play.Fresh("griglia");
		BackChain menu = GameObject.Find("ButtonsManager").GetComponent<BackChain>();
		Kraken first = Play.Selected();
		GameObject second = (GameObject)Object.Instantiate(menu.krakenPrefab, first.transform.position + new Vector3(300, 0, 0), Quaternion.identity);
		Player.Run(1.1f);
		Buttons("BottoneBack");
		// The Back button pauses the game by setting timeScale to 0; Resume sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Buttons("BottoneSER_Resume");
		Assert.Equal(1, Time.timeScale);
		Buttons("BottoneBack", "BottoneSER_Save", "BottoneSaveN");
		// Answering No in the save dialog leaves SAVED false, and Yes sets it and resumes time.
		Assert.False(PlayerPrefsX.GetBool("SAVED"));
		Buttons("BottoneBack", "BottoneSER_Save", "BottoneSaveY");
		Assert.True(PlayerPrefsX.GetBool("SAVED"));
		Assert.Equal(1, Time.timeScale);
		Buttons("BottoneMinimapS");
		Assert.True(menu.Minimappa.activeInHierarchy);
		Buttons("BottoneMinimapH");
		Assert.False(menu.Minimappa.activeInHierarchy);
		// The second kraken's button is labelled with its colour name.
		Assert.Equal(ColourOf(second), Text("BottoneKrak1"));
		Buttons("BottoneKrak1");
		// Choosing that button moves the SelectedKraken tag to the second kraken and moves the
		// camera 400 units above it.
		Assert.Equal("SelectedKraken", second.tag);
		Assert.Equal("Kraken", first.tag);
		Assert.Equal(second.transform.position + new Vector3(0, 400, 0), Camera.main.transform.position);
		// Exit answered No stays in griglia; Yes goes to menuColl with time running again.
		Buttons("BottoneBack", "BottoneSER_Exit", "BottoneExitN");
		Assert.Equal("griglia", Play.Scene);
		Buttons("BottoneBack", "BottoneSER_Exit", "BottoneExitY");
		Assert.Equal("menuColl", Play.Scene);
		Assert.Equal(1, Time.timeScale);
	}

	static string ColourOf(GameObject kraken)
	{
		return GameObject.Find("BarManager").GetComponent<BarManagerVisual>().ColorStringOfKraken(kraken);
	}

	[Fact]
	public void PauseStopsTimeAndClicks()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		Ship ship = Play.Ship<WoodFishingBoat>(kraken.transform.position + new Vector3(250, 1, 0), Play.Away(kraken.transform.position));
		Play.Frames(1);
		Buttons("BottoneBack");
		// While paused, 3 s of Run changes nothing: Time.time, the ship's position and the
		// kraken's energy stay fixed, and a click on the ship sets no target.
		int energy = kraken.energiaDisp;
		float time = Time.time;
		Vector3 position = ship.transform.position;
		Player.Run(3);
		Play.Click(ship.gameObject);
		Assert.Equal(energy, kraken.energiaDisp);
		Assert.Equal(time, Time.time);
		Assert.Equal(position, ship.transform.position);
		Assert.Null(kraken.navePuntata);
		Buttons("BottoneSER_Resume");
		Player.Run(1.1f);
		// After Resume the energy drain starts again.
		Assert.True(kraken.energiaDisp < energy);
	}

	// Saves through the in-game menu, then loads it in a new session as the Load game button does.
	[Fact]
	public void SavedGameIsRebuiltAndPlays()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		// 30 s of play lets the harbours send ships, so the save holds some.
		Player.Run(30);
		// 250 energy lifts the kraken to level 1, which is why KRAK_LEV holds 1.
		kraken.energiaDisp = 250;
		Play.Frames(1);
		int ships = gTheLittleKraken.InGameShips.Count;
		// A preset RECORD must come through the save unchanged.
		PlayerPrefsX.SetIntArray("RECORD", new[] { 1, 2, 3, 4, 5, 15, 600 });
		Buttons("BottoneBack", "BottoneSER_Save", "BottoneSaveY");
		int[] populations = gTheLittleKraken.InGameHarbours.Select(h => h.Population).OrderBy(p => p).ToArray();
		Assert.Equal(new[] { 1 }, PlayerPrefsX.GetIntArray("KRAK_LEV"));
		Assert.Equal(new[] { "SelectedKraken" }, PlayerPrefsX.GetStringArray("KRAK_TAG"));
		Assert.Equal(gTheLittleKraken.InGameShips.Select(s => s.name), PlayerPrefsX.GetStringArray("SHIP_NAM"));
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 15, 600 }, PlayerPrefsX.GetIntArray("RECORD"));
		// SCORE index 6 holds the play time in seconds, here 30 or 31.
		Assert.InRange(PlayerPrefsX.GetIntArray("SCORE")[6], 30, 31);
		int energy = kraken.energiaDisp;

		Play.Load("menuColl");
		// Console output is captured while the saved game loads and restored before the checks, so
		// that no "Exception in" line may appear in the captured text.
		TextWriter console = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Play.Click("BottoneLoadGame", "MenuCamera");
		Play.Frames(2);
		System.Console.SetOut(console);
		Assert.Equal("loadgame", Play.Scene);
		Assert.DoesNotContain("Exception in", log.ToString());
		Kraken loaded = Play.Selected();
		Assert.Equal(1, loaded.livello);
		// Allows up to 3 units of drain between the saved value and the rebuilt kraken.
		Assert.InRange(loaded.energiaDisp, energy - 3, energy);
		Assert.Equal(ships, gTheLittleKraken.InGameShips.Count);
		Assert.Equal(populations, gTheLittleKraken.InGameHarbours.Select(h => h.Population).OrderBy(p => p));
		Assert.Equal(1, Time.timeScale);
		GameObject sailing = gTheLittleKraken.InGameShips[0];
		Vector3 from = sailing.transform.position;
		Player.Run(10);
		// The loaded game keeps running: after 10 s the energy is more than 10 below the saved
		// value, and the ship has moved or is gone.
		Assert.True(loaded.energiaDisp < energy - 10);
		Assert.True(sailing == null || sailing.transform.position != from);
		// Play time continues from the save, at 30 s per day as in the records test: about 40 s
		// gives 1 day.
		Assert.Equal("1 days", Text("ScoreTime"));
	}

	[Fact]
	public void ScoresCountSunkShipsAndPlayTime()
	{
		Play.Fresh("griglia");
		Kraken kraken = Play.Selected();
		GameObject scores = GameObject.FindGameObjectWithTag("Scores");
		// Three ships are counted through SendMessage without being sunk: one fishing boat and two
		// galleons.
		foreach (Ship ship in new Ship[] { Play.Ship<WoodFishingBoat>(Vector3.zero, Vector3.one), Play.Ship<Gallion>(Vector3.zero, Vector3.one), Play.Ship<Gallion>(Vector3.zero, Vector3.one) })
			scores.SendMessage("IncrementCounterOfBoat", ship.gameObject);
		// 89 s of play plus the dying frame and the 4.1 s before the scores scene is about 93 s,
		// shown as 3 days.
		Player.Run(89);
		kraken.energiaDisp = 0;
		Play.Frames(1);
		Player.Run(4.1f);
		Assert.Equal("scores", Play.Scene);
		Play.Click("BottoneSwitch", "ScoresCamera");
		Assert.Equal("3", Text("ScoreTotal"));
		Assert.Equal("1", Text("ScoreFishing"));
		Assert.Equal("2", Text("ScoreGallion"));
		Assert.Equal("3 days", Text("ScoreTime"));
	}

	[Fact]
	public void ShipPoolKeepsFifteenShipsOfEachType()
	{
		Play.Fresh("griglia");
		ShipsPool pool = new ShipsPool();
		WoodExplorer[] ships = Enumerable.Range(0, 16).Select(i => Play.Ship<WoodExplorer>(Vector3.zero, Vector3.one)).ToArray();
		foreach (WoodExplorer ship in ships) pool.storeShip(ship.gameObject);
		Play.Frames(1);
		// Sixteen explorers are stored; one frame later the first 15 survive and the sixteenth has
		// been destroyed.
		Assert.Equal(15, ships.Count(s => s != null));
		Assert.True(ships[15] == null);
	}

	[Fact]
	public void WrecksDeadKrakensAndOldMusicAreCleanedUp()
	{
		Play.Fresh("griglia");
		// Both objects exist before the kraken dies; the one named Sound is gone two frames later.
		new GameObject("Sound");
		new GameObject("Music").AddComponent<BackGroundAudio>();
		Kraken kraken = Play.Selected();
		kraken.energiaDisp = 0;
		GameObject.FindGameObjectWithTag("Scores").SendMessage("IncrementCounterOfBoat", Play.Ship<Vessel>(Vector3.zero, Vector3.one).gameObject);
		Play.Frames(2);
		Assert.Null(GameObject.Find("Sound"));
		Assert.NotNull(GameObject.Find("Relitto(Clone)"));
		Assert.NotNull(GameObject.Find("KilledKraken(Clone)"));
		// The wreck and the dead-kraken clone last about 4 s: both are still present at 3.8 s and
		// gone by 4.0 s.
		Player.Run(3.8f);
		Assert.NotNull(GameObject.Find("Relitto(Clone)"));
		Player.Run(0.2f);
		Assert.Null(GameObject.Find("Relitto(Clone)"));
		Assert.Null(GameObject.Find("KilledKraken(Clone)"));
	}

	// A game lost before leaves destroyed ships behind; the next game still saves its own.
	[Fact]
	public void GameAfterALostOneSavesItsShipsAndHarbours()
	{
		Play.Fresh("griglia");
		Player.Run(20);
		Play.Selected().energiaDisp = 0;
		Player.Run(5);
		Assert.Equal("scores", Play.Scene);
		// Player.Load is used instead of Play.Load, which would first clear gTheLittleKraken's
		// lists, so entries left from the lost game are still there.
		Player.Load("griglia");
		Player.Run(20);
		// The tile list holds exactly this map's 1024 tiles.
		Assert.Equal(32 * 32, gTheLittleKraken.InGameTiles.Count);
		Buttons("BottoneBack", "BottoneSER_Save", "BottoneSaveY");
		Assert.True(PlayerPrefsX.GetBool("SAVED_HARBS"));
		// The save writes one name per ship in the list.
		Assert.Equal(gTheLittleKraken.InGameShips.Count, PlayerPrefsX.GetStringArray("SHIP_NAM").Length);
	}
}
