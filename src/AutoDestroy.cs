/*
 * Destroys its GameObject a set number of seconds after each enable. Disabling cancels the
 * countdown, and enabling again restarts it from the full time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    #region public fields
    public float time;
    #endregion


    #region monobehaviour callbacks
    void OnEnable()
    {
        // Stopping first keeps two timers from running after repeated enables. The string form is
        // needed because StopCoroutine by name only stops coroutines started by name.
        StopCoroutine("TimeToDisable");
        StartCoroutine("TimeToDisable");
    }

    IEnumerator TimeToDisable()
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }

    void OnDisable()
    {
        StopCoroutine("TimeToDisable");
    }
    #endregion
}
