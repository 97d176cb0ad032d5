// The start, in place of the Unity host and the scene file: builds the scene, sets its inspector
// fields, runs frames and hands the commands on standard input to the scripts (README).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using frame8.ScrollRectItemsAdapter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// An optional first argument replaces Application.persistentDataPath. It is set before any
// component exists or any frame runs.
if (args.Length > 0) Application.persistentDataPath = args[0];

var canvas = new GameObject("Canvas");
var app = new GameObject("App");
// All scripts sit on one App object, and their cross references are set directly because there is
// no scene file.
var game = app.AddComponent<GameController>();
var screens = app.AddComponent<ScreenHandler>();
var ui = app.AddComponent<UIController>();
game.UIControllerInstance = ui;
game.APIhandlerInstance = app.AddComponent<APIhandler>();
game.ScreenHandlerInstance = screens;

// Only the login panel starts active; Panel hides all the others by default.
var login = Panel("LoginPanel", "loginPanel", true);
foreach (string name in new[] { "UserName", "Password", "Link", "NickName" })
{
    InputField input = Field(name, login);
    input.gameObject.AddComponent<OnFocushandler>();
    // "UserName" gives "userNameInput" and "NickName" gives "nickNameInput", matching
    // UIController's field names.
    Set(ui, char.ToLower(name[0]) + name.Substring(1) + "Input", input);
}
Button("Login", login, game.LoginUser);
// This button's GameObject becomes manageUserButton, and clicking it lists the saved accounts at
// once.
Set(ui, "manageUserButton", Button("ManageAccounts", login, screens.LoginSuccessful).gameObject);

// The inactive Prefabs root keeps the row templates out of the frame loop and out of "show". The
// rows themselves stay active, so their clones under a shown list get Awake and OnEnable.
var prefabs = Obj("Prefabs", null, false);
var accountRow = Obj("AccountRow", prefabs);
// The Button sits on the row root, so clicking any label inside a row reaches it.
accountRow.AddComponent<Button>();
var manageUser = accountRow.AddComponent<ManageUser>();
// The names must match ManageUser's own fields: GetField returns null for a wrong name, and Set
// then throws at start-up.
Set(manageUser, "nickname_text", Label("Nickname", accountRow));
Set(manageUser, "Url_txt", Label("Url", accountRow));
Set(manageUser, "userName_text", Label("Username", accountRow));
Set(manageUser, "CreationData", Label("Created", accountRow));
Set(screens, "manageUserPrefab", manageUser);
var categoryRow = Obj("CategoryRow", prefabs);
categoryRow.AddComponent<Button>();
var categorys = categoryRow.AddComponent<Categorys>();
Set(categorys, "categoryNameTxt", Label("Name", categoryRow));
Set(categorys, "categoryChannelNumberTxt", Label("Count", categoryRow));
var row = Obj("Row", prefabs);
row.AddComponent<Text>();
// A list row needs its Text and Button on the same object, because CreateList sets the Button's
// own Text.
Set(screens, "rowPrefab", row.AddComponent<Button>());

var accounts = Panel("AccountsPanel", "manageUserPanel");
Set(screens, "manageUserContent", Obj("Accounts", accounts).transform);
Button("AddAccount", accounts, screens.OpenLoginPanel);

var dashBoard = Panel("DashBoard", "dashBoardPanel");
Set(ui, "loggedInTxt", Label("Nickname", dashBoard));
Set(ui, "expDateTxt", Label("ExpDate", dashBoard));
// One category list per type, each starting hidden and filling itself when shown. The order Live,
// Movie, Series pairs with the button names below.
var lists = new[] { TypeOfChannels.Live, TypeOfChannels.Movie, TypeOfChannels.Series }.Select(type =>
{
    var list = Obj(type + "Categories", dashBoard, false);
    var view = list.AddComponent<IPTVScroolView_MovieCategory>();
    Set(view, "typeOfChannels", type);
    Set(view, "categoryPrefab", categorys);
    return list;
}).ToArray();
Set(screens, "categoryLists", lists);
foreach (var (name, shown) in new[] { "LiveTV", "Movies", "Series" }.Zip(lists))
    Button(name, dashBoard, () => { foreach (var list in lists) list.SetActive(list == shown); });
