using UnityEngine;
using System.Collections.Generic;

public partial class BarManagerVisual : MonoBehaviour 
{
	// Bars
	public GameObject	bar_SelectedBar;
	public GameObject	level_SelectedBar; // texmesh
	public GameObject	energy_SelectedBar; // texmesh
	public GameObject[]	bar_miniBarVector;
	public GameObject[]	level_miniBarVector;

	public Sprite[]		colorSpriteVector;
	public SpriteRenderer[]	spriteRendererVector;
	public SpriteRenderer spriteSelectedRenderer;

	/// <summary>
	/// A full-energy bar gets x scale 278; others scale in proportion.
	/// </summary>
	private const float MAX_WIDTH_BAR= 278;
	private const int MAX_NUM_NOT_SELECTED_KRAKENS= 4;

    private ColorManager palette;
    /// <summary>
    /// Holds the palette of the most recently woken instance, which ColorKraken reads; it is null
    /// until some Awake runs.
    /// </summary>
    private static ColorManager paletteStatic;


	// Boat bars
	public GameObject boat_life;
	
	private List<GameObject> listOfKrakensToShow;
	
	public List<GameObject> ListOfKrakensToShow {
		get { return listOfKrakensToShow;}
	}
	void Awake (){
		palette= new ColorManager();
        paletteStatic= palette;
		listOfKrakensToShow= new List<GameObject>();
		
	}
	// Use this for initialization
	void Start () {
		
	}
	

	private float t;
	public float T=1.0f; // tempo di yielding di update.
	// Update is called once per frame
	void Update () {
		t+=Time.deltaTime;
		// Bars refresh once every T seconds rather than each frame; T=1 means once per second.
		if(t>=T)
		{
			t=0;
			ShowUp();
		}
	}
		
	/***
	 * 1) Togliere un kraken morto dalla visualizzazione della barra con il float per
	 * 		l'energia residua.
	 *  2) Togliere una minibarra colorata relativa ad un KrakenMorto.
	 *  3) Riordinamento delle barre e ricolorazione delle barre.
	 */ 
	public void Death(GameObject deadKraken) {
		// The colour is freed before removal, so the next Birth can take it.
		DeAssignColorToKraken(deadKraken);
		listOfKrakensToShow.Remove(deadKraken);
		// Order by creation number so the minibars stay chronological after a removal.
		SortByIDCreation();
		VisualizeOnlyTheMiniBarINeed();
		
	}
	
	/***
	 * NOTA: parto con l'aggiungere un colore "non ancora" assegnato (oltre quelli che sono correntemente in uso).
	 * 1) Aggiunta di un kraken nato alla visualizzazione della barra con il float per l'energia residua
	 *  2) Aggiunta di una minibarra per un KrakenNato nella successiva posizione libera rispetto al fatto che
	 *    deve corrispondere con il float della barra di selezione (ricolorazione) e in modo che i vari krakens di
	 *	  tali barre siano esso riordinati cronologicamente (di seguito il primo tra i 4 puliti sulla minibarra senza 
	 *    lasciare randomicamente barre a meta' caricamento energia). 
	 *  3) Riordinamento delle barre e ricolorazione delle barre
	 **/ 
	public void Birth(GameObject bornKraken) {
		// Assigning first also assigns the creation number that SortByIDCreation needs.
		AssignColorToKraken(bornKraken);
		listOfKrakensToShow.Add(bornKraken);
		SortByIDCreation();
		VisualizeOnlyTheMiniBarINeed();
		
	}
	
	/***
	 * Forza subito l'aggiornamento di tutte le barre.
	 */ 
	public void UpdateAllBars(){
		ShowUp();
	}
	
	/**
	 * Metodo di stampaggio del contenuto attuale della Lista di diamine.
	 */ 
	private void StampaLaListaDiamine(){
		Debug.Log("BARMAN,STAMPALIST: [[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[[["+listOfKrakensToShow.Count+"Krak in lista di cui KRAKEN"+NumMiniKraken() );
		foreach (GameObject k in listOfKrakensToShow ){
			Debug.Log(" id kraken "+k.GetInstanceID()+"creato ( "+GetCreationIdOfKraken(k)+") colore "
					  +WhichColorIs(AssignColorToKraken(k))+"tag ["+k.tag+"] "
			);
		}
	}
	
