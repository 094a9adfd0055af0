/*
 * Static helpers shared by the game scripts: they find kraken objects through their two tags,
 * derive the highest kraken level and the kraken count to switch the add-kraken control, place
 * krakens and harbours on random cells of the hexagonal grid, and attach camera, minimap and
 * selector to the selected kraken. The tags are the shared state, so getAllKraken,
 * getKrakenAttaccanti and the special-attack check all see every object tagged as either a
 * selected or an unselected kraken. Placement reads cell centres from GrigliaEsagonale and checks
 * island tiles by their names. It then asks gTheLittleKraken to rebuild its harbour list from the
 * harbours it has just placed.
 */
using UnityEngine;
using System.Collections.Generic;

public static class FunzioniComuni {
	
	public const string tagKraken = "Kraken";
	public const string tagKrakenSelezionato = "SelectedKraken";
	public const string tagBottoneAddKraken = "AggiungiKraken";
	public const string tagGriglia = "Griglia";		
	public const string tagTile = "Tile";	
	public const string tagIsola = "Island";
	public const string tagPorto = "Harbour";
	// Estrazioni di una cella per porto prima di accettarne una vicina alle isole
	const int maxEstrazioni = 2000;

	/// <summary>
	/// Collects the unselected krakens first and then the selected ones into a new list, so the
	/// order follows the tag, not the level or the position.
	/// </summary>
	public static List<GameObject> getAllKraken(){
		List<GameObject> krakensGameObj = new List<GameObject>();
		GameObject[] unSelectedKrakens = GameObject.FindGameObjectsWithTag(tagKraken);
		foreach (GameObject gameObj in unSelectedKrakens)
				krakensGameObj.Add (gameObj);
		GameObject[] selectedKrakens = GameObject.FindGameObjectsWithTag(tagKrakenSelezionato);
		foreach (GameObject gameObj in selectedKrakens)
				krakensGameObj.Add (gameObj);
		return krakensGameObj;
	}
	
	/// <summary>
	/// Scans the list once for the highest livello. An empty list yields 0, and every element must
	/// carry a Kraken component, because GetComponent returns null otherwise and the read fails.
	/// </summary>
	public static int getKrakenLivelloMax(List<GameObject> krakens){
		int krakenLevelMax = 0;
		int sizeList = krakens.Count;
		
		if (sizeList > 0){
			krakenLevelMax = krakens[0].GetComponent<Kraken>().livello;
			
			for (int i=1; i<sizeList;i++){
				int krakenLevel = krakens[i].GetComponent<Kraken>().livello;
				if (krakenLevelMax < krakenLevel )
					krakenLevelMax = krakenLevel;
			}
		}
		
		return krakenLevelMax;
	}
		
	/// <summary>
	/// Compares each kraken's naveAttaccata with the given ship. Objects without a Kraken script
	/// are skipped here, unlike in getKrakenLivelloMax.
	/// </summary>
	public static List<GameObject> getKrakenAttaccanti(GameObject nave){
		List<GameObject> krakens = FunzioniComuni.getAllKraken();
		List<GameObject> krakenAttaccanti = new List<GameObject>();
		
		foreach (GameObject krakenGameObj in krakens){
			Kraken krakenScript = krakenGameObj.GetComponent<Kraken>();
			
			if (krakenScript != null){
				if (nave.Equals(krakenScript.naveAttaccata)){
					krakenAttaccanti.Add(krakenGameObj);
				}
			}
		}
		return krakenAttaccanti;
	}
	
	public static void enableDisableAggiungiKraken(){
		int numeroKraken = 0;
		int krakenLivelloMax = 0;
		
		List<GameObject> krakens = FunzioniComuni.getAllKraken();
		
		numeroKraken = krakens.Count;
		
		krakenLivelloMax = getKrakenLivelloMax(krakens);
	
				
		// The button stays visible while the kraken count is below the cap for the highest level
		// present. For example, if maxNumKraken[2] is 3 and two krakens exist with top level 2, it
		// stays enabled, and a third kraken hides it.
		if (KrakenConstant.maxNumKraken[krakenLivelloMax] > numeroKraken)
			GameObject.Find(tagBottoneAddKraken).guiTexture.enabled = true;
		else	
			GameObject.Find(tagBottoneAddKraken).guiTexture.enabled = false;
	}
	
	public static void enableDisableAggiungiKraken(GameObject GUIManager){
		int numeroKraken = 0;
		int krakenLivelloMax = 0;
		
		List<GameObject> krakens = FunzioniComuni.getAllKraken();
		
		numeroKraken = krakens.Count;
		
		krakenLivelloMax = getKrakenLivelloMax(krakens);
	
		// Unlike the overload above, zero krakens always sends Disable, so maxNumKraken is not
		// consulted in that case. The GUI manager object must handle the Enable and Disable
		// messages.
		if (numeroKraken>0)	
			if (KrakenConstant.maxNumKraken[krakenLivelloMax] > numeroKraken)
				GUIManager.SendMessage("Enable");
			else
				GUIManager.SendMessage("Disable");
		else
			GUIManager.SendMessage("Disable");
	}
	
