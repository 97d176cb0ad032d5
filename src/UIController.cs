using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login fields, the dashboard's texts, the search boxes and the players' full-screen layout.
/// </summary>
public class UIController : MonoBehaviour
{
    [SerializeField] private InputField userNameInput;
    [SerializeField] private InputField passwordInput;
    [SerializeField] private InputField linkInput;
    [SerializeField] private InputField nickNameInput;
    [SerializeField] private GameObject manageUserButton;
    [SerializeField] private Text loggedInTxt;
    [SerializeField] private Text expDateTxt;
    [SerializeField] private GameObject channelSearchBox;
    [SerializeField] private GameObject movieSearchBox;

    [HideInInspector] public bool blnSearch;
    [HideInInspector] public bool blnSearchMovie;

    private Vector2 anchorMin, anchorMax, offsetMin, offsetMax;

    public string UserName()
    {
        return userNameInput.text;
    }

    public string Password()
    {
        return passwordInput.text;
    }

    public string Link()
    {
        return linkInput.text;
    }

    public string NickName()
    {
        return nickNameInput.text;
    }

    public void ManageUserVisibility(bool visible)
    {
        manageUserButton.SetActive(visible);
    }

    public void SetLoggedIn(string nickName)
    {
        loggedInTxt.text = nickName;
    }

    /// <summary>
    /// The server sends the expiry as unix seconds; the date is shown.
    /// </summary>
    public void SetExpDate(string exp_date)
    {
        expDateTxt.text = "Expires : " + DateTimeOffset.FromUnixTimeSeconds(long.Parse(exp_date)).ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// On: the player is stretched over the whole screen and the exit sign shown. Off: its earlier
    /// anchors and offsets come back and the sign is hidden.
    /// </summary>
    public void PlayToFullScreenToggle(bool fullScreen, RectTransform player, GameObject exitSign)
    {
        if (fullScreen)
        {
            anchorMin = player.anchorMin;
            anchorMax = player.anchorMax;
            offsetMin = player.offsetMin;
            offsetMax = player.offsetMax;
            player.anchorMin = Vector2.zero;
            player.anchorMax = Vector2.one;
            player.offsetMin = Vector2.zero;
            player.offsetMax = Vector2.zero;
        }
        else
        {
            player.anchorMin = anchorMin;
            player.anchorMax = anchorMax;
            player.offsetMin = offsetMin;
            player.offsetMax = offsetMax;
        }
        exitSign.SetActive(fullScreen);
    }

    public void ShowHideSearchBox(bool show)
    {
        channelSearchBox.SetActive(show);
    }

    public void ShowHideMovieSearchBox(bool show)
    {
        movieSearchBox.SetActive(show);
    }

    /// <summary>
    /// Empties both search boxes; the movie list's search clears with it.
    /// </summary>
    public void ClearChannelSearchBox()
    {
        channelSearchBox.GetComponent<InputField>().text = string.Empty;
        movieSearchBox.GetComponent<InputField>().text = string.Empty;
    }
}
