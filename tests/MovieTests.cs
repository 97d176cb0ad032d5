/*
 * Checks the movie and series screens: a category opens its list, search narrows it, a movie shows
 * its details and toggles full screen, and a series opens seasons and then episodes.
 */
using Xunit;

public class MovieTests
{
    [Fact]
    public void MovieCategoryListsItsMoviesAndAMovieItsDetails()
    {
        using var panel = new Panel();
        using var app = App.SignedIn(panel);
        app.Do("click Movies");
        string screen = app.Click("Name: Action");
        Assert.Contains("Heading: MOVIES", screen);
        Assert.Contains("Fast Road", screen);
        Assert.DoesNotContain("Funny Farm", screen);
        // Searching LAST hides Fast Road, leaving Last Stand to click.
        Assert.DoesNotContain("Fast Road", app.Do("click MovieSearch", "type MovieSearchBox LAST"));
        screen = app.Click("Last Stand");
        foreach (string shown in new[] { "Name: Last Stand", "Genre: Action, Drama", "Plot: A town", "ReleaseDate: 2015-09-12", "Rating: 6.4", "Duration: 01:35:00" })
            Assert.Contains(shown, screen);
        Assert.Contains("MovieExitSign", app.Do("click MovieFullScreen"));
        // MovieFullScreen toggles: the first click shows the exit sign, the second removes it.
        Assert.DoesNotContain("MovieExitSign", app.Do("click MovieFullScreen"));
    }

    [Fact]
    public void SeriesListsItsSeasonsAndASeasonItsEpisodes()
    {
        using var panel = new Panel();
        using var app = App.SignedIn(panel);
        app.Do("click Series");
        Assert.Contains("Night Shift", app.Click("Name: Drama"));
        Assert.Contains("Season 2", app.Click("The Harbour"));
        string screen = app.Click("Season 2");
        Assert.Contains("Heading: EPISODE", screen);
        Assert.Contains("High Water", screen);
        Assert.DoesNotContain("Arrival", screen);
        // The lower-case tide finds Low Tide and hides High Water, so the search ignores case.
        screen = app.Do("click MovieSearch", "type MovieSearchBox tide");
        Assert.Contains("Low Tide", screen);
        Assert.DoesNotContain("High Water", screen);
    }
}
