/*
 * Sets one color on the material of every floor in Floors. Reading Renderer.material gives each
 * floor its own material instance.
 */
using UnityEngine;

public class FloorManager : MonoBehaviour
{
    #region public fields
    public GameObject[] Floors;
    #endregion


    #region public methods
    public void ColorFloors(Color color) {
        for (int i = 0; i < Floors.Length; i++) {
            Floors[i].GetComponent<MeshRenderer>().material.color = color;
        }
    }
    #endregion
}
