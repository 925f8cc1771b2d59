/*
 * Keeps the camera trailing the selected truck at the distance it started from, at a fixed 50
 * degree pitch and always looking at the truck. It turns smoothly toward the truck's heading plus
 * any extra quarter turns.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	//target = tow truck 
	public GameObject[] target;

	public float damping = 1;

	Vector3 offset;
	public bool isDied;
	int yInc;
	// Use this for initialization
	void Start () {
		offset = target[Gm.G_instance.SelectedTruck].transform.position - transform.position ;
	}

	// Update is called once per frame
	void Update () {
			float currentAngle = transform.eulerAngles.y;
			float desiredAngle = target [Gm.G_instance.SelectedTruck].transform.eulerAngles.y+yInc;
			float angle = Mathf.LerpAngle (currentAngle, desiredAngle, Time.deltaTime * damping);

			Quaternion rotation = Quaternion.Euler (50, angle, 0);
			transform.position = target [Gm.G_instance.SelectedTruck].transform.position - (rotation * offset);


			transform.LookAt (target [Gm.G_instance.SelectedTruck].transform);


	}
	public void CameraInc(){
		ConsoliAds.Instance.LogScreen ("CameraRotateLog");
		// Each call adds a quarter turn, and Update eases toward the new angle at the damping
		// rate.
		yInc = yInc + 90;
	}
}
