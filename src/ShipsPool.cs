/*
 * Keeps ship objects for reuse in static lists, one list per ship type, each capped at
 * maxElementInList. storeShip files a ship under the first type check it passes, and destroys the
 * ship when that list is already full.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipsPool {

	private int istantiatedShips = 0;
	
	private int minElementInList = 10;
	private int maxElementInList = 15;

	public ShipsPool() {
		
		for (int i = 0 ; i < minElementInList ; i++) {
		}
		Debug.Log("Pool navi riempito");

	}
		
	/// <summary>
	/// The lists are static, so every ShipsPool instance shares them.
	/// </summary>
	private static List<GameObject> woodFishing = new List<GameObject>();
	private static List<GameObject>  woodExplorer = new List<GameObject>();
	private static List<GameObject> woodMerchant = new List<GameObject>();
	private static List<GameObject> woodVessel = new List<GameObject>();
	private static List<GameObject> woodGallion = new List<GameObject>();
	
	
	public void storeShip(GameObject shipToStoreObj) {
		// A ship that matches none of the five types is neither stored nor destroyed.
		Ship shipToStore = shipToStoreObj.GetComponent<Ship>();
		if (shipToStore is WoodFishingBoat) {
			if (woodFishing.Count < maxElementInList) 
				woodFishing.Add(shipToStoreObj);
			else Object.Destroy(shipToStoreObj);
			return;
		}	
		if (shipToStore is WoodExplorer) {
			if (woodExplorer.Count < maxElementInList) 
				woodExplorer.Add(shipToStoreObj);
			else Object.Destroy(shipToStoreObj);
			return;
		}
		if (shipToStore is WoodMerchant) {
			if (woodMerchant.Count < maxElementInList) 
				woodMerchant.Add(shipToStoreObj);
			else Object.Destroy(shipToStoreObj);
			return;
		}
		if (shipToStore is Vessel) {
			if (woodVessel.Count < maxElementInList) 
				woodVessel.Add(shipToStoreObj);
			else Object.Destroy(shipToStoreObj);
			return;
		}
		if (shipToStore is Gallion) {
			if (woodGallion.Count < maxElementInList) 
				woodGallion.Add(shipToStoreObj);
			else Object.Destroy(shipToStoreObj);
			return;
		}
	}
	
}
