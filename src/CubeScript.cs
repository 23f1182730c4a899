/*
 * On Awake, colors the cube from GameManager's red_o, green_o and blue_o arrays at ColorIndex.
 * These hold values on a 0 to 255 scale and are divided by 255. The main camera must carry a
 * GameManager.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour
{
    #region private fields
    GameManager gm;
    #endregion


    #region monobehaviour callbacks
    void Awake()
    {
        gm = Camera.main.GetComponent<GameManager>();
        GetComponent<MeshRenderer>().material.color = new Color(gm.red_o[gm.ColorIndex] / 255f, gm.green_o[gm.ColorIndex] / 255f, gm.blue_o[gm.ColorIndex] / 255f);
    }
    #endregion

}
