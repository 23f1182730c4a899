/*
 * When a Player-layer object collides during fever mode, clears canSpin on the linked RotateAlong,
 * if one is assigned.
 */
using UnityEngine;

public class StopRotateAlong : MonoBehaviour
{
    public RotateAlong rotateAlong;
    private void OnCollisionEnter( Collision collision )
    {
        if(collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (Camera.main.GetComponent<GameManager>().feverMode){
                if (rotateAlong != null){rotateAlong.canSpin = false;}
            }
        }

    }
}