Button("CatchUp", dashBoard, game.ComingSoon);
Button("Logout", dashBoard, game.Logout);

var channels = Panel("ChannelsPanel", "channelListPanel");
// Creates "ChannelSearch", "ChannelSearchBox", "ChannelRows" and "ChannelsBack", and sets
// channelSearchBox, channelSearchInput and channelContent.
Rows(channels, "Channel", game.ShowHideSearchBox, game.SearchBoxKeyPress);
(game.vlcPlayerObj, game.vlcPlayer, game.FullScreenExitIndicator_Live) = Player("Live", channels);

var movies = Panel("MoviesPanel", "movieListPanel");
Set(screens, "headingTxt", Label("Heading", movies));
Rows(movies, "Movie", game.ShowHideSearchBoxMovie, game.MovieSearchBoxKeyPress);

var movieInfo = Panel("MovieInfoPanel", "movieInfoPanel");
// "ReleaseDate" gives the field "movieReleaseDateTxt".
foreach (string name in new[] { "Name", "Genre", "Plot", "ReleaseDate", "Rating", "Duration" })
    Set(screens, "movie" + name + "Txt", Label(name, movieInfo));
(game.vlcPlayerObj_Mov, game.vlcPlayer_Mov, game.FullScreenExitIndicator_Mov) = Player("Movie", movieInfo);
Button("InfoBack", movieInfo, screens.ShowDashBoard);

// The prompt hangs off the canvas, hidden until GameController shows it; Cancel only hides it
// again.
game.logout = Obj("LogoutPrompt", canvas, false);
Label("Question", game.logout, "Log out of this account?");
Button("Delete", game.logout, game.Delete);
Button("Cancel", game.logout, () => game.logout.SetActive(false));

var banner = Obj("Banner", canvas, false);
var errors = app.AddComponent<ErrorManager>();
// The login error message is set directly because there is no scene file.
errors.LoginError_TokenMsgFailed = "Invalid username or password !!";
Set(errors, "mErrorTween", banner.AddComponent<EasyTween>());
Set(errors, "errorText", banner.AddComponent<Text>());
var loading = Obj("Loading", canvas, false);
Set(app.AddComponent<Loader>(), "LoaderObj", loading);
Button("Quit", canvas, game.Quit);

// Console.ReadLine blocks, so input is read on its own background thread while frames go on;
// CompleteAdding marks the end of input.
var commands = new BlockingCollection<string>();
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;) commands.Add(line);
    commands.CompleteAdding();
}) { IsBackground = true }.Start();
var clock = Stopwatch.StartNew();
// last is the previous frame's time in seconds; no command is taken before waitUntil.
double last = 0, waitUntil = 0;
while (!Application.hasQuit)
{
    double now = clock.Elapsed.TotalSeconds;
    // The frame's delta is the real time since the previous frame, about 0.033 s plus the frame's
    // own cost.
    EngineLoop.RunFrame((float)(now - last));
    last = now;
    if (now >= waitUntil && !Application.hasQuit)
    {
        // At most one command runs per frame. Split with a limit of 3 keeps typed text whole:
        // "type UserName a b" gives ["type", "UserName", "a b"]. Call prints an exception, such as
        // Find matching nothing, and the loop goes on.
        if (commands.TryTake(out string line)) EngineLoop.Call(() => Run(line.Split(' ', 3)));
        else if (commands.IsCompleted) break;
    }
    // About 30 frames a second.
    Thread.Sleep(33);
}

