/*
 * Each test loads the "griglia" scene fresh and puts an older component in place of its newer
 * twin, either by disabling the newer one or by adding the older one alongside. It copies the
 * references the older component needs from its twin, then drives play with simulated presses,
 * clicks, run time and frames. It checks the results through time scale, tags, player prefs, scene
 * names and kraken counts.
 */
using UnityEngine;
using Xunit;

// The older twins, each in its scene in place of its newer twin.
public class Twins
{
	static BackChain Chain() { return GameObject.Find("ButtonsManager").GetComponent<BackChain>(); }

	[Fact]
	public void ImmediateModeGameMenuPausesCreatesSelectsAndExits()
	{
		Play.Fresh("griglia");
		BackChain chain = Chain();
		// The newer chain is disabled so only the added immediate-mode GUI answers the presses,
		// and that GUI reuses the chain's managers, minimap and kraken prefab.
		chain.enabled = false;
		GUI_ButtonsToClick gui = chain.gameObject.AddComponent<GUI_ButtonsToClick>();
		gui.barManagerObjectWithScript = chain.Barmanager;
		gui.minimap = chain.Minimappa;
		gui.krakenPrefab = chain.krakenPrefab;
		gui._TIMEManager = chain._TIMEManager;
		gui._SAVEManager = chain._SAVEManager;
		gui.skin = Scenes.Skin();
		// One frame lets the added GUI start before the first press.
		Play.Frames(1);
		Assert.True(Player.Press("BACK"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Player.Press("Resume Game"));
		Assert.Equal(1, Time.timeScale);
		Kraken first = Play.Selected();
		first.energiaDisp = 200;
		Player.Run(1.1f);
		Assert.True(Player.Press("Create"));
		Play.Frames(1);
		GameObject second = gTheLittleKraken.InGameKrakens[1];
		// The button that selects a kraken is labelled with that kraken's colour string.
		Assert.True(Player.Press(Chain().Barmanager.GetComponent<BarManagerVisual>().ColorStringOfKraken(second)));
		Assert.Equal("SelectedKraken", second.tag);
		Assert.True(Player.Press("BACK"));
		Assert.True(Player.Press("Save"));
		Assert.True(Player.Press("Yes"));
		Assert.True(PlayerPrefsX.GetBool("SAVED"));
		Assert.True(Player.Press("BACK"));
		Assert.True(Player.Press("Exit"));
		Assert.True(Player.Press("Yes"));
		Assert.Equal("menuColl", Play.Scene);
	}

	[Fact]
	public void OlderSaveAndLoadManagersRebuildTheGame()
	{
		Play.Fresh("griglia");
		Player.Run(20);
		Play.Selected().energiaDisp = 250;
		Play.Frames(1);
		int ships = GameObject.FindGameObjectsWithTag("Ship").Length;
		GameObject saver = new GameObject("OldSaveManager");
		saver.AddComponent<SaveManagerScript>()._TIMEManager = GameObject.Find("p_TIMEManager").transform;
		Play.Frames(1);
		saver.SendMessage("SaveGameStatus");
		// Only the single level-1 kraken is saved, and every ship counted before saving gets a
		// saved name.
		Assert.Equal(new[] { 1 }, PlayerPrefsX.GetIntArray("KRAK_LEV"));
		Assert.Equal(ships, PlayerPrefsX.GetStringArray("SHIP_NAM").Length);

		Play.Load("loadgame", 0);
		GameObject manager = GameObject.Find("p_LOADManager");
		LoadManagerSmartScript smart = manager.GetComponent<LoadManagerSmartScript>();
		// The older loader is given the same prefabs and time manager that the disabled smart
		// loader holds.
		smart.enabled = false;
		LoadManagerScript loader = manager.AddComponent<LoadManagerScript>();
		loader._TIMEManager = smart._TIMEManager.transform;
		loader.prefabV = smart.prefabV;
		loader.prefabG = smart.prefabG;
		loader.prefabF = smart.prefabF;
		loader.prefabE = smart.prefabE;
		loader.prefabM = smart.prefabM;
		loader.prefabH = smart.prefabH;
		loader.prefabK = smart.prefabK;
		loader.prefabC = smart.prefabC;
		// Two frames give the older loader time to rebuild the krakens, ships and harbours.
		Play.Frames(2);
		Assert.Single(FunzioniComuni.getAllKraken());
		Assert.Equal(1, FunzioniComuni.getAllKraken()[0].GetComponent<Kraken>().livello);
		Assert.Equal(ships, GameObject.FindGameObjectsWithTag("Ship").Length);
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Harbour").Length);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ClickSpawnsAKrakenOnTheGrid()
	{
		Play.Fresh("griglia");
		GameObject add = new GameObject("AggiungiKraken");
		add.AddComponent<GUITexture>();
		add.AddComponent<AudioSource>();
		add.AddComponent<AggiungiKraken>().krakenPrefab = Chain().krakenPrefab.transform;
		Player.Click(5, 5);
		Play.Frames(1);
		// The count of two means the kraken already in the scene plus the one the click spawned,
		// both at the first level.
		Assert.Equal(2, FunzioniComuni.getAllKraken().Count);
		Assert.NotNull(GameObject.Find("kraken"));
		Assert.Equal(2, gTheLittleKraken.numKrakenPerLiv[0]);
		Assert.Equal(1, gTheLittleKraken.livelloEspKraken);
	}
}
