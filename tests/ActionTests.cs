/*
 * Drives small dialog tables through Play and checks what row actions, links, day and visit
 * functions and the control buttons do to the printed screen and to PlayerPrefs. Each test writes
 * a table with Play.Table, starts Play with settings that point CreateDialog at that file, clicks
 * states by their screen path and reads back only the text each click printed. PlayerPrefs carries
 * values from one click to the next, and, given the same prefs= file, from one Play to the next,
 * so later steps check keys that earlier clicks set.
 */
using System;
using UnityEngine;
using Xunit;

public class ActionTests
{
    /// <summary>
    /// Puts first the two settings that make CreateDialog read the given table file instead of a
    /// typed path, then the caller's extras; since no data= comes first, Play adds its default data
    /// folder.
    /// </summary>
    static Play Load(string table, params string[] settings)
    {
        string[] all = new string[settings.Length + 2];
        all[0] = "CreateDialog.loadDialogFromFile=false";
        all[1] = "CreateDialog.CombinedDialogcsvFile=" + table;
        settings.CopyTo(all, 2);
        return new Play(all);
    }

    [Fact]
    public void RowActionsRunWhenTheirStateIsLeft()
    {
        // Rows follow the header Table writes; the action cell holds commands split by semicolons,
        // and the cells with createlink are quoted as CSV fields.
        string table = Play.Table(
            "Start,a1,One,,,set:visited;print:hello there;enableobject:Info",
            "a1,a2,Two,,,if(visited&Morning):a3;if(visited&missing):a2;disableobject:Info;set:flag",
            "a2,end,Not reached,,,",
            "a3,a4,Three,,,\"createlink:[starturl]http://localhost/page[endurl]Open page;createlink:[starturl]file:///tmp/other[endurl]Other\"",
            "a4,a5,Four,,,deletelink:a3;clear:flag;",
            "a5,a6,Five,,,\"createlink:[starturl]http://localhost/x[endurl]X;set:gone\"",
            "a6,a7,Six,,,deletelink:all;clear:all",
            "a7,end,Seven,,,func_FindDay:null;changestate",
            "end,end,Bye,,,");
        using (Play play = Load(table))
        {
            // Morning is set by hand so the first if in a1 holds; dialogpath is set so the later
            // clear:all can be shown to leave it alone.
            PlayerPrefs.SetInt("Morning", 1);
            PlayerPrefs.SetString("dialogpath", "Dialogs/kept.csv");
            string shown = play.Click("Dialog/Start");
            Assert.Contains("hello there", shown);
            // enableobject:Info makes the Links/Info text appear in the output of the same click.
            Assert.Contains("Links/Info [Text]", shown);
            // a1's if(visited&Morning):a3 holds, since Start set visited, so the next click can
            // reach a3; the if on the unset key missing falls through.
            shown = play.Click("Dialog/a1");
            Assert.DoesNotContain("Links/Info", shown);
            Assert.True(PlayerPrefs.HasKey("flag"));
            shown = play.Click("Dialog/a3");
            // createlink names its button newlink_ plus the state that made it and takes its label
            // from the text after [endurl].
            Assert.Contains("Links/buttons/newlink_a3 [Button] Open page", shown);
            // Off WebGL, clicking the link prints an OpenURL line with the text between [starturl]
            // and [endurl].
            Assert.Contains("OpenURL: http://localhost/page", play.Click("Links/buttons/newlink_a3"));
            shown = play.Click("Dialog/a4");
            // deletelink:a3 removes the links state a3 made, and clear:flag drops only that key.
            Assert.DoesNotContain("newlink_a3", shown);
            Assert.False(PlayerPrefs.HasKey("flag"));
            play.Click("Dialog/a5");
            // a5 made another link and set gone; a6's deletelink:all and clear:all must remove
            // that link and every key, Morning included, while dialogpath survives.
            shown = play.Click("Dialog/a6");
            Assert.DoesNotContain("newlink", shown);
            Assert.False(PlayerPrefs.HasKey("gone") || PlayerPrefs.HasKey("Morning"));
            Assert.Equal("Dialogs/kept.csv", PlayerPrefs.GetString("dialogpath"));
            // changestate in a7 reads next_state, set here to end, the same state a7 already names
            // as its next.
            PlayerPrefs.SetString("next_state", "end");
            Assert.Contains("Dialog/end [Button] Bye", play.Click("Dialog/a7"));
            // func_FindDay is expected to store a key named after today's weekday as DayOfWeek
            // spells it.
            Assert.True(PlayerPrefs.HasKey(DateTime.Now.DayOfWeek.ToString()));
        }
    }

