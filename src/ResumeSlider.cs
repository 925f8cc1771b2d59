/*
 * Shows a countdown offering an extra life for 100 coins. The slider drops by 0.002 per call, so a
 * full slider needs 500 calls, nominally five seconds, before the panel hides itself. ExtraLife
 * spends the coins, hides the parent, resets the timer text to 30 and sends GiveLife to the game
 * controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResumeSlider : MonoBehaviour {
	public Slider ResSlider;
	public Text timer;
	public Text Coin;
	public Text NeededCoin;
	public GameObject NoCoinsDialogue;
	// Use this for initialization
	void Start () {
		Coin.text = Preferences.Instance.Coins.ToString ();
		InvokeRepeating ("DecreaseValue", 0, 0.01f);
		NeededCoin.text = 100.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void DecreaseValue(){
		ResSlider.value -= 0.002f;
		if (ResSlider.value <= 0f) {
			CancelInvoke ("DecreaseValue");
			this.gameObject.SetActive (false);
		}
	}
	public void ExtraLife(){
		if (Preferences.Instance.Coins >= 100) {
			Preferences.Instance.Coins -= 100;
			gameObject.transform.parent.gameObject.SetActive (false);
			timer.text = 30.ToString ();
			GameObject.FindGameObjectWithTag ("GameController").SendMessage ("GiveLife");
		} else {
			StartCoroutine (NotEnoughCoins ());
		}
	}
	IEnumerator NotEnoughCoins(){
		NoCoinsDialogue.SetActive (true);
		// The message stays up for one second when the player has too few coins.
		yield return new WaitForSeconds (1f);
		NoCoinsDialogue.SetActive (false);
	}
	public void close(){
		this.gameObject.SetActive (false);

	}
}
