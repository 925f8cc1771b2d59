using UnityEngine;
using UnityEngine.UI;
using Soomla;

public class Destination : MonoBehaviour {

	public Slider slider ;
	private GameObject Player;
	Transform End;
	// Use this for initialization
	void Start () {
		// Snaps this area to the pose of the object tagged "End".
		End = GameObject.FindGameObjectWithTag ("End").transform;
		this.transform.position = End.position;
		this.transform.rotation = End.rotation;
		Player = GameObject.FindGameObjectWithTag ("Player");
	}

	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider C){
	}
	/// <summary>
	/// Leaving the area throws away the progress.
	/// </summary>
	void OnTriggerExit(Collider C){
		if (C.tag == "Player") {
			slider.gameObject.SetActive (false);
			slider.value = 0;
		}
	}
	/// <summary>
	/// Runs while the player is inside. It adds 0.01 per physics step, so the bar fills after 100
	/// steps and completes the level.
	/// </summary>
	void OnTriggerStay(Collider C){
		if (C.tag != "Player") return;
		Player.GetComponent<Rigidbody> ().isKinematic=true;
		GameObject.FindGameObjectWithTag ("GameController").SendMessage ("CancelMyInvokes");
		if (!slider.gameObject.activeInHierarchy) {
			slider.gameObject.SetActive (true);
		} 

		if (slider.value < 1f) {
			slider.value = slider.value + 0.01f;
		} 
		if (slider.value == 1f) {
			GameObject.FindGameObjectWithTag ("GameController").SendMessage ("LevelComplete");
			Player.SetActive (false);
			slider.gameObject.SetActive (false);
		}
	}
}
