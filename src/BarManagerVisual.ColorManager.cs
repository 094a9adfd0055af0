using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class BarManagerVisual : MonoBehaviour {
	
 	/// <summary>
 	/// Gives each kraken a creation number and a colour kept until DeAssignColor; a freed colour
 	/// goes back to the pool for reuse.
 	/// </summary>
 	private class ColorManager 
	{
		/***
		* Questa classe componente "random color mono istanza"
		* sa fornire un colore random tra quelli contenuti in lista
		* la prima volta che viene interrogata sul colore per il Kraken identificato dal
		* suo gameObject.
		* La seconda volta che viene interrogata sul colore per il gameObject Kraken ritornera'
		* il medesimo colore (meccanismo basato su tableKrakColor)
		***/
		
		HashSet<Color> colorSet= new HashSet<Color>();
		Hashtable tableKrakNumCreation= new Hashtable();
		Hashtable tableKrakColor= new Hashtable();
		
		
		/// <summary>
		/// Static, so creation numbers keep rising across every ColorManager and scene; a kraken's
		/// first number is 1, never 0.
		/// </summary>
		static int count= 0; 
		int AssignCode(GameObject kraken) {
			// Assegna il numero di creazione al kraken.
			if(!tableKrakNumCreation.ContainsKey(kraken)) {
				// Assegno un nuovo numero di creazione
				count++;
				tableKrakNumCreation.Add(kraken, count);
				return count;
			} else {
				// il kraken ha gia' il suo numero di creazione assegnatogli
				return (int)tableKrakNumCreation[kraken];
			}
		}
		/// <summary>
		/// Returns 0 for an unknown kraken, so unknown ones sort before all numbered ones.
		/// </summary>
		public int GetCodeAssigned(GameObject kraken) {
			// Ritorna il numero di creazione del kraken passato come parametro
			// Se non ce l'ha gia' assegnato, ritorna zero
			if (tableKrakNumCreation.ContainsKey(kraken)){
				//Il kraken ha gia' il suo numero di creazione assegnatogli
				return (int)tableKrakNumCreation[kraken];
			} else {
				// il kraken non ha il suo numero di creazione assegnatogli
				return 0;
			}
			
		}

		/*
		 * Assegna un colore "non ancora" assegnato (oltre quelli che sono correntemente in uso).
		 */ 
		public Color AssignColor(GameObject kraken) {
			
			// Called even when a colour already exists, so every kraken asking for a colour also
			// gets a creation number.
			AssignCode(kraken);
			
			if (!tableKrakColor.ContainsKey(kraken)) {
				Color colore= GetColor();
				// With five colours in use, GetColor yields gray; IsCorrect then blocks its
				// removal, so further krakens share gray.
				RemoveColor(colore);
				tableKrakColor.Add(kraken,colore);
				return colore;
			}
			else {
				return (Color)tableKrakColor[kraken];
			}
		}
		
		/*
		 * Libera il colore assegnato (reso disponibile per lo scheduling futuro).
		 */ 
        public void DeAssignColor(GameObject kraken) {
			if(tableKrakColor.ContainsKey(kraken)){
				Color key= (Color)tableKrakColor[kraken];
				tableKrakColor.Remove(kraken);
				// Gray is never returned to the pool because AddColor filters it.
				AddColor(key);
			}
			
		}
		

        /**
		 * ritorna la tonalita' corrispondente al colore
		 * se non trova un colore corrispondente ritorna 5
		 */
		int GetColorId(Color color) {
			// The index selects a sprite, so colorSpriteVector needs 6 entries; gray maps to 5.
			if(color==Color.red) return 0;
			if(color==Color.blue) return 1;
			if(color==Color.green) return 2;
			if(color==Color.yellow) return 3;
			if(color==Color.white) return 4;
			return 5;
		}
		   
		
		private void InitializeSet() {
			colorSet.Add(Color.red);
			colorSet.Add(Color.blue);
			colorSet.Add(Color.green);
			colorSet.Add(Color.yellow);
			colorSet.Add(Color.white);
		}


		private bool IsCorrect(Color color) {
			if(color==Color.red || color==Color.blue || color==Color.green || color==Color.yellow || color==Color.white) return true;
			return false;
		}
	private void RemoveColor(Color color) {
			if(IsCorrect(color)) colorSet.Remove(color);
		}
		private void AddColor(Color color) {
			if(IsCorrect(color)) colorSet.Add(color);
		}
		
		private bool ExistColorInSet() {
			if(colorSet.Count!=0) return true;
			return false;
		}
		
		private Color GetColor() {
			if(ExistColorInSet()) {
				// HashSet order is unspecified, so which free colour is picked is not fixed.
				foreach(Color elem in colorSet)
					return elem;
			}
			return Color.gray; // default
		}
		
		public ColorManager() {
			InitializeSet();
		}
	}
}
