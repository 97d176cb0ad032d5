/*
 * Drives the example through App and a Panel process on loopback to check the account screens: the
 * first-run login panel, error banners, the saved account list, the cached dashboard and removing
 * accounts. Tests that restart give the new program the first one's DataPath, so they check what
 * was written to disk.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// Logs in alice as Home, opens the login form again with AddAccount, then logs in bob as
    /// Office, so the returned screen should list both accounts.
    /// </summary>
    static string LogInBoth(App app, Panel panel)
    {
        app.LogIn(panel.Link, "alice", "alice-pass", "Home");
        app.Do("click AddAccount");
        return app.LogIn(panel.Link, "bob", "bob-pass", "Office");
    }

    [Fact]
    public void FirstStartShowsLoginWithoutManageAccounts()
    {
        using var app = new App();
        string screen = app.Do();
        Assert.Contains("LoginPanel", screen);
        Assert.DoesNotContain("ManageAccounts", screen);
    }

    [Fact]
    public void EmptyFieldShowsBannerForItsTime()
    {
        using var app = new App();
        Assert.Contains("Banner: Please Fill All Credentials !!", app.Do("type UserName alice", "click Login", "wait 1"));
        // The banner is still up one second after the click but gone 0.7 seconds later, so it
        // lasts between 1 and 1.7 seconds.
        Assert.DoesNotContain("Banner", app.Do("wait 0.7"));
    }

    [Fact]
    public void WrongPasswordShowsTokenMessage()
    {
        using var panel = new Panel();
        using var app = new App();
        Assert.Contains("Banner: Invalid username or password !!", app.LogIn(panel.Link, "alice", "wrong", "Home"));
    }

    [Fact]
    public void UnreachableServerShowsTheRequestErrorAndHidesLoader()
    {
        using var app = new App();
        // Nothing is expected to listen on port 1 of loopback, so the request is refused and its
        // message should reach the banner.
        string screen = app.LogIn("http://127.0.0.1:1", "alice", "alice-pass", "Home");
        Assert.Matches("Banner: .*refused", screen);
        Assert.DoesNotContain("Loading", screen);
    }

    [Fact]
    public void LoggedInAccountsAreListedAndShownAtNextStart()
    {
        using var panel = new Panel();
        using var app = new App();
        string screen = LogInBoth(app, panel);
        Assert.Equal(2, Regex.Matches(screen, "AccountRow").Count);
        Assert.Contains("Nickname: Home", screen);
        Assert.Contains("Url: URL : 127.0.0.1", screen);
        Assert.Contains("Username: Username : bob", screen);
        Assert.Matches(@"Created: Created at +\d{4}-\d\d-\d\d", screen);
        app.Ends("click Quit");
        using var again = new App(app.DataPath);
        Assert.Contains("Nickname: Office", again.Do());
    }

    [Fact]
    public void OpeningAnAccountShowsItsDashboardAndCachesItsChannels()
    {
        var panel = new Panel();
        var app = App.SignedIn(panel);
        string screen = app.Do();
        Assert.Contains("Nickname: Home", screen);
        Assert.Contains("ExpDate: Expires : 2027-12-31", screen);
        Assert.DoesNotContain("Loading", screen);
        Assert.True(File.Exists(Path.Combine(app.DataPath, "USERCHANNELDATA.bin")));
        // The panel is stopped before the restart, so the channels below can only come from
        // USERCHANNELDATA.bin in the data folder.
        panel.Dispose();
        app.Ends("click Quit");

        using var again = new App(app.DataPath);
        // With no server, opening the account still shows Loading at first and clears it within
        // 1.6 seconds.
        Assert.Contains("Loading", again.Do("click Nickname"));
        Assert.DoesNotContain("Loading", again.Do("wait 1.6"));
        Assert.Contains("Name: News", again.Do("click LiveTV"));
    }

    [Fact]
    public void LogoutAndDeleteRemoveAccountsUntilLoginReturns()
    {
        using var panel = new Panel();
        using var app = new App();
        LogInBoth(app, panel);
        app.Click("Nickname: Home");
        string screen = app.Do("click Logout");
        Assert.DoesNotContain("Home", screen);
        Assert.Contains("Office", screen);
        // A right-click opens LogoutPrompt, and deleting the last account brings back the login
        // panel.
        Assert.Contains("LogoutPrompt", app.Click("Nickname: Office", "rightclick"));
        screen = app.Do("click Delete");
        Assert.Contains("LoginPanel", screen);
        Assert.DoesNotContain("LogoutPrompt", screen);
    }
}
