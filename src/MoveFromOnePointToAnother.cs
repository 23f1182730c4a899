/*
 * Slides the object in local space back and forth between pointA and pointB, starting at a random
 * point, in a random direction and at a random speed; Update moves an interpolation fraction and
 * turns it around at each end.
 */
using UnityEngine;

public class MoveFromOnePointToAnother : MonoBehaviour {
	public Vector3 pointA;
	public Vector3 pointB;
	private bool isObjectMoveToB;
	private float speed;
	private float clipPosition;

	void Awake () {
		if(Random.value > 0.5f) {
			isObjectMoveToB = false;
		} else {
			isObjectMoveToB = true;
		}
		clipPosition = Random.value;
		transform.localPosition = Vector3.Lerp (pointA, pointB, clipPosition);
		// Dividing by the distance keeps the real speed between 0.8 and 3.2 units per second: with
		// the points 4 units apart and a roll of 2, the fraction changes by 0.5 per second.
		speed = Random.Range (0.8f, 3.2f) / Vector3.Distance (pointA, pointB);
	}
	void Update () {
		if(isObjectMoveToB) {
			if(clipPosition >= 1) {
				isObjectMoveToB = false;
			} else { 
				clipPosition += speed * Time.deltaTime;
				transform.localPosition = Vector3.Lerp (pointA, pointB, clipPosition);
			}
		} else {
			if(clipPosition <= 0) {
				isObjectMoveToB = true;
			} else {
				clipPosition -= speed * Time.deltaTime;
				transform.localPosition = Vector3.Lerp (pointA, pointB, clipPosition);
			}
		}
	}
}
