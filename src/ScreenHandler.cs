/*
 * Shows one of six panels at a time through OpenPanel and fills the list panels through
 * CreateList. CreateList rebuilds a content transform's rows from a filtered sequence. Movies,
 * series, seasons and episodes all share movieContent and movieSearchInput. The fields
 * currentCategory, seriesInfo and currentSeason carry a selection from one call to the next. A
 * category must be chosen before the movie or series list is built, a series' info must arrive
 * before the seasons are listed, and a season must be clicked before its episodes are. Start
 * subscribes to GameController's login and movie-info events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens one panel at a time and fills its lists: saved accounts, channels, movies, series,
/// seasons and episodes.
/// </summary>
public class ScreenHandler : MonoBehaviour
{
    [SerializeField] private GameObject loginPanel;
    [SerializeField] private GameObject manageUserPanel;
    [SerializeField] private GameObject dashBoardPanel;
    [SerializeField] private GameObject channelListPanel;
    [SerializeField] private GameObject movieListPanel;
    [SerializeField] private GameObject movieInfoPanel;
    /// <summary>
    /// These are the dashboard's per-type category lists; ShowDashBoard closes all of them.
    /// </summary>
    [SerializeField] private GameObject[] categoryLists;

    [SerializeField] private Transform manageUserContent;
    [SerializeField] private ManageUser manageUserPrefab;
    [SerializeField] private Transform channelContent;
    [SerializeField] private Transform movieContent;
    [SerializeField] private Button rowPrefab;
    [SerializeField] private InputField channelSearchInput;
    [SerializeField] private InputField movieSearchInput;
    [SerializeField] private Text headingTxt;

    [SerializeField] private Text movieNameTxt;
    [SerializeField] private Text movieGenreTxt;
    [SerializeField] private Text moviePlotTxt;
    [SerializeField] private Text movieReleaseDateTxt;
    [SerializeField] private Text movieRatingTxt;
    [SerializeField] private Text movieDurationTxt;

    /// <summary>
    /// SetHeading keeps this in step with headingTxt: "MOVIES", "SERIES" or "EPISODE".
    /// </summary>
    [HideInInspector] public string strPanelHeading;

    /// <summary>
    /// This is set by OpenMovieListPanel and read when the movie or series rows are built.
    /// </summary>
    private Categories currentCategory;
    private SeriesInfo seriesInfo;
    private string currentSeason;

    private void Start()
    {
        GameController.Instance.LoginSuccessful += LoginSuccessful;
        GameController.Instance.MovieInfoGetSuccessfully += ShowMovieInfo;
    }

    void OpenPanel(GameObject panel)
    {
        // Each of the six panel fields must be assigned, because every one is switched on or off
        // here.
        foreach (GameObject p in new[] { loginPanel, manageUserPanel, dashBoardPanel, channelListPanel, movieListPanel, movieInfoPanel })
            p.SetActive(p == panel);
    }

    public void OpenLoginPanel()
    {
        OpenPanel(loginPanel);
    }

    /// <summary>
    /// Shows the saved accounts, one row each.
    /// </summary>
    public void LoginSuccessful()
    {
        OpenPanel(manageUserPanel);
        foreach (Transform row in manageUserContent)
            Destroy(row.gameObject);
        // The rows come from DataHandler's saved accounts, one per username, because the store is
        // keyed by username.
        foreach (USERDATA userdata in DataHandler.GetUsersdata().Values)
            Instantiate(manageUserPrefab, manageUserContent).Init(userdata);
    }

    public void Deleteuser()
    {
        // This only hides the logout prompt.
        GameController.Instance.logout.SetActive(false);
    }

    /// <summary>
    /// Closes the category lists first, so none lists channels before the account's are read.
    /// </summary>
    public void ShowDashBoard()
    {
        foreach (GameObject list in categoryLists)
            list.SetActive(false);
        OpenPanel(dashBoardPanel);
    }

    public void OpenChannelListPanel(Categories category)
    {
        OpenPanel(channelListPanel);
        // Live channels of the category are listed with no click action.
        CreateList(channelContent, channelSearchInput, GameController.Instance.CurrentUserChannels.LiveChannels.Where(c => c.category_id == category.category_id), c => c.name, null);
    }

    public void OpenMovieListPanel(Categories category, frame8.ScrollRectItemsAdapter.IPTVScroolView_MovieCategory iptv, TypeOfChannels typeOfChannels)
    {
        // The category list is closed so that its OnEnable rebuilds it the next time it is shown.
        iptv.gameObject.SetActive(false);
        OpenPanel(movieListPanel);
        currentCategory = category;
        // Any type other than Series, that is Movie, gets the "MOVIES" heading.
        SetHeading(typeOfChannels == TypeOfChannels.Series ? "SERIES" : "MOVIES");
        // Lists the category by its heading.
        GameController.Instance.MovieSearchBoxKeyPress();
    }

    public void Call_CreateMovieListbyCategory()
    {
        // Each movie row asks for that movie's info by its stream_id, as a string.
        CreateList(movieContent, movieSearchInput, GameController.Instance.CurrentUserChannels.Movies.Where(m => m.category_id == currentCategory.category_id), m => m.name,
            m => GameController.Instance.CallMovieInfo(m.stream_id.ToString()));
    }

    public void Call_CreateSeriesStreambyCategory()
    {
        CreateList(movieContent, movieSearchInput, GameController.Instance.CurrentUserChannels.Series.Where(s => s.category_id == currentCategory.category_id), s => s.name, s =>
        {
            // The series is stored first, because the series-info request reads it from
            // GameController.
            GameController.Instance.currentAvailableChannel_Stream = s;
            GameController.Instance.CallSeriesInfo();
        });
    }

    /// <summary>
    /// A series' info has arrived: one row per season.
    /// </summary>
    public void CreateSeasonList(SeriesInfo info)
    {
        seriesInfo = info;
        // A null search box keeps all seasons. A key of "1" gives the row "Season 1"; clicking it
        // stores the season, which CallCreateEpisodeListPanel later reads.
        CreateList(movieContent, null, info.episodes.Keys, season => "Season " + season, season =>
        {
            currentSeason = season;
            GameController.Instance.CallSeasonList();
        });
    }

    public void CallCreateEpisodeListPanel()
    {
        SetHeading("EPISODE");
        // Lists the episodes of the season clicked last, filtered by the movie search box.
        CreateList(movieContent, movieSearchInput, seriesInfo.episodes[currentSeason], e => e.title, null);
    }

    void ShowMovieInfo()
    {
        Movie_INFO movie = GameController.Instance.currentMovieInfo;
        OpenPanel(movieInfoPanel);
        movieNameTxt.text = movie.movie_data.name;
        movieGenreTxt.text = movie.info.genre;
        moviePlotTxt.text = movie.info.plot;
        movieReleaseDateTxt.text = movie.info.releasedate;
        movieRatingTxt.text = movie.info.rating;
        // Seconds are shown as a TimeSpan: 5400 gives "01:30:00", and 90000 gives "1.01:00:00".
        movieDurationTxt.text = TimeSpan.FromSeconds(movie.info.duration_secs).ToString();
    }

    void SetHeading(string heading)
    {
        strPanelHeading = heading;
        headingTxt.text = heading;
    }

    /// <summary>
    /// A row per item whose name holds the search box's text, in any case; no box keeps all.
    /// </summary>
    void CreateList<T>(Transform content, InputField searchInput, IEnumerable<T> items, Func<T, string> rowName, Action<T> onClick)
    {
        // The old rows go at the end of the frame, because Destroy is deferred.
        foreach (Transform row in content)
            Destroy(row.gameObject);
        foreach (T item in items)
        {
            string name = rowName(item);
            // The match ignores case by lowering both sides, so "star" matches "STAR WARS"; empty
            // search text keeps every item.
            if (searchInput != null && !name.ToLower().Contains(searchInput.text.ToLower()))
                continue;
            Button row = Instantiate(rowPrefab, content);
            row.GetComponent<Text>().text = name;
            if (onClick != null)
                row.onClick.AddListener(() => onClick(item));
        }
    }
}
