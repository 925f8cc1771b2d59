/*
 * Drives the game through Program.Do with the same command lines the console takes, then checks
 * shown objects, UI text, saved prefs and the printed lines for sounds, ad calls, billing and
 * URLs. The constructor gives each test a fresh start: Engine.Reset wipes objects and timers, the
 * prefs move to one temp file that is then emptied, console output goes into a buffer, and Boot
 * loads the splash scene. Because the engine, PlayerPrefs and Console are static and shared, the
 * assembly attribute turns off parallel runs. Play and Park are the common route into a level and
 * out of it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>One test a job of shared/JOBS.md, then the rules they rest on, each run from a fresh start.</summary>
public class JobTests
{
	readonly StringWriter output = new StringWriter ();
	string Out => output.ToString ();

	public JobTests ()
	{
		Engine.Reset ();
		// Every test uses the same file, so DeleteAll below clears whatever an earlier test saved.
		PlayerPrefs.file = Path.Combine (Path.GetTempPath (), "truck-parking-tests.txt");
		PlayerPrefs.DeleteAll ();
		// Redirected before Boot, so lines printed while the splash scene loads are in Out as
		// well.
		Console.SetOut (output);
		Program.Boot ();
	}

	static void Do (params string[] lines) { foreach (var l in lines) Program.Do (l); }
	/// <summary>
	/// Find sees only objects active in the hierarchy, so On means shown, and Get throws
	/// NullReferenceException for a hidden object.
	/// </summary>
	static bool On (string name) => GameObject.Find (name) != null;
	static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	static string Text (string name) => Get<Text> (name).text;
	static int Pref (string key) => PlayerPrefs.GetInt (key);
	static Transform Truck => GameObject.FindGameObjectWithTag ("Player").transform;
	/// <summary>
	/// Counts occurrences of part: splitting "a x b x" on "x" gives three pieces, so two.
	/// </summary>
	static int Count (string all, string part) => all.Split (part).Length - 1;

	/// <summary>
	/// Unlocks level index level under key "Level" + (level + 1), so Play(9) sets Level10, then
	/// clicks from splash or menu through to the level. Each click is one frame, and these clicks
	/// are expected to finish their scene load within it, so the next click finds the new scene.
	/// </summary>
	static void Play (int level = 0)
	{
		PlayerPrefs.SetInt ("Level" + (level + 1), 1);
		if (Application.loadedLevel == 0) Do ("click SplashScene.LaunchGame");
		Do ("click MainMenu.PlayBtn", "click LevelSelect.whenButtonClicked " + level, "click LevelSelect.PlayLevel");
	}

	/// <summary>
	/// Steps frame by frame until the timer shows secondsLeft or less, then puts the truck on the
	/// level's End and waits 2.5 s; StarBandsAndTheLastLevel uses secondsLeft to pick the star
	/// band.
	/// </summary>
	static void Park (int secondsLeft)
	{
		while (int.Parse (Text ("Timer")) > secondsLeft) Engine.Frame ();
		Do ("drive End", "wait 2.5");
	}

	/// <summary>
	/// Loading scene 0 a second time must leave the first Gm alive and add no second one.
	/// </summary>
	[Fact]
	public void Launch ()
	{
		var gm = GameObject.Find ("Gm");
		Do ("click SplashScene.LaunchGame");
		Assert.Equal (1, Application.loadedLevel);
		Application.LoadLevel (0);
		Engine.Frame ();
		Assert.True (gm);
		Assert.Single (Engine.objects, g => g.name == "Gm");
	}

	/// <summary>
	/// After boot every saved key but isFirstTime holds 0, with Level10, Rev4 and coinOneTous among
	/// them; reloading scene 0 must then leave Level3 at 1.
	/// </summary>
	[Fact]
	public void FirstLaunchResetsOnce ()
	{
		Assert.True (PlayerPrefs.HasKey ("Level10") && PlayerPrefs.HasKey ("Rev4") && PlayerPrefs.HasKey ("coinOneTous"));
		Assert.Equal (0, PlayerPrefs.All.Where (p => p.Key != "isFirstTime").Sum (p => p.Value));
		PlayerPrefs.SetInt ("Level3", 1);
		Application.LoadLevel (0);
		Engine.Frame ();
		Assert.Equal (1, Pref ("Level3"));
	}

	/// <summary>
	/// Time and audio are stopped beforehand so the test shows launching the menu restores them;
	/// the three ad lines must come in this order.
	/// </summary>
	[Fact]
	public void MenuOpens ()
	{
		Time.timeScale = 0;
		AudioListener.pause = true;
		Do ("click SplashScene.LaunchGame");
		Assert.Equal ((1f, false, 60, 1), (Time.timeScale, AudioListener.pause, Application.targetFrameRate, Pref ("RateUs")));
		Assert.Contains ("Ad: banner shown\nAd: ShowAd 0\nAd: LogScreen MainMenu", Out);
	}

	[Fact]
	public void PlayOpensLevelSelect ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.PlayBtn");
		Assert.Equal (2, Application.loadedLevel);
	}

	/// <summary>
	/// RateUsBtn sets isRate to 1 and opens the store page; RateLater puts it back to 0.
	/// </summary>
	[Fact]
	public void Rate ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.Rate", "click MainMenu.RateUsBtn");
		Assert.True (On ("RateUs"));
		Assert.Equal (1, Pref ("isRate"));
		Assert.Contains ("Open URL: http://play.google.com/store/apps/details?id=", Out);
		Do ("click MainMenu.RateLater");
		Assert.Equal (0, Pref ("isRate"));
	}

	/// <summary>
	/// The subject must use %20 for spaces: no "+" may appear anywhere in the output.
	/// </summary>
	[Fact]
	public void Feedback ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.SendMail");
		Assert.Equal (1, Pref ("isRate"));
		Assert.Contains ("Open URL: mailto:" + ConsoliAds.Instance.supportEmail + "?subject=Feedback%3A%20%7C%20", Out);
		Assert.DoesNotContain ("+", Out);
	}

	[Fact]
	public void MoreGames ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.MoreFunBtn");
		Assert.Contains ("Open URL: " + ConsoliAds.Instance.MoreFunURL (), Out);
	}

	[Fact]
	public void LeaveMenu ()
	{
		Do ("click SplashScene.LaunchGame", "back");
		Assert.True (On ("ExitDialog"));
		Do ("click MainMenu.Exit");
		Assert.True (Engine.quit);
	}

	/// <summary>
	/// Pref keys count from 1 and button objects from 0: VideoButton3 = 1 gives object VideoButton2
	/// full alpha while VideoButton1 stays at 0.3.
	/// </summary>
	[Fact]
	public void StoreOpens ()
	{
		PlayerPrefs.SetInt ("Coins", 70);
		PlayerPrefs.SetInt ("VideoButton3", 1);
		Do ("click SplashScene.LaunchGame", "click MainMenu.Store");
		Assert.Equal ("70", Text ("StoreCoins"));
		Assert.Contains ("Ad: ShowAd 3", Out);
		Assert.Equal ((1f, 0.3f), (Get<Image> ("VideoButton2").color.a, Get<Image> ("VideoButton1").color.a));
		Do ("click Store.PurchaseCoins");
		Assert.True (On ("CoinPurchase") && !On ("RewardedVideos"));
		Do ("click Store.RewardVideos");
		Assert.True (!On ("CoinPurchase") && On ("RewardedVideos"));
		PlayerPrefs.SetInt ("Coins", 90);
		Do ("click Store.UpdateScore");
		Assert.Equal ("90", Text ("StoreCoins"));
		Do ("click Store.closeDialogue");
		Assert.False (On ("Store"));
	}

	/// <summary>
	/// The ad class completes index 6 at once, so button 0 pays 50 coins in the same frame; 1.5 s
	/// later the reward dialog has closed, and button 1 marks pref VideoButton2.
	/// </summary>
	[Fact]
	public void RewardedVideo ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.Store", "click Store.btnmethoid 0");
		Assert.Contains ("Ad: ShowAd 6", Out);
		Assert.Equal ((50, "50"), (Pref ("Coins"), Text ("GiveCoinText")));
		Do ("wait 1.5", "click Store.btnmethoid 1");
		Assert.False (On ("RewardCoins"));
		Assert.Equal ((1f, 1), (Get<Image> ("VideoButton1").color.a, Pref ("VideoButton2")));
	}

	/// <summary>
	/// Both purchases reach billing and come back unpaid: two "not paid" lines and no coins or ad
	/// removal.
	/// </summary>
	[Fact]
	public void BuyRemoveAdsRestoreAnswerUnpaid ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.Store", "click Store.purchase 0", "click Store.RemoveAdsUp", "click Store.RestorePurchases");
		Assert.Equal (2, Count (Out, "not paid"));
		Assert.Contains ("Billing: restored nothing", Out);
		Assert.Equal ((0, 0), (Pref ("Coins"), Pref ("RemoveAds")));
	}

	/// <summary>
	/// Level keys count from 1 and star keys from 0: Level3 unlocks the third button (Locker3
	/// hidden, LevelImage3 shown), and LevelStar2 = 2 gives that image the Stars2 sprite. Level1
	/// counts as unlocked with no pref set.
	/// </summary>
	[Fact]
	public void LevelSelectOpens ()
	{
		PlayerPrefs.SetInt ("Coins", 40);
		PlayerPrefs.SetInt ("Level3", 1);
		PlayerPrefs.SetInt ("LevelStar2", 2);
		Do ("click SplashScene.LaunchGame", "click MainMenu.PlayBtn");
		Assert.Equal ((1, "40"), (Pref ("Level1"), Text ("Coins")));
		Assert.True (!On ("Locker3") && On ("Locker4") && On ("LevelImage3") && !On ("LevelImage4"));
		Assert.Equal ("Stars2", Get<Image> ("LevelImage3").sprite.name);
		Assert.Contains ("Ad: ShowAd 1\nAd: LogScreen LevelSelection", Out);
	}

	/// <summary>
	/// Choosing index 1 moves the glow onto LevelButton2 at x 100; playing it loads scene 3 with Gm
	/// level 1 and Level2 shown.
	/// </summary>
	[Fact]
	public void ChooseAndPlay ()
	{
		PlayerPrefs.SetInt ("Level2", 1);
		Do ("click SplashScene.LaunchGame", "click MainMenu.PlayBtn", "click LevelSelect.whenButtonClicked 1");
		Assert.Equal (Get<Transform> ("LevelButton2").position, Get<Transform> ("Glow").position);
		Do ("click LevelSelect.PlayLevel");
		Assert.Contains ("Sound: Next\nScene 3 loaded", Out);
		Assert.True (Gm.G_instance.level == 1 && On ("Level2"));
	}

	/// <summary>
	/// Index 2 costs 200 (LockedLevelCoins[2]), so 250 leaves 50. Index 3 costs 300, more than 50,
	/// so nothing is spent or unlocked.
	/// </summary>
	[Fact]
	public void UnlockWithEnoughCoinsOrTooFew ()
	{
		PlayerPrefs.SetInt ("Coins", 250);
		Do ("click SplashScene.LaunchGame", "click MainMenu.PlayBtn", "click LevelSelect.whenButtonClicked 2");
		Assert.Equal ("200", Text ("LockedPrice"));
		Do ("click LevelSelect.Unlock");
		Assert.Equal ((50, 1), (Pref ("Coins"), Pref ("Level3")));
		Assert.True (!On ("Locker3") && On ("LevelImage3") && !On ("LockedDialogue"));
		Do ("click LevelSelect.whenButtonClicked 3", "click LevelSelect.Unlock");
		Assert.True (On ("NotEnoughCoins") && On ("Locker4") && Pref ("Coins") == 50);
		Assert.Contains ("Sound: NoCoinSound", Out);
		Do ("wait 1", "click LevelSelect.CloseUnlock");
		Assert.True (!On ("NotEnoughCoins") && !On ("LockedDialogue"));
	}

	[Fact]
	public void LeaveLevelSelect ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.PlayBtn", "click LevelSelect.BackBtn");
		Assert.Equal (1, Application.loadedLevel);
		Do ("click MainMenu.PlayBtn", "back");
		Assert.Equal (1, Application.loadedLevel);
		Do ("click MainMenu.PlayBtn", "click LevelSelect.GameQuit");
		Assert.True (Engine.quit);
	}

	/// <summary>
	/// SelectedTruck 1 picks Truck2, and level index 2 has 70 s. With Truck1 hidden, Find("Arrow")
	/// returns Truck2's arrow, whose yaw must point at the destination within a degree after 0.1 s.
	/// </summary>
	[Fact]
	public void LevelStart ()
	{
		PlayerPrefs.SetInt ("Level3", 1);
		Do ("click SplashScene.LaunchGame", "click MainMenu.PlayBtn", "click LevelSelect.whenButtonClicked 2");
		Gm.G_instance.SelectedTruck = 1;
		Do ("click LevelSelect.PlayLevel");
		Assert.Contains ("Ad: banner hidden", Out);
		Assert.True (On ("Truck2") && !On ("Truck1") && On ("Level3") && !On ("Level1"));
		Assert.Equal ("70", Text ("Timer"));
		Assert.Equal (Get<Transform> ("End").position, Get<Transform> ("Destination").position);
		Assert.Equal (Get<Transform> ("Start").position, Truck.position);
		Assert.Same (Truck, Get<RCCCarCamera> ("RCCCamera").playerCar);
		Assert.Equal (3, Get<DistanceChecker> ("DistanceManager").Animals.Length);
		Do ("wait 0.1");
		var arrow = Get<Transform> ("Arrow");
		var toward = Get<Transform> ("Destination").position - arrow.position;
		Assert.Equal (Math.Atan2 (toward.x, toward.z) * 180 / Math.PI, arrow.eulerAngles.y, 1.0);
	}

	/// <summary>
	/// At 0 the truck freezes at once but LevelFailed shows only later; 5.2 s on, the extra-life
	/// offer is gone, and the fail sound has played just once.
	/// </summary>
	[Fact]
	public void CountdownAndTimeOut ()
	{
		Play ();
		Do ("wait 1");
		var left = int.Parse (Text ("Timer"));
		Do ("wait 1");
		Assert.Equal (left - 1, int.Parse (Text ("Timer")));
		Do ($"wait {left}.5");
		Assert.Equal ("0", Text ("Timer"));
		Assert.True (Truck.GetComponent<Rigidbody> ().isKinematic && !On ("LevelFailed"));
		Do ("wait 1.5");
		Assert.True (On ("LevelFailed") && AudioListener.pause);
		Assert.Contains ("Sound: LevelFailedSFX\nAd: ShowAd 4", Out);
		Do ("wait 5.2");
		Assert.False (On ("ExtraLife"));
		Assert.Equal (1, Count (Out, "LevelFailedSFX"));
	}

	/// <summary>
	/// Level 1 has 60 s. Leaving the area empties and hides the bar; one second back in fills it
	/// half way, and after another second the level is complete with the timer stopped: 3 stars,
	/// 150 coins and Level2 unlocked, with stars appearing one after another.
	/// </summary>
	[Fact]
	public void ParkingCompletesTheLevel ()
	{
		Play ();
		// An animal in the area neither stops the timer nor fills the bar.
		Get<Transform> ("Cow").position = Get<Transform> ("Destination").position;
		Do ("wait 1");
		Assert.Equal (("58", false), (Text ("Timer"), On ("ProgressSlider")));
		Do ("drive End", "wait 0.5");
		var slider = Get<Slider> ("ProgressSlider");
		Do ("drive 0 0");
		Assert.True (!On ("ProgressSlider") && slider.value == 0);
		Do ("drive End", "wait 1");
		var left = Text ("Timer");
		Assert.Equal (0.5f, slider.value, 0.02f);
		Do ("wait 1");
		Assert.Equal (left, Text ("Timer"));
		Assert.Equal ((3, 150, 1, "150"), (Pref ("LevelStar0"), Pref ("Coins"), Pref ("Level2"), Text ("EarnedCoins")));
		Assert.True (On ("LevelComplete") && On ("Star1") && !On ("Star2") && !On ("Background-SFX") && On ("NextButton"));
		Assert.Contains ("Sound: LevelCompleteSFX\nAd: ShowAd 3\nSound: Pop1", Out);
		Do ("wait 0.9");
		Assert.True (On ("Star2") && !On ("Star3"));
	}

	/// <summary>
	/// The cow must leave x = 10 within 800 frames (16 s); a sheep put inside the barn turns round
	/// by about 180 degrees within one frame.
	/// </summary>
	[Fact]
	public void AnimalsWander ()
	{
		Play ();
		var cow = Get<Transform> ("Cow");
		Assert.Contains (Enumerable.Range (0, 800), i => { Engine.Frame (); return cow.position.x != 10; });
		var sheep = Get<Transform> ("Sheep");
		var heading = sheep.eulerAngles.y;
		sheep.position = Get<Transform> ("Barn").position;
		Do ("wait 0.02");
		Assert.Equal (180, Math.Abs (sheep.eulerAngles.y - heading), 1.0);
	}

	/// <summary>
	/// The truck stands at the origin: the cow, 10 away, and the sheep, about 11.2 away (square
	/// root of 10² + 5²), run at speed 4, while the goat, moved 16 away, is past the limit of 15.
	/// Without the horn they stop within 3.1 s.
	/// </summary>
	[Fact]
	public void Horn ()
	{
		Play ();
		var goat = Get<Animal> ("Goat");
		goat.transform.position = new Vector3 (0, 0, -16);
		Do ("click LevelManager.HornDown", "wait 1");
		var cow = Get<Animal> ("Cow");
		Assert.True (cow.isRunning && cow.Speed == 4 && Get<Animal> ("Sheep").isRunning && !goat.isRunning);
		Do ("click LevelManager.HornUp", "wait 3.1");
		Assert.False (cow.isRunning);
	}

	/// <summary>
	/// "drive Animal" lands on the cow, the first Animal object built; it stops with its death clip
	/// and the fail sound, and 1.5 s later it is destroyed and LevelFailed shows.
	/// </summary>
	[Fact]
	public void HittingAnAnimal ()
	{
		Play ();
		var cow = Get<Animal> ("Cow");
		Do ("drive Animal");
		Assert.Equal ((0f, "Death"), (cow.movement, cow.GetComponent<Animation> ().clip));
		Assert.Contains ("Sound: LevelFailedSFX", Out);
		Do ("click LevelManager.HornDown", "wait 1.5", "drive 0 0");
		Assert.True (On ("LevelFailed") && cow == null);
		Do ("wait 1");
		Assert.True (Get<Animal> ("Sheep").isRunning);
	}

	/// <summary>
	/// The offer slider falls from 1 to about 0.7 in three seconds; taking it costs 100 coins (150
	/// to 50) and frees the truck and the audio.
	/// </summary>
	[Fact]
	public void ExtraLife ()
	{
		PlayerPrefs.SetInt ("Coins", 150);
		Play ();
		Do ("drive Animal", "wait 3");
		Assert.Equal (0.7f, Get<Slider> ("ExtraLifeSlider").value, 0.05f);
		Do ("click ResumeSlider.ExtraLife");
		Assert.Equal ((50, false, false), (Pref ("Coins"), On ("LevelFailed"), AudioListener.pause));
		Assert.False (Truck.GetComponent<Rigidbody> ().isKinematic);
		Do ("wait 1");
		// 30, less a tick at once and one a second later.
		Assert.Equal ("28", Text ("Timer"));
	}

	/// <summary>
	/// With timeScale 0 every deltaTime is 0, so the timer stands still while paused and moves
	/// again after ResumeGame.
	/// </summary>
	[Fact]
	public void PauseAndResume ()
	{
		Play ();
		Do ("click LevelManager.PauseGame", "wait 2");
		var left = Text ("Timer");
		Do ("wait 2");
		Assert.Equal ((0f, true, left), (Time.timeScale, AudioListener.pause, Text ("Timer")));
		Assert.Contains ("Ad: ShowAd 5", Out);
		Do ("click LevelManager.ResumeGame", "wait 2");
		Assert.Equal ((1f, false), (Time.timeScale, AudioListener.pause));
		Assert.NotEqual (left, Text ("Timer"));
	}

	/// <summary>
	/// Retry and Next load build index 4, not 3; both are built by BuildGameplay. MainMenu goes
	/// back to scene 1.
	/// </summary>
	[Fact]
	public void AfterALevel ()
	{
		Play ();
		Park (50);
		Do ("click LevelManager.RetryLevel");
		Assert.True (On ("LoadingScreen"));
		Do ("wait 2");
		Assert.True (Application.loadedLevel == 4 && On ("Level1"));
		Park (50);
		Do ("click LevelManager.NextLevel", "wait 2");
		Assert.True (Application.loadedLevel == 4 && On ("Level2"));
		Do ("click LevelManager.MainMenu");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void BackInGameplay ()
	{
		Play ();
		Do ("back");
		Assert.True (On ("GameExit"));
	}

	/// <summary>
	/// The coin turns 450 degrees in 5 s (rotateValue 90 a second); the camera settles 15 units
	/// from the truck (225 squared), pitched 50 degrees and facing the truck's yaw, 90 more after
	/// CameraInc; the arrow bobs between heights 2 and 5.
	/// </summary>
	[Fact]
	public void CamerasAndMarkers ()
	{
		Play ();
		var cam = Get<Transform> ("Camera");
		var coin = Get<Transform> ("SpinningCoin");
		var spin = coin.eulerAngles.y;
		Truck.rotation = Quaternion.Euler (0, 90, 0);
		Do ("wait 5");
		Assert.Equal ((spin + 450) % 360, coin.eulerAngles.y, 1.0);
		Assert.Equal (50, cam.eulerAngles.x, 1.0);
		Assert.Equal (90, cam.eulerAngles.y, 1.0);
		Assert.Equal (225, (cam.position - Truck.position).sqrMagnitude, 1.0);
		Do ("click FollowCamera.CameraInc", "wait 5");
		Assert.Equal (180, cam.eulerAngles.y, 1.0);
		Assert.Contains ("Ad: LogScreen CameraRotateLog", Out);
		var heights = Enumerable.Range (0, 300).Select (i => { Engine.Frame (); return Get<Transform> ("Arrow").localPosition.y; }).ToList ();
		Assert.True (heights.Min () is > 1.9f and < 2.1f && heights.Max () is > 4.9f and < 5.1f);
	}

	/// <summary>
	/// Level 10 has 100 s. Parking with 15 s left earns 3 stars and 150 coins, with 10 left 2 stars
	/// and 100 (150 to 250), with 9 left 1 star and 50 (250 to 300); the last level shows no Next
	/// button.
	/// </summary>
	[Fact]
	public void StarBandsAndTheLastLevel ()
	{
		Play (9);
		Park (15);
		Assert.Equal ((3, 150), (Pref ("LevelStar9"), Pref ("Coins")));
		Assert.False (On ("NextButton"));
		Do ("click LevelManager.RetryLevel", "wait 2");
		Park (10);
		Assert.Equal ((2, 250), (Pref ("LevelStar9"), Pref ("Coins")));
		Do ("click LevelManager.RetryLevel", "wait 2");
		Park (9);
		Assert.Equal ((1, 300), (Pref ("LevelStar9"), Pref ("Coins")));
	}

	/// <summary>
	/// Coins after each click in order: buttons 3 and 4 pay nothing yet, 5 brings 500, 6 to 8
	/// nothing more, 9 brings 1000, 1 nothing, 2 brings 200. Nine ads plus the first repeat on
	/// button 1 make ten "ShowAd 6"; after leaving and reopening the store, button 2 pays another
	/// 200.
	/// </summary>
	[Fact]
	public void VideoTiersPayAtTheirSizeOncePerVideoAndAgainLater ()
	{
		Do ("click SplashScene.LaunchGame", "click MainMenu.Store");
		int[] buttons = { 3, 4, 5, 6, 7, 8, 9, 1, 2 }, after = { 0, 0, 500, 500, 500, 500, 1500, 1500, 1700 };
		for (int i = 0; i < buttons.Length; i++) {
			Do ("click Store.btnmethoid " + buttons[i]);
			Assert.Equal (after[i], Pref ("Coins"));
		}
		// A paid tier's buttons fade again at once; a watched one starts nothing.
		Do ("click Store.btnmethoid 1", "click Store.btnmethoid 1");
		Assert.Equal (10, Count (Out, "ShowAd 6"));
		Do ("click MainMenu.PlayBtn", "click LevelSelect.BackBtn", "click MainMenu.Store", "click Store.btnmethoid 2");
		Assert.Equal (1900, Pref ("Coins"));
	}

	/// <summary>
	/// With no coins the offer shows NoCoins for under a second; close hides the whole offer.
	/// </summary>
	[Fact]
	public void ExtraLifeWithoutCoinsAndClose ()
	{
		Play ();
		Do ("drive Animal", "wait 1.6", "click ResumeSlider.ExtraLife");
		Assert.True (On ("NoCoins") && On ("LevelFailed"));
		Do ("wait 1");
		Assert.False (On ("NoCoins"));
		Do ("click ResumeSlider.close");
		Assert.False (On ("ExtraLife"));
	}

	/// <summary>
	/// With RemoveAds set, no ad and no banner may appear through menu, store, pause, failure,
	/// retry and completion.
	/// </summary>
	[Fact]
	public void NoAdsOnceRemoved ()
	{
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Do ("click SplashScene.LaunchGame", "click MainMenu.Store", "click Store.closeDialogue");
		Play ();
		Do ("click LevelManager.PauseGame", "click LevelManager.ResumeGame", "drive Animal", "wait 1.6", "click LevelManager.RetryLevel", "wait 2");
		Park (50);
		Assert.Contains ("Sound: LevelCompleteSFX", Out);
		Assert.DoesNotContain ("Ad: ShowAd", Out);
		Assert.DoesNotContain ("banner shown", Out);
	}
}
