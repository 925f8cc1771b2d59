using UnityEngine;

/// <summary>
/// The gameplay sound objects, grouped in the LevelManager inspector.
/// </summary>
[System.Serializable]
public class SFX_Objects {
	public GameObject Background_SFX;
}
