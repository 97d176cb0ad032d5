/*
 * Shows a message in a tweened error panel that closes itself 1.5 seconds after opening. Other
 * scripts reach it through the static Instance set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ErrorManager : MonoBehaviour
{
    [SerializeField] private EasyTween mErrorTween;
    [SerializeField] private Text errorText; 
    public static ErrorManager Instance;
    public string AskQuestionError;
    public string LoginError_TokenMsgFailed;

    string LoginError_notFillCredential = "Please Enter The Credentials !!";
    private void Awake()
    {
        Instance = this;
    }

    public void showError(string error)
    {
        errorText.text = error;

        // If the panel is already open, only the text changes and no new timer starts, so the
        // earlier timer closes it.
        if (!mErrorTween.IsObjectOpened())
        {
            mErrorTween.OpenCloseObjectAnimation();
            StopAllCoroutines();
            StartCoroutine(AfterSomeTime());
        }
    }

    IEnumerator AfterSomeTime()
    {
        yield return new WaitForSeconds(1.5f);
        mErrorTween.OpenCloseObjectAnimation();
    }
}
