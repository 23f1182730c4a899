/*
 * Spins the object about world y at 20 to 49 degrees per second, in a random direction, while
 * canSpin is true. Awake sets canSpin to true, so setting it false afterward stops the spin.
 */
using UnityEngine;

public class RotateAlong : MonoBehaviour {
	private float speed;
	private int mode; 
	public bool canSpin;
	private bool isRight;
	void Awake () {
		speed = Random.Range (20, 50);
		canSpin = true;
		if (Random.value > 0.5) {
			isRight = false;
		} else {
			isRight = true;
		}
	}
	// Update is called once per frame
	void Update () {
		if (canSpin) {
			if (isRight == true) {
				transform.eulerAngles += Vector3.up * speed * Time.deltaTime;
			}			
			else {				
				transform.eulerAngles -= Vector3.up * speed * Time.deltaTime;				
			}
		}
	}
}
