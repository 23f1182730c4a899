/*
 * Sways the object along world x, choosing a random direction and speed each time it is enabled
 * and turning back once x passes rightValue or leftValue.
 */
using UnityEngine;

public class ObstacleMoveRightAndLeft : MonoBehaviour {
	public float leftValue;
	public float rightValue;
	private bool direction;
	private float speed;
	
	private void OnEnable() {
		if(Random.value > 0.5f) {
			direction = false;
		} else {
			direction = true;
		}
		speed = Random.Range (0, 6f);
	}
	void LateUpdate () {
		if(direction) {
			// Lerping toward a point one unit to the right by deltaTime*speed moves the object
			// about speed units per second; a speed of 0 leaves it still.
			transform.position = Vector3.Lerp (transform.position, transform.position + Vector3.right, Time.deltaTime * speed);
			if(transform.position.x > rightValue) {
				direction = false;
			}
		} else {
			transform.position = Vector3.Lerp (transform.position, transform.position + Vector3.left, Time.deltaTime * speed);
			if(transform.position.x < leftValue) {
				direction = true;
			}
		}
	}
}