void Run(string[] command)
{
    // An unknown command word matches no case and is ignored.
    switch (command[0])
    {
        case "show":
            foreach (var (go, depth) in Shown())
            {
                string text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
                // One line per active object: indented two spaces per level, then its instance id,
                // its name, any text on a single line, and a mark for buttons.
                Console.WriteLine(new string(' ', 2 * depth) + go.GetInstanceID() + " " + go.name + (text == null ? "" : ": " + text.Replace(Environment.NewLine, " "))
                    + (go.GetComponent<Button>() == null ? "" : " [button]"));
            }
            // A blank line ends each listing.
            Console.WriteLine();
            break;
        case "click":
        case "rightclick":
            var data = new PointerEventData { button = command[0] == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right };
            // As in Unity, the click goes to the nearest object upwards that handles it.
            Transform target = Find(command[1]).transform;
            while (target.parent != null && target.GetComponent<IPointerClickHandler>() == null) target = target.parent;
            // The walk stops at a root even when no handler is found; then nothing is called. Each
            // handler runs in its own Call, so one that throws doesn't stop the rest.
            foreach (var handler in target.gameObject.GetComponents<IPointerClickHandler>()) EngineLoop.Call(() => handler.OnPointerClick(data));
            break;
        case "type":
            var input = Find(command[1]).GetComponent<InputField>();
            // Without a third part the box is emptied.
            input.text = command.Length > 2 ? command[2] : "";
            // onValueChanged fires once with the final text, so a search listener runs a single
            // time.
            input.onValueChanged.Invoke();
            break;
        case "key":
            // The name must be a KeyCode member, or Enum.Parse throws. The key counts as down for
            // the next frame only.
            EngineLoop.PressKey(Enum.Parse<KeyCode>(command[1]));
            break;
        case "wait":
            // Frames keep running during the wait. The invariant culture makes "0.5" parse the
            // same under every locale.
            waitUntil = clock.Elapsed.TotalSeconds + double.Parse(command[1], CultureInfo.InvariantCulture);
            break;
    }
}

// Depth-first and parents first. An inactive object hides its whole subtree, and the roots are
// copied before the walk.
IEnumerable<(GameObject go, int depth)> Shown(GameObject go = null, int depth = 0) => go == null ? EngineLoop.Roots.ToList().SelectMany(r => Shown(r, 0))
    : !go.activeSelf ? Enumerable.Empty<(GameObject, int)>() : go.transform.Cast<Transform>().SelectMany(c => Shown(c.gameObject, depth + 1)).Prepend((go, depth));

// Matches an instance id or a name, and the first match in "show" order wins. Only shown objects
// can match, and with none First throws.
GameObject Find(string target) => Shown().First(s => s.go.GetInstanceID().ToString() == target || s.go.name == target).go;

// Sets an inspector field, as the scene file does.
void Set(object target, string field, object value) =>
    target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

// A null parent leaves the object a root.
GameObject Obj(string name, GameObject parent, bool active = true)
{
    var go = new GameObject(name);
    go.transform.SetParent(parent?.transform);
    go.SetActive(active);
    return go;
}

// A panel hangs off the canvas and registers itself in the ScreenHandler field named here.
GameObject Panel(string name, string field, bool active = false)
{
    var panel = Obj(name, canvas, active);
    Set(screens, field, panel);
    return panel;
}

Text Label(string name, GameObject parent, string text = "")
{
    var label = Obj(name, parent).AddComponent<Text>();
    label.text = text;
    return label;
}

Button Button(string name, GameObject parent, UnityAction onClick)
{
    var button = Obj(name, parent).AddComponent<Button>();
    button.onClick.AddListener(onClick);
    return button;
}

InputField Field(string name, GameObject parent) => Obj(name, parent).AddComponent<InputField>();

// A list panel's search toggle, search box, rows and back button.
void Rows(GameObject panel, string type, UnityAction toggle, UnityAction keyPress)
{
    Button(type + "Search", panel, toggle);
    var search = Field(type + "SearchBox", panel);
    search.onValueChanged.AddListener(keyPress);
    // The search box starts hidden; the toggle button shows it. "Channel" gives the fields
    // channelSearchBox, channelSearchInput and channelContent.
    search.gameObject.SetActive(false);
    Set(ui, type.ToLower() + "SearchBox", search.gameObject);
    Set(screens, type.ToLower() + "SearchInput", search);
    Set(screens, type.ToLower() + "Content", Obj(type + "Rows", panel).transform);
    // The back button is named with an "s", for example "MoviesBack".
    Button(type + "sBack", panel, screens.ShowDashBoard);
}

(GameObject, PlayVLC, GameObject) Player(string type, GameObject parent)
{
    // The full-screen button inside the player passes its type to ToggleFullScreen. The exit sign
    // starts hidden, and the tuple goes to GameController's player fields.
    var player = Obj(type + "Player", parent);
    Button(type + "FullScreen", player, () => game.ToggleFullScreen(type));
    return (player, player.AddComponent<PlayVLC>(), Obj(type + "ExitSign", player, false));
}
