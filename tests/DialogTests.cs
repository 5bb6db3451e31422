/*
 * Covers how a dialog table is found and played: typed into the path field and remembered for the
 * next run, given as file settings at start, and walked through every kind of answer in the sample
 * dialog. Results are read off the text Play prints, where paths such as
 * Dialog/re_ready/PlayerDialogue/Option name the widgets.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DialogTests
{
    [Fact]
    public void PathFieldLoadsTheDialogAndIsPrefilledNextRun()
    {
        // GetTempFileName creates the file, so it is deleted to start with no saved prefs; the
        // second Play reads what the first stored there.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        using (Play play = new Play("prefs=" + prefs))
        {
            // A path with a .. part should load, and come back word for word in the field on the
            // next run.
            play.Do("type " + play.N("DialogPath/Path") + " Dialogs/../Dialogs/sample.csv");
            Assert.Contains("Dialog/Start [Button] Hello, I am Evie. Shall we begin?", play.Click("DialogPath/Load"));
        }
        using (Play play = new Play("prefs=" + prefs))
        {
            Assert.Contains("DialogPath/Path [InputField] Dialogs/../Dialogs/sample.csv", play.Output);
        }
    }

    [Fact]
    public void TextAssetFieldsLoadAtStart()
    {
        // Table ends its lines with CRLF; the second table is written with LF only, so both line
        // ends are shown to load.
        string combined = Play.Table("Start,end,Combined table,,,", "end,end,Bye,,,");
        using (Play play = new Play("CreateDialog.loadDialogFromFile=false", "CreateDialog.CombinedDialogcsvFile=" + combined))
        {
            Assert.Contains("Dialog/Start [Button] Combined table", play.Output);
        }
        string lf = Path.GetTempFileName();
        File.WriteAllText(lf, "current_state,next_state,utterance,meaning,style,action\nStart,end,LF table,,,\nend,end,Bye,,,\n");
        using (Play play = new Play("CreateDialog.loadDialogFromFile=false", "CreateDialog.CombinedDialogcsvFile=" + lf))
        {
            Assert.Contains("Dialog/Start [Button] LF table", play.Output);
        }
        string agent = Play.Table("Start,re_answer,Agent table,,,", "end,end,Bye,,,");
        string player = Play.Table("re_answer,end,Player table,,,");
        // With separate agent and player tables, the player row for re_answer shows as the option
        // under that state.
        using (Play play = new Play("CreateDialog.loadDialogFromFile=false", "CreateDialog.AgentcsvFile=" + agent, "CreateDialog.PlayercsvFile=" + player))
        {
            Assert.Contains("re_answer/PlayerDialogue/Option [Button] Player table", play.Click("Dialog/Start"));
        }
    }

    [Fact]
    public void SampleDialogPlaysToItsEnd()
    {
        using (Play play = new Play())
        {
            // Load is pressed without typing, relying on the value the field starts with.
            play.Click("DialogPath/Load");
            string shown = play.Click("Dialog/Start");
            Assert.Contains("re_ready/Agentdialog [Text] Hello, I am Evie. Shall we begin?", shown);
            // Each further option is a clone of the Option widget, so its path gains (Clone); the
            // plain Option path is the first answer.
            Assert.Contains("re_ready/PlayerDialogue/Option(Clone) [Button] Not now", shown);
            play.Click("Dialog/re_ready/PlayerDialogue/Option");
            play.Click("Dialog/askName");
            play.Do("type " + play.N("Dialog/re_name/Input") + " Sam");
            Assert.Contains("askMood [Button] How do you feel today?", play.Click("Dialog/re_name/Send"));
            play.Click("Dialog/askMood");
            // slide moves the slider and the Value label follows; Send stores it as the float
            // re_mood_rating.
            Assert.Contains("re_mood/Value [Text] 4", play.Do("slide " + play.N("Dialog/re_mood/Slider") + " 4"));
            play.Click("Dialog/re_mood/Send");
            Assert.Equal(4, PlayerPrefs.GetFloat("re_mood_rating"));
            play.Click("Dialog/askTopics");
            // Two options are toggled, the first and the second clone, and Done is expected to
            // carry both values, as its show line spells out.
            play.Do("toggle " + play.N("Dialog/multi_topics/PlayerOptions/Option"));
            play.Do("toggle " + play.N("Dialog/multi_topics/PlayerOptions/Option(Clone)(Clone)"));
            Assert.Contains("askDay [Button] Which part of the day suits you best?", play.Click("Dialog/multi_topics/Done"));
            Assert.Contains("PlayerOptions: nextState=askDay optionValues=[Sleep, Exercise]", play.Do("show Dialog/multi_topics/Done"));
            // The dropdown's entry 0 is a placeholder, so pick 2 selects Evening and moves
            // straight to its state without a click.
            Assert.Contains("select_day/Select [Dropdown] (Please select) | Morning | Evening", play.Click("Dialog/askDay"));
            Assert.Contains("Dialog/evening [Button] Evenings it is, then.", play.Do("pick " + play.N("Dialog/select_day/Select") + " 2"));
            Assert.Contains("Dialog/end [Button] Goodbye.", play.Click("Dialog/evening"));
        }
    }
}
