/*
 * Destroys the object once it is more than destryBufferDistance units behind the main camera along
 * z, checked every frame.
 */
using UnityEngine;

public class ObstaclesExit : MonoBehaviour {
	public float destryBufferDistance = 5f;
	private GameObject mainCamera;

	void Awake () {
		mainCamera = Camera.main.gameObject;
	}
	void Update () {
		if(this.transform.position.z + destryBufferDistance < mainCamera.transform.position.z) {
			Destroy (gameObject);
		}
	}
}
