/*
 * Cuts fixed rectangles out of the atlas assigned to gigaTexture and publishes each piece through
 * a static getter. Start runs one cutting method per piece. Each method reads a block of pixels
 * with GetPixels, copies it into a new Texture2D of the same size, uploads it with Apply and
 * stores it in a private static field. Because the fields are static, every caller of the getters
 * sees the latest cut from whichever instance ran Start last. Before any Start has run, the
 * getters return the blank textures built by the field initializers.
 */
using UnityEngine;

public class AtlasProvaManager : MonoBehaviour {

	public Texture2D gigaTexture; // atlas sorgente da cui vengono ritagliate le icone

	/// <summary>
	/// These initializers run when the class is first used, so each getter returns a non-null
	/// texture of the final size even before Start. The matching cut method later replaces the
	/// field with a new object, so a reference fetched before Start keeps pointing at the uncut
	/// texture.
	/// </summary>
	private static Texture2D creditsR= new Texture2D(400,100);
	private static Texture2D creditsL= new Texture2D(400,100);
	private static Texture2D newGameL= new Texture2D(400,100);
	private static Texture2D newGameR= new Texture2D(400,100);
	private static Texture2D loadGameL= new Texture2D(400,100);
	private static Texture2D loadGameR= new Texture2D(400,100);
	private static Texture2D exitGameR= new Texture2D(400,100);
	private static Texture2D exitGameL= new Texture2D(400,100);
	private static Texture2D scoresL= new Texture2D(400,100);
	private static Texture2D scoresR= new Texture2D(400,100);
	private static Texture2D optionsR= new Texture2D(400,100);
	private static Texture2D optionsL= new Texture2D(400,100);
	private static Texture2D gameOver= new Texture2D(400,100);
	private static Texture2D levelUp= new Texture2D(400,100);
	private static Texture2D water= new Texture2D(100,100);
	private static Texture2D back= new Texture2D(200,100);
	private static Texture2D exit= new Texture2D(200,100);
	private static Texture2D save= new Texture2D(200,100);
	private static Texture2D yes= new Texture2D(200,100);
	private static Texture2D no= new Texture2D(200,100);
	private static Texture2D empty= new Texture2D(200,100);
	private static Texture2D krakens= new Texture2D(200,100);
	private static Texture2D pause= new Texture2D(200,100);
	private static Texture2D play= new Texture2D(200,100);
	private static Texture2D grande= new Texture2D(640,480);
	private static Texture2D barraEnergia= new Texture2D(250,40);
	private static Texture2D barraEnergiaP= new Texture2D(250,40);
	
