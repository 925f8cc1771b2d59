/*
 * Drives the level-selection screen: Start rebuilds lock and star state from saved prefs, a button
 * click either moves the highlight to an unlocked level or opens the unlock dialog, and PlayLevel
 * hands the chosen index to the shared game object before loading the gameplay scene. Level keys
 * are 1-based ("Level1" to "Level10") while star keys, button lists and the selected index are
 * 0-based, so most lookups shift by one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LevelSelect : MonoBehaviour
{

    public GameObject Load_Screen;


    public bool Locked = false;
    public Sprite[] StarImages;
    public Image[] LevelImages;
    int CurrentSelectedLevel;

    [Header("Level Buttons")]
    public Image Glow;

    public GameObject[] Lockers;
    public GameObject LockedDialogue;
    public Text LevelLockedCoinText;
    public GameObject LevelImage;
    public GameObject notenougcoins;
    int lockedLevel;
    public Text Coin;

    public List<Button> LevelButtons = new List<Button>();


    //Check if level need to be enabled...
    void Start()
    {

        // Level 1 is marked unlocked on every visit, so the first level is always playable.
        PlayerPrefsX.SetBool("Level1", true);

        Coin.text = Preferences.Instance.Coins.ToString();


        if (Preferences.Instance.RemoveAds == 0)
        {

        ConsoliAds.Instance.ShowAd(1);
        ConsoliAds.Instance.LogScreen("LevelSelection");
        }



        // Lockers has no entry for level 1, so level i uses Lockers[i - 2] and LevelImages[i - 1];
        // for "Level2" that is Lockers[0] and LevelImages[1].
        for (int i = 2; i <= 10; i++)
        {
            if (PlayerPrefsX.GetBool("Level"+i)) //i.e If unlocked load up earlier unlocked objects...
            {

            Lockers[i-2].SetActive (false);
                LevelImages[i - 1].gameObject.SetActive(true);

            }
        }

        //Get stars for unlocked levels..
        
        for (int i = 0; i < 10; i++)
        {
            // A star count of n picks StarImages[n - 1], so 3 stars shows StarImages[2]; levels
            // with no saved stars (0) keep their default image.
            if (PlayerPrefs.GetInt("LevelStar" + i) > 0)
            {
                LevelImages[i].sprite = StarImages[PlayerPrefs.GetInt("LevelStar" + i) - 1];
            }
        }
        
    }




    void Update()
    {


        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }

    }


    public void whenButtonClicked(int level)
    {

        GameObject.Find ("ButtonPress-SFX").GetComponent<AudioSource> ().Play();



        if (PlayerPrefs.GetInt("Level" + (level + 1).ToString()) == 1)
        {



            Glow.transform.position = LevelButtons[level].transform.position;
            // PlayLevel reads this later, so it starts at 0 until an unlocked button is chosen.
            CurrentSelectedLevel = level;
        }
        else
        {
            // lockedLevel and the price text are read later by Unlock.
            lockedLevel = level;
            LockedDialogue.SetActive(true);

            LevelLockedCoinText.text = Gm.G_instance.LockedLevelCoins[level].ToString();
        }





    }



    public void PlayLevel()
    {

		GameObject.Find ("Next").GetComponent<AudioSource> ().Play();


        // The gameplay scene's level manager reads this index at startup to pick the level and its
        // time limit.
        Gm.G_instance.level = CurrentSelectedLevel;
        Load_Screen.SetActive(true);

        StartCoroutine(LevelStart());


    }
    IEnumerator LevelStart()
    {
        yield return Application.LoadLevelAsync(3);

    }


    public void BackBtn()
    {
        GameObject.Find ("Next").GetComponent<AudioSource> ().Play();
        Application.LoadLevel(1);


    }


    public void GameQuit()
    {
        Application.Quit();
    }

    //Unlocks the selected level with coins...
    public void Unlock()
    {

        // The price is read back from the dialog text set in whenButtonClicked, so Unlock must
        // only be reached after that dialog has been opened.
        if (Preferences.Instance.Coins >= int.Parse(LevelLockedCoinText.text))
        {
            Preferences.Instance.Coins -= int.Parse(LevelLockedCoinText.text);
            // lockedLevel - 1 matches the i - 2 mapping in Start, since lockedLevel is 0-based.
            Lockers[lockedLevel - 1].SetActive(false);
            // For lockedLevel 3 this hides Lockers[2], shows LevelImages[3] and saves "Level4",
            // the same mapping Start uses on the next visit.
            LevelImages[lockedLevel].gameObject.SetActive(true);
            PlayerPrefsX.SetBool("Level" + (lockedLevel + 1).ToString(), true);
            LockedDialogue.SetActive(false);


        }
        else
        {
            StartCoroutine(NotEnoughCoins());
        }
    }

    public void CloseUnlock()
    {
        LockedDialogue.SetActive(false);
    }


    /// <summary>
    /// The warning shows for one second and then hides itself; the player stays in the locked
    /// dialog.
    /// </summary>
    IEnumerator NotEnoughCoins()
    {
        GameObject.Find("NoCoinSound").GetComponent<AudioSource>().Play();
        notenougcoins.SetActive(true);
        yield return new WaitForSeconds(1f);
        notenougcoins.SetActive(false);



    }



    
}
