/*
 * Shows and hides a shared loading overlay through the static Instance. The float overload hides
 * it after a delay, using a coroutine on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loader : MonoBehaviour
{
    public static Loader Instance;
    [SerializeField] private GameObject LoaderObj;

    void Awake()
    {
        Instance = this;
    }

    public void LoaderActivation()
    {
        LoaderObj.SetActive(true);
    }

    public void Loaderdeactivation()
    {
        LoaderObj.SetActive(false);
    }
    /// <summary>
    /// Each call starts its own timer, so a pending earlier delay can hide an overlay that was
    /// shown again later.
    /// </summary>
    public void Loaderdeactivation(float delayTime)
    {
        StartCoroutine(LoaderDeactivation(delayTime));
    }

    IEnumerator LoaderDeactivation(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        LoaderObj.SetActive(false);
    }
}
