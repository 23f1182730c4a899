/*
 * A pickup that hands a group of child spheres to the player. On spawn it tints itself from the
 * GameManager palette and may turn on one barrier. When a Player-layer collider enters it, it
 * releases the children to follow, shows a "+N" label, raises the combo and destroys itself. It
 * also removes itself once it is more than 5 units behind the camera along z.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour {
	public GameObject[] childSpheres;
	public GameObject GotPowerUp;
	private GameObject mainCamera;
	public GameObject BallCountChangeText;
	public GameObject ComboDetails;
	private GameManager gm;
	private float destryBufferDistance = 5f;
	public GameObject[] BarrierObjects;
	// Use this for initialization
	void Awake() {
		mainCamera = Camera.main.gameObject;
		for(int i = 0; i < childSpheres.Length; i++) {
			// Without this, the pickup's own collider would collide with its child spheres.
			Physics.IgnoreCollision (GetComponent<SphereCollider> (), childSpheres [i].GetComponent<SphereCollider> (), true);
		}
		gm = mainCamera.GetComponent<GameManager> ();
		GetComponent<SpriteRenderer> ().color = new Color (gm.red_p [gm.ColorIndex] / 255f, gm.green_p [gm.ColorIndex] / 255f, gm.blue_p [gm.ColorIndex] / 255f);
		// The int max is exclusive, so the roll is 0 to Length inclusive. The extra value means no
		// barrier, so with 2 barriers each of the three outcomes has a 1 in 3 chance.
		int randomBarrerIndex = Random.Range (0, BarrierObjects.Length + 1);
		if (randomBarrerIndex < BarrierObjects.Length) {
			BarrierObjects [randomBarrerIndex].SetActive (true);
		}
	} 

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.layer == LayerMask.NameToLayer ("Player")) {
			// Disabling the collider first prevents a second trigger before Destroy takes effect
			// at the end of the frame.
			GetComponent<SphereCollider> ().enabled = false;
			gm.HapticFeedBack (2);
			AudioManager.Instance.BallsCollected ();
			for(int i = 0; i < childSpheres.Length; i++) {
				if(childSpheres[i] != null) {
					// Reparenting to the camera keeps the spheres from being destroyed along with
					// this object and hands them to physics.
					childSpheres[i].transform.parent = mainCamera.transform;
					childSpheres [i].GetComponent<Rigidbody> ().isKinematic = false;
					childSpheres [i].GetComponent<SphereController> ().followBall ();
				}
			}
			GameObject comboText = Instantiate (BallCountChangeText);
			comboText.transform.position = this.transform.position;
			comboText.transform.Find ("Font").GetComponent<TextMesh> ().text = "+" + childSpheres.Length;
			comboText.transform.Find ("FontBG").GetComponent<TextMesh> ().text = "+" + childSpheres.Length;
			if (childSpheres.Length > 3) {
				comboText.transform.Find ("Font").localScale *= 1.75f;
				comboText.transform.Find ("FontBG").localScale *= 1.75f;
			} else {
				comboText.transform.Find ("Font").localScale *= 1.5f;
				comboText.transform.Find ("FontBG").localScale *= 1.5f;
			}
			comboText.transform.Find ("Font").GetComponent<TextMesh> ().color = new Color (gm.red_p [gm.ColorIndex] / 255f, gm.green_p [gm.ColorIndex] / 255f, gm.blue_p [gm.ColorIndex] / 255f);
			comboText.transform.parent = gm.StaticObjectFOrCollection.transform;
			gm.IncreaseComboValue ();
			Destroy (gameObject);
		}
	}

	// Update is called once per frame
	void Update () {
		if(this.transform.position.z + destryBufferDistance < mainCamera.transform.position.z) {
			Destroy (gameObject);
		}
	}
}
