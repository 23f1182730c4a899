/*
 * Holds one Inspector-set spacing value and has no behaviour of its own.
 */
using UnityEngine;

public class ObstacleSpawnDistanceCalculation : MonoBehaviour {
	public float minimumDistanceApart;
}
