/*
 * Resets saved progress and purchase flags to their starting values the first time the app runs.
 */
using UnityEngine;

public class LockInApp : MonoBehaviour {

	// Use this for initialization
	void Start () {
        


        // The "isFirstTime" flag is set right away, so this block runs once per install; later
        // launches leave unlocked levels, ads and coin-pack flags untouched.
        if (!PlayerPrefsX.GetBool("isFirstTime", false))
        {

            PlayerPrefsX.SetBool("isFirstTime", true);
           
            PlayerPrefsX.SetBool("Level1", false);
            PlayerPrefsX.SetBool("Level2", false);
            PlayerPrefsX.SetBool("Level3", false);
            PlayerPrefsX.SetBool("Level4", false);
            PlayerPrefsX.SetBool("Level5", false);
            PlayerPrefsX.SetBool("Level6", false);
            PlayerPrefsX.SetBool("Level7", false);
            PlayerPrefsX.SetBool("Level8", false);
            PlayerPrefsX.SetBool("Level9", false);
            PlayerPrefsX.SetBool("Level10", false);
            PlayerPrefs.SetInt("Rev1", 0);
            PlayerPrefs.SetInt("Rev2", 0);
            PlayerPrefs.SetInt("Rev3", 0);
            PlayerPrefs.SetInt("Rev4", 0);

            Preferences.Instance.RemoveAds = 0;

            PlayerPrefs.SetInt("Coinfifty", 0);
            PlayerPrefs.SetInt("coinTwohund", 0);
            PlayerPrefs.SetInt("coinFiveHund", 0);
            PlayerPrefs.SetInt("coinOneTous", 0);

        }

	}
	
	
}
