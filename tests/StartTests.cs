/*
 * Checks that the start screen quits by its Quit button or by Escape with no full screen open.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        using var app = new App();
        Assert.Contains("Quit [button]", app.Do());
        Assert.True(app.Ends("click Quit"));
    }

    [Fact]
    public void EscapeWithNoFullScreenQuits()
    {
        using var app = new App();
        Assert.True(app.Ends("key Escape"));
    }
}