	/***
	 * ShowUp, e' il metodo atto ad interpretare i dati della lista di Krakens
	 * e certificare lo stato di ogni bar, in modo tale da renderla coerente a cio'
	 * che effettivamente si sta vedendo in scena.
	 * Ogni numero o Float presente sulle bar viene modificato internamente a questo metodo
	 * p.s utilizzare il metodo UpdateMiniBarOfKrakenK e UpdateSelectedBarOfKrakenSelected quando
	 * strettamente necessario aggiornare la tonalita' della Minibar di quel kraken.
	 */ 
	private void ShowUp() {
		int i= 0;
		foreach(GameObject k in listOfKrakensToShow) {
			// A kraken tagged neither Kraken nor SelectedKraken gets no bar update.
			if(k.tag == "Kraken") {
				UpdateMiniBarOfKrakenK_At_i(k, i);
				i++;
			}
			if(k.tag=="SelectedKraken") {
				UpdateSelectedBarOfKrakenSelected(k);
			}
		}
	}
	
	public void BoatBarShow(GameObject boat) {
		// attiva il genitore di boat_life e setta il campo che si trova dentro a boat_life
		Ship boatShip= boat.GetComponent<Ship>();
		// A boat with no Ship component shows life 0.
		int life= boatShip!= null ? boatShip.Life : 0;
		// boat_life must have a parent, since the parent is what is shown or hidden.
		boat_life.transform.parent.gameObject.SetActive(true);
		boat_life.GetComponent<TextMesh>().text= life.ToString();
	}
	
	public void BoatBarHide() {
		boat_life.transform.parent.gameObject.SetActive(false);
	}
	
	
	private int NumMiniKraken() {
		int kr= 0;
		foreach(GameObject k in listOfKrakensToShow) {
			if(k.tag=="Kraken") {
				kr++;
			}
		}
		
		return kr;
	}
	
	/***
	 * Visualizzo solamente quelle barre minibar che mi necessitano in scena.
	  * Parto dalla basilare assunzione che questo metodo e' chiamato
	 * subito dopo l'aggiunta o la rimozione di un kraken nella lista di krakens listOfKrakensToShow.
	 * 
	 */
	private void VisualizeOnlyTheMiniBarINeed() {
		// At most 4 minibars are shown, even with more untagged-selected krakens.
		int numK = NumMiniKraken() < MAX_NUM_NOT_SELECTED_KRAKENS ? NumMiniKraken() : MAX_NUM_NOT_SELECTED_KRAKENS ;
		
		// Attivo quelle necessarie e quelle eventualmente non necessarie precedentemente disattivate.
		for(int i=0; i<numK; i++){
			(bar_miniBarVector[i].transform.parent.gameObject).SetActive(true);
		}
		
		// disattivo quelle non necessarie ma precedentemente attive.
		for(int i=numK; i < bar_miniBarVector.Length ; i++){
			(bar_miniBarVector[i].transform.parent.gameObject).SetActive(false);
		}

	}
	
	/***
	 * Aggiorna la minibar di colore legato al kraken passato come primo parametro,
	 * e con indice passato come secondo parametro 
	 * la tonalita' di colore corretta;
	 * il floating point corretto;
	 * l'etichetta del livello corretto(numero); 
	 */ 
	private void UpdateMiniBarOfKrakenK_At_i(GameObject k, int i) {
		// se la barra non dovesse coincidere con il kraken selezionato
		// allora aggiorno topLeft barra colorata legata al k Kraken.
		int j= i < MAX_NUM_NOT_SELECTED_KRAKENS ? i : MAX_NUM_NOT_SELECTED_KRAKENS - 1  ;
		
		Color a= AssignColorToKraken(k);
		spriteRendererVector[j].sprite= colorSpriteVector[GetColorId(a)];
	
		// setto il corretto livello del kraken sulla sul floating point e miniBar
		UpdateLevelLabel(k, level_miniBarVector[j]);
		UpdateBarWidthAndLabelIfLabelPresent(k, bar_miniBarVector[j], null );
	}
	
