/*
 * Tints this object's Image in Awake from its own two-entry channel arrays, indexed by the
 * ColorIndex of the GameManager on Singleton.Instance.gameControllerObject.
 */
using SuperMaxim.Messaging;
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoToConinou : MonoBehaviour
{
    private void Awake()
    {
        gameObject.GetComponent<Image>().color = new Color(red[Singleton.Instance.gameControllerObject.GetComponent<GameManager>().ColorIndex]/255f, green[Singleton.Instance.gameControllerObject.GetComponent<GameManager>().ColorIndex]/255f, blue[Singleton.Instance.gameControllerObject.GetComponent<GameManager>().ColorIndex]/255f, 255 / 255f);
    }

    /// <summary>
    /// Field initializers run before Awake, so these arrays are filled by the time Awake reads
    /// them.
    /// </summary>
    public int[] red = { 88, 255 },
    green = { 153, 180 },
    blue = { 255, 56 };
}
