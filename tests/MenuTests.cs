/*
 * Drives the menu, prologue, settings, purchase, ad and movie scenes through GameTest's Play,
 * which sends each typed command to Program and returns what it printed along with a status line.
 * Each test checks the printed text, the loaded Level, the PlayerPrefs keys the game writes (Game,
 * RoomNow, Language, Sound, ADS) and which named objects GameObject.Find still returns. Purchases
 * fail until a test calls OnePF.OpenIAB.AnswerPaidInTests(true), because the GameTest constructor
 * sets the answer to unpaid.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void NewGameEmptiesTheRoomAndOpensThePrologue()
	{
		// New Game is expected to play the click at full volume, load level 1, set Game to
		// "NewGame" and clear RoomNow.
		Assert.Contains("sound click volume 1", Play("Menu/NewGame"));
		Assert.Equal(1, Level);
		Assert.Equal("NewGame", PlayerPrefs.GetString("Game"));
		Assert.Equal("", PlayerPrefs.GetString("RoomNow"));
	}

	[Fact]
	public void EachPrologueTapShowsTheNextPictureAndTheThirdStartsTheGame()
	{
		Play("Menu/NewGame", "Prologue/ClickPicture");
		// After the first tap, only Picture2 is still found by name; Live is false for a picture
		// that GameObject.Find does not return.
		Assert.Equal(new[] { false, true, false }, new[] { "Picture1", "Picture2", "Picture3" }.Select(Live));
		Play("Prologue/ClickPicture");
		Assert.Equal(new[] { false, false, true }, new[] { "Picture1", "Picture2", "Picture3" }.Select(Live));
		// The third tap and a short wait are expected to reach level 2 with no room, background
		// T1, an empty hand and an empty inventory. Replace strips the \r characters so the "\n"
		// match holds whatever the platform's newline is.
		Assert.Contains("level 2 | room - | background T1 | hand - | inventory:\n", Play("Prologue/ClickPicture", "wait 0.1").Replace("\r", ""));
	}

	[Fact]
	public void ContinueNeedsTheSaveAndItsFlag()
	{
		// With a fresh data folder there is no save yet, so Continue must leave the menu at level
		// 0.
		Play("Menu/Continue");
		Assert.Equal(0, Level);
		NewGame();
		// Taking the axe and walking into K1 gives the save something to restore: room K1, its
		// background and the axe.
		Play("Топор/ItemClick", "Main Camera/DoorT1_K1");
		ToMenuAndContinue();
		Assert.Equal(2, Level);
		Assert.Equal("K1", Room.RoomNow);
		Assert.Equal("K1", Room.BackGround.GetComponent<Image>().sprite.name);
		Assert.Equal(new[] { "Топор" }, Held);
	}

	[Fact]
	public void SettingSwitchesTheSettingsAndTheMainPanel()
	{
		// Setting is a toggle: the first press shows Settings and hides All, and the second press
		// shows All again.
		Play("Menu/Setting");
		Assert.True(Live("Settings") && !Live("All"));
		Play("Menu/Setting");
		Assert.True(!Live("Settings") && Live("All"));
	}

	[Fact]
	public void LanguageButtonsShowTheChosenLanguage()
	{
		// The button is looked up once, so both languages are read from the same object's Image
		// and Button sprites.
		var button = GameObject.Find("Continue");
		Play("Menu/Language 0");
		Assert.Equal("Russian", PlayerPrefs.GetString("Language"));
		Assert.Equal("Continue ru", button.GetComponent<Image>().sprite.name);
		Assert.Equal("Continue ru light", button.GetComponent<Button>().spriteState.pressedSprite.name);
		Play("Menu/Language 1");
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
		Assert.Equal("Continue en light", button.GetComponent<Button>().spriteState.pressedSprite.name);
	}

	[Fact]
	public void SoundOffSilencesTheSourcesAndTheClicksAndOutlivesTheProgram()
	{
		// The click for these presses is still played at volume 1. Only after Sound is turned off
		// does the next Setting click play at volume 0.
		var printed = Play("Menu/Setting", "Menu/Sound");
		Assert.Contains("sound click volume 1", printed);
		Assert.Equal("off", PlayerPrefs.GetString("Sound"));
		Assert.False(GameObject.Find("Menu").GetComponent<AudioSource>().enabled);
		Assert.Equal("SoundOn", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
		Assert.Contains("sound click volume 0", Play("Menu/Setting"));

		// Program.Start runs again on the same PlayerPrefs, so the menu source staying disabled
		// shows that the "off" value outlives a restart.
		Program.Start();
		Assert.False(GameObject.Find("Menu").GetComponent<AudioSource>().enabled);
		Play("Menu/Setting", "Menu/Sound");
		Assert.Equal("on", PlayerPrefs.GetString("Sound"));
		Assert.True(GameObject.Find("Menu").GetComponent<AudioSource>().enabled);
		Assert.Equal("SoundOff", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void CommunityButtonsOpenTheirPages()
	{
		Assert.Contains("page http://community.example/vk-group", Play("Menu/VK"));
		Assert.Contains("page https://community.example/facebook-group/", Play("Menu/FB"));
	}

	[Fact]
	public void NoAdsIsBoughtOnlyWhenPaidAndThenNoAdShows()
	{
		// The constructor answered purchases as unpaid, so buying fails with the product id
		// printed and ADS stays empty.
		var unpaid = Play("Menu/Setting", "NoAds/ClickADSOff");
		Assert.Contains("Purchase failed: unpaid: no_ads", unpaid);
		Assert.Equal("", PlayerPrefs.GetString("ADS"));

		// Once purchases are paid, "off" is stored and the menu's AdvertiseServise is disabled.
		// After that, neither a door (which would show an interstitial) nor hideBanner prints any
		// "ad:" line.
		OnePF.OpenIAB.AnswerPaidInTests(true);
		var paid = Play("NoAds/ClickADSOff");
		Assert.Equal("off", PlayerPrefs.GetString("ADS"));
		Assert.False(GameObject.Find("Menu").GetComponent<AdvertiseServise>().enabled);
		Assert.DoesNotContain("page", paid);
		Play("Menu/Setting");
		NewGame();
		Assert.DoesNotContain("ad:", Play("Main Camera/DoorT1_K1", "Main Camera/hideBanner"));
	}

	[Fact]
	public void HintOpensItsPageOnlyWhenPaid()
	{
		// An unpaid hint purchase prints the failure and opens no page. A paid one opens the video
		// page and leaves the ADS flag alone.
		var unpaid = Play("Hint/ClickBayTip");
		Assert.Contains("Purchase failed: unpaid: buy_hint", unpaid);
		Assert.DoesNotContain("page", unpaid);

		OnePF.OpenIAB.AnswerPaidInTests(true);
		Assert.Contains("page https://video.example/hint", Play("Hint/ClickBayTip"));
		Assert.Equal("", PlayerPrefs.GetString("ADS"));
	}

	[Fact]
	public void AdsShowTheBannerAndAnInterstitialWithTheNextCached()
	{
		// The wait is played separately so the banner's lines can be checked apart from the
		// prologue's output.
		Play("Menu/NewGame", "Prologue/ClickPicture", "Prologue/ClickPicture", "Prologue/ClickPicture");
		Assert.Contains("ad: banner at the bottom\nBanner loaded\nBanner opened", Play("wait 0.1").Replace("\r", ""));
		// A door tap is expected to show one interstitial, cache the next one, and then open and
		// close it.
		Assert.Contains("ad: interstitial\nad: interstitial cached\nInterstitial opened\nInterstitial closed", Play("Main Camera/DoorT1_K1").Replace("\r", ""));
		Assert.Contains("ad: banner hidden", Play("Main Camera/hideBanner"));
	}

	[Fact]
	public void MoviePlaysUnlessItsNameIsEmptyThenLoadsItsLevel()
	{
		// Level 3 plays movie 2.mp4 and then loads level 2. Level 5 prints no movie and still ends
		// on level 2.
		EngineHost.LoadLevel(3);
		Assert.Contains("movie 2.mp4", Play("wait 0.1"));
		Assert.Equal(2, Level);
		EngineHost.LoadLevel(5);
		Assert.DoesNotContain("movie", Play("wait 0.1"));
		Assert.Equal(2, Level);
	}

	[Fact]
	public void BackMenuSavesThenLoadingOpensTheMenu()
	{
		NewGame();
		// BackMenu is expected to go to "LoadingScene" (Level is an object, so it holds a string
		// here and a number elsewhere), write SaveItem.xml and set Game to "Continue". A further
		// wait then moves on to the menu at level 0.
		Play("Main Camera/BackMenu");
		Assert.Equal("LoadingScene", Level);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveItem.xml")));
		Assert.Equal("Continue", PlayerPrefs.GetString("Game"));
		Play("wait 0.1");
		Assert.Equal(0, Level);
	}
}
