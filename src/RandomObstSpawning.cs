/*
 * Places the object at a random x between leftLimit and rightLimit once at Awake, keeping its y
 * and z.
 */
using UnityEngine;

public class RandomObstSpawning : MonoBehaviour {
	public float leftLimit;
	public float rightLimit;
	
	void Awake () {
		Vector3 position = transform.position;
		position.x = Random.Range(leftLimit, rightLimit);
		transform.position = position;
	}
}
