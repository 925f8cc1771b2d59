using UnityEngine;

public class Player : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Animal.OnTriggerEnter fails the level on contact. This handler does nothing.
	/// </summary>
	void OnCollisionEnter(Collision collide){
		if (collide.collider.tag == "Animal") {
		}
	}
}