	/// <summary>
	/// Each getter returns the current field value, so callers get atlas content only if they fetch
	/// it after Start has run, and every caller shares the same texture object.
	/// </summary>
	public static Texture2D CreditsR(){
		return creditsR;}
	public static Texture2D CreditsL(){
		return creditsL;}
	public static Texture2D NewGameL(){
		return newGameL;}
	public static Texture2D NewGameR(){
		return newGameR;}
	public static Texture2D LoadGameL(){
		return loadGameL;}
	public static Texture2D LoadGameR(){
		return loadGameR;}
	public static Texture2D ExitGameR(){
		return exitGameR;}
	public static Texture2D ExitGameL(){
		return exitGameL;}
	public static Texture2D ScoresL(){
		return scoresL;}
	public static Texture2D ScoresR(){
		return scoresR;}
	public static Texture2D OptionsR(){
		return optionsR;}
	public static Texture2D OptionsL(){
		return optionsL;}
	public static Texture2D GameOver(){
		return gameOver;}
	public static Texture2D LevelUp(){
		return levelUp;}
	public static Texture2D Water(){
		return water;}
	public static Texture2D Back(){
		return back;}
	public static Texture2D Exit(){
		return exit;}
	public static Texture2D Save(){
		return save;}
	public static Texture2D Yes(){
		return yes;}
	public static Texture2D No(){
		return no;}
	public static Texture2D Empty(){
		return empty;}
	public static Texture2D Krakens(){
		return krakens;}
	public static Texture2D Pause(){
		return pause;}
	public static Texture2D Play(){
		return play;}
	public static Texture2D Grande(){
		return grande;}
	public static Texture2D BarraEnergia(){
		return barraEnergia;}
	public static Texture2D BarraEnergiaP(){
		return barraEnergiaP;}

	
	/**
	 * Crea una Texture 2D e con essa crea un'icona che viene salvata nella corrispondente variabile privata
	 * Ogni [procedura]getNomeDelleTexture2D crea un'icona
	 */ 
	void getCreditsRTexture () {
		
		// An unassigned gigaTexture makes GetPixels throw. Inside Start, that aborts the current
		// cutter and every one called after it.
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// Unity measures GetPixels from the bottom-left corner, so this reads columns 10–409 and
		// rows 1938–2037. The atlas must therefore be at least 2038 pixels tall and readable from
		// the CPU, or the call fails.
		Color[] pix = sourceImg.GetPixels(10, 1938, 400, 100);
		Texture2D destImage = new Texture2D(400, 100); // va caricata nel visualizzatore nella sezione static
		// SetPixels needs exactly width times height colors, here 400 × 100 = 40000, which matches
		// the block read above.
		destImage.SetPixels(pix);
		// Apply uploads the changed pixels to the GPU; without it the texture would render with
		// its initial contents.
		destImage.Apply();
		// Replaces the shared static reference, so CreditsR() returns this texture from now on.
		creditsR = destImage;
	}
	void getCreditsLTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// Columns in the large-button grid start at 10, 420, 830 and 1240: each 400-pixel piece
		// plus a 10-pixel gap gives a step of 410.
		Color[] pix = sourceImg.GetPixels(420, 1938, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		creditsL = destImage;
	}
	void getExitGameRTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(830, 1938, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		exitGameR = destImage;
	}
	void getExitGameLTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1240, 1938, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		exitGameL = destImage;
	}
	void getGameOverTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// Rows step down by 110 (100 pixels of height plus a 10-pixel gap): 1938, 1828, 1718, then
		// 1608.
		Color[] pix = sourceImg.GetPixels(10, 1828, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		gameOver = destImage;
	}
	void getLevelUpTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(420, 1828, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		levelUp = destImage;
	}
	void getLoadGameLTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(830, 1828, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		loadGameL = destImage;
	}
	void getLoadGameRTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1240, 1828, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		loadGameR = destImage;
	}
	void getNewGameRTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(10, 1718, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		newGameR = destImage;
	}
	void getNewGameLTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(420, 1718, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		newGameL = destImage;
	}
	void getOptionsRTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(830, 1718, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		optionsR = destImage;
	}
	void getOptionsLTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1240, 1718, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		optionsL = destImage;
	}
	void getScoresLTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(10, 1608, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		scoresL = destImage;
	}
	void getScoresRTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(420, 1608, 400, 100);
		Texture2D destImage = new Texture2D(400, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		scoresR = destImage;
	}
	void getWaterTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// The 1608 row mixes sizes. Water occupies x 830–929, back starts at 940 after a 10-pixel
		// gap, and the two 250-pixel bars and the blank piece follow with the same spacing.
		Color[] pix = sourceImg.GetPixels(830, 1608, 100, 100);
		Texture2D destImage = new Texture2D(100, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		water = destImage;
	}
	void getBackTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(940, 1608, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		back = destImage;
	}
	void getBarraTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// The bar is only 40 pixels high; rows 1668–1707 put it against the top edge of the
		// 1608–1707 row.
		Color[] pix = sourceImg.GetPixels(1150, 1668, 250, 40);
		Texture2D destImage = new Texture2D(250, 40);
		destImage.SetPixels(pix);
		destImage.Apply();
		barraEnergia = destImage;
	}
	void getBarraPTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1410, 1668, 250, 40);
		Texture2D destImage = new Texture2D(250, 40);
		destImage.SetPixels(pix);
		destImage.Apply();
		barraEnergiaP = destImage;
	}
	void getBlankTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// Starts at 1670 = 1410 + 250 + 10, right after the second bar.
		Color[] pix = sourceImg.GetPixels(1670, 1608, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		empty = destImage;
	}
	void getExitTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// The row starting at y 1498 holds the 200 × 100 pieces exit, pause, play, krakens, no and
		// save, at x 10, 870, 1080, 1290, 1500 and 1710.
		Color[] pix = sourceImg.GetPixels(10, 1498, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		exit = destImage;
	}
	void getGrandeTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// Spans x 220–859 and y 1118–1597. It fills the gap between exit (x 10–209) and pause
		// (from x 870), its top row lines up with theirs, and it reaches 380 rows further down.
		Color[] pix = sourceImg.GetPixels(220, 1118, 640, 480);
		Texture2D destImage = new Texture2D(640, 480);
		destImage.SetPixels(pix);
		destImage.Apply();
		grande = destImage;
	}
	void getPauseTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// Reads rows 1490–1589, eight rows lower than the other pieces of its row, which start at
		// 1498.
		Color[] pix = sourceImg.GetPixels(870, 1490, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		pause = destImage;
	}
	void getPlayTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1080, 1498, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		play = destImage;
	}
	void getKrakensTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1290, 1498, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		krakens = destImage;
	}
	void getNoTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1500, 1498, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		no = destImage;
	}
	void getSaveTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		Color[] pix = sourceImg.GetPixels(1710, 1498, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		save = destImage;
	}
	void getYesTexture () {
		Texture2D sourceImg=gigaTexture; //originale creata con Gimp
		
		// Sits under the large piece: rows 1008–1107 leave a 10-row gap below its bottom edge at
		// 1118.
		Color[] pix = sourceImg.GetPixels(10, 1008, 200, 100);
		Texture2D destImage = new Texture2D(200, 100);
		destImage.SetPixels(pix);
		destImage.Apply();
		yes = destImage;
	}
	
	
	
	/// <summary>
	/// Empty is cut twice with the same result.
	/// </summary>
	void Start () {
		// creo tutte le icone e le map riservandomi di cambiare visualizzazione nel barManager
		getNewGameLTexture();
		// Each cutter reads only gigaTexture and writes its own field. The order therefore matters
		// only for which cuts are skipped if one throws.
		getNewGameRTexture();
		getLoadGameLTexture();
		getLoadGameRTexture();
		getCreditsLTexture();
		getCreditsRTexture();
		getScoresLTexture();
		getScoresRTexture();
		getOptionsLTexture();
		getOptionsRTexture();
		getExitGameLTexture();
		getExitGameRTexture();
		getBarraTexture();
		getBarraPTexture();
		getBackTexture();
		getBlankTexture();
		getGrandeTexture();
		getSaveTexture();
		getExitTexture();
		getBlankTexture();
		getYesTexture();
		getNoTexture();
		getKrakensTexture();
		getLevelUpTexture();
		getGameOverTexture();
		getWaterTexture();
		getPauseTexture();
		getPlayTexture();
	}
	
	void Update () {
	
	}
}