	/// <summary>
	/// Expects an object tagged Griglia that holds a GrigliaEsagonaleConPrefab, and returns the
	/// grid kept by that component.
	/// </summary>
	public static GrigliaEsagonale getGriglia(){
		GameObject ocean = GameObject.FindGameObjectWithTag(FunzioniComuni.tagGriglia);
			
		GrigliaEsagonaleConPrefab grigliaEsagonale = ocean.GetComponent<GrigliaEsagonaleConPrefab>();
		return grigliaEsagonale.getGriglia();	
	}
	
	public static void posizionaInGriglia(GrigliaEsagonale griglia){
		// In the loadgame scene nothing is moved, and only a log line is written.
		if (Application.loadedLevelName!="loadgame"){
			GameObject[] krakenlist = GameObject.FindGameObjectsWithTag(FunzioniComuni.tagKraken);
			//(Esporre la griglia)

			if (krakenlist!=null){
				foreach (GameObject krakenNonSelezionato in krakenlist){
					// Random.Range with ints excludes the upper bound, so rows run from 1 to
					// getRighe()-2 and the outer ring of cells is never chosen. The grid's y value
					// becomes the world z, while the object keeps its own height.
					int riga = Random.Range(1, griglia.getRighe()-1);
					int colonna = Random.Range(1, griglia.getColonne()-1);	

					krakenNonSelezionato.transform.position = new Vector3(griglia.get(riga,colonna).x, krakenNonSelezionato.transform.position.y, griglia.get(riga,colonna).y);			

				}
			}
					
			GameObject kraken = GameObject.FindGameObjectWithTag(FunzioniComuni.tagKrakenSelezionato);
				
			if (kraken != null){
				int riga = Random.Range(1, griglia.getRighe()-1);
				int colonna = Random.Range(1, griglia.getColonne()-1);	
					
				kraken.transform.position = new Vector3(griglia.get(riga,colonna).x,kraken.transform.position.y, griglia.get(riga,colonna).y);					
				// Only the selected kraken gets the camera, minimap and selector attached.
				MoveCamera(kraken);
			}
				
			GameObject[] portoDaPosizionare =  GameObject.FindGameObjectsWithTag(FunzioniComuni.tagPorto);
			for (int i=0; i<portoDaPosizionare.Length; i++) {
				GameObject porto = portoDaPosizionare[i];
				
				/* Logica che serve per disporre le isole ai bordi della griglia di gioco*/
    			int righea = i % 4 < 2 ? 1 : griglia.getRighe()/2+3;
  				// The harbour index picks a quadrant that cycles every four harbours: i%4<2
  				// chooses the upper row band and i%2==0 the left column band, so harbours 0, 1, 2
  				// and 3 land top-left, top-right, bottom-left and bottom-right. With 20 rows the
  				// upper band is rows 1-6 and the lower band is rows 13-18.
  				int riga_b = i % 4 < 2 ? griglia.getRighe()/2-3 : griglia.getRighe()-1;
    			int colonnea = i % 2 == 0 ? 1 : griglia.getColonne()/2+3;
  				int colonna_b = i % 2 == 0 ? griglia.getColonne()/2-3 : griglia.getColonne()-1;
					
				int r_casa;
				int c_casa;
				int estrazioni = 0;
				/* Prosegue fino a quando non trova una posizione valida; dopo maxEstrazioni tiene l'ultima estratta */
				do{
					// Draws repeat while ciSonoIsoleVicine finds an island nearby. The counter
					// caps the loop at maxEstrazioni draws, so a quadrant crowded with islands
					// still ends with a position.
					r_casa = Random.Range(righea, riga_b);
					c_casa = Random.Range(colonnea, colonna_b);
				}while(ciSonoIsoleVicine(new Vector2(r_casa,c_casa)) && ++estrazioni < maxEstrazioni);
				
				porto.transform.position = new Vector3(griglia.get(r_casa,c_casa).x, porto.transform.position.y, griglia.get(r_casa,c_casa).y);
			}	
			
			// Runs after the harbours have been moved, so the positions logged by
			// PopulateInGameHarbours are the final ones.
			gTheLittleKraken.PopulateInGameHarbours();
		}else {
			Debug.Log("Talvanix ha ragione");
		}
	}
		
