/*
 * Drags the player by touch. A new touch snaps the player to the lead ball and starts the game.
 * Each move then shifts the player by the finger delta, clamped to a strip in x and to a z window
 * that follows the camera. Touches whose topmost UI hit is a button are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerMovemet : MonoBehaviour {
	private Vector2 startPosition;
	private float scaleFactor;
	private Transform camTrans;
	private GameManager gm;
	private float cameraBufferDistanceY = 2.65f;

	// Use this for initialization
	void Awake () {
		gm = Camera.main.gameObject.GetComponent<GameManager>();
		// Converts screen pixels to world units scaled to a 1080-pixel-wide screen: on a 1080 px
		// screen one pixel is 1/75 unit, and on a 540 px screen it is 2/75.
		scaleFactor = (1080f / Screen.width)/75;
		camTrans = Camera.main.transform;
		transform.position += Vector3.forward;
	}
	

	void LateUpdate () {
		if(Input.touches.Length > 0) {
			if(Input.touches [0].phase == TouchPhase.Began && !IsPointerOverUIObject()) {
			if (gm.AllSherePlayers.Count > 0) { transform.localPosition = gm.AllSherePlayers [0].transform.localPosition; }
			startPosition = Input.touches [0].position;
				gm.StartGame ();
			} else if(Input.touches [0].phase == TouchPhase.Moved && !IsPointerOverUIObject()) {
				Vector2 position = Input.touches [0].position;
				gm.MoveTheInitialBall ();
				Vector2 delta = ((position - startPosition) * scaleFactor);
				// Clamps x to [-4.5, 4.5]: at x = 4, a delta of 1 is cut to 0.5.
				if (this.transform.position.x + delta.x > 4.5f) {
					delta.x = 4.5f - this.transform.position.x;
				} else if (this.transform.position.x + delta.x < -4.5f) {
					delta.x = -4.5f - this.transform.position.x;
				}
				// The window runs from camera z minus 1.35 to camera z plus 24.65, so it moves
				// forward with the camera.
				float upperLimit = 22 + camTrans.position.z + cameraBufferDistanceY;
				float lowerLimit = -4 + camTrans.position.z + cameraBufferDistanceY;
				if (this.transform.position.z + delta.y > upperLimit) {
					delta.y = upperLimit - this.transform.position.z;
				} else if(this.transform.position.z + delta.y < lowerLimit) {
					delta.y = lowerLimit - this.transform.position.z;
				}
				transform.position += new Vector3 (delta.x, 0f, delta.y);
				transform.position = new Vector3 (transform.position.x, 0.5f, transform.position.z);
				// Resetting the start point makes each move use only the delta since the previous
				// frame.
				startPosition = Input.touches [0].position;
			}
		}
	}

	/// <summary>
	/// Raycasts all UI under Input.mousePosition and returns true only when the topmost hit has a
	/// Button, so other UI does not block dragging.
	/// </summary>
	private bool IsPointerOverUIObject() {
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		if(results.Count > 0) {
			if(results[0].gameObject.GetComponent<Button>() != null) {
				return true;
			}
		}
		return false;
	}

	private bool IsButton()
	{
		EventSystem eventSys = EventSystem.current;
		if(!eventSys.IsPointerOverGameObject())
			return false;  //not over any ui obj at all
		if(!eventSys.currentSelectedGameObject)
			return false;
		if(eventSys.currentSelectedGameObject.GetComponent<Button>()==null)
			return false; //not over a button obj
		return true;
	}
}
