// The start: does the host's part. It builds the game's scenes in code by build index, loads the
// splash and runs frames on typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main ()
	{
		// A PLAYERPREFS_FILE environment variable, when set, moves the saved prefs to that file;
		// otherwise the default file name stays.
		PlayerPrefs.file = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? PlayerPrefs.file;
		Boot ();
		// The loop stops at end of input, at a line reading quit (surrounding spaces ignored) or
		// once Engine.quit is set by Application.Quit, checked before each read. Script methods
		// reached by reflection throw a TargetInvocationException, so its InnerException carries
		// the script's own message.
		for (string line; !Engine.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit";) {
			// A script's exception is printed and the game goes on, as in the engine's player.
			try { Do (line); } catch (Exception e) { Console.WriteLine ("Error: " + (e.InnerException ?? e).Message); }
		}
	}

	/// <summary>
	/// Registers a builder for each build index 0 to 4, sets the platform and the rewarded-video ad
	/// index, then queues scene 0 and runs one frame, at whose end the splash scene is built and
	/// its Start methods run.
	/// </summary>
	public static void Boot ()
	{
		for (int i = 0; i < 5; i++) {
			// Copies the counter because a for variable is one variable for the whole loop;
			// lambdas capturing i directly would all see 5 and look up a scene that is not
			// registered.
			int scene = i;
			Engine.scenes[i] = () => Build (scene);
		}
		Application.platform = RuntimePlatform.Android;
		// The ad class treats ShowAd with this index as a rewarded video that completes at once
		// and raises its completion event, which is why store tests look for "ShowAd 6".
		ConsoliAds.Instance.rewardedVideoAd = 6;
		// LoadLevel only marks the scene as pending; the Frame call builds it at the end of that
		// frame.
		Application.LoadLevel (0);
		Engine.Frame ();
	}

	/// <summary>
	/// Runs one typed command. After click, drive and back, exactly one frame follows (0.02 s of
	/// game time at time scale 1) and held keys are released; wait runs its own frames; show,
	/// prefs, blank and unknown lines leave time unchanged. A missing argument makes w[1] throw,
	/// which Main prints.
	/// </summary>
	public static void Do (string line)
	{
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault ()) {
		case null: return;
		// Words after the target are parsed as ints and passed boxed as the method's arguments, so
		// "click Store.btnmethoid 3" calls btnmethoid(3); a word that is not a number throws
		// FormatException.
		case "click": Click (w[1], w.Skip (2).Select (int.Parse).Cast<object> ().ToArray ()); break;
		// Parsed with the invariant culture so "2.5" works on any locale; Engine.Run rounds to
		// whole frames, so "wait 2.5" is 125 frames.
		case "wait": Engine.Run (float.Parse (w[1], CultureInfo.InvariantCulture)); return;
		// With two numbers the truck goes to (x, 0, z); with one word it jumps onto the first
		// active object carrying that tag, as in "drive End" or "drive Animal". Only the position
		// changes, and the following frame's physics step sees the new overlaps.
		case "drive":
			var truck = GameObject.FindGameObjectWithTag ("Player");
			truck.transform.position = w.Length > 2
				? new Vector3 (float.Parse (w[1], CultureInfo.InvariantCulture), 0, float.Parse (w[2], CultureInfo.InvariantCulture))
				: GameObject.FindGameObjectWithTag (w[1]).transform.position;
			break;
		// Escape counts as held for that one frame only, since Input.keys is cleared right after
		// it.
		case "back": Input.keys.Add (KeyCode.Escape); break;
		case "show": Show (); return;
		case "prefs":
			foreach (var p in PlayerPrefs.All.OrderBy (p => p.Key)) Console.WriteLine (p.Key + " = " + p.Value);
			return;
		default: Console.WriteLine ("Unknown command: " + w[0]); return;
		}
		Engine.Frame ();
		Input.keys.Clear ();
	}

	/// <summary>
	/// Takes "Type.Method", finds the type in the assembly that defines Gm and calls the method on
	/// the first active object with that component. Type.GetMethod sees public methods only and
	/// throws AmbiguousMatchException for overloaded names; unknown names and absent components are
	/// printed, not thrown.
	/// </summary>
	static void Click (string target, object[] args)
	{
		var parts = target.Split ('.');
		var type = typeof (Gm).Assembly.GetType (parts[0]);
		var method = type?.GetMethod (parts.Last ());
		// x => x goes through Object's bool conversion, so null or destroyed components are passed
		// over; the search follows creation order in Engine.objects.
		var c = type == null ? null : Engine.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent (type)).FirstOrDefault (x => x);
		if (method == null) Console.WriteLine ("Unknown: " + target);
		else if (c == null) Console.WriteLine ("No active " + parts[0]);
		else method.Invoke (c, args);
	}

	/// <summary>
	/// With no argument, prints the scene number and then every active root object, depth first,
	/// each child two spaces deeper than its parent, adding text, slider value to three decimals,
	/// image alpha and sprite, kinematic bodies, and positions of Player, Animal and Destination
	/// objects.
	/// </summary>
	static void Show (GameObject g = null, string indent = "")
	{
		if (g == null) Console.WriteLine ("Scene " + Application.loadedLevel);
		else {
			var s = indent + g.name;
			if (g.GetComponent<Text> () is Text t) s += " \"" + t.text + "\"";
			if (g.GetComponent<Slider> () is Slider sl) s += " value " + sl.value.ToString ("0.###");
			if (g.GetComponent<Image> () is Image im) s += " alpha " + im.color.a + (im.sprite ? " sprite " + im.sprite.name : "");
			if (g.GetComponent<Rigidbody> () is Rigidbody rb && rb.isKinematic) s += " frozen";
			if (g.CompareTag ("Player") || g.CompareTag ("Animal") || g.CompareTag ("Destination")) s += " at " + g.transform.position;
			Console.WriteLine (s);
		}
		// For the top call g?.transform is null, which selects root objects; an object under an
		// inactive parent is skipped with its whole subtree, since activeInHierarchy checks the
		// parent chain.
		foreach (var child in Engine.objects.Where (c => c.activeInHierarchy && c.transform.parent == g?.transform).ToList ())
			Show (child, indent + "  ");
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		if (parent) g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// When the object is active in the hierarchy, the new component's Awake runs inside
	/// AddComponent, before the builder sets its fields below; those fields are in place by Start,
	/// which the frame runs after building. Under an inactive parent or with active false, Awake
	/// waits until the object is shown.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() =>
		Obj (name, parent, active, tag).AddComponent<T> ();

	static Text Label (string name, GameObject parent = null) => Add<Text> (name, parent);

	static T[] Many<T> (int count, Func<int, T> make) => Enumerable.Range (0, count).Select (make).ToArray ();

	/// <summary>
	/// The engine tests overlaps only for pairs where at least one side has a Rigidbody, sending
	/// trigger messages when either side is a trigger and collision messages otherwise. Example: a
	/// truck (radius 2) and the destination (radius 3) touch once their centres are under 5 apart.
	/// </summary>
	static Collider Body (GameObject g, float radius, bool trigger, bool rigid)
	{
		if (rigid) g.AddComponent<Rigidbody> ();
		var c = g.AddComponent<Collider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static void Build (int scene)
	{
		switch (scene) {
		case 0:
			var gm = Add<Gm> ("Gm");
			// One entry per level, index 0 to 9: level index 2 gets a 70-second timer and costs
			// 200 coins to unlock, as the tests expect.
			gm.Time = new[] { 60, 60, 70, 70, 80, 80, 90, 90, 100, 100 };
			gm.LockedLevelCoins = new[] { 0, 100, 200, 300, 400, 500, 600, 700, 800, 900 };
			Add<LockInApp> ("LockInApp");
			Add<SplashScene> ("Splash");
			break;
		case 1:
			var menu = Add<MainMenu> ("MainMenu");
			menu.RateUs = Obj ("RateUs", null, false);
			menu.ExitDialog = Obj ("ExitDialog", null, false);
			var store = Add<Store> ("Store", null, false);
			menu.StoreObject = store.gameObject;
			store.CoinPurchase = Obj ("CoinPurchase", store.gameObject, false);
			store.RewardedVideos = Obj ("RewardedVideos", store.gameObject);
			// Ten reward buttons, VideoButton0 to VideoButton9, all drawn at alpha 0.3 until a
			// script changes them.
			store.VideoButton = Many (10, i => {
				var b = Add<Button> ("VideoButton" + i, store.RewardedVideos);
				b.gameObject.AddComponent<Image> ().color = new Color (1, 1, 1, 0.3f);
				return b;
			});
			store.RewardCoins = Obj ("RewardCoins", store.gameObject, false);
			store.GiveCoinText = Label ("GiveCoinText", store.RewardCoins);
			store.CoinText = Label ("StoreCoins", store.gameObject);
			break;
		case 2:
			var select = Add<LevelSelect> ("LevelSelect");
			select.Load_Screen = Obj ("LoadingScreen", null, false);
			select.StarImages = Many (3, i => new Sprite { name = "Stars" + (i + 1) });
			// Buttons sit 100 units apart on x, giving each its own position for the glow to move
			// to.
			select.LevelButtons = Many (10, i => {
				var b = Add<Button> ("LevelButton" + (i + 1));
				b.transform.position = new Vector3 (i * 100, 0, 0);
				return b;
			}).ToList ();
			// Each image is a child of its button; only the first starts active.
			select.LevelImages = Many (10, i => Add<Image> ("LevelImage" + (i + 1), select.LevelButtons[i].gameObject, i == 0));
			select.LevelImage = select.LevelImages[0].gameObject;
			// Nine lockers for buttons 2 to 10: i = 0 makes Locker2 under LevelButtons[1], i = 8
			// makes Locker10 under LevelButtons[9].
			select.Lockers = Many (9, i => Obj ("Locker" + (i + 2), select.LevelButtons[i + 1].gameObject));
			select.Glow = Add<Image> ("Glow");
			select.LockedDialogue = Obj ("LockedDialogue", null, false);
			select.LevelLockedCoinText = Label ("LockedPrice", select.LockedDialogue);
			select.notenougcoins = Obj ("NotEnoughCoins", null, false);
			select.Coin = Label ("Coins");
			foreach (var sound in new[] { "ButtonPress-SFX", "Next", "NoCoinSound" }) Add<AudioSource> (sound);
			break;
		// Build indices 3 and 4, the only others registered, both get the gameplay scene.
		default:
			BuildGameplay ();
			break;
		}
	}

	static void BuildGameplay ()
	{
		var arrows = new GameObject[2];
		// Two trucks, both inactive and tagged Player, each a solid rigid sphere of radius 2 with
		// an Arrow child 3 units above it; truck and arrow share the same array index.
		var trucks = Many (2, i => {
			var t = Obj ("Truck" + (i + 1), null, false, "Player");
			Body (t, 2, false, true);
			t.AddComponent<Player> ();
			arrows[i] = Obj ("Arrow", t, true, "Indicator");
			arrows[i].AddComponent<ArrowIndicator> ().transform.localPosition = new Vector3 (0, 3, 0);
			return t;
		});
		var cam = Add<FollowCamera> ("Camera");
		cam.target = trucks;
		cam.transform.position = new Vector3 (0, 0, -15);

		var lm = Add<LevelManager> ("GameController", null, true, "GameController");
		lm.Trucks = trucks;
		lm.Truck = trucks[0];
		lm.Arrow = arrows[0];
		lm.Game_Elements = new Game_Dialogues {
			Timer_txt = Label ("Timer"),
			GameExit = Obj ("GameExit", null, false),
			LevelFailed = Obj ("LevelFailed", null, false),
			LevelComplete = Obj ("LevelComplete", null, false),
			LoadingScreen = Obj ("LoadingScreen", null, false)
		};
		lm.SFX_Elements = new SFX_Objects { Background_SFX = Add<AudioSource> ("Background-SFX").gameObject };
		// Ten inactive level roots. End lies at (5i, 0, 50), so Level1's is at (0, 0, 50) and
		// Level10's at (45, 0, 50); Barn and Wall are static solid spheres of radius 3, and the
		// three animals differ in their movement flag.
		lm.Levels = Many (10, i => {
			var level = Obj ("Level" + (i + 1), null, false);
			Obj ("Start", level, true, "Start");
			Obj ("End", level, true, "End").transform.position = new Vector3 (5 * i, 0, 50);
			Body (Obj ("Barn", level, true, "Buildings"), 3, false, false).transform.position = new Vector3 (25, 0, 25);
			Body (Obj ("Wall", level, true, "Deswalls"), 3, false, false).transform.position = new Vector3 (-25, 0, 25);
			AddAnimal (level, "Cow", 10, 0).Movex = true;
			AddAnimal (level, "Sheep", -10, 5).movez = true;
			AddAnimal (level, "Goat", 0, -12).isInBothXandz = true;
			return level;
		});
		// A static trigger of radius 3 with no Rigidbody, so it only ever overlaps objects that
		// carry one, such as trucks and animals.
		var destination = Add<Destination> ("Destination", null, false, "Destination");
		Body (destination.gameObject, 3, true, false);
		destination.slider = Add<Slider> ("ProgressSlider", null, false);
		lm.Destination = destination.gameObject;
		lm.Slider = destination.slider.gameObject;
		lm.RccCAmera = Add<RCCCarCamera> ("RCCCamera").gameObject;
		lm.DistanceManager = Add<DistanceChecker> ("DistanceManager").gameObject;
		lm.DistanceManager.GetComponent<DistanceChecker> ().Player = trucks;
		var complete = lm.Game_Elements.LevelComplete;
		lm.Stars = Many (3, i => Obj ("Star" + (i + 1), complete, false));
		lm.PopUps = Many (3, i => Add<AudioSource> ("Pop" + (i + 1)).gameObject);
		lm.Nextlevel = Obj ("NextButton", complete);
		lm.t = Label ("EarnedCoins", complete);
		Add<AudioSource> ("LevelFailedSFX");
		Add<AudioSource> ("LevelCompleteSFX");

		// The extra-life offer is a child of LevelFailed, so it shows only with that dialog; its
		// slider starts full and it shares the gameplay timer text.
		var offer = Add<ResumeSlider> ("ExtraLife", lm.Game_Elements.LevelFailed);
		offer.ResSlider = Add<Slider> ("ExtraLifeSlider", offer.gameObject);
		offer.ResSlider.value = 1;
		offer.timer = lm.Game_Elements.Timer_txt;
		offer.Coin = Label ("ExtraLifeCoins", offer.gameObject);
		offer.NeededCoin = Label ("NeededCoins", offer.gameObject);
		offer.NoCoinsDialogue = Obj ("NoCoins", offer.gameObject, false);
		Add<Rotation> ("SpinningCoin").rotateValue = 90;
	}

	/// <summary>
	/// Each animal is a rigid trigger sphere of radius 1 tagged Animal, with an Animation component
	/// and a distance limit of 15. Being a trigger, it meets trucks and buildings through trigger
	/// messages, with a truck once under 3 units apart.
	/// </summary>
	static Animal AddAnimal (GameObject level, string name, float x, float z)
	{
		var a = Add<Animal> (name, level, true, "Animal");
		a.transform.position = new Vector3 (x, 0, z);
		a.StateAnimation = a.gameObject.AddComponent<Animation> ();
		a.DistanceLimit = 15;
		Body (a.gameObject, 1, true, true);
		return a;
	}
}
