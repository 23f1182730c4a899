/*
 * Each frame, keeps the object on the first ball in the GameManager list, or parks it at y = -19
 * when there is none; Initialise tints its first material.
 */
using UnityEngine;
public class PrimaryBallFolllower : MonoBehaviour {
	private GameManager gm;
	void Awake () {
		gm = Camera.main.GetComponent<GameManager> ();
	}
	void Update () {
		if (gm.AllSherePlayers.Count > 0 && gm.AllSherePlayers [0] != null) {
			this.transform.position = gm.AllSherePlayers [0].transform.position;
		} else {
			this.transform.position = new Vector3 (0, -19, 0);
		}
	}
	public void Initialise (Color playerColor) {
		GetComponent<MeshRenderer> ().materials [0].color = playerColor;
	}
}
