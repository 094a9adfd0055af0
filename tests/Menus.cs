/*
 * Opens the intro, menu, credits, instructions and scores scenes with Play.Fresh or Play.Load and
 * clicks their buttons through each scene's own camera, checking which scene is loaded afterwards
 * and what the score labels and saved records show. The older menu components are tested by
 * disabling the current one on the same object and adding the older one with its camera or skin.
 * The last test paints known pixels into the shared atlas texture and reads them back through the
 * icon accessors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1, 2, 17 to 20: the menus, and the older twins MenuClick, MenuGUI and BGUI in their place.
public class Menus
{
	[Fact]
	public void IntroOpensTheMenuAfterFourSecondsOrAClick()
	{
		Play.Fresh("intro");
		// The intro switches to the menu after about 4 s: it is still showing at 3.8 s and gone by
		// 4.1 s.
		Player.Run(3.8f);
		Assert.Equal("intro", Play.Scene);
		Player.Run(0.3f);
		Assert.Equal("menuColl", Play.Scene);
		Play.Load("intro");
		// Any click skips the intro at once.
		Player.Click(10, 10);
		Assert.Equal("menuColl", Play.Scene);
	}

	[Fact]
	public void MenuButtonsOpenTheirScenes()
	{
		// Each pair is a button and the scene it opens. Load Game leads to griglia while nothing
		// is saved, and to loadgame once SAVED is true.
		string[][] cases = {
			new[] { "BottoneNewGame", "griglia" }, new[] { "BottoneLoadGame", "griglia" },
			new[] { "BottoneHighScores", "scores" }, new[] { "BottoneCredits", "credits" },
			new[] { "BottoneInstructions", "instructions" } };
		foreach (string[] c in cases)
		{
			// A fresh start for each case clears SAVED again.
			Play.Fresh("menuColl");
			Play.Click(c[0], "MenuCamera");
			Assert.Equal(c[1], Play.Scene);
		}

		Play.Fresh("menuColl");
		PlayerPrefsX.SetBool("SAVED", true);
		Play.Click("BottoneLoadGame", "MenuCamera");
		Assert.Equal("loadgame", Play.Scene);

		Play.Load("menuColl");
		Play.Click("BottoneExitGame", "MenuCamera");
		// Exit is observed through Player.quitting, which Play.Load resets to false.
		Assert.True(Player.quitting);
	}

	[Fact]
	public void OlderMenusOpenTheirScenes()
	{
		Play.Fresh("menuColl");
		GameObject menu = GameObject.Find("MenuCliccabile");
		// Only one click handler may react, so the current one is disabled, and the credits button
		// is renamed to the name MenuClick looks for.
		menu.GetComponent<MenuCliccabile>().enabled = false;
		menu.AddComponent<MenuClick>().cameraMenu = GameObject.Find("MenuCamera").GetComponent<Camera>();
		GameObject.Find("BottoneCredits").name = "button_credits";
		Play.Click("button_credits", "MenuCamera");
		Assert.Equal("credits", Play.Scene);

		Play.Load("menuColl");
		GameObject.Find("MenuCliccabile").GetComponent<MenuCliccabile>().enabled = false;
		GameObject.Find("MenuCliccabile").AddComponent<MenuGUI>().skin = Scenes.Skin();
		Play.Frames(1);
		// With nothing saved, pressing LoadGame reports false, while HighScores reports true and
		// opens the scores scene.
		Assert.False(Player.Press("LoadGame"));
		Assert.True(Player.Press("HighScores"));
		Assert.Equal("scores", Play.Scene);

		Play.Load("credits");
		GameObject.Find("Back").GetComponent<Back>().enabled = false;
		GameObject.Find("Back").AddComponent<BGUI>().skin = Scenes.Skin();
		Play.Frames(1);
		Assert.True(Player.Press("Back"));
		Assert.Equal("menuColl", Play.Scene);
	}

	[Fact]
	public void CreditsGoBackToTheMenu()
	{
		Play.Fresh("credits");
		Play.Click("BottoneBack", "CreditsCamera");
		Assert.Equal("menuColl", Play.Scene);
	}

	[Fact]
	public void InstructionsTurnSevenPages()
	{
		Play.Fresh("instructions");
		BackInstructions book = GameObject.Find("BackInstructions").GetComponent<BackInstructions>();
		Assert.Null(GameObject.Find("BottonePrec"));
		// Six Next clicks from the first page reach page 6, the seventh and last, where Next
		// disappears, just as Prec is absent on the first page.
		for (int i = 0; i < 6; i++) Play.Click("BottoneNext", "InstructionsCamera");
		Assert.True(book.pagesVector[6].activeInHierarchy);
		Assert.Null(GameObject.Find("BottoneNext"));
		Play.Click("BottonePrec", "InstructionsCamera");
		Assert.True(book.pagesVector[5].activeInHierarchy);
		// Stepping back leaves exactly one page active.
		Assert.Equal(1, book.pagesVector.Count(p => p.activeInHierarchy));
		Assert.NotNull(GameObject.Find("BottoneNext"));
		Play.Click("BottoneBack", "InstructionsCamera");
		Assert.Equal("menuColl", Play.Scene);
	}

	[Fact]
	public void RecordsKeepTheBestOfRecordsAndLastScores()
	{
		Play.Fresh("menuColl");
		// Per index, the records keep the larger of RECORD and SCORE: {5,1,0,0,2,8,900} with
		// {3,4,1,0,0,8,60} gives {5,4,1,0,2,8,900}. A record time of 900 s shows as 30 days.
		PlayerPrefsX.SetIntArray("RECORD", new[] { 5, 1, 0, 0, 2, 8, 900 });
		PlayerPrefsX.SetIntArray("SCORE", new[] { 3, 4, 1, 0, 0, 8, 60 });
		Play.Load("scores");
		Assert.Equal("8", GameObject.Find("RecordTotal").GetComponent<TextMesh>().text);
		Assert.Equal("30 days", GameObject.Find("RecordTime").GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("ScoreTotal"));
		// Switch flips between the records page and the last-game page; only one page's labels
		// exist at a time.
		Play.Click("BottoneSwitch", "ScoresCamera");
		Assert.Equal("4", GameObject.Find("ScoreExplorer").GetComponent<TextMesh>().text);
		Assert.Null(GameObject.Find("RecordTotal"));
		Play.Click("BottoneSwitch", "ScoresCamera");
		Assert.NotNull(GameObject.Find("RecordTotal"));
		Play.Click("BottoneBack", "ScoresCamera");
		Assert.Equal("menuColl", Play.Scene);
		Assert.Equal(new[] { 5, 4, 1, 0, 2, 8, 900 }, PlayerPrefsX.GetIntArray("RECORD"));
	}

	[Fact]
	public void AtlasIconsAreCutFromTheAtlas()
	{
		Play.Fresh("intro");
		Player.Load("menuColl");
		Texture2D atlas = GameObject.Find("AtlasProvaManager").GetComponent<AtlasProvaManager>().gigaTexture;
		// The atlas is 2048 × 2048 and a pixel's index is row × 2048 + column. Red at row 1938,
		// column 10 is CreditsR's origin. Green at row 1608, column 830 is Water's origin. Blue at
		// row 1707, column 1869 is pixel (199, 99) of Empty, which therefore starts at column
		// 1670, row 1608.
		Color[] pixels = new Color[2048 * 2048];
		pixels[1938 * 2048 + 10] = Color.red;
		pixels[1608 * 2048 + 1670 + 99 * 2048 + 199] = Color.blue;
		pixels[1608 * 2048 + 830] = Color.green;
		atlas.SetPixels(pixels);
		Play.Frames(1);
		Assert.Equal(Color.red, AtlasProvaManager.CreditsR().GetPixels(0, 0, 1, 1)[0]);
		Assert.Equal(Color.blue, AtlasProvaManager.Empty().GetPixels(199, 99, 1, 1)[0]);
		Assert.Equal(Color.green, AtlasProvaManager.Water().GetPixels(0, 0, 1, 1)[0]);
		// The empty GUI style draws the same texture object that Empty returns.
		Assert.Same(AtlasProvaManager.Empty(), gTLK_Namespace.GetEmptyStyle().normal.background);
	}
}
