/*
 * Drives one ball in a chasing group. Awake colours it and scales its NavMesh speed from the
 * GameManager on the main camera, followBall enrols it in gm.AllSherePlayers, and Update steers it
 * toward the list's first entry. Hitting the Obstacle layer either blasts nearby obstacles for
 * score in fever mode or drops the ball with a -1 popup otherwise. Entering the Finish layer
 * freezes the ball, shows a + popup and destroys it later. Falling below y 0.25 also removes it,
 * and OnDestroy unlists it if needed and calls GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Sfenreler kontrol edilir.
/// </summary>
public class SphereController : MonoBehaviour
{
	Transform PlayerPosition;
	/// <summary>
	/// Set by followBall and cleared by StopAgenMovement; Update only chases the leader while this
	/// is true.
	/// </summary>
	bool follow = false;
	private NavMeshAgent agent;
	private Vector3 InitialPosition;

	private GameManager gm;

	public GameObject BallCountChangeText;
	public GameObject TrailObject;
	public GameObject ParticleSystem1, ParticleSystem2;

	/// <summary>
	/// Needs a Player-tagged object and a GameManager on Camera.main; base speed 20 and
	/// acceleration 100 are multiplied by gm.speedRelativeToLevel, e.g. 1.5 gives 30 and 150.
	/// </summary>
	private void Awake()
	{
		PlayerPosition = GameObject.FindGameObjectWithTag("Player").transform;
		agent = GetComponent<NavMeshAgent>();
		gm = Camera.main.GetComponent<GameManager>();
		GetComponent<NavMeshAgent>().speed = 20 * gm.speedRelativeToLevel;
		GetComponent<NavMeshAgent>().acceleration = 100 * gm.speedRelativeToLevel;

		// Palette entries are 0 to 255 values divided by 255 into Unity's 0 to 1 colour range, and
		// both particle systems copy the resulting ball colour.
		GetComponent<MeshRenderer>().material.color = new Color(gm.red_p[gm.ColorIndex] / 255f, gm.green_p[gm.ColorIndex] / 255f, gm.blue_p[gm.ColorIndex] / 255f);
		ParticleSystem1.GetComponent<ParticleSystem>().startColor = GetComponent<MeshRenderer>().material.color;
		ParticleSystem2.GetComponent<ParticleSystem>().startColor = GetComponent<MeshRenderer>().material.color;


	}

    /// <summary>
    /// Stores the fever flag read by collisions and Update, lets the GameManager adjust speed, and
    /// grows the ball from 0.5 to 0.75 scale with a looping trail; turning fever off only stops the
    /// trail from looping, so particles already emitted can finish.
    /// </summary>
    public void FeverModeChange(bool feverMode) {
		hasFever = feverMode;
        gm.ChangeSpeedLevelBasedOnFeverMode(feverMode);
		if (feverMode)
		{
			TrailObject.SetActive(true);
			TrailObject.GetComponent<ParticleSystem>().loop = true;
			transform.localScale = Vector3.one * 0.75f;
		}
		else {
			TrailObject.GetComponent<ParticleSystem>().loop = false;
			transform.localScale = Vector3.one * 0.5f;
		}
    }

	/// <summary>
	/// Enables the agent, adds the ball to the shared list Update follows, reapplies level speed,
	/// then syncs to the current fever state.
	/// </summary>
	public void followBall()
	{
		agent.enabled = true;
		follow = true;
		gm.AllSherePlayers.Add(gameObject);
		GetComponent<NavMeshAgent>().speed = 20 * gm.speedRelativeToLevel;
		GetComponent<NavMeshAgent>().acceleration = 100 * gm.speedRelativeToLevel;
        FeverModeChange(gm.feverMode);

	}

	/// <summary>
	/// Fever blast settings: radius 3, with force 500 both outward and upward.
	/// </summary>
	float blastRadius = 3;

	float explosionPower = 500;
	float upwardExplosionPower = 500;

	private void OnCollisionEnter(Collision collision)
	{

		if (collision.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
		{
			// Collects every collider within blastRadius so one hit can knock loose several
			// obstacles.
			Collider[] colliders = Physics.OverlapSphere(transform.position, blastRadius);

			if(hasFever) {
				gm.HapticFeedBack(0);
				AudioManager.Instance.ObstaclestroyedDuringFever();
				for (int i = 0; i < colliders.Length; ++i)
				{
					float distance = Vector2.Distance(colliders[i].transform.position, transform.position) / blastRadius;
					distance = 0;

					// Only Obstacle-layer rigidbodies not already rising faster than 0.1 are
					// blasted, so pieces already thrown upward are skipped; constraints are
					// cleared and motion zeroed so the explosion starts from rest.
					if (colliders[i].gameObject.GetComponent<Rigidbody>() != null && colliders[i].gameObject.layer == LayerMask.NameToLayer("Obstacle") && colliders[i].gameObject.GetComponent<Rigidbody>().velocity.y <= 0.1f)
					{
						colliders[i].gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
						colliders[i].gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
						colliders[i].gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

						colliders[i].gameObject.GetComponent<Rigidbody>().AddExplosionForce(explosionPower, transform.position, blastRadius * (1 - distance), upwardExplosionPower, ForceMode.Force);
						GameObject go = Instantiate(BallCountChangeText);
						// The popup is jittered up to 1.5 sideways and 1 forward so overlapping
						// texts stay readable, and it is shrunk to three quarters size.
						go.transform.position = colliders[i].transform.position + (Vector3.right * Random.Range(-1.5f, 1.5f) + (Vector3.forward * Random.Range(-1f, 1f)));
						go.transform.Find("Font").localScale *= 0.75f;
						go.transform.Find("FontBG").localScale *= 0.75f;
						go.transform.Find("Font").GetComponent<TextMesh>().text = "+" + gm.CurrentLevelText.text;
						go.transform.Find("FontBG").GetComponent<TextMesh>().text = "+" + gm.CurrentLevelText.text;
						go.transform.Find("Font").GetComponent<TextMesh>().color = new Color(gm.red_p[gm.ColorIndex] / 255f, gm.green_p[gm.ColorIndex] / 255f, gm.blue_p[gm.ColorIndex] / 255f);
						go.transform.parent = gm.StaticObjectFOrCollection.transform;
						gm.IncreaseScoreDuringFeverMode();
					}
				}
				
			}
			else {
				gm.HapticFeedBack(3);
				gm.ComboBreak();
				AudioManager.Instance.ObstacleHitNotFever();
				// Disabling the collider stops further collision callbacks before the GameManager
				// destroys the ball.
				GetComponent<SphereCollider>().enabled = false;
				GameObject go = Instantiate(BallCountChangeText);
				go.transform.position = transform.position;
				go.transform.Find("Font").GetComponent<TextMesh>().text = "-1";
				go.transform.Find("FontBG").GetComponent<TextMesh>().text = "-1";
				go.transform.Find("Font").GetComponent<TextMesh>().color = new Color(gm.red_o[gm.ColorIndex] / 255f, gm.green_o[gm.ColorIndex] / 255f, gm.blue_o[gm.ColorIndex] / 255f);
				go.transform.parent = gm.StaticObjectFOrCollection.transform;
				gm.DestroySphere(gameObject);
			}
		}
	}


	bool finished = false;
    private bool hasFever;

    /// <summary>
    /// Freezes all position and rotation, disables collider and agent, and sets height to 0.5;
    /// finished switches Update from chasing to gliding forward.
    /// </summary>
    private void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.layer == LayerMask.NameToLayer("Finish"))
		{
			gm.HapticFeedBack(1);
			AudioManager.Instance.BallsCollected();
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			GetComponent<SphereCollider>().enabled = false;
			agent.enabled = false;
			finished = true;
			StopAgenMovement();
			transform.position = new Vector3(transform.position.x, .5f, transform.position.z);
			// The ball leaves the shared list here, so OnDestroy later skips
			// RemoveSphereBeforeDestroy.
			gm.RemoveSphere(gameObject);
			gm.SphersReachedFinishLine();
			StartCoroutine("TimeToDisable");
		}

	}

	/// <summary>
	/// GameOver runs on every destruction, finished or not; the index check removes only a ball
	/// still in the list.
	/// </summary>
	private void OnDestroy()
	{

		if (gm.AllSherePlayers.IndexOf(gameObject) != -1)
		{

			gm.RemoveSphereBeforeDestroy(gameObject);
		}

		gm.GameOver();
	}

	public void StopAgenMovement()
	{

		// Does nothing, follow included, while the agent is disabled.
		if (agent.enabled)
		{
			agent.Stop();
			follow = false;
		}

	}

	IEnumerator TimeToDisable()
	{
		// A random 0 to 0.3 second delay staggers popups of balls finishing together; the ball is
		// destroyed 1.5 seconds after its popup.
		yield return new WaitForSeconds(Random.Range(0, 0.3f));
		GameObject go = Instantiate(BallCountChangeText);
		go.transform.position = transform.position;
		go.transform.Find("Font").GetComponent<TextMesh>().text = "+" + gm.CurrentLevelText.text;
		go.transform.Find("FontBG").GetComponent<TextMesh>().text = "+" + gm.CurrentLevelText.text;
		go.transform.Find("Font").GetComponent<TextMesh>().color = new Color(gm.red_p[gm.ColorIndex] / 255f, gm.green_p[gm.ColorIndex] / 255f, gm.blue_p[gm.ColorIndex] / 255f);
		go.transform.parent = gm.StaticObjectFOrCollection.transform;

		yield return new WaitForSeconds(1.5f);
		Destroy(gameObject);
	}

	private void LateUpdate()
	{
		// Below 0.25 the ball has fallen off; it gets a -1 popup in the obstacle colour and is
		// destroyed through the GameManager.
		if (transform.position.y < .25f)
		{
			GameObject go = Instantiate(BallCountChangeText);
			go.transform.position = transform.position;
			go.transform.Find("Font").GetComponent<TextMesh>().text = "-1";
			go.transform.Find("FontBG").GetComponent<TextMesh>().text = "-1";
			go.transform.Find("Font").GetComponent<TextMesh>().color = new Color(gm.red_o[gm.ColorIndex] / 255f, gm.green_o[gm.ColorIndex] / 255f, gm.blue_o[gm.ColorIndex] / 255f);
			go.transform.parent = gm.StaticObjectFOrCollection.transform;

			gm.DestroySphere(gameObject);
		}
	}

	private void Update()
	{

		if (finished)
		{
			// Lerping toward a point 2 ahead at rate 20 per second moves about 40 units per
			// second, e.g. 0.67 per frame at 60 fps.
			transform.position = Vector3.Lerp(transform.position, transform.position + new Vector3(0, 0, 2f), Time.deltaTime * 20f);
		}
		else
		{
			if (gm.ballEnteredFinished)
			{
				// Once any ball has finished, the remaining ones drift forward at 5 units per
				// second.
				transform.position += Vector3.forward * Time.deltaTime * 5;
			}

			// The first list entry is the leader; every other ball steers toward it, and the
			// leader is not steered here.
			if (follow && gm.AllSherePlayers.IndexOf(gameObject) != 0 && gm.AllSherePlayers.Count > 0 && gm.AllSherePlayers[0] != null)
			{
				agent.SetDestination(gm.AllSherePlayers[0].transform.position);
				float distance = Vector3.Distance(gm.AllSherePlayers[0].transform.position, transform.position);
				agent.speed = 25;
				agent.acceleration = 125;
                // Fever gives speed 30 and acceleration 150, otherwise 20 and 100.
                if (hasFever) {
					agent.speed = 30;
					agent.acceleration = 150;
                }
				else {
					agent.speed = 20;
					agent.acceleration = 100;
                }

				// More than 1 unit behind the leader, both values rise by half to catch up, e.g.
				// 20 and 100 become 30 and 150.
				if (distance > 1f)
				{
					agent.speed *= 1.5f;
					agent.acceleration *= 1.5f;
				}
			}
		}


		// Each frame, height is set to 0.5 and x clamped to the range -4.5 to 4.5, e.g. x 6
		// becomes 4.5.
		float posX;
		float posY = 0.5f;
		if (transform.position.x < -4.5f)
		{
			posX = -4.5f;
		}
		else if (transform.position.x > 4.5f)
		{
			posX = 4.5f;
		}
		else
		{
			posX = transform.position.x;
		}

		transform.position = new Vector3(posX, posY, transform.position.z);
	}
}
