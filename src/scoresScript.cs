using UnityEngine;

/// <summary>
/// Keeps the kill counters and play time for one scene, saves them to PlayerPrefs and, in the
/// "scores" scene, writes them into the text meshes.
/// </summary>
public class scoresScript : MonoBehaviour {
		
	// Indici per PlayerPrefsX
	private const int TOTALE = 0;
	private const int FISH = 1;
	private const int EXPL = 2;
	private const int MERCH = 3;
	private const int VESS = 4;
	private const int GALLION = 5;
	private const int TOTIME = 6;
	private const int SCALETIME = 7;
	/// <summary>
	/// Equal to the count of saved values (positions 0..6). The text-mesh indices go up to
	/// SCALETIME = 7.
	/// </summary>
	private const int NUMBER_VALUES = 7;
	
	public GUISkin skin;
	public int factor;
	private int sizeFont;
	
	public TextMesh[] textmeshes;
	public GameObject prefabRelitto;
		
	private string Fname="WoodFishingBoatPrefabMM(Clone)";
	private string Gname="GallionPrefabMM(Clone)";
	private string Vname="VesselPrefabMM(Clone)";
	private string Ename="WoodExplorerPrefabMM(Clone)";
	private string Mname="WoodMerchantPrefabMM(Clone)";
	
	//contatori di navi sconfitte
	private int F,E,M,V,G;
	private int Tot; // Totale delle navi sconfitte
	
	public float GameTime;
	private bool count;
	
	private bool showAll; // mostra tutti gli scores nella scena dev'essere settato a true solo in scores
	
	private float t;
	private float T =5.0f;
			
	// Riceve una GameObject (e mi fido che sia una nave) e aggiorna i suoi contatori
	//Quando la distruggo gli metto uno scheletrino :D 
	private void IncrementCounterOfBoat(GameObject boat){
		// Ships are matched by their exact clone name. A renamed object counts as no type but
		// still gets a wreck.
		string name=boat.name;
		if (name == Fname){
			F++;
		}
		if (name == Ename){
			E++;
		}
		if (name == Mname){
			M++;
		}
		if (name == Vname){
			V++;
		}
		if (name == Gname){
			G++;
		}
		// A wreck is placed for every boat passed in, whether or not its name matched.
		GameObject relitto = (GameObject)Instantiate(prefabRelitto, boat.transform.position, Quaternion.identity);
		relitto.transform.eulerAngles = new Vector3(90, 0, 0);
	}
	
	
	private void ShowAll(){
		textmeshes[TOTALE].text = Tot.ToString();
		textmeshes[FISH].text = F.ToString();
		textmeshes[EXPL].text = E.ToString();
		textmeshes[MERCH].text = M.ToString();
		textmeshes[VESS].text = V.ToString();
		textmeshes[GALLION].text = G.ToString();
		textmeshes[TOTIME].text = GetTimeScore();
				
	}
	
	private string Label(){
		return "F"+F+" E"+E+" M"+M+" V"+V+" G"+G+" Tot"+Tot+"gametime"+GameTime;
	}
	
	//Calcola e setta il numero Totale di navi
	private void SetTotalCounter(){
		Tot=F+E+M+V+G;
	}
	
	private void SaveScores(){
			
		string KeyName="SCORE";
		PlayerPrefs.DeleteKey(KeyName);
		
	    int[] values = GetVectorScore();
	  
	    PlayerPrefsX.SetIntArray (KeyName, values);
		
		Debug.Log("scoresScript: Savescores"); 
		
	}
		
	
	/// <summary>
	/// Reads the values in the order GetVectorScore writes them. An empty array, when nothing has
	/// been saved yet, leaves the values set in Awake.
	/// </summary>
	private void LoadScores(){
		
		string KeyName="SCORE";
		
		int[] values = PlayerPrefsX.GetIntArray(KeyName);
	
		if (values.Length>0){
			
			F=values[0];       
			E=values[1];     
			M=values[2];       
			V=values[3];
			G=values[4];      
			Tot=values[5];       
			// The time comes back as a whole number, because it was rounded when saved.
			GameTime =values[6];
			Debug.Log("scoresScript: Loadscores");
				
		}
		
		
	}
		
		
	
	//torna un vettore contenente gli score di ogni categoria
	private int[] GetVectorScore(){
		// Slots are filled as F,E,M,V,G,Tot,time by position; LoadScores depends on this order.
		int[] resVect = new int[NUMBER_VALUES];
		
		resVect[0] = F;
		resVect[1] = E;
		resVect[2] = M;
		resVect[3] = V;
		resVect[4] = G;
		// Tot is recalculated here, so the saved total always equals the sum of the five counters.
		SetTotalCounter();
		resVect[5] =Tot;
		resVect[TOTIME] = Mathf.RoundToInt(GameTime);
		
		return resVect;
		
	}
	
	// resistuisce lo score in giorni
	public string GetTimeScore(){
		float gametimedays=GameTime; //stampa in giorni
				
		// Thirty seconds of GameTime count as one day. For example, 900 s gives 30 days.
		gametimedays = gametimedays/30; //stampa in giorni
		
		string scaleLocal="days" ;
		
		
		if (gametimedays > 9999999){
			return "the eternity";
		}
		else{
			float t= Mathf.Round(gametimedays);
			return t+" "+scaleLocal;
		}
		
		
	}
	
	
	
	void Awake () {
				//inizializzo a 0
				F = 0;
				G = 0;
				V = 0;
				E = 0;
				M = 0;
				Tot = 0;
				GameTime=0.0f;
			
				
				// capisci se attivare o no il tempo
				count = false;
			
				// capisci se mostrare in score
				showAll = false;
				
				factor = 9;
				
				// For example, a screen 610 px wide gives 9*610/305 = 18.
				sizeFont = Mathf.RoundToInt(factor * Screen.width/305f);
		
	}
	
	void Start () {
			
			//quando si carica la scena score vengono mostrati gli scores
			if (Application.loadedLevelName == "griglia"){
				count=true; //partirà il tentpo: nemi parte
				
			}
			if (Application.loadedLevelName == "loadgame"){
				count=true; //partirà il tentpo: nemi parte
				LoadScores();
				
			}
			
			if (Application.loadedLevelName == "scores"){
				count=false; //non partirà il tempo
           		LoadScores();
				ShowAll();
			}
			
	}
	
	void Update(){
		if (count){
			GameTime += Time.deltaTime;
		}
		
		// Aggiorno il tempo solo nello intervallo di aggiornamento
		if (t <= T) {
			t += Time.deltaTime;
		} else {
			t = 0;
			ShowOnlyTime();
		}
		
				
		if (Application.loadedLevelName != "scores"){
		}
		
		
	}
	
	
	private void ShowOnlyTime(){
		// This check compares the array element, not the array. An empty or short array still
		// throws.
		if (textmeshes[TOTIME] != null){
			textmeshes[TOTIME].text = GetTimeScore();
		}
	}
	
}
