/*
 * A component that moves its object toward posizioneFinale once partenza is called, then snaps the
 * object onto the target and removes itself. Each frame, every axis that is still more than speed
 * away takes one step of speed units, and an axis already within range is set exactly. The pause
 * flag in gTheLittleKraken holds the steps.
 */
using UnityEngine;

public class MovimentoGraduale : MonoBehaviour {

	public int speed = 3;
	public Vector3 posizioneFinale;
	private bool startMovimento;
	/// <summary>
	/// Sign of the last step along x or z, -1 or +1, kept readable by other code.
	/// </summary>
	public int direzionex;
	public int direzionez;
	
	public void partenza() {
		startMovimento = true;
	}
	
	public void arrivo() {
		startMovimento = false;
		// Destroys only this component, not the game object, so a new movement needs a fresh
		// component.
		Destroy(this);
	}
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		if (startMovimento) {
			if (!isValoriNelloStessoRangeCompleto(this.gameObject.transform.position,posizioneFinale)) {
				if (!isValoriNelloStessoRange(this.gameObject.transform.position.x, posizioneFinale.x)) {
					sposta("x");
				} else {
					this.gameObject.transform.position = new Vector3(posizioneFinale.x,this.gameObject.transform.position.y,this.gameObject.transform.position.z);
				}
				
				if (!isValoriNelloStessoRange(this.gameObject.transform.position.y, posizioneFinale.y)) {
					sposta("y");
				} else {
					this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x,posizioneFinale.y,this.gameObject.transform.position.z);
				}
				
				
				if (!isValoriNelloStessoRange(this.gameObject.transform.position.z, posizioneFinale.z)) {
					sposta("z");
				} else {
					this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,posizioneFinale.z);
				}
			} else {
				this.gameObject.transform.position = posizioneFinale;
				arrivo();
			}

		}
	}
	
	private void sposta(string versore) {
		Transform trasformazione = this.gameObject.transform;
		float attualeX, attualeZ, nuovo;
		int direzione;
		Vector3 nuovaPosizione = new Vector3(0f,0f,0f);
		
		if ("x".Equals(versore)) {
			attualeX = trasformazione.position.x;
			nuovo = posizioneFinale.x;
			// Both casts truncate toward zero, so the quotient is the sign of the gap. sposta is
			// reached only when the truncated gap exceeds speed, so the divisor is never zero. For
			// example, going to 10 from 2.5 gives 7/7 = 1.
			direzione = (int)(nuovo-attualeX)/Mathf.Abs((int)(nuovo-attualeX));
			direzionex = direzione;
			attualeX = this.gameObject.transform.position.x + (direzione*speed);
			nuovaPosizione = new Vector3(attualeX, trasformazione.position.y,trasformazione.position.z);
		}
		
		if ("y".Equals(versore)) {
			attualeX = trasformazione.position.y;
			nuovo = posizioneFinale.y;
			direzione = (int)(nuovo-attualeX)/Mathf.Abs((int)(nuovo-attualeX));
			attualeX = this.gameObject.transform.position.y + (direzione*speed);
			nuovaPosizione = new Vector3(trasformazione.position.x, attualeX,trasformazione.position.z);
		}
		
		if ("z".Equals(versore)) {
			attualeZ = trasformazione.position.z;
			nuovo = posizioneFinale.z;
			direzione = (int)(nuovo-attualeZ)/Mathf.Abs((int)(nuovo-attualeZ));
			direzionez = direzione;
			attualeZ = this.gameObject.transform.position.z + (direzione*speed);
			nuovaPosizione = new Vector3(trasformazione.position.x,trasformazione.position.y,attualeZ);
		}
		
		if ("x".Equals(versore) || "y".Equals(versore) || "z".Equals(versore)) {
			if (!gTheLittleKraken.getIsPaused()) {
				// Lerp clamps its factor to 1, so this jumps straight to nuovaPosizione. While the
				// game is paused the step is skipped, because Update keeps running when timeScale
				// is 0.
				this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position,nuovaPosizione,5000);
			}
		}
		
	}
	
	private bool isValoriNelloStessoRange(float value1, float value2) {
		// The gap is truncated before the comparison, so with speed 3 a gap of 3.9 counts as in
		// range.
		if ((int)Mathf.Abs(value1-value2) > speed) {
			return false;
		}
		return true;
	}
	
	private bool isValoriNelloStessoRangeCompleto(Vector3 value1, Vector3 value2) {
		bool result = true;
		if ((int)Mathf.Abs(value1.x-value2.x) > speed) {
			result = false;
		}
		
		if ((int)Mathf.Abs(value1.y-value2.y) > speed) {
			result = false;
		}
		
		if ((int)Mathf.Abs(value1.z-value2.z) > speed) {
			result = false;
		}
		
		return result;
	}
	
}
