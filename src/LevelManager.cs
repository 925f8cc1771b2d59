using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using DarkArtsStudios.ScreenshotCreator.Runtime;


/// <summary>
/// Runs one level: shows the chosen truck, starts the level, counts down once a second, and awards
/// stars and coins by the seconds left.
/// </summary>
public class LevelManager : MonoBehaviour
{
	
	[Header("MiniMap")]
	[Header("Game Dialogues")]
	public Game_Dialogues Game_Elements;



	[Header("Main Player", order = 1)]
	public GameObject Truck;

	[Header("SFX Objects")]
	public SFX_Objects SFX_Elements;

	[Range(1,6)][Header("Debug Values")]
	public int StartLevel = 1;



	//Retrieves current level from G_instance..
	private int Current;

	[Header("Game Levels")]
	public GameObject[] Levels;

	bool isTimerEnabled;
	public float LevelTime;

	[SerializeField]
	public GameObject Destination;
	public GameObject Slider;
	Transform start;

	
	public GameObject[] Trucks;
	public GameObject RccCAmera;
	public GameObject[] Stars;
	public GameObject DistanceManager;
	public GameObject Arrow;
	public GameObject[] PopUps;
	public GameObject Nextlevel;
	public Text t;
	// Use this for initialization
	void OnAwake(){

	}

	void Start () {


        ConsoliAds.Instance.HideBanner();

        AudioListener.pause = false;
		

		// SelectedTruck indexes Trucks directly, so it must be below Trucks.Length.
		Trucks[Gm.G_instance.SelectedTruck].SetActive (true);

		
				//Retrieving level from G_instance
				Current = Gm.G_instance.level;


		//Setting time limits
		Game_Elements.Timer_txt.text = Gm.G_instance.Time [Current].ToString ();

		// ActivateLevel must come before SpawnPlayer, because FindGameObjectWithTag only finds
		// active objects, so the tagged start point and player must already be active.
		ActivateLevel ();
		SpawnPlayer ();

		// This runs after SpawnPlayer so the Indicator lookup sees the truck that was just placed.
		SetGameProperties ();

		//Activate Timer
		InvokeRepeating ("StartTime",0f,1f);

}
	void CancelMyInvokes(){
		CancelInvoke ();
	}


	/// <summary>
	/// The timer text itself holds the remaining seconds and is parsed again on every tick.
	/// </summary>
	void StartTime(){
		
				//Every second the txt reduces by 1..
				if (int.Parse (Game_Elements.Timer_txt.text) != 0) {
			Game_Elements.Timer_txt.text = (int.Parse (Game_Elements.Timer_txt.text) - 1).ToString ();
				}
				else if (int.Parse (Game_Elements.Timer_txt.text) == 0) {
						 // LevelFailed calls CancelInvoke before its first yield, so this tick is
						 // the last one and the coroutine starts only once.
						 StartCoroutine ( LevelFailed ());
							Slider.SetActive(false);
				}
	
		}

	void SetGameProperties(){

		//Setting up the destination point...
		Destination.SetActive(true);

		//Setting up the indicator pointer on the truck...
		Arrow = GameObject.FindGameObjectWithTag ("Indicator");

		//Passing in the animal Registry..
		DistanceManager.SendMessage ("GetAnimals");

		// This runs 20 times a second. The CancelInvoke calls in LevelFailed and LevelComplete
		// stop it too.
		InvokeRepeating ("LookAtArrow", 0f, 0.05f);

	}

    void LookAtArrow(){

		//The arrow keeps looking at the destination transform..
		Arrow.transform.LookAt (Destination.transform);


	}
	

	// Update is called once per frame
	void Update () {

       
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
            {
            
                Game_Elements.GameExit.SetActive(true);
          
            }

    }
    /*
			LevelFailed Coroutine Function...
			If the level is failed, this coroutine is called, and changes the scene into LevelFailed dialouge..
		*/
    IEnumerator LevelFailed()
    {
        //Cancelling the running timer	because level is failed..
        CancelInvoke();

      GameObject.Find("LevelFailedSFX").GetComponent<AudioSource>().Play();

        

        // Making the body kinematic freezes the truck in place. GiveLife undoes this.
        Truck.GetComponent<Rigidbody> ().isKinematic = true;
        //Incase if we missed the invoke cancel...
        CancelInvoke();
        //Wait for 1.5 secs...
        yield return new WaitForSeconds (1.5f);
        //Changing the scene into LevelFailed Dialogue...


        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowAd(4);
        }


        Game_Elements.LevelFailed.SetActive (true);

