/*
 * Drives a wandering animal that switches between an idle animation and moving along an axis.
 * AnimalIdleState plays the idle clip and schedules MoveAnimal after 4 to 15 seconds. Update then
 * moves the animal and counts distance until DistanceLimit is passed, which sends it back to idle
 * and schedules the next move. RotateAnimal turns it around when it touches an obstacle, and may
 * turn it before a move. HornAlert makes it run for three seconds, and touching the player kills
 * it and reports a failed level.
 */
using UnityEngine;

public class Animal : MonoBehaviour {
	public enum CowState
	{
		Idle,
		Walk,
		Run,
		Eating,
		Death
	}
	public bool Movex;
	public bool movez;
	public float movement = 1.5f;
	private float distanceCovered;
	public float DistanceLimit;
	public bool isMoving;
	public bool isRunning;
	public bool isInvert;
	public bool isInBothXandz;
	public CowState state;
	public Animation StateAnimation;
	public float Speed=1;

	// Use this for initialization
	void Start () {
		// Flips the starting direction before anything reads the sign of movement.
		if (isInvert) {
			movement = -movement;
		}
		if (state == CowState.Idle || state == CowState.Eating) {
			AnimalIdleState (state.ToString ());
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Distance is counted per frame, not per second. With movement 1.5 and DistanceLimit 150,
		// the limit is passed on the 101st moving frame, at 151.5. Both bounds are checked because
		// the movez branch counts downward.
		if (distanceCovered > DistanceLimit  || distanceCovered < -DistanceLimit) {
			distanceCovered = 0;
			isMoving = false;
			AnimalIdleState (state.ToString ());
		}
		if (isMoving) {
			if (movez) {
				distanceCovered -= movement;
				transform.Translate (new Vector3 (0, 0, movement) * Speed * Time.deltaTime);
			}

			else if (Movex) {
				distanceCovered += movement;
				transform.Translate (new Vector3 (movement, 0, 0) * Speed * Time.deltaTime);
			}
			// This check is separate from the branches above, so it applies in addition to
			// whichever single-axis branch ran.
			if (isInBothXandz) {
				distanceCovered += movement;
				transform.Translate (new Vector3 (movement, 0, movement) * Speed * Time.deltaTime);
			}
			if (isRunning) {
				if (movement != 0f) {
					GetComponent<Animation>().Play (CowState.Run.ToString ());
					// Speed multiplies the translation, so running covers four times the walking
					// distance per frame.
					Speed = 4;
				}
			} else {
				if (movement != 0f) {
					GetComponent<Animation>().Play (CowState.Walk.ToString ());
					Speed = 1;
				}
			}
		}
		if (!isMoving && GetComponent<Animation> ().IsPlaying (CowState.Walk.ToString ())) {
			distanceCovered = 0;
			AnimalIdleState(state.ToString());
		}

	}
	void MoveAnimal(){
		isMoving = true;
		if (Random.Range (0, 2) == 0) {
			RotateAnimal ();
		} 
	}
	void AnimalIdleState(string AnimalAnimation){
		if (!isMoving && movement!=0f) {
			GetComponent<Animation>().Play(AnimalAnimation);
			// Each idle entry schedules one move. A zero movement skips both the clip and the
			// schedule, which ends the cycle for a dead animal.
			this.Invoke ("MoveAnimal", Random.Range (4f, 15f));
		}
	}
	void RotateAnimal(){
		// A struck animal (movement 0) keeps still.
		if (movement == 0f) return;

		if (movez) {
			// A value above 1 becomes -1.5 and any other value becomes 1.5. A movement set to
			// another magnitude in the Inspector is therefore ±1.5 after the first turn.
			if (movement > 1) {
				movement = -1.5f;
				transform.Rotate (new Vector3 (0, 180, 0));
			} else {
				movement = 1.5f;
				transform.Rotate (new Vector3 (0, -180, 0));
			}
		} else if(Movex){
			if (movement > 1) {
				movement = -1.5f;
				transform.Rotate (new Vector3 (0, 180, 0));
			} else {
				movement = 1.5f;
				transform.Rotate (new Vector3 (0, -180, 0));
			}
		} else if(isInBothXandz){
			if (movement > 1) {
				movement = -1.5f;
				transform.Rotate (new Vector3 (0, 180, 0));
			} else {
				movement = 1.5f;
				transform.Rotate (new Vector3 (0, -180, 0));
			}
		}
	}
	void OnTriggerEnter(Collider Collide){
		if (Collide.CompareTag ("Buildings") || Collide.CompareTag ("Destination") || Collide.CompareTag ("Animal") || Collide.CompareTag ("Deswalls")) {
			RotateAnimal ();
		}
		if (Collide.CompareTag ("Player")) {
			movement = 0f;
			state = CowState.Death;
			GetComponent<Animation> ().Play (state.ToString ());
			GameObject.FindGameObjectWithTag ("GameController").SendMessage ("LevelFailed");
			Destroy (gameObject, 1.5f);
		}
	}

	void OnCollisionEnter(Collision Collide){
		if (Collide.collider.CompareTag ("Animal")) {
			RotateAnimal ();
		}
	}

	void HornAlert(){
		if (movement != 0) {
			isMoving = true;
			isRunning = true;
			this.Invoke ("RestRunning", 3);
		}
	}
	void RestRunning(){
		isRunning = false;
	}
}
