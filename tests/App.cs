using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example, driven as a user would through its commands; each command gets a frame, then the
/// screen is read with show.
/// </summary>
public sealed class App : IDisposable
{
    public readonly string DataPath;
    readonly Process process;

    public App(string dataPath = null)
    {
        DataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
        process = Start("Example.dll", DataPath);
    }

    public static Process Start(string program, string argument) => Process.Start(new ProcessStartInfo("dotnet")
    {
        ArgumentList = { Path.Combine(AppContext.BaseDirectory, program), argument },
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
    });

    /// <summary>Runs the commands and returns what the screen then shows.</summary>
    public string Do(params string[] commands)
    {
        foreach (string command in commands.Append("show")) process.StandardInput.WriteLine(command);
        string screen = "";
        for (string line; !string.IsNullOrEmpty(line = process.StandardOutput.ReadLine());) screen += line + "\n";
        return screen;
    }

    /// <summary>Clicks the shown object whose line holds the text.</summary>
    public string Click(string text, string click = "click") =>
        Do(click + " " + Do().Split('\n').First(l => l.Contains(text)).Trim().Split(' ')[0], "wait 0.5");

    public string LogIn(string link, string user, string password, string nickName) =>
        Do("type UserName " + user, "type Password " + password, "type Link " + link, "type NickName " + nickName, "click Login", "wait 1");

    /// <summary>Signs in to the panel as alice and opens her account.</summary>
    public static App SignedIn(Panel panel)
    {
        var app = new App();
        app.LogIn(panel.Link, "alice", "alice-pass", "Home");
        app.Do("click Nickname", "wait 1");
        return app;
    }

    public bool Ends(string command)
    {
        process.StandardInput.WriteLine(command);
        return process.WaitForExit(10000);
    }

    public void Dispose()
    {
        if (!process.HasExited) process.Kill();
    }
}

/// <summary>The panel stand-in on a free port of 127.0.0.1.</summary>
public sealed class Panel : IDisposable
{
    public readonly string Link;
    readonly Process process;

    public Panel()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        Link = "http://127.0.0.1:" + port;
        process = App.Start("Panel.dll", port.ToString());
        process.StandardOutput.ReadLine();
    }

    public void Dispose() => process.Kill();
}
