using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Crosstales.RTVoice.Tool;
using UnityEngine.Networking;
using CrazyMinnow.SALSA;

public class AgentConversationController : MonoBehaviour
{
    string ScenarioDirectory;
    public Salsa3D AgentDialogue;
    public AudioSource audio_source;

    // determine whether to use the crosstales TextToSpeech instead of lip sync audio 
    public bool useTextToSpeech;
    public SpeakDialog speech_component;

    // Conversation audio files and filenames retrieved from Resources folder or a target URL pointing to an online file serve 
    public bool useOnlineAudio; // if false, audio files are loaded from Resources
    
    bool cliploaded = false;
    bool audioPlaying = true;
    bool ready_to_play = true;

    Button btn;

    AudioClip currentClip;

    string dialogName = "";

    // Start is called before the first frame update
    void Start()
    {
        btn = this.gameObject.GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {

        if(!useTextToSpeech)
        {
            if (cliploaded)
            {
                if (ready_to_play)
                {
                    if (!audio_source.isPlaying && audio_source.clip.loadState.Equals(AudioDataLoadState.Loaded))
                    {
                        audio_source.Play();
                        ready_to_play = false;
                    }
                }
                else // if not playing of a new clip is ready
                {
                    if (!audio_source.isPlaying)
                    {
                        btn.onClick.Invoke();
                    }
                }
            }
        }
        else
        {
            if (speech_component.finished_speaking)
            {
                btn.onClick.Invoke();
            }
        }
        
    }

    /// <summary>
    /// Is called when a dialog is finished in a scenario to enable the conversation to checkout and play the next audio clip.
    /// </summary>
    public void PlayNextAudio()
    {
        ScenarioDirectory = PlayerPrefs.GetString("Scenario");
        currentClip = null;

        // retrieve conversation clip, in case of a local audio the file is retrieved from the Resources folder
        if (!useOnlineAudio)
        {
            string relative_path = ScenarioDirectory + "/" + this.transform.name;
            currentClip = Resources.Load<AudioClip>(relative_path);
        }
        else // otherwise streamaudio from a target session url 
        {
            StartCoroutine(LoadWebAudio());
        }

        // Prepare the coversation clip for the AudioSource and ready for play
        if (currentClip != null)
        {
            audio_source.clip = currentClip;
            cliploaded = true;
            ready_to_play = true;
        }
        else
        {
            cliploaded = false;
        }
    }

    public void PlayTTSAudio()
    {
        if(!this.transform.name.Equals("finish", System.StringComparison.OrdinalIgnoreCase) && 
            !this.transform.name.Equals("end", System.StringComparison.OrdinalIgnoreCase) &&
            !this.transform.name.Equals("start", System.StringComparison.OrdinalIgnoreCase))
        {
            // retrieve required dialog text
            speech_component.Text = this.gameObject.GetComponentInChildren<Text>().text;

            // create dialog specific subdirectory
            var dialogPath = PlayerPrefs.GetString("dialogpath");
            string[] dlg_path_split = dialogPath.Split('/');
            string[] dlg_split = dlg_path_split[dlg_path_split.Length - 1].Split('.');
            dialogName = dlg_split[0];
            speech_component.FileName = @"_generatedAudio/"+dialogName+ "/" + this.transform.name;

            speech_component.Speak();
        }
        else
        {
            speech_component.finished_speaking = false;
        }
        
    }

    public IEnumerator LoadWebAudio()
    {
        ScenarioDirectory = PlayerPrefs.GetString("Scenario");

        string target_url = ScenarioDirectory + "/" + this.transform.name + ".MP3";

        // use coroutine to wait for www task to finish (asynchronous task) 
        UnityWebRequest webRequest = UnityWebRequestMultimedia.GetAudioClip(target_url,AudioType.MPEG);
        yield return webRequest.SendWebRequest();

        // Check for possible issues and print information about it in case
        if (webRequest.isNetworkError || webRequest.isHttpError)
        {
            Debug.Log("there was a problem: " + webRequest.error);
            
        }
        else // No errors thrown, proceed
        {
            // retreive Webrequest as an AudioClip (only works if requested as AudioType in www conpoment)
            DownloadHandlerAudioClip dlHandler = (DownloadHandlerAudioClip) webRequest.downloadHandler;
            if (dlHandler.isDone)
            {
                currentClip = dlHandler.audioClip;
                audio_source.clip = currentClip;
                cliploaded = currentClip != null;
                ready_to_play = true; // this enables the start of playback in the update function

                if(currentClip == null)
                {
                    Debug.Log("Retrieved AudioClip is null.");
                }
            }
            else
            {
                Debug.Log("The download process is not completely finished.");
            }
        }
        webRequest.Dispose();
    }
}
