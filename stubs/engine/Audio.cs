// Stand-in for the game engine's audio (UnityEngine): clips know their length, a source "plays" for
// that long. There is no sound device.
using System;
using System.IO;

namespace UnityEngine
{
    public enum AudioDataLoadState
    {
        Unloaded,
        Loaded
    }

    public enum AudioType
    {
        WAV,
        MPEG
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// In this stub a clip always reports Loaded, whereas in Unity loadState can also be
        /// Unloaded, Loading or Failed.
        /// </summary>
        public AudioDataLoadState loadState
        {
            get { return AudioDataLoadState.Loaded; }
        }

        // a WAV's length from its header (byte rate and data size), an MP3's from its frames
        internal static AudioClip Read(byte[] data, string name)
        {
            AudioClip clip = new AudioClip { name = name };
            if (data.Length > 12 && System.Text.Encoding.ASCII.GetString(data, 0, 4) == "RIFF")
            {
                int byteRate = 0;
                for (int at = 12; at + 8 <= data.Length;)
                {
                    string id = System.Text.Encoding.ASCII.GetString(data, at, 4);
                    int size = BitConverter.ToInt32(data, at + 4);
                    if (id == "fmt ")
                    {
                        byteRate = BitConverter.ToInt32(data, at + 16);
                    }
                    else if (id == "data")
                    {
                        size = Math.Min(size, data.Length - at - 8);
                        clip.length = byteRate > 0 ? (float)size / byteRate : 0;
                        break;
                    }
                    at += 8 + size + (size & 1);
                }
            }
            else
            {
                clip.length = (float)new NLayer.MpegFile(new MemoryStream(data)).Duration.TotalSeconds;
            }
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = float.NegativeInfinity;

        public bool isPlaying
        {
            get { return clip != null && Time.time - startedAt < clip.length; }
        }

        public void Play()
        {
            startedAt = Time.time;
            Debug.Log("AudioSource " + name + " plays " + (clip != null ? clip.name : "nothing"));
        }
    }
}