		// Audio stays paused until GiveLife, ResumeGame or the main menu turns it back on.
		AudioListener.pause = true;
	}

	/*
			LevelComplete Coroutine Function...

		*/
	IEnumerator LevelComplete(){

	
		//After the level is completed it shows the LevelComplete dialog from Game_Elements..
        
            if (Current == 9)
            {
                // Index 9 is the tenth and last level, so there is no next level to offer.
                Nextlevel.SetActive(false);
            }

		// SetStar saves the star count that the loop below reads back, so it must run first.
		SetStar ();
		
		// Stopping the timer here keeps it from reaching zero and failing an already finished
		// level.
		CancelInvoke ();

		// Current is 0-based and the unlock keys are 1-based, so Current + 2 names the following
		// level. For example, finishing Current 4 ("Level5") unlocks "Level6".
		PlayerPrefsX.SetBool("Level" + (Current + 2).ToString(), true);


		Debug.Log("Level" + (Current + 1).ToString());
		


		SFX_Elements.Background_SFX.SetActive (false);
		
		Game_Elements.LevelComplete.SetActive(true);
       
			GameObject.Find("LevelCompleteSFX").GetComponent<AudioSource>().Play();


        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowAd(3);
        }

			
		
			// Stars appear one every 0.9 s with their pop sound. Stars and PopUps need at least 3
			// entries.
			for (int i = 0; i < PlayerPrefs.GetInt("LevelStar"+ Current.ToString()); i++) {
			Stars [i].SetActive (true);
			PopUps [i].GetComponent<AudioSource> ().Play ();
			yield return new WaitForSeconds (0.9f);
		}
		
	}

    //GIVE LIKE ANOTHER CHANCE.....
    void GiveLife()
    {
        // The countdown resumes from the value shown on the timer text.
        InvokeRepeating("StartTime", 0f, 1f);
        InvokeRepeating("LookAtArrow", 0f, 0.05f);
        Truck.GetComponent<Rigidbody>().isKinematic = false;
		AudioListener.pause = false;
    
	}

	public void HornDown(){
		Gm.G_instance.isHorned = true;
	}

	public void HornUp(){
		Gm.G_instance.isHorned = false;
	}

	void SetStar(){
	// 15 or more seconds left gives 3 stars and 150 coins, 10 to 14 gives 2 stars and 100, and
	// under 10 gives 1 star and 50. For example, 12 seconds left gives 2 stars and 100 coins.
	if (int.Parse (Game_Elements.Timer_txt.text) >= 15) {
			PlayerPrefs.SetInt ("LevelStar" + Current.ToString (), 3);
			Preferences.Instance.Coins += 150;
			t.text = 150.ToString ();
		
			} else if (int.Parse (Game_Elements.Timer_txt.text) >= 10 && int.Parse (Game_Elements.Timer_txt.text) < 15) {
			PlayerPrefs.SetInt ("LevelStar" + Current.ToString (), 2);
				Preferences.Instance.Coins += 100;
			t.text = 100.ToString ();
		
			} else if (int.Parse (Game_Elements.Timer_txt.text) < 10) {
			PlayerPrefs.SetInt ("LevelStar" + Current.ToString (), 1);
				Preferences.Instance.Coins += 50;
			t.text = 50.ToString ();
			
			}

	}




	//Places the player at start location
	void SpawnPlayer(){

		// This replaces the Truck set in the Inspector with the active object tagged Player.
		Truck = GameObject.FindGameObjectWithTag ("Player");

		start = GameObject.FindGameObjectWithTag ("Start").transform;
		Truck.transform.position = start.position;
		Truck.transform.rotation = start.rotation;

		RccCAmera.GetComponent<RCCCarCamera> ().playerCar = Truck.transform;

	}



	//Activating the level...
	void ActivateLevel(){
		Levels [Current].SetActive (true);

	}


	//updates level when player has done new level...
	void UpdateLevel(){
		if (Current == Preferences.Instance.Level && Current < Levels.Length) {
			Preferences.Instance.Level++;

		}

	}
    void ShowAds()
    {
        
    }

	public void PauseGame(){

			if (Preferences.Instance.RemoveAds == 0)
            {
                ConsoliAds.Instance.ShowAd(5);
            }





        // A time scale of 0 also freezes the InvokeRepeating timer and any WaitForSeconds.
        Time.timeScale = 0;
		AudioListener.pause = true;
	}

	public void ResumeGame(){
		Time.timeScale = 1;
		AudioListener.pause = false;
	}



	public void RetryLevel(){
		// The time scale must be 1 again before Wait, or its WaitForSeconds would never finish
		// after a pause.
		Time.timeScale = 1;
		
		StartCoroutine (Wait(4));
	}

	public void NextLevel(){
		Time.timeScale = 1;
		// This is set before the scene loads so the next scene's Start reads the new level.
		Gm.G_instance.level = Current + 1;
		Game_Elements.LoadingScreen.SetActive (true);

		StartCoroutine (Wait(4));
	}

	public void MainMenu(){
		Time.timeScale = 1;
		Game_Elements.LoadingScreen.SetActive (true);
		//Load Menu...
		Application.LoadLevel (1);
	}

	/// <summary>
	/// The argument is a scene build index, not a level number.
	/// </summary>
	IEnumerator Wait(int level){
		Game_Elements.LoadingScreen.SetActive (true);
		yield return new WaitForSeconds (2f);
		Application.LoadLevel (level);
	}
}