	// Funzione di controllo che non restituisce posizioni troppo vicine alle isole
	public static bool ciSonoIsoleVicine(Vector2 v){
    	int x = (int) v.x;
    	int y = (int) v.y;
    	int a = x+y;
    	bool trovato = false;
  	
   		// Looks at an 11 by 11 block of row and column indices centred on the cell, but keeps only
   		// the cells whose row+column sum is within 5 of the centre's sum, which is a diagonal
   		// band. For example, around (10,10) the cell (15,5) is checked and (15,15) is not. Tiles
   		// are looked up by their tile_rX_cY names, so indices outside the grid find nothing.
   		for(int i=x-5; i<=x+5; i++){
    		for(int j=y-5; j<=y+5; j++){
    			if (Mathf.Abs(a - (i+j))<6){
				    GameObject t = GameObject.Find("tile_r"+i+"_c"+j);
				
    		    	if (t!=null && t.tag == FunzioniComuni.tagIsola ){
    		        	trovato = true;
    		    	} 
    			}
    		}
  		}
  		return trovato; 
	}  
	
	
	/// <summary>
	/// Parents the main camera, minimap and selector to the given kraken so that they follow it.
	/// With null it detaches them instead and moves the camera back to a fixed overview position.
	/// </summary>
	public static void MoveCamera(GameObject selectedKraken){
		GameObject minimap = GameObject.FindGameObjectWithTag("Minimap");
		GameObject parentCam = GameObject.FindGameObjectWithTag("MainCamera");
		GameObject SelettoreKrakenObj = GameObject.FindGameObjectWithTag("SelettoreKraken");
		
		if (selectedKraken != null) {
			Kraken scriptKraken = selectedKraken.GetComponent<Kraken>();
			int Y;
			int livello = 0; // Livello della camera nel caso in cui non riesca ad ottenere il Kraken corrente (che equivale allo 0)
			if (scriptKraken != null) {
				livello = scriptKraken.livello;
			}
			
			// Camera height grows with the level: 400, 450, 500 and 550 for levels 0 to 3, then
			// 650 for level 4 and above. A negative level keeps 400.
			Y = 400;
			if (livello == 0) {
				Y = 400;
			}
			if (livello == 1) {
				Y = 450;
			}
			if (livello == 2) {
				Y = 500;
			}
			if (livello == 3) {
				Y = 550;
			}
			if (livello >= 4) {
				Y = 650;
			}
			
			if (parentCam != null) {
				parentCam.transform.parent = selectedKraken.transform;
				parentCam.transform.localPosition = new Vector3(0,Y,0); 
			}
			// Aggiornamento della posizione della minimappa
			if (minimap != null) {
				minimap.transform.parent = selectedKraken.transform;
				minimap.transform.localPosition = new Vector3(0,600,0);
			}
			
			if (SelettoreKrakenObj != null) {
				SelettoreKrakenObj.transform.parent = selectedKraken.transform;
				SelettoreKrakenObj.transform.localPosition = new Vector3(0,0.1f,0);
				// The zero y scale flattens the selector onto the kraken's plane.
				SelettoreKrakenObj.transform.localScale = new Vector3(2f,0,2f);
			}
				
		} else {
			if (minimap != null) {
				minimap.transform.parent = null;
			}
			if (parentCam != null) {
				parentCam.transform.parent = null;
				parentCam.transform.position = new Vector3(1500,1200,500);
				
				// Attivazione della camera e dell'audio listener
				parentCam.transform.GetComponent<Camera>().enabled = true;
				parentCam.transform.GetComponent<AudioListener>().enabled = true;
				
			}
			if (SelettoreKrakenObj != null) {
				SelettoreKrakenObj.transform.parent = null;
				SelettoreKrakenObj.gameObject.SetActive(false);
			}			
		}		
	}
	
	/// <summary>
	/// Returns true at the first kraken whose available energy is at most 20 times the consumption
	/// of its level, once the seconds counter has reached CONTA_SPECIALE, and shows the
	/// special-attack text. For example, if consumo is 2 for its level, a kraken at energy 40
	/// qualifies. Every object found must carry a Kraken script.
	/// </summary>
	public static bool controlloAttaccoSpeciale(){
		List<GameObject> gameObjectKraken = getAllKraken();
		for (int i=0; i<gameObjectKraken.Count; i++) {					
			Kraken krakenscript = gameObjectKraken[i].GetComponent<Kraken>();
			if ((krakenscript.energiaDisp <= (20*KrakenConstant.consumo[krakenscript.livello]))&&(gTheLittleKraken.contaSecAttSpeciale >= gTheLittleKraken.CONTA_SPECIALE)){
				GameObject.FindGameObjectWithTag("TagSpecialAttack").guiText.enabled = true;
				return true;
			}
			
		}
		return false;
	}	

	//ATTENZIONE : funziona sulla convenzione dei nomi delle tile
	public static Vector2 getRigaColonnaDellaTile(GameObject tileGameObject){
		if (tileGameObject == null)	return new Vector2();

		// For tile_r3_c12, dropping the prefix leaves r3_c12, which splits into r3 and c12.
		// Cutting the first letter of each gives (3,12). A name that does not split into exactly
		// two parts gives (0,0), and a non-numeric part makes int.Parse throw.
		string rawText = tileGameObject.transform.name.Substring("tile_".Length);
		/*
		 * Le tile assumono la denominazione: tile_rXX_cYY
		 * 							dove XX e YY sono due numeri 
		 */
		string[] result = rawText.Split('_');
		if (result.Length == 2){
			int riga = int.Parse (result[0].Substring(1));
			int colonna = int.Parse (result[1].Substring(1));
			return new Vector2(riga,colonna);
		}
		return new Vector2();
	}
}
