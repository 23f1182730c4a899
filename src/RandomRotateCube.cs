using UnityEngine;
public class RandomRotateCube : MonoBehaviour {
	private float speedX;
	private float speedY;
	private float speedZ;
	// Use this for initialization
	void Awake () {
		// Each axis spins at 0 to 45 degrees per second, picked once.
		speedX = Random.Range (0, 45f);
		speedY = Random.Range (0, 45f);
		speedZ = Random.Range (0, 45f);
	}
	// Update is called once per frame
	void Update () {
		// Adding straight to Euler angles can wobble near a pitch of 90 degrees.
		transform.eulerAngles += new Vector3 ((speedX * Time.deltaTime), (speedY * Time.deltaTime), (speedZ * Time.deltaTime));
	}
}
