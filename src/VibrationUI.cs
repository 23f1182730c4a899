/*
 * Shows and flips the saved vibration setting: PlayerPrefs key Vibrate holds 1 for on and 0 for
 * off, which is also the default when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrationUI : MonoBehaviour
{
    public Sprite Vibrate, DoNotVibrate;
    /// <summary>
    /// The sprite is set from the stored value on Awake, and each Toggle flips both the value and
    /// the sprite together.
    /// </summary>
    private void Awake() {
        if(PlayerPrefs.GetInt("Vibrate", 0) == 0){GetComponent<Image>().sprite = DoNotVibrate;}
        else{GetComponent<Image>().sprite = Vibrate;}
    }
    public void Toggle()
    {
        if (PlayerPrefs.GetInt("Vibrate", 0) == 0)
        {
            GetComponent<Image>().sprite = Vibrate;
            PlayerPrefs.SetInt("Vibrate", 1);
        }
        else
        {
            GetComponent<Image>().sprite = DoNotVibrate;
            PlayerPrefs.SetInt("Vibrate", 0);
        }
    }
}
