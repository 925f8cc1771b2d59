/*
 * Holds game-wide settings and progress, such as the selected truck and the horn flag, in one
 * object kept across scene loads. Other scripts read it through G_instance.
 */
using UnityEngine;

public class Gm : MonoBehaviour {
	public int[] LockedLevelCoins;

	public int level;
	private static Gm instance = null;
	public int Current;
	public int SelectedTruck ;
	public int[] Time = new int[10]; 
	public bool isHorned;
	public static Gm G_instance {
		get {
			if (instance == null) {
				instance = new Gm ();
			}
			return instance;
		}
	}

	/// <summary>
	/// The first Gm to wake becomes the instance. Any later copy, such as one from reloading a
	/// scene, destroys itself.
	/// </summary>
	public void Awake () {
		if (instance)
			DestroyImmediate (gameObject);
		else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
