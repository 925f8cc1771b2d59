using UnityEngine;

/// <summary>
/// Saved player values, each kept in PlayerPrefs under its own name so it lasts between runs.
/// </summary>
public class Preferences {
	private static Preferences instance = null;
	public static Preferences Instance {
		get {
			if (instance == null) {
				instance = new Preferences ();
			}
			return instance;
		}
	}

	public int Coins {
		get { return PlayerPrefs.GetInt ("Coins"); }
		set { PlayerPrefs.SetInt ("Coins", value); }
	}
	public int RemoveAds {
		get { return PlayerPrefs.GetInt ("RemoveAds"); }
		set { PlayerPrefs.SetInt ("RemoveAds", value); }
	}
	public int RateUs {
		get { return PlayerPrefs.GetInt ("RateUs"); }
		set { PlayerPrefs.SetInt ("RateUs", value); }
	}
	public int isRate {
		get { return PlayerPrefs.GetInt ("isRate"); }
		set { PlayerPrefs.SetInt ("isRate", value); }
	}
	public int Level {
		get { return PlayerPrefs.GetInt ("Level"); }
		set { PlayerPrefs.SetInt ("Level", value); }
	}
}
