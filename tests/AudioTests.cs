/*
 * Checks how a spoken line gets its audio, from a clip in Resources, from a wav written by text to
 * speech, or with the male voice picked, plus the expression and clip buttons. Data builds a
 * throwaway data folder, and Loaded starts Play on it and loads Dialogs/t.csv through the path
 * field, so tests using it see Start, a1 and end. The wait command lets time pass, so a test can
 * see the dialog move on once the clip has ended.
 */
using System.IO;
using Xunit;

public class AudioTests
{
    // a data folder with Dialogs/t.csv: Start, a1 (spoken), end; and Resources/scen/a1.wav
    static string Data()
    {
        // A fresh temp folder per call; passed as data= first, it stops Play from adding its
        // default src folder.
        string data = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(data, "Dialogs"));
        Directory.CreateDirectory(Path.Combine(data, "Resources", "scen"));
        File.Copy(Play.Table("Start,a1,Hello,,,", "a1,end,Listen to this line,,,", "end,end,Bye,,,"), Path.Combine(data, "Dialogs", "t.csv"));
        // A wav from the sample resources is copied under the state name a1 into scen, the folder
        // the first test names in ScenarioAudioDirectory.
        File.Copy(Path.Combine(Play.Root, "src", "Resources", "caffeine", "Aunt1.wav"), Path.Combine(data, "Resources", "scen", "a1.wav"));
        return data;
    }

    static Play Loaded(params string[] settings)
    {
        Play play = new Play(settings);
        // The path is typed into the field and Load pressed; N fails the test if either widget is
        // not on screen.
        play.Do("type " + play.N("DialogPath/Path") + " Dialogs/t.csv");
        play.Click("DialogPath/Load");
        return play;
    }

    [Fact]
    public void LineFromResourcesPlaysAndMovesOn()
    {
        using (Play play = Loaded("data=" + Data(), "CreateDialog.ScenarioAudioDirectory=scen"))
        {
            // Clicking Start moves to a1, whose clip the Female source plays; a second later the
            // dialog is expected at end.
            Assert.Contains("AudioSource Female plays a1", play.Click("Dialog/Start"));
            Assert.Contains("Dialog/end [Button] Bye", play.Do("wait 1"));
        }
    }

    [Fact]
    public void LineFromTextToSpeechIsWrittenAndMovesOn()
    {
        // Removing the folder first means the File.Exists check below can only pass on a file
        // written in this run.
        if (Directory.Exists("_generatedAudio"))
        {
            Directory.Delete("_generatedAudio", true);
        }
        using (Play play = Loaded("data=" + Data(), "CreateDialog.useTextToSpeech=true"))
        {
            Assert.Contains("Dialog/a1 [Button] Listen to this line", play.Click("Dialog/Start"));
            Assert.Contains("Dialog/end [Button] Bye", play.Do("wait 4"));
            // Files land in a folder named after the table, t, one per spoken state, and none is
            // expected for Start or end.
            Assert.True(File.Exists("_generatedAudio/t/a1.wav"));
            // Once the clip has ended, nothing is expected to play again.
            Assert.DoesNotContain("plays", play.Do("wait 1.5"));
            Assert.False(File.Exists("_generatedAudio/t/Start.wav") || File.Exists("_generatedAudio/t/end.wav"));
        }
        // The second run gives the table through a file setting instead of the path field, and
        // text to speech must still move it on.
        string table = Play.Table("Start,a1,Hello,,,", "a1,end,Table set in the scene,,,", "end,end,Bye,,,");
        using (Play play = new Play("CreateDialog.loadDialogFromFile=false", "CreateDialog.CombinedDialogcsvFile=" + table, "CreateDialog.useTextToSpeech=true"))
        {
            play.Click("Dialog/Start");
            Assert.Contains("Dialog/end [Button] Bye", play.Do("wait 4"));
        }
    }

    [Fact]
    public void MaleVoiceSwitchesTheCharacter()
    {
        using (Play play = Loaded("data=" + Data()))
        {
            // pick chooses entry 1 of the Voices dropdown; the dialog, its Start button and Speech
            // are then expected to use the Male objects, and the Female model to be inactive.
            play.Do("pick " + play.N("Characters/Voices") + " 1");
            Assert.Contains("AgentDialogue=Male (Salsa3D) audio_source=Male (AudioSource)", play.Do("show Dialog"));
            Assert.Contains("AgentDialogue=Male (Salsa3D) audio_source=Male (AudioSource)", play.Do("show Dialog/Start"));
            Assert.Contains("Source=Male (AudioSource)", play.Do("show Speech"));
            Assert.Contains("Female (inactive)", play.Do("show Female"));
            Assert.DoesNotContain("Male (inactive)", play.Do("show Male"));
        }
    }

    [Fact]
    public void ExpressionsAndClips()
    {
        using (Play play = new Play())
        {
            // The Smile expression is expected to be gone again after 1.2 seconds.
            Assert.Contains("expressions on Female: Smile", play.Click("Characters/Smile"));
            Assert.DoesNotContain("expressions on", play.Do("wait 1.2"));
            Assert.Contains("AudioSource Female plays Aunt1", play.Click("Characters/PlayClip"));
        }
    }
}
