/*
 * Holds game-wide state in statics: the harbour, ship, kraken and tile registries, the total
 * harbour population, kraken experience and its level, the special-attack timer and the pause
 * flag. Other scripts read and change this state through static members. For instance,
 * FunzioniComuni calls PopulateInGameHarbours after placing harbours, and MovimentoGraduale checks
 * getIsPaused. The scene instance resets the per-game values in Start and then advances the
 * special-attack counter once a second.
 */
using UnityEngine;
using System.Collections.Generic;

public class gTheLittleKraken : MonoBehaviour {
	
	private static int level = 0;
	
	public static bool isKrakenDead;
	
	public static string nextSceneName;
		
	private static List<DepartingShips> inGameHarbours = new List<DepartingShips>();
	private static List<GameObject> inGameShips = new List<GameObject>();
	private static List<GameObject> inGameKrakens = new List<GameObject>();
	private static List<GameObject> inGameTiles = new List<GameObject>();
	private static int  totalPopulation=0;

	public static Vector3 mapBordersMax = new Vector3(3000, 0, 2600);
	public static Vector3 mapBordersMin = new Vector3(0, 0, 0);
	
	private static int espKraken;
	public static int livelloEspKraken;
	//esperienza Kraken per livello
	private static int[] ESP_KRAKEN_PER_LIV = {1,2,4,8,16,32};
	//livello dell'esperienza minimo per avanzare
	private static int[] SOGLIE_ESP_KRAKEN = {1,2,4,8,16,24,32,48,72,128};
	/// <summary>
	/// One slot per kraken level. Start puts one kraken at level 0 and zeroes the other slots.
	/// </summary>
	public static int[] numKrakenPerLiv = new int[KrakenConstant.livelloMax];
		
	
	public static int PERCENT_MAX = 100;
	/// <summary>
	/// Each row is indexed by experience level, 0 to 9, matching SOGLIE_ESP_KRAKEN, and its four
	/// values rise toward PERCENT_MAX.
	/// </summary>
	private static int[,] PERCENT_GEN_NAVI = {	{50,90,95,97}, /* con 16 esp crak*/
											{40,80,90,96}, /* con 31 esp crak*/
											{35,70,86,94},
											{30,65,80,94},
											{25,60,75,93},
											{25,60,70,91},
											{20,55,65,90},
											{15,40,70,86},
											{6,21,41,76},
											{6,16,26,66},};

	public static int CONTA_SPECIALE = 15; //Devono servire n secondi prima di poter fare l'attacco speciale
	public static int contaSecAttSpeciale; //contatore per il tempo necessario per attacco speciale
	
	public static bool thereIsASwipe;
	
	/// <summary>
	/// Copies one row of PERCENT_GEN_NAVI, so livello must be from 0 to 9.
	/// </summary>
	public static int[] getPercentuali(int livello){
		int[] percentColumn = new int[4];
		for (int i=0;i<=3;i++) 
			percentColumn[i] = PERCENT_GEN_NAVI[livello,i];
		
		return percentColumn;
	}



	/// <summary>
	/// Experience is a weighted count of krakens, and the weight doubles with each level. For
	/// example, one kraken at level 0 and one at level 1 give 1+2 = 3, which passes
	/// SOGLIE_ESP_KRAKEN[1] = 2 and raises livelloEspKraken from 0 to 1. At most one level is
	/// gained per call, and KrakenConstant.livelloMax must not exceed the six weights.
	/// </summary>
	public static void calcolaEspKraken(){
		espKraken = 0;
		for(int i=0; i < KrakenConstant.livelloMax; i++){
		 espKraken = espKraken + ESP_KRAKEN_PER_LIV[i]*numKrakenPerLiv[i];	
		}
		
		if(livelloEspKraken < SOGLIE_ESP_KRAKEN.Length-1){
			if(espKraken >= SOGLIE_ESP_KRAKEN[livelloEspKraken+1]){
        		livelloEspKraken++;
    		}
		} 
	}
	
	//identifica il numero di Kraken non selezionati in gioco... (vai e smazza!)
	private static int inGameKrakensNotSelectedNumber=0;
	public static int InGameKrakensNotSelectedNumber{
		get{
				return inGameKrakensNotSelectedNumber;
			}
	}
	/// <summary>
	/// Counts only objects still tagged Kraken. It runs on add and remove, so a tag change in
	/// between shows up only after the next add or remove.
	/// </summary>
	private static void SetInGameKrakensNotSelectedNumber(){
		int i=0;
		foreach(GameObject n in InGameKrakens){
			if (n.tag == "Kraken")
				i++;
		}
		inGameKrakensNotSelectedNumber=i;
	}
	
