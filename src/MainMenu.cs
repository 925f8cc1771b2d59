using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the main menu: Start restores normal time and audio, shows ads unless they were removed,
/// and counts menu visits, while the buttons load the level-select scene, open the store, rate or
/// feedback dialogs, or quit.
/// </summary>
public class MainMenu : MonoBehaviour
{
	[Header("UI Panels")]
	public GameObject RateUs;
	public GameObject ExitDialog;
	public GameObject StoreObject;

    // Use this for initialization

    void Start()
    {


        Application.targetFrameRate = 60;
        // Resets time scale and audio pause, since a level left while paused returns here with
        // both still set.
        Time.timeScale = 1;


        AudioListener.pause = false;
        
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowBanner();
        ConsoliAds.Instance.ShowAd(0);
        ConsoliAds.Instance.LogScreen("MainMenu");
        }


        // Counts every visit to the main menu.
        Preferences.Instance.RateUs++;
	}

    // Update is called once per frame

    void Update()
    {

        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            //exit dialog
            ExitDialog.SetActive(true);
        }
    }



    // UI FUNCTIONS...
    public void PlayBtn()
    {
        Application.LoadLevel(2);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void MoreFunBtn()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }



    public void SendMail()
    {

        // Sending feedback is recorded the same way as rating the app.
        Preferences.Instance.isRate = 1;

        var email = ConsoliAds.Instance.supportEmail;
        var subject = MyEscapeURL("Feedback: | Russian Farm Tractor Parking Game | V1 | Google");
        var body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    public void Store()
    {
        StoreObject.SetActive(true);

    }

    string MyEscapeURL(string url)
    {
        // EscapeURL turns spaces into "+", which mailto links do not read as spaces, so "a b"
        // becomes "a+b" and then "a%20b".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }



    public void Rate()
    {

		RateUs.SetActive (true);

	}

    public void RateUsBtn()
    {

        Preferences.Instance.isRate = 1;
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.brirorix.russian.farm.tractor.parking.game");
    }

    public void RateLater()
    {
        // Choosing later clears the rated flag.
        Preferences.Instance.isRate = 0;


    }
}
