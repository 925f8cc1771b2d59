using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay dialogs and timer text, grouped in the LevelManager inspector.
/// </summary>
[System.Serializable]
public class Game_Dialogues {
	public Text Timer_txt;
	public GameObject GameExit;
	public GameObject LevelFailed;
	public GameObject LevelComplete;
	public GameObject LoadingScreen;
}