	public static int TotalPopulation{
		get{
				return totalPopulation;
			}
	}
	
	public static List<DepartingShips> InGameHarbours{
		get{
				return inGameHarbours;
			}
	}
	
	public static List<GameObject> InGameShips{
		get{
				return inGameShips;	
			}
	}
	
	public static List<GameObject> InGameKrakens{
		get{
				return inGameKrakens;
			}
	}
	public static List<GameObject> InGameTiles{
		get{
				return inGameTiles;
			}
	}
	
	void Start () {
		isKrakenDead = false;
		espKraken = 1;
		numKrakenPerLiv[0] = 1;
		for (int i = 1; i <= KrakenConstant.livelloMax-1; i++) {
			numKrakenPerLiv[i] = 0;
		}
		livelloEspKraken = 0;
		// The lists outlive their scene: the objects that went with the last one are dropped.
		inGameShips.RemoveAll(ship => ship == null);
		inGameKrakens.RemoveAll(kraken => kraken == null);
		inGameTiles.RemoveAll(tile => tile == null);
		GameObject.FindGameObjectWithTag("TagSpecialAttack").guiText.enabled = false;
		contaSecAttSpeciale = 0;
		// Starts at once and repeats every second. Invoke timing uses scaled time, so the counter
		// stops while timeScale is 0.
		InvokeRepeating("contatorePerAttaccoSpeciale",0,1);
	}
	
	public void contatorePerAttaccoSpeciale(){
		// The counter climbs to CONTA_SPECIALE and then stays there. From that point each tick
		// reruns the special-attack check, and nothing here resets the counter.
		if(contaSecAttSpeciale == CONTA_SPECIALE)
			FunzioniComuni.controlloAttaccoSpeciale();
		else if(contaSecAttSpeciale < CONTA_SPECIALE) contaSecAttSpeciale++;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void PopulateInGameHarbours(){
		GameObject[] harbourGameObjects = GameObject.FindGameObjectsWithTag("Harbour");
		inGameHarbours.Clear();
		totalPopulation = 0;
		foreach(GameObject harb in harbourGameObjects){
			DepartingShips dship = harb.GetComponent<DepartingShips>();
			// Random.Range with ints excludes 7, so each harbour starts with 400, 500 or 600.
			// Every Harbour-tagged object must carry a DepartingShips component.
			dship.Population = Random.Range(4,7)*100;
			inGameHarbours.Add(dship);
			totalPopulation += dship.Population;
			dship.enabled = true;
			Debug.Log("nuovo porto: "+dship.Population+" pos: "+dship.transform.position);
		}
	}
	
	public static void AddInGameShip(GameObject newShipObj){
		// Objects without a Ship component are ignored, here and in RemoveInGameShip.
		if (newShipObj.GetComponent<Ship>() == null) return;
		inGameShips.Add(newShipObj);
	}
	
	public static void RemoveInGameShip(GameObject newShipObj){
		if (newShipObj.GetComponent<Ship>() == null) return;
		inGameShips.Remove(newShipObj);
		// The object is destroyed as well as removed from the list.
		Object.DestroyObject(newShipObj);
	}

	public static void AddInGameKraken(GameObject newKrakenObj){
		if (newKrakenObj.GetComponent<Kraken>() == null) return;
		inGameKrakens.Add(newKrakenObj);
		SetInGameKrakensNotSelectedNumber();
	}
	
	public static void AddInGameTiles(GameObject newTile){
		inGameTiles.Add(newTile);
	}
	

	
	public static void RemoveInGameKraken(GameObject newKrakenObj){
		if (newKrakenObj.GetComponent<Kraken>() == null) return;
		inGameKrakens.Remove(newKrakenObj);
		SetInGameKrakensNotSelectedNumber();
		Object.DestroyObject(newKrakenObj);
	}
	
	private static void increaseHarbourPopulationBy(int percentage){
		// The total is rebuilt from each harbour's new population rather than scaled, so it stays
		// the sum of the harbours.
		totalPopulation = 0;
		foreach(DepartingShips hb in InGameHarbours){
			hb.increaseHarbourPopulationBy(percentage);
			totalPopulation += hb.Population;
		}
		Debug.Log("Harbour population increased, new total is: "+totalPopulation);
	}

	private static bool isPaused = false;

	public static bool getIsPaused(){
		return isPaused;	
	}
	
	public static void PauseGame() {
		isPaused = true;
		// timeScale 0 freezes time-based motion. The flag lets per-frame code such as
		// MovimentoGraduale, whose Update still runs, skip its steps.
		Time.timeScale = 0;
	}
 
	public static void ResumeGame() {
		isPaused = false;
		Time.timeScale = 1;
	}
	
}
