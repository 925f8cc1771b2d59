using UnityEngine;

public class SplashScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Loads the scene at build index 1.
	/// </summary>
	public void LaunchGame(){
		Application.LoadLevel (1);
	}
}
