using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Crosstales.RTVoice;
using Crosstales.RTVoice.Model.Enum;
using Crosstales.RTVoice.Model;
using Crosstales.RTVoice.Tool;
using CrazyMinnow.SALSA;

/// <summary>
/// Switches the active character to match the gender of the selected voice.
/// </summary>

public class CharacterSelecter : MonoBehaviour
{
    [Header("Characters")]
    public GameObject maleCharacter;
    public GameObject femaleCharacter;

    [HideInInspector]
    public GameObject activeAvatar;  //Current active gameObject avatar

    [Header("Test")]
	/// <summary>
	/// AGENT.
	/// Referencing a var to store the needed components/information for the agent's dialog engine.
	/// </summary>
	public CreateDialog dialogEngine;  //reference to the dialog engine

    public VoiceAlias Voices;
    public SpeakDialog speakDialog;

    // Start is called before the first frame update
    void Start()
    {
        activeAvatar = femaleCharacter;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    List<Voice> voice_list = new List<Voice>();
    
    public void LoadNewCharacter(Dropdown voices_dropdown)
    {
        
        string voice_name = voices_dropdown.options[voices_dropdown.value].text;
        GameObject new_character_gameobject = femaleCharacter;

        voice_list = Speaker.Voices;
        if (voice_list.Count > 0)
        {
            foreach (Voice v in voice_list)
            {
                if (v.Name == voice_name)
                {
                    if (v.Gender == Gender.MALE)
                    {
                        femaleCharacter.SetActive(false);
                        maleCharacter.SetActive(true);
                        new_character_gameobject = maleCharacter;
                    }
                    else
                    {
                        maleCharacter.SetActive(false);
                        femaleCharacter.SetActive(true);
                        new_character_gameobject = femaleCharacter;
                    }
                    break;
                }
            }
        }

        dialogEngine.AgentDialogue = new_character_gameobject.GetComponent<Salsa3D>();
        dialogEngine.audio_source = new_character_gameobject.GetComponent<AudioSource>();
        speakDialog.Source = dialogEngine.audio_source;
        dialogEngine.UpdateAgentDialogInfo();
    }
}
