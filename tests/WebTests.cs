/*
 * Runs login, session IDs, remote dialogs, answer saving and online audio against Server on a
 * loopback port. Each test instance gets its own temp folder that Server serves, a prefs file in a
 * second temp folder, and a listener that Dispose closes. Settings point baseURL or dialogURL at
 * url, or at a fresh free port where nothing listens to play an unreachable server. Saved reads
 * the file where Server appends the form of every .php request other than the session and login
 * ones.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// with the server stand-in on a free port of this machine
public class WebTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// prefs.json sits alone in its folder and does not exist yet, so the first Play of a test
    /// starts with empty prefs.
    /// </summary>
    readonly string prefs = Path.Combine(Directory.CreateTempSubdirectory().FullName, "prefs.json");
    readonly HttpListener server;
    readonly string url;

    public WebTests()
    {
        int port = FreePort();
        url = "http://127.0.0.1:" + port;
        // Only this ID passes the login check; any other gets an error reply.
        server = Server.Start(port, folder, Path.Combine(folder, "saved.txt"), new[] { "alice" });
    }

    public void Dispose()
    {
        server.Close();
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free port, which is read back and released; nothing
        // listens on it until a caller starts something there.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    string Saved
    {
        get { return File.ReadAllText(Path.Combine(folder, "saved.txt")); }
    }

    static string LogIn(Play play, string id, string button)
    {
        // Types the ID and presses the named button, returning what that click printed.
        play.Do("type " + play.N("LoginScreen/Login/ID") + " " + id);
        return play.Click("LoginScreen/Login/" + button);
    }

    [Fact]
    public void LogInChecksTheIdAndTheNextRunSkipsTheScreen()
    {
        using (Play play = new Play("prefs=" + prefs, "functions.baseURL=" + url))
        {
            // An unknown ID keeps the login screen up with an error line.
            Assert.Contains("Login/Error [Text] Error: that ID is not known.", LogIn(play, "mallory", "LogIn"));
            // StayLoggedIn is on before the known ID is sent, so the username is stored and the
            // next Play with these prefs starts without the login screen.
            play.Do("toggle " + play.N("LoginScreen/Login/StayLoggedIn"));
            Assert.DoesNotContain("LoginScreen", LogIn(play, "alice", "LogIn"));
            Assert.Equal("alice", PlayerPrefs.GetString("username"));
        }
        using (Play play = new Play("prefs=" + prefs, "functions.baseURL=" + url))
        {
            Assert.DoesNotContain("LoginScreen", play.Output);
        }
        // With no listener on the port, LogIn reports no connection, while SaveID stores the typed
        // ID without the server.
        using (Play play = new Play("functions.baseURL=http://127.0.0.1:" + FreePort()))
        {
            Assert.Contains("could not connect to the internet", LogIn(play, "alice", "LogIn"));
            Assert.DoesNotContain("LoginScreen", LogIn(play, "carol", "SaveID"));
            Assert.Equal("carol", PlayerPrefs.GetString("username"));
        }
    }

    [Fact]
    public void SessionIdIsAGuidUnlessSavedOrFromTheServerOnWebGL()
    {
        using (Play play = new Play("prefs=" + prefs))
        {
            // After SaveID on the first run, the second run is expected to hold a GUID as
            // username; its SaveID then keeps the typed ID for the third run.
            LogIn(play, "x", "SaveID");
        }
        using (Play play = new Play("prefs=" + prefs))
        {
            Assert.True(Guid.TryParse(PlayerPrefs.GetString("username"), out _));
            LogIn(play, "carol", "SaveID");
        }
        using (Play play = new Play("prefs=" + prefs))
        {
            Assert.Equal("carol", PlayerPrefs.GetString("username"));
        }
        // On WebGL with generateID=false, both function sets should take a GUID from
        // getEvieSession.php and store base_url; with the server unreachable, the username already
        // stored is kept.
        foreach (string functions in new[] { "functionsAunt", "functionsEvie" })
        {
            using (Play play = new Play("prefs=" + prefs, "platform=WebGLPlayer", "functions=" + functions, functions + ".generateID=false", functions + ".baseURL=" + url))
            {
                Assert.True(Guid.TryParse(PlayerPrefs.GetString("username"), out _));
                Assert.Equal(url, PlayerPrefs.GetString("base_url"));
            }
            string username = PlayerPrefs.GetString("username");
            using (Play play = new Play("prefs=" + prefs, "platform=WebGLPlayer", "functions=" + functions, functions + ".generateID=false", functions + ".baseURL=http://127.0.0.1:" + FreePort()))
            {
                Assert.Equal(username, PlayerPrefs.GetString("username"));
            }
        }
    }

    [Fact]
    public void DialogLoadsFromTheServer()
    {
        // Server hands out d.csv as a plain file, since the name does not end in .php.
        File.Copy(Play.Table("Start,end,From the server,,,", "end,end,Bye,,,"), Path.Combine(folder, "d.csv"));
        using (Play play = new Play("CreateDialog.loadDialogFromURL=true", "CreateDialog.dialogURL=" + url + "/d.csv"))
        {
            Assert.Contains("Dialog/Start [Button] From the server", play.Output);
        }
    }

    [Fact]
    public void AnswersAreSavedOrCachedUntilTheServerIsBack()
    {
        string table = "CreateDialog.CombinedDialogcsvFile=" + Play.Table("Start,re_q,Ready?,,,", "re_q,end,Yes,,,", "end,end,Bye,,,");
        // baseURL points at an empty port, so with cacheResponses on the answer lands in
        // cachedResponses as state::re_q,,response::Yes.
        string[] down = { "prefs=" + prefs, "CreateDialog.loadDialogFromFile=false", table, "CreateDialog.savingScript=save.php", "CreateDialog.cacheResponses=true", "functions.baseURL=http://127.0.0.1:" + FreePort() };
        using (Play play = new Play(down))
        {
            play.Click("Dialog/Start");
            play.Click("Dialog/re_q/PlayerDialogue/Option");
            Assert.Contains("state::re_q,,response::Yes", PlayerPrefs.GetString("cachedResponses"));
        }
        // The same run with split agent and player tables must cache its answer too.
        string[] split = { down[0], down[1], "CreateDialog.AgentcsvFile=" + Play.Table("Start,re_q,Ready?,,,", "end,end,Bye,,,"), "CreateDialog.PlayercsvFile=" + Play.Table("re_q,end,No,,,"), down[3], down[4], down[5] };
        using (Play play = new Play(split))
        {
            play.Click("Dialog/Start");
            play.Click("Dialog/re_q/PlayerDialogue/Option");
            Assert.Contains("state::re_q,,response::No", PlayerPrefs.GetString("cachedResponses"));
        }
        // Only the base URL changes to the live server: on start the cache is expected to be sent
        // as one cache= field and emptied, and a new answer is saved as state and response fields.
        down[5] = "functions.baseURL=" + url;
        using (Play play = new Play(down))
        {
            Assert.Contains("cache=[dialogfile::", Saved);
            Assert.Equal("", PlayerPrefs.GetString("cachedResponses"));
            play.Click("Dialog/Start");
            play.Click("Dialog/re_q/PlayerDialogue/Option");
            Assert.Contains("state=re_q, response=Yes", Saved);
        }
    }

    [Fact]
    public void LineFromAnMp3OnTheServerPlaysAndMovesOn()
    {
        // The mp3 is served from Server's audio folder under the state name a1, and with
        // useOnlineAudio on, ScenarioAudioDirectory holds the full URL.
        Directory.CreateDirectory(Path.Combine(folder, "audio"));
        File.Copy(Path.Combine(Play.Root, "tests", "data", "a1.MP3"), Path.Combine(folder, "audio", "a1.MP3"));
        string table = Play.Table("Start,a1,Hello,,,", "a1,end,Online line,,,", "end,end,Bye,,,");
        using (Play play = new Play("CreateDialog.loadDialogFromFile=false", "CreateDialog.CombinedDialogcsvFile=" + table, "CreateDialog.useOnlineAudio=true", "CreateDialog.ScenarioAudioDirectory=" + url + "/audio"))
        {
            Assert.Contains("AudioSource Female plays a1", play.Click("Dialog/Start"));
            Assert.Contains("Dialog/end [Button] Bye", play.Do("wait 1.5"));
        }
    }
}
