/*
 * Checks the live TV screens of a signed-in account: categories and their channels, channel
 * search, full screen with Escape, and the CatchUp banner.
 */
using Xunit;

public class LiveTests
{
    [Fact]
    public void CategoryRowOpensItsChannelsAndSearchNarrowsThem()
    {
        using var panel = new Panel();
        using var app = App.SignedIn(panel);
        // The News row must show some number followed by Count: 3.
        Assert.Matches(@"Name: News\s+\d+ Count: 3", app.Do("click LiveTV"));
        string screen = app.Click("Name: News");
        Assert.Contains("World News", screen);
        Assert.DoesNotContain("Football", screen);
        // The upper-case CITY still finds City News, so the match ignores case; a second click on
        // ChannelSearch closes the box and restores the list.
        screen = app.Do("click ChannelSearch", "type ChannelSearchBox CITY");
        Assert.Contains("City News", screen);
        Assert.DoesNotContain("World News", screen);
        screen = app.Do("click ChannelSearch");
        Assert.Contains("World News", screen);
        Assert.DoesNotContain("ChannelSearchBox", screen);
    }

    [Fact]
    public void EscapeLeavesFullScreenThenQuits()
    {
        using var panel = new Panel();
        using var app = App.SignedIn(panel);
        app.Do("click LiveTV");
        app.Click("Name: Sports");
        Assert.Contains("LiveExitSign", app.Do("click LiveFullScreen"));
        // The first Escape only leaves full screen; the second ends the program.
        Assert.DoesNotContain("LiveExitSign", app.Do("key Escape"));
        Assert.True(app.Ends("key Escape"));
    }

    [Fact]
    public void CatchUpShowsComingSoon()
    {
        using var panel = new Panel();
        using var app = App.SignedIn(panel);
        Assert.Contains("Banner: It's coming soon. Thanks", app.Do("click CatchUp"));
    }
}
