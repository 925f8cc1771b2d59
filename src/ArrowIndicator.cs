/*
 * Bobs the arrow between local heights 2 and 5 at one unit per second, reversing at each end.
 */
using UnityEngine;

public class ArrowIndicator : MonoBehaviour {
	private float movement = 0.5f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.localPosition.y >5) {
			movement = -.5f;
		} else if (transform.localPosition.y <2) {
			movement = .5f;
		}
		transform.Translate (new Vector3 (0, movement, 0) *2* Time.deltaTime);
	}
}
