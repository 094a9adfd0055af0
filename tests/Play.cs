using System;
using System.IO;
using UnityEngine;

// Drives the example's scenes the way a player does, from a clean state and a fixed seed.
static class Play
{
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "kraken-tests-" + Environment.ProcessId + ".txt");

	// A new session: nothing saved, no game state left from an earlier test.
	public static void Fresh(string scene, int seed = 3)
	{
		PlayerPrefs.path = prefs;
		PlayerPrefs.DeleteAll();
		Load(scene, 1, seed);
	}

	// Loads a scene keeping what is saved, and runs its first frames.
	public static void Load(string scene, int frames = 1, int seed = 3)
	{
		Scenes.Register();
		PlayerPrefs.path = prefs;
		UnityEngine.Random.seed = seed;
		gTheLittleKraken.InGameKrakens.Clear();
		gTheLittleKraken.InGameShips.Clear();
		gTheLittleKraken.InGameHarbours.Clear();
		gTheLittleKraken.InGameTiles.Clear();
		gTheLittleKraken.ResumeGame();
		Player.quitting = false;
		Player.Load(scene);
		Frames(frames);
	}

	public static string Scene { get { return Application.loadedLevelName; } }

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Player.Frame();
	}

	public static Vector3 ScreenOf(GameObject g, Camera camera)
	{
		return camera.WorldToScreenPoint(g.transform.position);
	}

	// Clicks the object where the camera shows it: the main camera, or the named one.
	public static void Click(GameObject g, string camera = null)
	{
		Vector3 p = ScreenOf(g, camera == null ? Camera.main : GameObject.Find(camera).GetComponent<Camera>());
		Player.Click(p.x, p.y);
	}

	public static void Click(string name, string camera)
	{
		Click(GameObject.Find(name), camera);
	}

	public static Kraken Selected()
	{
		return GameObject.FindGameObjectWithTag("SelectedKraken").GetComponent<Kraken>();
	}

	// A ship sent out by a harbour, as DepartingShips sends one: placed, aimed and registered.
	public static T Ship<T>(Vector3 position, Vector3 destination) where T : Ship
	{
		DepartingShips harbour = GameObject.FindGameObjectWithTag("Harbour").GetComponent<DepartingShips>();
		UnityEngine.Object[] prefabs = { harbour.woodFishingBoatPrefab, harbour.woodExplorerPrefab, harbour.woodMerchantPrefab, harbour.vesselPrefab, harbour.gallionPrefab };
		foreach (UnityEngine.Object prefab in prefabs)
		{
			if (((GameObject)prefab).GetComponent<T>() == null) continue;
			GameObject ship = (GameObject)UnityEngine.Object.Instantiate(prefab);
			ship.transform.parent = GameObject.Find("MieNavi").transform;
			ship.transform.position = position;
			ship.GetComponent<Ship>().InitialDestination = destination;
			gTheLittleKraken.AddInGameShip(ship);
			return ship.GetComponent<T>();
		}
		return null;
	}

	// Where no ship heads: the map's far corner from the point.
	public static Vector3 Away(Vector3 from)
	{
		return new Vector3(from.x < 1500 ? 2900 : 100, 0, from.z < 1300 ? 2500 : 100);
	}
}
