/*
 * Builds every scene and prefab of the game in code and registers them with Player, so the scripts
 * find the names, tags and field links they look up. Register hands Player nine builder delegates
 * in build-list order, and each builder runs only when Player invokes it. Each builder creates
 * objects through the small helpers below and fills script fields directly. The menu scenes share
 * one pattern: a top-down camera, a script object with a click sound, and MenuButton-tagged
 * buttons placed in screen coordinates through that camera. Game makes its prefabs before the
 * managers that point at them; in load mode it hands those prefabs to the loader and stops before
 * placing the starting kraken and harbours.
 */
using UnityEngine;

/// <summary>
/// The host's part: the game's scenes and prefabs built in code from the scripts themselves, with the
/// names and tags the scripts look up. Art is a blank placeholder; a pop-up carries its caption as text.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Guards Register, so a second call does not add the nine scenes to Player again.
	/// </summary>
	static bool registered;

	// The build list, in the order the game loads it by index.
	public static void Register()
	{
		if (registered) return;
		registered = true;
		// The call order fixes each scene's index: intro is 0, the scene Program loads first,
		// menuColl is 1, and so on up to instructions at 8.
		Player.AddScene("intro", Intro);
		Player.AddScene("menuColl", Menu);
		// Both loading scenes build the same object named Loading and differ only in the script
		// attached to it.
		Player.AddScene("LoadingNewGame", () => Add<loadingNew>(Obj("Loading")));
		Player.AddScene("LoadingLoadGame", () => Add<loadingLoad>(Obj("Loading")));
		// griglia and loadgame share Game; the flag decides whether a LoadManagerSmartScript is
		// built and whether the starting objects are placed.
		Player.AddScene("griglia", () => Game(false));
		Player.AddScene("loadgame", () => Game(true));
		Player.AddScene("scores", ScoresScene);
		Player.AddScene("credits", Credits);
		Player.AddScene("instructions", Instructions);
	}

	// --- helpers

	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject g = new GameObject(name);
		// The parent is set through the transform, and the tag only when one is given, so untagged
		// objects keep GameObject's default tag.
		if (parent != null) g.transform.parent = parent.transform;
		if (tag != null) g.tag = tag;
		return g;
	}

	public static T Add<T>(GameObject g) where T : Component
	{
		return g.AddComponent<T>();
	}

	static void Sounds(GameObject g, int count)
	{
		// Adds count separate AudioSources to the same object, for example 7 on a kraken and 2 on
		// a ship.
		for (int i = 0; i < count; i++) Add<AudioSource>(g);
	}

	static Sprite[] Sprites(int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Each slot gets a new blank Sprite, so the array has as many entries as the scripts
		// index, such as the 8 headings of a ship.
		for (int i = 0; i < count; i++) sprites[i] = new Sprite();
		return sprites;
	}

	public static GUISkin Skin()
	{
		return new GUISkin();
	}

	static GameObject TextObj(string name, string text, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		Add<TextMesh>(g).text = text;
		return g;
	}

	static SphereCollider Collider(GameObject g, float radius, bool trigger)
	{
		SphereCollider c = Add<SphereCollider>(g);
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// A camera 50 units above (x, 0, z), looking down: screen x is world x, screen y is world z.
	static Camera TopCamera(string name, float x, float z, string tag = null)
	{
		GameObject g = Obj(name, null, tag);
		g.transform.position = new Vector3(x, 50, z);
		g.transform.rotation = Quaternion.Euler(90, 0, 0);
		return Add<Camera>(g);
	}

	// A clickable button tagged MenuButton, placed where the camera shows it at screen (sx, sy).
	public static GameObject Button(string name, Camera camera, float sx, float sy, GameObject parent = null)
	{
		GameObject g = Obj(name, parent, "MenuButton");
		Vector3 c = camera.transform.position;
		// Screen (sx, sy) becomes world (c.x + sx - Screen.width/2, 0, c.z + sy -
		// Screen.height/2), so the screen centre lies directly under the camera; with a menu
		// camera at (0, 50, 0), the centre point gives world (0, 0, 0).
		g.transform.position = new Vector3(c.x + sx - Screen.width / 2f, 0, c.z + sy - Screen.height / 2f);
		// A button's only collider is a solid sphere of radius 25 around that point.
		Collider(g, 25, false);
		return g;
	}

	// --- the menus

	static void Intro()
	{
		Add<loadingNextScener>(Obj("Intro"));
	}

	// A menu screen's script with its click sound, and the camera it reads clicks through.
	static T MenuScreen<T>(string name, string cameraName, out Camera camera) where T : MonoBehaviour
	{
		// Every menu camera sits above the origin, so that scene's buttons lie around world (0, 0,
		// 0).
		camera = TopCamera(cameraName, 0, 0);
		GameObject g = Obj(name);
		Add<AudioSource>(g);
		return Add<T>(g);
	}

	static void Menu()
	{
		Camera camera;
		MenuScreen<MenuCliccabile>("MenuCliccabile", "MenuCamera", out camera).camera = camera;
		string[] names = { "BottoneNewGame", "BottoneLoadGame", "BottoneHighScores", "BottoneCredits", "BottoneInstructions", "BottoneExitGame" };
		// Six buttons in one column at sx 512, from New Game at sy 600 down to Exit Game at sy
		// 200, 80 apart.
		for (int i = 0; i < names.Length; i++) Button(names[i], camera, 512, 600 - 80 * i);
		Add<AtlasProvaManager>(Obj("AtlasProvaManager")).gigaTexture = new Texture2D(2048, 2048);
		Add<gTLK_Namespace>(Obj("gTLK_Namespace"));
	}

	static TextMesh[] Texts(string prefix, GameObject parent)
	{
		// The returned array follows this order: index 0 is Total, index 6 is Time.
		string[] names = { "Total", "Fishing", "Explorer", "Merchant", "Vessel", "Gallion", "Time" };
		TextMesh[] texts = new TextMesh[names.Length];
		// Each text is named prefix plus entry, such as ScoreTotal, and hangs under the given
		// parent.
		for (int i = 0; i < names.Length; i++) texts[i] = TextObj(prefix + names[i], "", parent).GetComponent<TextMesh>();
		return texts;
	}

	static void ScoresScene()
	{
		Camera camera;
		BackScores script = MenuScreen<BackScores>("BackScores", "ScoresCamera", out camera);
		script.camera = camera;
		script.scores = Obj("ScoresPanel");
		script.records = Obj("RecordsPanel");
		// Only Scores gets a tag; Records stays untagged and is handed to BackScores through
		// scoresAndRecordManager.
		GameObject scores = Obj("Scores", null, "Scores");
		// Score texts go under ScoresPanel and record texts under RecordsPanel, the two panels the
		// BackScores script holds.
		Add<scoresScript>(scores).textmeshes = Texts("Score", script.scores);
		GameObject records = Obj("Records");
		Add<recordsScript>(records).textmeshes = Texts("Record", script.records);
		script.scoresAndRecordManager = records;
		Button("BottoneBack", camera, 60, 720);
		Button("BottoneSwitch", camera, 960, 720);
	}

	static void Credits()
	{
		Camera camera;
		MenuScreen<Back>("Back", "CreditsCamera", out camera).camera = camera;
		Button("BottoneBack", camera, 60, 720);
	}

	static void Instructions()
	{
		Camera camera;
		BackInstructions script = MenuScreen<BackInstructions>("BackInstructions", "InstructionsCamera", out camera);
		script.camera = camera;
		script.pagesVector = new GameObject[7];
		// Seven parentless text pages; page index i reads "page i+1 of 7", so Page0 is page 1.
		for (int i = 0; i < 7; i++) script.pagesVector[i] = TextObj("Page" + i, "Instructions, page " + (i + 1) + " of 7", null);
		script.bottoneAvanti = Button("BottoneNext", camera, 900, 100);
		script.bottoneIndietro = Button("BottonePrec", camera, 124, 100);
		Button("BottoneBack", camera, 60, 720);
	}

	// --- the game: griglia, or loadgame that rebuilds the saved game

	static GameObject KrakenObject(GameObject dead, GameObject parent, string tag)
	{
		// The parent and tag come from the caller, so one builder serves both the Kraken prefab
		// and the player's starting kraken tagged SelectedKraken.
		GameObject k = Obj("Kraken", parent, tag);
		GameObject move = Obj("KrakenMovement", k);
		GameObject attack = Obj("KrakenAttack", k);
		foreach (GameObject sprite in new[] { move, attack })
		{
			Add<Animator>(sprite);
			Add<SpriteRenderer>(sprite);
		}
		GameObject colour = Obj("ColorSphere", k);
		Add<SpriteRenderer>(colour);
		Add<GUI_ColorSphere>(colour).spriteColorVector = Sprites(6);
		Kraken kraken = Add<Kraken>(k);
		kraken.spriteKrakenMovement = move;
		kraken.spriteKrakenAttack = attack;
		kraken.mortoPrefab = dead;
		Add<KrakenSpriteManager>(k).spritesKraken = Sprites(8);
		Add<SpriteRenderer>(k);
		Collider(k, 30, false);
		Sounds(k, 7);
		return k;
	}

	static GameObject ShipPrefab<T>(string name) where T : Ship
	{
		// Every ship gets the same tag, components and colliders; only the Ship subclass T
		// differs.
		GameObject s = Obj(name, null, "Ship");
		Add<T>(s);
		Add<SpriteManager>(s).spritesShip = Sprites(8);
		Add<SpriteRenderer>(s);
		Add<ShipAI>(s);
		Add<ProximityDetector>(s);
		Collider(s, 20, false);
		// A ship has a solid body sphere of radius 20 and a trigger sphere of radius 280 around
		// it.
		Collider(s, 280, true);
		Sounds(s, 2);
		// Callers get back what Player.Prefab returns, and that is what the harbour and the loader
		// receive.
		return Player.Prefab(s);
	}

	static GameObject Harbour(string name, GameObject parent, GameObject[] ships)
	{
		GameObject h = Obj(name, parent, "Harbour");
		DepartingShips d = Add<DepartingShips>(h);
		d.enabled = false;
		// The ships array must be ordered fishing boat, explorer, merchant, vessel, gallion; Game
		// builds it in that order, and the loader reads the same indices.
		d.woodFishingBoatPrefab = ships[0];
		d.woodExplorerPrefab = ships[1];
		d.woodMerchantPrefab = ships[2];
		d.vesselPrefab = ships[3];
		d.gallionPrefab = ships[4];
		Add<SpriteRenderer>(h);
		Collider(h, 50, true);
		return h;
	}

	static GameObject Tile(string name, string tag)
	{
		GameObject t = Obj(name, null, tag);
		t.transform.localScale = new Vector3(54, 1, 54);
		return t;
	}

	// A pop-up: its picture and caption under a frame that PopUpManagerVisual shows and hides.
	static GameObject PopUp(string name, string caption, GameObject parent)
	{
		GameObject frame = Obj(name + "Frame", parent);
		// The caption text sits on a child of its frame, and the child, not the frame, is
		// returned.
		GameObject picture = TextObj(name, caption, frame);
		Add<SpriteRenderer>(picture);
		return picture;
	}

	static void Game(bool load)
	{
		// The dead-kraken prefab comes first because KrakenObject stores it in mortoPrefab.
		GameObject dead = Obj("KilledKraken");
		Add<KilledKraken>(dead);
		Sounds(dead, 2);
		Player.Prefab(dead);
		GameObject krakenPrefab = Player.Prefab(KrakenObject(dead, null, "Kraken"));
		GameObject[] ships = {
			ShipPrefab<WoodFishingBoat>("WoodFishingBoatPrefabMM"), ShipPrefab<WoodExplorer>("WoodExplorerPrefabMM"),
			ShipPrefab<WoodMerchant>("WoodMerchantPrefabMM"), ShipPrefab<Vessel>("VesselPrefabMM"), ShipPrefab<Gallion>("GallionPrefabMM") };
		// The harbour prefab is made after the ship prefabs because it stores all five.
		GameObject harbourPrefab = Player.Prefab(Harbour("Harbour", null, ships));
		GameObject containerPrefab = Player.Prefab(Obj("Contenitore"));
		GameObject wreck = Obj("Relitto");
		Add<DestroyedShip>(wreck);
		Add<SpriteRenderer>(wreck);
		Player.Prefab(wreck);

		GameObject mainCamera = Obj("Main Camera", null, "MainCamera");
		// The main camera hangs 400 units above (1500, 0, 1300), turned 90 degrees about X like
		// the menu cameras.
		mainCamera.transform.position = new Vector3(1500, 400, 1300);
		mainCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Add<Camera>(mainCamera);
		Add<AudioListener>(mainCamera);
		GameObject minimap = Obj("Minimap", null, "Minimap");
		GameObject selector = Obj("SelettoreKraken", null, "SelettoreKraken");
		Add<SelettoreKraken>(selector);
		Add<SpriteRenderer>(selector);
		Add<gTheLittleKraken>(Obj("gTheLittleKraken"));
		Add<GUIText>(Obj("TagSpecialAttack", null, "TagSpecialAttack")).text = "Special attack: swipe across the ship!";

		// loader stays null outside load mode and is only used inside the if (load) block below.
		LoadManagerSmartScript loader = load ? Add<LoadManagerSmartScript>(Obj("p_LOADManager")) : null;
		GameObject time = Obj("p_TIMEManager");
		Add<TimeManagerScript>(time);
		if (load)
		{
			loader._TIMEManager = time;
			loader.prefabF = ships[0];
			loader.prefabE = ships[1];
			loader.prefabM = ships[2];
			loader.prefabV = ships[3];
			loader.prefabG = ships[4];
			loader.prefabH = harbourPrefab;
			loader.prefabK = krakenPrefab;
			loader.prefabC = containerPrefab;
		}
		GameObject save = Obj("p_SAVEManager");
		// The save manager and the loader share the same p_TIMEManager object.
		Add<SaveManagerSmartScript>(save)._TIMEManager = time;

		GameObject scores = Obj("Scores", null, "Scores");
		scoresScript scoresManager = Add<scoresScript>(scores);
		scoresManager.prefabRelitto = wreck;
		scoresManager.textmeshes = Texts("Score", scores);

		GameObject bars = Obj("BarManager");
		BarManagerVisual barManager = Add<BarManagerVisual>(bars);
		GameObject selected = Obj("SelectedBar", bars);
		barManager.bar_SelectedBar = Obj("SelectedBarEnergy", selected);
		barManager.level_SelectedBar = TextObj("SelectedLevel", "", selected);
		barManager.energy_SelectedBar = TextObj("SelectedEnergy", "", selected);
		barManager.spriteSelectedRenderer = Add<SpriteRenderer>(Obj("SelectedColor", selected));
		// Four mini bars; index i of the three arrays holds the energy object, level text and
		// colour renderer of the same bar.
		barManager.bar_miniBarVector = new GameObject[4];
		barManager.level_miniBarVector = new GameObject[4];
		barManager.spriteRendererVector = new SpriteRenderer[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject mini = Obj("MiniBar" + i, bars);
			barManager.bar_miniBarVector[i] = Obj("MiniBar" + i + "Energy", mini);
			barManager.level_miniBarVector[i] = TextObj("MiniBar" + i + "Level", "", mini);
			barManager.spriteRendererVector[i] = Add<SpriteRenderer>(Obj("MiniBar" + i + "Color", mini));
		}
		barManager.colorSpriteVector = Sprites(6);
		barManager.boat_life = TextObj("BoatLife", "", Obj("BoatBar", bars));

		GameObject popUps = Obj("PopUpManager");
		PopUpManagerVisual popUpManager = Add<PopUpManagerVisual>(popUps);
		popUpManager.minimap = minimap;
		popUpManager.energy_text = TextObj("PopUpEnergy", "", Obj("PopUpEnergyFrame", popUps));
		popUpManager.sprite_LU = PopUp("PopUpLevelUp", "LEVEL UP", popUps);
		popUpManager.sprite_GO = PopUp("PopUpGameOver", "GAME OVER", popUps);
		popUpManager.sprite_KF = PopUp("PopUpFury", "KRAKEN FURY", popUps);
		popUpManager.sprite_SAtt = PopUp("PopUpSpecialAttack", "SPECIAL ATTACK", popUps);

		// The buttons camera sits at x -10000, so its buttons lie around there, far from the main
		// camera at x 1500.
		Camera buttonsCamera = TopCamera("ButtonsCamera", -10000, 0);
		GameObject buttons = Obj("ButtonsManager");
		BackChain menu = Add<BackChain>(buttons);
		Sounds(buttons, 2);
		menu.camera = buttonsCamera;
		menu.krakenPrefab = krakenPrefab;
		menu._TIMEManager = time;
		menu._SAVEManager = save;
		menu.Barmanager = bars;
		menu.Minimappa = minimap;
		menu._Sfondo = Obj("Sfondo", buttons);
		menu.BottoneBack = Button("BottoneBack", buttonsCamera, 60, 720, buttons);
		// BottoneMinimap is only a text, with no collider or MenuButton tag, unlike the S and H
		// buttons beside it.
		menu.BottoneMinimap = TextObj("BottoneMinimap", "Minimap", buttons);
		menu.BottoneMinimapS = Button("BottoneMinimapS", buttonsCamera, 160, 720, buttons);
		menu.BottoneMinimapH = Button("BottoneMinimapH", buttonsCamera, 240, 720, buttons);
		menu.BottoneCreate = Button("BottoneCreate", buttonsCamera, 960, 720, buttons);
		menu.BottoneKrakVector = new GameObject[5];
		menu.TestiBottoniKrakenVector = new TextMesh[5];
		for (int i = 0; i < 5; i++)
		{
			// Five kraken buttons in the right column at sy 620, 550, 480, 410 and 340, each with
			// its TextMesh on the button object itself.
			menu.BottoneKrakVector[i] = Button("BottoneKrak" + i, buttonsCamera, 960, 620 - 70 * i, buttons);
			menu.TestiBottoniKrakenVector[i] = Add<TextMesh>(menu.BottoneKrakVector[i]);
		}
		menu.BottoneLabelSER = TextObj("BottoneLabelSER", "Select an option", buttons);
		menu.BottoneSER_Save = Button("BottoneSER_Save", buttonsCamera, 512, 500, buttons);
		menu.BottoneSER_Exit = Button("BottoneSER_Exit", buttonsCamera, 512, 420, buttons);
		menu.BottoneSER_Resume = Button("BottoneSER_Resume", buttonsCamera, 512, 340, buttons);
		menu.BottoneLabelSave = TextObj("BottoneLabelSave", gTLK_Namespace.LABEL_SURE_TO_SAVE_TEXT, buttons);
		// The save and exit confirmations use the same two spots: (450, 400) for yes and (574,
		// 400) for no.
		menu.BottoneSaveY = Button("BottoneSaveY", buttonsCamera, 450, 400, buttons);
		menu.BottoneSaveN = Button("BottoneSaveN", buttonsCamera, 574, 400, buttons);
		menu.BottoneLabelExit = TextObj("BottoneLabelExit", "Sure to exit? Your progress not saved will be lost", buttons);
		menu.BottoneExitY = Button("BottoneExitY", buttonsCamera, 450, 400, buttons);
		menu.BottoneExitN = Button("BottoneExitN", buttonsCamera, 574, 400, buttons);

		GameObject ocean = Obj("Ocean", null, "Griglia");
		GrigliaEsagonaleConPrefab grid = Add<GrigliaEsagonaleConPrefab>(ocean);
		grid.tilePrefab = Player.Prefab(Tile("tile", "Tile")).transform;
		grid.bordoPrefab = Player.Prefab(Tile("bordo", "Tile")).transform;
		GameObject island = Tile("isola", "Island");
		// The island gets a trigger sphere of radius 1 and the Island tag; tile and border carry
		// no collider.
		Collider(island, 1, true);
		grid.isolaPrefab = Player.Prefab(island).transform;

		GameObject music = Obj("BackGroundAudio");
		Add<BackGroundAudio>(music);
		Add<AudioSource>(music);

		// In load mode nothing below runs, so no starting kraken, MieNavi or MieiPorti objects are
		// made.
		if (load) return;
		KrakenObject(dead, Obj("MieiKraken"), "SelectedKraken");
		Obj("MieNavi");
		GameObject harbours = Obj("MieiPorti");
		// A new game gets four harbours, Harbour0 to Harbour3, each built from the same five ship
		// prefabs.
		for (int i = 0; i < 4; i++) Harbour("Harbour" + i, harbours, ships);
	}
}
