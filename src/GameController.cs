/*
 * Central controller reached through a static Instance. At start it decides between the login
 * screen and the saved-accounts screen, and it removes accounts from the saved user file. It loads
 * a user's channels either from the local cache or from the server, and it forwards panel, info
 * and search requests to ScreenHandler, UIController and APIhandler. List items and panels set and
 * read its current user, channels, category, stream and episode. It raises the login, movie-info
 * and series-info events that other scripts subscribe to.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public bool clearPlayerPrefs;
    public UIController UIControllerInstance;
    public APIhandler APIhandlerInstance;
    public ScreenHandler ScreenHandlerInstance;

    /// <summary>
    /// Set by GetChannels from the saved user file; Logout reads its username, so an account must
    /// have been opened first.
    /// </summary>
    [HideInInspector] public USERDATA CurrentUserData;
    [HideInInspector] public ServerAPIDATA CurrentUserChannels;

    [HideInInspector] public Categories CurrentCategories;
    [HideInInspector] public AvailableChannel currentAvailableChannel;
    public AvailableChannel_Stream currentAvailableChannel_Stream;

    public Episode currentEpisodes;

    public delegate void GameHandler();
    public event GameHandler LoginSuccessful;

    public delegate void UserDelete(USERDATA userdata);
    public event UserDelete DeleteUserSuccessful;

    public string LiveVideoPlayAPI;
    public string LiveVideoPlayLink;

    public PlayVLC vlcPlayer;
    public GameObject vlcPlayerObj;
    public GameObject FullScreenExitIndicator_Live;
    /// <summary>
    /// Flipped by ToggleFullScreen; Update reads both flags to choose between leaving full screen
    /// and quitting on Escape.
    /// </summary>
    public bool funscreen_Live;

    public PlayVLC vlcPlayer_Mov;
    public GameObject vlcPlayerObj_Mov;
    public GameObject FullScreenExitIndicator_Mov;
    public bool funscreen_Mov;

    public Movie_INFO currentMovieInfo;

    public event GameHandler MovieInfoGetSuccessfully;
    public event GameHandler SeriesInfoGetSuccessfully;
    /// <summary>
    /// Set by a right-click on an account entry; Delete removes the saved account stored under this
    /// key.
    /// </summary>
    public string currentDeleteUser;
    public GameObject logout;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        LoginUIProcess();
    }

    /// <summary>
    /// The PlayerPrefs key PlayerLoginOnce drives the flow: it is missing on first run and set to 0
    /// here. A value of 1 with at least one saved user opens the logged-in screen; every other case
    /// shows login. Example: on first launch there is no key, so the login panel opens, the key
    /// becomes 0, and the else branch below opens the login panel again.
    /// </summary>
    public void LoginUIProcess()
    {
        if (!PlayerPrefs.HasKey("PlayerLoginOnce"))
        {
            GetComponent<ScreenHandler>().OpenLoginPanel();
            UIControllerInstance.ManageUserVisibility(false);
            PlayerPrefs.SetInt("PlayerLoginOnce", 0);
        }
        if (PlayerPrefs.GetInt("PlayerLoginOnce") == 1)
        {
            // If the key says 1 but the saved file holds no users, the key resets to 0 and login
            // is shown.
            if (DataHandler.GetUsersdata().Count > 0)
            {
                GetComponent<ScreenHandler>().LoginSuccessful();
                UIControllerInstance.ManageUserVisibility(true);
            }
            else
            {
                GetComponent<ScreenHandler>().OpenLoginPanel();
                PlayerPrefs.SetInt("PlayerLoginOnce", 0);
                UIControllerInstance.ManageUserVisibility(false);
            }
        }
        else
        {
            GetComponent<ScreenHandler>().OpenLoginPanel();
            UIControllerInstance.ManageUserVisibility(false);
        }
    }

    public void LoginUser()
	{

        // All four fields must be non-empty; whitespace-only input passes IsNullOrEmpty and is
        // sent on.
        if (!string.IsNullOrEmpty(UIControllerInstance.UserName()) && !string.IsNullOrEmpty(UIControllerInstance.Password()) && !string.IsNullOrEmpty(UIControllerInstance.Link()) && !string.IsNullOrEmpty(UIControllerInstance.NickName()))
        {
            APIhandlerInstance.Login_Method(UIControllerInstance.UserName(), UIControllerInstance.Password(), UIControllerInstance.Link(), UIControllerInstance.NickName());
        }
        else
        {
            ErrorManager.Instance.showError("Please Fill All Credentials !!");
        }
	}

    /// <summary>
    /// Removes the current user from the saved file and rewrites it. If accounts remain, the
    /// logged-in screen stays; otherwise LoginUIProcess finds zero users and shows login. The
    /// loader hides one second later.
    /// </summary>
    public void Logout()
    {
        Loader.Instance.LoaderActivation();
        var UserData = DataHandler.GetUsersdata();
        UserData.Remove(CurrentUserData.user_info.username);
        DataHandler.SaveUsersdata(UserData);
        if (UserData.Count > 0)
        {
            GetComponent<ScreenHandler>().LoginSuccessful();
        }
        else
        {
            LoginUIProcess();
        }
        Loader.Instance.Loaderdeactivation(1f);
    }

    /// <summary>
    /// Works like Logout, but removes the account picked by right-click and lets ScreenHandler
    /// update its list before the screen is chosen.
    /// </summary>
    public void Delete()
    {
        Loader.Instance.LoaderActivation();
        var UserData = DataHandler.GetUsersdata();
        UserData.Remove(currentDeleteUser);
        DataHandler.SaveUsersdata(UserData);
        ScreenHandlerInstance.Deleteuser();
        if (UserData.Count > 0)
        {
            GetComponent<ScreenHandler>().LoginSuccessful();
        }
        else
        {
            LoginUIProcess();
        }
        Loader.Instance.Loaderdeactivation(1f);
    }

	/// <summary>
	/// Raises the loader, shows the dashboard, makes the saved entry for username the current user
	/// and fills the name and expiry labels. Then it uses cached channel data if the user has any,
	/// or otherwise fetches channels from URL through APIhandler.
	/// </summary>
	public void GetChannels(string username, string URL)
	{
        Loader.Instance.LoaderActivation();
        GetComponent<ScreenHandler>().ShowDashBoard();

        var UserData = DataHandler.GetUsersdata();

		// username must be a key in the saved file; otherwise TryGetValue sets CurrentUserData to
		// null.
		UserData.TryGetValue(username, out CurrentUserData);

		UIControllerInstance.SetLoggedIn(CurrentUserData.user_info.nickName);
		UIControllerInstance.SetExpDate(CurrentUserData.user_info.exp_date);
        if (DataHandler.GetChannelInfo(CurrentUserData.user_info.username) != null)
        {
            // Invoke finds the method by this string, so renaming GetChannelfromLocally requires
            // changing the string too, or the loader never hides.
            Invoke("GetChannelfromLocally", 1.5f);
            CurrentUserChannels = DataHandler.GetChannelInfo(CurrentUserData.user_info.username);
        }
        else
        {
            // This deletes the whole cache file, so every user's cached channels are dropped, not
            // only this user's.
            DeleteServerAPIBinFile();
            APIhandlerInstance.GetUserChannels(CurrentUserData.user_info.username, CurrentUserData.user_info.password, URL);
        }
	}

    /// <summary>
    /// Acts only when the cache file exists. It then deletes every .png and .jpg directly in the
    /// persistent folder; subfolders are not searched and the extension match is case-sensitive.
    /// </summary>
    public void DeleteServerAPIBinFile()
    {
        string root_path = Application.persistentDataPath;

        if (File.Exists(Application.persistentDataPath + "/USERCHANNELDATA.bin"))
        {
            File.Delete(Application.persistentDataPath + "/USERCHANNELDATA.bin");// bin file deleted

            DirectoryInfo drInfo = new DirectoryInfo(root_path);
            foreach (FileInfo _file in drInfo.GetFiles())
            {
                if (_file.Extension.EndsWith(".png") || _file.Extension.EndsWith(".jpg"))
                {
                    _file.Delete();
                }
            }
        }

    }

    void GetChannelfromLocally()
    {
        Loader.Instance.Loaderdeactivation();
    }

    public void Call_LoginSuccessful()
	{
		if (LoginSuccessful != null)
		{
			LoginSuccessful();
             
		}
	}

    public void Call_MovieInfoGetSuccessfully()
    {
        if (MovieInfoGetSuccessfully != null)
        {
            MovieInfoGetSuccessfully();
        }
    }

    public void OpenChannels()
	{

	}

	public void Quit()
	{
		Application.Quit();
	}

	public void OpenChannelListPanel(Categories category)
	{
        ScreenHandlerInstance.OpenChannelListPanel(category);
	}

	public void OpenMovieListPanel(Categories category, frame8.ScrollRectItemsAdapter.IPTVScroolView_MovieCategory iptv, TypeOfChannels typeOfChannels)
    {
        ScreenHandlerInstance.OpenMovieListPanel(category, iptv , typeOfChannels);
    }

    /// <summary>
    /// Stops ScreenHandler's coroutines, then runs the movie info request as a coroutine on
    /// APIhandler; this method never hides the loader.
    /// </summary>
    public void CallMovieInfo(string streamId)
    {
        Loader.Instance.LoaderActivation();
        ScreenHandlerInstance.StopAllCoroutines();
        APIhandlerInstance.StartCoroutine(APIhandlerInstance.Movie_Info(streamId));
    }

    /// <summary>
    /// No request is made here: subscribers run synchronously, then the loader hides after two
    /// seconds.
    /// </summary>
    public void CallSeriesInfo()
    {
        Loader.Instance.LoaderActivation();
        ScreenHandlerInstance.StopAllCoroutines();
        if(SeriesInfoGetSuccessfully != null)
        {
            SeriesInfoGetSuccessfully();
        }
        Loader.Instance.Loaderdeactivation(2f);
    }

    public void CallSeasonList()
    {
        ScreenHandlerInstance.CallCreateEpisodeListPanel();
    }

    /// <summary>
    /// Escape with a full-screen flag set toggles whichever player object is active, checking Live
    /// first; if neither is active, nothing happens. Without a flag set, Escape quits.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(funscreen_Mov || funscreen_Live)
            {
                if (vlcPlayerObj.activeInHierarchy)
                {
                    ToggleFullScreen("Live");
                }
                else if (vlcPlayerObj_Mov.activeInHierarchy)
                {
                    ToggleFullScreen("Movie");
                }
            }
            else
            {
                Application.Quit();
            }
        }
        
    }

	/// <summary>
	/// Unknown type strings match no case and change nothing. Each flag flips before UIController
	/// resizes its player, so the flag passed is the requested state.
	/// </summary>
	public void ToggleFullScreen(string typeOfplayer)
	{
        switch (typeOfplayer)
        {
            case "Live":
                funscreen_Live = !funscreen_Live;
                UIControllerInstance.PlayToFullScreenToggle(funscreen_Live, vlcPlayer.GetComponent<RectTransform>(), FullScreenExitIndicator_Live);
                break;
            case "Movie":
                funscreen_Mov = !funscreen_Mov;
                UIControllerInstance.PlayToFullScreenToggle(funscreen_Mov, vlcPlayer_Mov.GetComponent<RectTransform>(), FullScreenExitIndicator_Mov);
                break;
        }
    }

    /// <summary>
    /// Closing the channel search clears the text and rebuilds the list for CurrentCategories;
    /// opening it only shows and clears the box.
    /// </summary>
    public void ShowHideSearchBox()
    {
        if (UIControllerInstance.blnSearch == false)
        {
            UIControllerInstance.blnSearch = true;
            UIControllerInstance.ShowHideSearchBox(true);
            UIControllerInstance.ClearChannelSearchBox();
        }
        else
        {
            UIControllerInstance.ClearChannelSearchBox();
            ScreenHandlerInstance.OpenChannelListPanel(CurrentCategories);
            UIControllerInstance.blnSearch = false;
            UIControllerInstance.ShowHideSearchBox(false);
        }
    }

    public void SearchBoxKeyPress()
    {
        ScreenHandlerInstance.OpenChannelListPanel(CurrentCategories);
    }

    /// <summary>
    /// Unlike the channel search, closing this box rebuilds no list.
    /// </summary>
    public void ShowHideSearchBoxMovie()
    {
        if (UIControllerInstance.blnSearchMovie == false)
        {
            UIControllerInstance.blnSearchMovie = true;
            UIControllerInstance.ShowHideMovieSearchBox(true);
            UIControllerInstance.ClearChannelSearchBox();
        }
        else
        {
            UIControllerInstance.ClearChannelSearchBox();
            UIControllerInstance.blnSearchMovie = false;
            UIControllerInstance.ShowHideMovieSearchBox(false);
        }
    }

    /// <summary>
    /// The list to rebuild is chosen from ScreenHandler's heading text; any heading other than
    /// these three does nothing.
    /// </summary>
    public void MovieSearchBoxKeyPress()
    {
       if(ScreenHandlerInstance.strPanelHeading == "SERIES")
       {
            ScreenHandlerInstance.Call_CreateSeriesStreambyCategory();
       }
       else if(ScreenHandlerInstance.strPanelHeading == "MOVIES")
       {
            ScreenHandlerInstance.Call_CreateMovieListbyCategory();
       }
       else if (ScreenHandlerInstance.strPanelHeading == "EPISODE")
       {
            ScreenHandlerInstance.CallCreateEpisodeListPanel();
        }
    }

    public void ComingSoon()
    {
        ErrorManager.Instance.showError("It's coming soon. Thanks");
    }

}
