/*
 * Runs the example's scene with TextPlayer, keeps what it prints, and lets tests click widgets by
 * screen path. The constructor redirects Console to a StringWriter before the scene is built, so
 * everything Build and Begin print lands in Output; Dispose restores the old writer. Console is
 * process-wide, and the assembly attribute keeps tests from running in parallel.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// runs the example's scene with the text player and keeps what it prints
public sealed class Play : IDisposable
{
    /// <summary>
    /// Walks up from the build output until a folder holds Agent.slnx.
    /// </summary>
    public static readonly string Root = FindRoot(AppContext.BaseDirectory);
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    public readonly TextPlayer Player;

    public Play(params string[] settings)
    {
        Console.SetOut(output);
        // Settings already starting with data= are kept as given; otherwise the src folder goes
        // first.
        Player = new TextPlayer(settings.Length > 0 && settings[0].StartsWith("data=") ? settings : Prepend("data=" + Path.Combine(Root, "src"), settings));
        Scene.Build(Player);
        Player.Begin();
    }

    static string FindRoot(string dir)
    {
        return File.Exists(Path.Combine(dir, "Agent.slnx")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));
    }

    static string[] Prepend(string first, string[] rest)
    {
        string[] all = new string[rest.Length + 1];
        all[0] = first;
        rest.CopyTo(all, 1);
        return all;
    }

    // a dialog table in a file of its own: the header, then the rows, CRLF line ends
    public static string Table(params string[] rows)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "current_state,next_state,utterance,meaning,style,action\r\n" + string.Join("\r\n", rows) + "\r\n");
        return file;
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    // runs a command and returns what it printed
    public string Do(string command)
    {
        // The output length before the command marks where that command's own text starts.
        int start = output.GetStringBuilder().Length;
        Player.Do(command);
        return output.ToString().Substring(start);
    }

    public int N(string path)
    {
        int n = Player.Number(path);
        // A number of 0 or less means the path is not shown; the message prints the whole screen.
        Assert.True(n > 0, path + " is not on the screen:\n" + Output);
        return n;
    }

    public string Click(string path)
    {
        return Do("click " + N(path));
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