	private void UpdateSelectedBarOfKrakenSelected(GameObject k) {
		
		Color a= AssignColorToKraken(k);
		spriteSelectedRenderer.sprite= colorSpriteVector[GetColorId(a)];
		
		UpdateLevelLabel(k, level_SelectedBar);
		UpdateBarWidthAndLabelIfLabelPresent(k, bar_SelectedBar, energy_SelectedBar );
		
	}
		
	
	/***
	 * Ordinamento cronologico della lista di krakens.
	 * al fine di stampare allineate ordinatamente le minibarre
	 * e di codificarle in modo univoco.
	 */ 
	private void SortByIDCreation() {
		// Lists of 0 or 1 need no sorting.
		if(listOfKrakensToShow != null && listOfKrakensToShow.Count > 1){
			listOfKrakensToShow.Sort(
				(GameObject krak1, GameObject krak2) =>{
					int idKrak1= GetCreationIdOfKraken(krak1);
					int idKrak2= GetCreationIdOfKraken(krak2);
					
					return idKrak1.CompareTo(idKrak2);
				} 
			);
		}
	}
	
	/***
	 * Aggiorna la label del livello 
	 * */
	private void UpdateLevelLabel(GameObject k, GameObject bar) {
		Kraken krak= k.GetComponent<Kraken>();
		int level= 0;
		if(krak !=null) {
			level= krak.livello;
			string l= ""+level;
			bar.GetComponent<TextMesh>().text= l;
		} 
		
		
	}
		
	
	/***
	 * Aggiorno la label dell'energia residua sul float point correlato
	 * Inclusa la barra di quanta energia possiede il kraken.
	 * 
	 * */
	private void UpdateBarWidthAndLabelIfLabelPresent(GameObject k, GameObject bar, GameObject energyLabel) {
		Kraken krak= k.GetComponent<Kraken>();
		int kr_Ene= 0;
		int maxEnergy= 0;
		int level= 0;
		string energy= "";	
		if(krak !=null) {
			kr_Ene=krak.energiaDisp;
			level= krak.livello;
			// livello must be a valid index into KrakenConstant.energiaMax.
			maxEnergy= KrakenConstant.energiaMax[level];
		}
		
		float width= 0;
		
		// Energy is clamped to 0..max so the bar never goes negative or overflows.
		if( kr_Ene <0 ) kr_Ene=0;
		if( kr_Ene>maxEnergy) kr_Ene= maxEnergy;
		
		// Aggiorno la barra verde 
		width=kr_Ene*MAX_WIDTH_BAR/maxEnergy;
		Vector3 scale= bar.transform.localScale;
		scale.x=width;
		bar.transform.localScale=scale;
		
		//Aggiorno la label corrispondente sulla barra di selezione
		energy= kr_Ene+"/"+maxEnergy;
		// Only the selected bar has a text label; minibars pass null.
		if(energyLabel!= null) energyLabel.GetComponent<TextMesh>().text=energy;
	}

	/***
	 * Modifica dello stato per l'automa
	 */ 
	private Color AssignColorToKraken(GameObject k) {
		return palette.AssignColor(k);
	}
	private void DeAssignColorToKraken ( GameObject k) {
		palette.DeAssignColor(k);
	}
	private int GetCreationIdOfKraken(GameObject k) {
		return palette.GetCodeAssigned(k);
	}
	
	
    /// <summary>
    /// Uses the shared palette, so callers without a reference get the same colours as the bars.
    /// </summary>
    public static Color ColorKraken(GameObject k)
    {
        return paletteStatic.AssignColor(k);
    }

	private string WhichColorIs(Color color) {
		// mi serve solo a stampare una stringa corrispondente a quel colore
		if(color==Color.red) return "RED"; 
		if(color==Color.blue) return "BLUE";
		if(color==Color.green) return "GREEN";
		if(color==Color.yellow) return "YELLOW";
		if(color==Color.white) return "WHITE";
		return "NO COLOR";
	}

    /// <summary>
    /// Same mapping as ColorManager's own GetColorId; the two must stay in step with the sprite
    /// order.
    /// </summary>
    public static int GetColorId(Color color)
    {// ritorna l'indice dello sprite corrispondente a quel colore
        if (color == Color.red) return 0;
        if (color == Color.blue) return 1;
        if (color == Color.green) return 2;
        if (color == Color.yellow) return 3;
        if (color == Color.white) return 4;
        return 5;
    }
    public string ColorStringOfKraken(GameObject k){
	   return WhichColorIs (AssignColorToKraken(k));
	}

}
