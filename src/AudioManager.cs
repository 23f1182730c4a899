/*
 * Plays the background music and the game's sound effects. Every effect and the pause calls check
 * the "Volume" PlayerPrefs key, where 1, also the default when the key is missing, means sound is
 * on. Other scripts reach this component through the static Instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    #region public fields
    public AudioSource backGroundMusic, clickSounds;
   
    public AudioSource obstaclestroyedDuringFeverAudio;
    public AudioSource obstacleHitNotFeverAudio;
    public AudioSource ballsCollectedAudio;

    public AudioSource gameOverAudio,GameFinishedAudio;
    #endregion


    #region public properties
    /// <summary>
    /// Assigned in Awake, so the most recently awakened AudioManager is the one in use.
    /// </summary>
    public static AudioManager Instance { get; set; }
    #endregion


    #region public methods
    public void PlayClickAudio(){
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            clickSounds.Play();
        }
    }

    public void ObstaclestroyedDuringFever() {
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            obstaclestroyedDuringFeverAudio.Play();
        }
    }

    public void ObstacleHitNotFever() {
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            obstacleHitNotFeverAudio.Play();
        }
    }

    public void BallsCollected() {
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            ballsCollectedAudio.Play();
        }
    }

    public void GameOver() {
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            gameOverAudio.Play();
        }
    }

    public void GameFinished() {
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            GameFinishedAudio.Play();
        }
    }

    /// <summary>
    /// Acts only when sound is on. With sound off, the music was already stopped, so pausing or
    /// unpausing has nothing to do.
    /// </summary>
    public void PauseBgAudio(bool hasToPause) {
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            if (hasToPause) {
                backGroundMusic.Pause();
                GameFinishedAudio.Pause();
            } else {
                backGroundMusic.UnPause();
                GameFinishedAudio.UnPause();
            }
        }
    }

    #endregion

    #region monobehaviour callbacks
    void Awake()
    {
        Instance = this;
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            backGroundMusic.Play();
        } else {
            backGroundMusic.Stop();
        }
    }


    #endregion

    /// <summary>
    /// Called after the Volume key changes, and it reads the new value. 1 plays the music and
    /// anything else stops it.
    /// </summary>
    public void VolumeControlToggle() {
        if (PlayerPrefs.GetInt("Volume", 1) == 1) {
            backGroundMusic.Play();
        } else {
            backGroundMusic.Stop();
        }
    }

    /// <summary>
    /// Pitch 1 during fever and 0.5 otherwise, so outside fever the music plays at half speed and
    /// lower.
    /// </summary>
    public void FeverModeChange(bool isFever) {
        if (isFever) {
            backGroundMusic.pitch = 1;
        } else {
            backGroundMusic.pitch = 0.5f;
        }
    }
}
