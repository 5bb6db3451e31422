// Stand-in for the text-to-speech asset (Crosstales.RTVoice): hands the speaking on to espeak-ng.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace Crosstales.RTVoice.Model.Enum
{
    /// <summary>
    /// Speech is made by the espeak-ng program: Voices runs espeak-ng --voices once and caches a
    /// name and gender for each row after the header. SpeakDialog.Speak has espeak-ng write Text to
    /// FileName.wav; Update plays it on Source once the process exits and sets finished_speaking
    /// when playback stops.
    /// </summary>
    public enum Gender
    {
        UNKNOWN,
        MALE,
        FEMALE
    }
}

namespace Crosstales.RTVoice.Model
{
    using Crosstales.RTVoice.Model.Enum;

    public class Voice
    {
        public string Name;
        public Gender Gender;
    }
}

namespace Crosstales.RTVoice
{
    using Crosstales.RTVoice.Model;
    using Crosstales.RTVoice.Model.Enum;

    public static class Speaker
    {
        static List<Voice> voices;

        // the voices `espeak-ng --voices` prints: name, and gender from its M/F column
        public static List<Voice> Voices
        {
            get
            {
                if (voices == null)
                {
                    voices = new List<Voice>();
                    Process p = Process.Start(new ProcessStartInfo("espeak-ng", "--voices") { RedirectStandardOutput = true });
                    string[] lines = p.StandardOutput.ReadToEnd().Split('\n');
                    p.WaitForExit();
                    for (int i = 1; i < lines.Length; i++)
                    {
                        string[] cols = lines[i].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        if (cols.Length >= 4)
                        {
                            string sex = cols[2].Substring(cols[2].IndexOf('/') + 1);
                            voices.Add(new Voice { Name = cols[3], Gender = sex == "M" ? Gender.MALE : sex == "F" ? Gender.FEMALE : Gender.UNKNOWN });
                        }
                    }
                }
                return voices;
            }
        }
    }
}

namespace Crosstales.RTVoice.Tool
{
    public class VoiceAlias
    {
    }

    // speaks Text into FileName.wav, plays it on Source; finished_speaking is true once that ends
    public class SpeakDialog : MonoBehaviour
    {
        public string Text = "";
        public string FileName = "";
        public AudioSource Source;
        public bool finished_speaking;
        Process speaking;
        string wav;
        bool playing;

        public void Speak()
        {
            finished_speaking = false;
            wav = Path.GetFullPath(FileName + ".wav");
            Directory.CreateDirectory(Path.GetDirectoryName(wav));
            ProcessStartInfo start = new ProcessStartInfo("espeak-ng") { RedirectStandardError = true };
            start.ArgumentList.Add("-w");
            start.ArgumentList.Add(wav);
            start.ArgumentList.Add(Text);
            speaking = Process.Start(start);
        }

        void Update()
        {
            if (speaking != null && speaking.HasExited)
            {
                speaking = null;
                AudioClip clip = AudioClip.Read(File.ReadAllBytes(wav), Path.GetFileNameWithoutExtension(wav));
                if (Source)
                {
                    Source.clip = clip;
                    Source.Play();
                }
                playing = true;
            }
            else if (playing && !(Source && Source.isPlaying))
            {
                playing = false;
                finished_speaking = true;
            }
        }
    }
}
