using UnityEngine;

/// <summary>
/// Scene-wide access to the object holding the GameManager. Awake sets the static Instance, so the
/// last one awoken wins.
/// </summary>
public class Singleton : MonoBehaviour
{
    public static Singleton Instance { get; set; }

    public GameObject gameControllerObject;

    void Awake()
    {
        Instance = this;
    }
}
