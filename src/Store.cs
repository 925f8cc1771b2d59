/*
 * Runs the coin store screen: rewarded video buttons that pay coins in tiers, in-app coin
 * purchases, ad removal and restore. A button press shows a rewarded ad and stores the button's
 * index in clicked. The ad library's completion event then calls MyVideoCompleted, which marks
 * that button watched and advances its tier count. When a tier is full, it pays coins, shows the
 * reward popup and dims that tier's buttons again. Button state survives restarts through the
 * PlayerPrefs keys VideoButton1 upward and is rebuilt in Start.
 */
using UnityEngine;
using System.Collections;
using Soomla;
using Soomla.Store;
using UnityEngine.UI;
using System.Collections.Generic;

public class Store : MonoBehaviour {

    public Button[] VideoButton;
    public GameObject CoinPurchase;
    public GameObject RewardedVideos;
    public GameObject RewardCoins;
    public Text GiveCoinText;
    public Text CoinText;
    private int clicked;
    private int sequenceId;

    // Use this for initialization
    void Start() {
        // The handler is subscribed here and removed in OnDestroy, so a destroyed store no longer
        // receives completions.
        ConsoliAds.onRewardedVideoAdCompletedEvent += MyVideoCompleted;
        CoinText.text = Preferences.Instance.Coins.ToString();
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowAd(3);
        }
        // Keys are one-based, so button index i reads key VideoButton(i+1). A saved 1 shows the
        // button as watched, in full white.
        for (int i = 0; i < VideoButton.Length; i++) {
            if (PlayerPrefs.GetInt("VideoButton" + (i+1)) == 1)
                VideoButton[i].GetComponent<Image>().color = Color.white;
        }
    }
    void OnDestroy() {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= MyVideoCompleted;
    }
    /// <summary>
    /// Buttons 0, 1–2, 3–5 and 6–9 form tiers paying 50, 200, 500 and 1000. A tier pays when its
    /// saved count reaches its size, e.g. the third watch among buttons 3–5 makes coinFiveHund 3
    /// and pays 500; the count then starts again.
    /// </summary>
    void MyVideoCompleted() {
        // This relies on clicked having been set by RunAds before the ad finished.
        PlayerPrefs.SetInt("VideoButton" + (clicked + 1), 1);
        VideoButton[clicked].GetComponent<Image>().color = Color.white;
        if (clicked == 0)
        {
            PlayerPrefs.SetInt("Coinfifty", 1); 
            if (PlayerPrefs.GetInt("Coinfifty") == 1 ) {
                SetValues(50);
                StartCoroutine(GotCoins());
                resetButtons(1, 1);
            }
        }
        else if (clicked == 1 || clicked == 2)
        {
            PlayerPrefs.SetInt("coinTwohund", (PlayerPrefs.GetInt("coinTwohund") + 1)); 
            if (PlayerPrefs.GetInt("coinTwohund") == 2)
            {
                SetValues(200);
                StartCoroutine(GotCoins());
                resetButtons(2, 3);
                PlayerPrefs.SetInt("coinTwohund", 0);
            }
        }
        else if (clicked == 3 || clicked == 4 || clicked == 5)
        {
            PlayerPrefs.SetInt("coinFiveHund", (PlayerPrefs.GetInt("coinFiveHund") + 1));
            if (PlayerPrefs.GetInt("coinFiveHund") == 3)
            {
                SetValues(500);
                StartCoroutine(GotCoins());
                resetButtons(4, 6);
                PlayerPrefs.SetInt("coinFiveHund", 0);
            }
        }
        else if (clicked == 6 || clicked == 7 || clicked == 8 || clicked == 9)
        {
            PlayerPrefs.SetInt("coinOneTous", PlayerPrefs.GetInt("coinOneTous") + 1);
            if (PlayerPrefs.GetInt("coinOneTous") == 4)
            {
                SetValues(1000);
                StartCoroutine(GotCoins());
                resetButtons(7, 10);
                PlayerPrefs.SetInt("coinOneTous", 0);
            }
        }
    }
    /// <summary>
    /// min and max are inclusive one-based key numbers. For example, resetButtons(4, 6) clears keys
    /// VideoButton4 to VideoButton6 and dims array indices 3 to 5 to alpha 0.3, the state
    /// btnmethoid treats as watchable.
    /// </summary>
    public void resetButtons(int min, int max) {
        for (int i = min; i <= max; i++) {
            PlayerPrefs.SetInt("VideoButton" + i, 0);
            VideoButton[i - 1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        }
    }
    public void  SetValues(int coins) {
        // Adds the coins to the stored total, then shows both the new total and the amount just
        // won.
        Preferences.Instance.Coins += coins;
        CoinText.text=Preferences.Instance.Coins.ToString();
        GiveCoinText.text = coins.ToString();
    }
    IEnumerator GotCoins() {
        RewardCoins.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        RewardCoins.SetActive(false);
    }
    public void btnmethoid(int buttonId) {
        // Only dimmed buttons (alpha below 0.5) start an ad. A white, already watched button does
        // nothing until its tier resets.
        if (VideoButton[buttonId].GetComponent<Image>().color.a < 0.5f)
        {
            // Maps each button to a sequence id of 6, 7 or 8. Any other index keeps the previous
            // sequenceId.
            if (buttonId==0 || buttonId == 1 || buttonId == 3 || buttonId == 6 )
                sequenceId = 6;
            else if (buttonId == 2 || buttonId == 4 || buttonId ==   7 )
                sequenceId = 7;
            else if (buttonId == 5 || buttonId == 8 || buttonId == 9)
                sequenceId = 8;
            RunAds(sequenceId, buttonId);
        }
    }
	public void RunAds(int AdID,int buttonId){
		// Stored so that MyVideoCompleted knows which button the finished ad belongs to.
		clicked = buttonId;
		sequenceId = AdID;
		ConsoliAds.Instance.ShowAd (6);

		ConsoliAds.Instance.LogScreen ("RewardedVideo");   

	}
    public void PurchaseCoins() {
        CoinPurchase.SetActive(true); RewardedVideos.SetActive(false);
    }
    public void RewardVideos() {
        RewardedVideos.SetActive(true); CoinPurchase.SetActive(false);
    }
    public void purchase(int buyid)
    {
        // buyid indexes SoomlaTest.goods, where index 4 is the item that RemoveAdsUp buys.
        StoreInventory.BuyItem(SoomlaTest.goods[buyid].ItemId);
        CoinText.text = Preferences.Instance.Coins.ToString();
    }
    public void RemoveAdsUp() {
        StoreInventory.BuyItem(SoomlaTest.goods[4].ItemId);
        ConsoliAds.Instance.LogEvent("ButtonClick", "MainMenu", "RemoveAdsBtn", 0);
    }
    public void RestorePurchases()
    {
        SoomlaStore.RestoreTransactions();
    }
    public void closeDialogue() {

        gameObject.SetActive(false);
    }
    public void UpdateScore() {
        CoinText.text = Preferences.Instance.Coins.ToString();
    }
}
