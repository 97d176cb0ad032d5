/*
 * Empties the InputField on this object each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnFocushandler : MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<InputField>().text = string.Empty;
    }
}
