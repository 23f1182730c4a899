/*
 * Drives the sound toggle button. On Awake its Image shows the NoAudio sprite while Volume is 1
 * and the Audio sprite otherwise. Toggle flips the PlayerPrefs key, swaps the sprite and tells
 * AudioManager to start or stop the music.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioUI : MonoBehaviour
{
    #region public fields
    public Sprite Audio, NoAudio;
    #endregion

    #region monobehaviour callbacks
    void Awake(){
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            GetComponent<Image>().sprite = NoAudio;
        } else {
            GetComponent<Image>().sprite = Audio;
        }
    }
    #endregion


    #region public methods
    public void Toggle(){
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            GetComponent<Image>().sprite = Audio;
            // The key is written before VolumeControlToggle runs, because that method reads it.
            // AudioManager.Instance must already be set.
            PlayerPrefs.SetInt("Volume", 0);
            AudioManager.Instance.VolumeControlToggle();
        } else {
            GetComponent<Image>().sprite = NoAudio;
            PlayerPrefs.SetInt("Volume", 1);
            AudioManager.Instance.VolumeControlToggle();
        }
    }
    #endregion

}
