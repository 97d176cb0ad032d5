// Stand-in for the EasyTween asset: opens or closes its own object at once, with no animation.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }

    public bool IsObjectOpened()
    {
        return gameObject.activeSelf;
    }
}
