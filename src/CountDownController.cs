/*
 * Shows an integer countdown value as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownController : MonoBehaviour
{
    #region public fields
    public Text Count;
    #endregion


    #region public methods
    public void ChangeText(int val) {
        Count.text = "" + val;
    }
    #endregion	
}
