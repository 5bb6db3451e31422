using System.Collections;
using UnityEngine;

public class playClip : MonoBehaviour
{
    public AudioSource evieAudio;
    AudioClip[] allclips;


   // Hashtable to store the correlations
    Hashtable clipsHashTable;

    private bool playing_audio;

   // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Plays only once the clip has loaded and the current sound has stopped, then clears the
        // flag so the clip starts once.
        if ((playing_audio) && (!evieAudio.isPlaying) && (evieAudio.clip.loadState == AudioDataLoadState.Loaded))
        {
            evieAudio.Play();
            playing_audio = false;
        }
    }

    public void PlayAudioClip(string clipname)
    {
        // The path is relative to a Resources folder, so clipname Aunt1 loads caffeine/Aunt1.
        AudioClip clip = Resources.Load<AudioClip>("caffeine/" + clipname);
        evieAudio.clip = clip;
        playing_audio = true;
    }
}
