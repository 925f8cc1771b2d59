using UnityEngine;

public class DistanceChecker : MonoBehaviour {

	public GameObject[] Animals;
	public GameObject[] Player;
	int animalCount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Once a second, each animal within about 14.1 units (200 squared) of the selected truck gets
	/// HornAlert while the horn is on.
	/// </summary>
	void CheckDistance(){
		for (int a = 0; a < animalCount; a++) {
			if (Animals [a] != null) {
				if ((Player[Gm.G_instance.SelectedTruck].transform.position - Animals [a].transform.position).sqrMagnitude < 200 && Gm.G_instance.isHorned) {
					Animals [a].SendMessage ("HornAlert");
				}
			}
		}
	}
	/// <summary>
	/// animalCount is fixed here. Destroyed animals turn null and are skipped.
	/// </summary>
	void GetAnimals(){
		Animals = GameObject.FindGameObjectsWithTag ("Animal");
		animalCount = Animals.Length;

		InvokeRepeating ("CheckDistance",0,1f);
	}
}