    [Fact]
    public void LinksOpenThroughThePluginOnWebGL()
    {
        string table = Play.Table("Start,end,One,,,\"createlink:[starturl]http://localhost/page[endurl]Open\"", "end,end,Bye,,,");
        // With platform=WebGLPlayer the link goes through the jslib import instead of OpenURL, and
        // in the test process the printed result is expected to be a DllNotFoundException.
        using (Play play = Load(table, "platform=WebGLPlayer"))
        {
            play.Click("Dialog/Start");
            string shown = play.Click("Links/buttons/newlink_Start");
            Assert.DoesNotContain("OpenURL", shown);
            Assert.Contains("DllNotFoundException", shown);
        }
    }

    [Fact]
    public void DayVisitAndTimeFunctionsPickTheNextState()
    {
        // Ordered like DayOfWeek, Sunday first, so Array.IndexOf turns today's name into an index
        // into whichday.
        string[] days = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
        string today = DateTime.Now.DayOfWeek.ToString();
        int hour = DateTime.Now.Hour;
        // func_getday as a next state should reach the audioN_day row for today and set a
        // part-of-day key from the hour: below 12 Morning, below 18 Afternoon, else Evening; at
        // hour 14 that is Afternoon.
        using (Play play = Load(Play.Table(
            "Start,func_getday,Day,,,",
            "audio10_sunday,end,Sunday,,,", "audio4_monday,end,Monday,,,", "audio5_tuesday,end,Tuesday,,,",
            "audio6_wednesday,end,Wednesday,,,", "audio7_thursday,end,Thursday,,,", "audio8_friday,end,Friday,,,",
            "audio9_saturday,end,Saturday,,,", "end,end,Bye,,,")))
        {
            Assert.Contains("[Button] " + today, play.Click("Dialog/Start"));
            Assert.True(PlayerPrefs.HasKey(hour < 12 ? "Morning" : hour < 18 ? "Afternoon" : "Evening"));
        }
        string aunt = Play.Table(
            "Start,func_numvisits,Visit,,,", "Aunt1,func_firstdialog,First visit,,,", "Aunt3,func_whichday,Again,,,func_openApplication:localhost/app",
            "Aunt14,end,Fourteen,,,", "re_whatDialog,end,Which dialog?,,,",
            "Aunt8,end,Monday,,,", "Aunt5,end,Midweek,,,", "Aunt7,end,Friday,,,", "Aunt4,end,Weekend,,,",
            "end,end,Bye,,,");
        // GetTempFileName makes the file, so it is deleted to give the first Play empty prefs; the
        // second Play reads what the first saved.
        string prefs = System.IO.Path.GetTempFileName();
        System.IO.File.Delete(prefs);
        using (Play play = Load(aunt, "functions=functionsAunt", "prefs=" + prefs))
        {
            // On the first visit func_numvisits leads to Aunt1, and its func_firstdialog leads on
            // to Aunt14.
            Assert.Contains("Dialog/Aunt1 [Button] First visit", play.Click("Dialog/Start"));
            Assert.Contains("Dialog/Aunt14 [Button] Fourteen", play.Click("Dialog/Aunt1"));
        }
        string[] whichday = { "Weekend", "Monday", "Midweek", "Midweek", "Midweek", "Friday", "Weekend" };
        using (Play play = Load(aunt, "functions=functionsAunt", "prefs=" + prefs))
        {
            // The count already reads 2 before any click, as it was saved by the first run.
            Assert.Equal(2, PlayerPrefs.GetInt("numvisits"));
            Assert.Contains("Dialog/Aunt3 [Button] Again", play.Click("Dialog/Start"));
            string shown = play.Click("Dialog/Aunt3");
            Assert.Contains("OpenURL: localhost/app", shown);
            // func_whichday maps Monday to Aunt8, Tuesday to Thursday to Aunt5, Friday to Aunt7
            // and the weekend to Aunt4; on a Wednesday IndexOf gives 3 and whichday[3] is Midweek,
            // the Aunt5 utterance.
            Assert.Contains("[Button] " + whichday[Array.IndexOf(days, today)], shown);
        }
    }

    [Fact]
    public void ClearAndQuit()
    {
        using (Play play = Load(Play.Table("Start,end,One,,,\"createlink:[starturl]http://localhost/[endurl]L\"", "end,end,Bye,,,")))
        {
            play.Click("Dialog/Start");
            // Clear is expected to take down the shown dialog, and ClearLinks the made links.
            Assert.DoesNotContain("Dialog/end", play.Click("Controls/Clear"));
            Assert.DoesNotContain("newlink_Start", play.Click("Controls/ClearLinks"));
            play.Click("Controls/Quit");
            // After Quit the player refuses further commands, so Do returns false.
            Assert.False(play.Player.Do("wait 0"));
        }
    }
}
