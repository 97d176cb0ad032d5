/*
 * Builds player_api.php URLs and runs each GET as a coroutine; the JSON answers are parsed with
 * Json.NET and passed on to GameController, DataHandler and ScreenHandler. Login_Method checks the
 * answer's auth and saves the account. UserChannels fetches six lists one after another and caches
 * them per user. Movie and series info are asked of the server named in the open account's saved
 * server_info. Start subscribes to a GameController event, so GameController.Instance must exist
 * before the first frame's Start calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Requests to the panel's player_api.php; each runs as a coroutine behind the loader.
/// </summary>
public class APIhandler : MonoBehaviour
{
    private void Start()
    {
        // Each time GameController raises this event, the series picked in ScreenHandler is
        // fetched.
        GameController.Instance.SeriesInfoGetSuccessfully += GetSeriesInfo;
    }

    public void Login_Method(string userName, string password, string link, string nickName)
    {
        // A successful answer hides the loader in the callback below; a failed one is hidden by
        // Request.
        Loader.Instance.LoaderActivation();
        // An empty action gives the plain login URL, whose answer holds user_info and server_info.
        StartCoroutine(Request(APIURL(link, userName, password, ""), text =>
        {
            Loader.Instance.Loaderdeactivation();
            USERDATA userdata = JsonConvert.DeserializeObject<USERDATA>(text);
            // Any auth other than 1, such as the 0 given for wrong credentials, shows the login
            // error and saves nothing.
            if (userdata.user_info.auth != 1)
            {
                ErrorManager.Instance.showError(ErrorManager.Instance.LoginError_TokenMsgFailed);
                return;
            }
            userdata.user_info.nickName = nickName;
            var UserData = DataHandler.GetUsersdata();
            // Accounts are keyed by username, so logging in again as the same user replaces the
            // saved entry and its nickname.
            UserData[userdata.user_info.username] = userdata;
            DataHandler.SaveUsersdata(UserData);
            PlayerPrefs.SetInt("PlayerLoginOnce", 1);
            GameController.Instance.Call_LoginSuccessful();
        }));
    }

    public void GetUserChannels(string userName, string password, string URL)
    {
        // The loader is not shown here; UserChannels hides it once all six lists are stored.
        StartCoroutine(UserChannels(userName, password, URL));
    }

    IEnumerator UserChannels(string userName, string password, string URL)
    {
        // The order is fixed: the indexes 0 to 5 below read the answers in this order.
        string[] actions = { "get_live_categories", "get_live_streams", "get_vod_categories", "get_vod_streams", "get_series_categories", "get_series" };
        var texts = new List<string>();
        for (int i = 0; i < actions.Length; i++)
        {
            // texts.Add runs only when a request succeeds, so after request i the count is i + 1.
            // If it is still i, Request has already shown the error and nothing is stored. For
            // example, a failed third request leaves the count at 2 with i = 2.
            yield return Request(APIURL(URL, userName, password, "&action=" + actions[i]), texts.Add);
            if (texts.Count == i)
                yield break;
        }

        ServerAPIDATA channels = new ServerAPIDATA
        {
            LiveCategories = JsonConvert.DeserializeObject<List<Categories>>(texts[0]),
            LiveChannels = JsonConvert.DeserializeObject<List<AvailableChannel>>(texts[1]),
            MovieCategories = JsonConvert.DeserializeObject<List<Categories>>(texts[2]),
            Movies = JsonConvert.DeserializeObject<List<AvailableChannel_Stream>>(texts[3]),
            SeriesCategories = JsonConvert.DeserializeObject<List<Categories>>(texts[4]),
            Series = JsonConvert.DeserializeObject<List<AvailableChannel_Stream>>(texts[5])
        };
        // The lists become the current ones and are cached under the username.
        GameController.Instance.CurrentUserChannels = channels;
        var ChannelInfo = DataHandler.GetChannelInfo();
        ChannelInfo[userName] = channels;
        DataHandler.SaveUsers_ChannelInfo(ChannelInfo);
        Loader.Instance.Loaderdeactivation();
    }

    /// <summary>
    /// This returns the enumerator without starting it; the caller has to run it as a coroutine.
    /// </summary>
    public IEnumerator Movie_Info(string streamId)
    {
        return Request(CurrentUserURL("&action=get_vod_info&vod_id=" + streamId), text =>
        {
            GameController.Instance.currentMovieInfo = JsonConvert.DeserializeObject<Movie_INFO>(text);
            GameController.Instance.Call_MovieInfoGetSuccessfully();
            Loader.Instance.Loaderdeactivation();
        });
    }

    void GetSeriesInfo()
    {
        // The series comes from currentAvailableChannel_Stream, which ScreenHandler sets before
        // calling CallSeriesInfo.
        string url = CurrentUserURL("&action=get_series_info&series_id=" + GameController.Instance.currentAvailableChannel_Stream.series_id);
        // This needs a ScreenHandler on the same GameObject. It also leaves the loader as it is.
        StartCoroutine(Request(url, text => GetComponent<ScreenHandler>().CreateSeasonList(JsonConvert.DeserializeObject<SeriesInfo>(text))));
    }

    /// <summary>
    /// A failed request hides the loader and shows its error instead of calling onResult.
    /// </summary>
    IEnumerator Request(string url, Action<string> onResult)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        // A non-null error replaces the callback with an error banner that shows the request's
        // error text.
        if (request.error != null)
        {
            Loader.Instance.Loaderdeactivation();
            ErrorManager.Instance.showError(request.error);
        }
        else
        {
            onResult(request.downloadHandler.text);
        }
    }

    string APIURL(string link, string userName, string password, string action)
    {
        return link + "/player_api.php?username=" + Uri.EscapeDataString(userName) + "&password=" + Uri.EscapeDataString(password) + action;
    }

    /// <summary>
    /// The open account's server, from its saved server_info.
    /// </summary>
    string CurrentUserURL(string action)
    {
        USERDATA userdata = GameController.Instance.CurrentUserData;
        string link = (userdata.server_info.server_protocol == "http" ? "http://" : "https://") + userdata.server_info.url + ":" + userdata.server_info.port;
        return APIURL(link, userdata.user_info.username, userdata.user_info.password, action);
    }
}
