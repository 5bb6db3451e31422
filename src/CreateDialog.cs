using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Crosstales.RTVoice.Tool;
using UnityEngine.UI;
using CrazyMinnow.SALSA;
using System;
using UnityEngine.Networking;

public class CreateDialog : MonoBehaviour
{
    public string dialogURL = "";
    public List<csvRow> csvRows = new List<csvRow>();
    
    public TextAsset AgentcsvFile;  //comma separated value file for states responses e.g. current_state(comma)next_state(comma)agent response(comma)[...]
    public TextAsset PlayercsvFile;  //comma separated value file for states responses e.g. current_state(comma)next_state(comma)agent response(comma)[...]
    public TextAsset CombinedDialogcsvFile;

    public GameObject agentDialoguePrefab;
    public GameObject playerDialoguePrefab;
    public GameObject playerTextInputPrefab;
    public GameObject urlButtonPrefab;
    public GameObject ratingSlider;
    public GameObject dropDownPrefab;
    public GameObject playerMultiChoicePrefab;

    public Salsa3D AgentDialogue;
    public AudioSource audio_source;
    public bool useOnlineAudio;
    public string ScenarioAudioDirectory;

    public Transform ParentEnabledObject;

    //used to save response
    public string savingScript; //assigned monobeh script name to receive saving function
    public bool cacheResponses;

    //load csv from server url
    public bool loadDialogFromURL;
    public bool loadDialogFromFile;
    //text to speech using rt-voice
    public bool useTextToSpeech;
    public SpeakDialog speech_component;

    private void Start()
    {
        PlayerPrefs.SetString("Scenario", ScenarioAudioDirectory);

        DateTime localDate = DateTime.Now;

        if (loadDialogFromURL)
        {
            StartCoroutine(LoadDialogFromURL(dialogURL));
        }
        else if (!loadDialogFromFile)
        {
            if (CombinedDialogcsvFile)
            {
                readData(CombinedDialogcsvFile);
            }
            else
            {
                readData(AgentcsvFile);
                readData(PlayercsvFile);

            }
            BuildDialogue();
        }

        if (cacheResponses)
        {
            if (!PlayerPrefs.HasKey("cachedResponses"))
            {
                PlayerPrefs.SetString("cachedResponses", "");
            }
            Debug.Log(PlayerPrefs.GetString("cachedResponses"));
            StartCoroutine(ClearResponseCache());

        }

    }


    //called from the input field of the dialog panel
    public void getDialogFilePath(InputField dialogPathInput)
    {

        string str = "file://" + Application.dataPath + "/" + dialogURL;
        if (dialogPathInput.text != "")
        {
            str = "file://" + Application.dataPath + "/" + dialogPathInput.text;
            PlayerPrefs.SetString("dialogpath", dialogPathInput.text);
        }
        StartCoroutine(LoadDialogFromURL(str));

    }


    IEnumerator LoadDialogFromURL(string url)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                CombinedDialogcsvFile = new TextAsset(www.downloadHandler.text);
                readData(CombinedDialogcsvFile);
                BuildDialogue();
            }
        }
    }


    private void readData(TextAsset csvFile)
    {
        bool isPlayer = false;
        bool multi = false;
        bool select = false;

        var lines = csvFile.text.Split(csvFile.text.Contains("\r") ? '\r' : '\n');
        var i = 0; //line counter
        var headerLine = lines[0].Split(","[0]);  //first parth of the lines (turn id, state, utterance, meaning, style, action)
        foreach (var line in lines)
        {
            var removeEscapedquotes = line.Replace("\"\"", "``");  //replace escaped quotes with other char
            var values = removeEscapedquotes.Split(","[0]);
            var splitElement = values;

            //Fix for comma within a quote in the csv such as speech "hello, good afternoon"

            if (i > 0)
            {
                List<string> splitWithQuotesList  = new List<string>();
                if (values.Length > headerLine.Length )
                {
                    for (int j = 0; j < values.Length; j++)
                    {
                        var len = values[j].Length;
                        string str = values[j];

                        if (len > 0 && values[j][0] == '\"' && values[j][len - 1] != '\"')
                        {
                            while (j + 1 < values.Length && (len == 0 || values[j][len - 1] != '\"'))
                            {
                                j++;
                                str += "," + values[j];
                                len = values[j].Length;
                            }
                        }
                        splitWithQuotesList.Add(str);
                        splitElement = splitWithQuotesList.ToArray();
                    }
                }

                if (splitElement.Length == headerLine.Length)
                {
                    //initialize player and agent flag and not multi/select options

                    isPlayer = false;
                    multi = false;
                    select = false;

                    csvRow row_sate = new csvRow();
                    row_sate.currentState = splitElement[0].Trim();
                    row_sate.nextState = splitElement[1].Trim();
                    row_sate.utterance = splitElement[2].Trim("\""[0]);
                    //handle the escaped quotes
                    row_sate.utterance = row_sate.utterance.Replace("``", "\"");
                    row_sate.utterance = row_sate.utterance.Trim();
                    row_sate.meanings = splitElement[3].Trim();
                    row_sate.styles = splitElement[4].Trim();
                    row_sate.actions = splitElement[5].Trim();

                    if (row_sate.currentState.IndexOf("re_") == 0)
                    {
                        isPlayer = true;
                    }
                    if (row_sate.currentState.IndexOf("multi_") == 0)
                    {
                        multi = true;
                    }
                    if (row_sate.currentState.IndexOf("select_") == 0)
                    {
                        select = true;
                    }

                    row_sate.player = isPlayer;
                    row_sate.multi = multi;
                    row_sate.select = select;
                    csvRows.Add(row_sate);

                }
            }
            i = i + 1;
        }
    }

    private void BuildDialogue()
    {
        foreach (csvRow state in csvRows)
        {
            //check if it needs intenal function call
            //next state is for next turn allocated for the function call
            if (state.nextState.IndexOf("func_") != -1)
            {
                string func_name = state.nextState.Split("_"[0])[1];
                gameObject.BroadcastMessage(func_name);
                //the function will change the next state of 'state' through PlayerPrefs
                state.nextState = PlayerPrefs.GetString("next_state");
            }

            //Agent dialog
            if (!state.player && !state.multi && !state.select)
            {

                GameObject newADialogue = Instantiate(agentDialoguePrefab);
                newADialogue.transform.SetParent(transform, false);
                newADialogue.name = state.currentState.Trim();


                AgentConversationController cc1 = newADialogue.GetComponent<AgentConversationController>();
                cc1.AgentDialogue = AgentDialogue;
                cc1.audio_source = audio_source;
                cc1.useTextToSpeech = useTextToSpeech;
                cc1.useOnlineAudio = useOnlineAudio;
                cc1.speech_component =speech_component;


                Button newButton = newADialogue.GetComponent<Button>();
                newButton.GetComponentInChildren<Text>().text = state.utterance;
                newButton.onClick.AddListener(() => { ProcessAgentDialog(state); });
                if (state.currentState != "Start")
                {
                    newADialogue.SetActive(false);
                }
                else
                {
                    newButton.Select();
                }
            }

            //TTS uses embeded [] for formatting so we need to check that we dont have a [input]

            //Player text input
            else if (state.utterance.Contains("[input]"))
            {
                GameObject newPInput = Instantiate(playerTextInputPrefab);
                newPInput.transform.SetParent(transform, false);
                newPInput.name = state.currentState.Trim();

                string instruction = state.utterance.Split(']')[1].Trim();
                Transform child = newPInput.transform.Find("heading");
                if (child != null)
                {
                    child.GetComponent<Text>().text = instruction;
                }

                Button newButton = newPInput.GetComponentInChildren<Button>();
                newButton.onClick.AddListener(() => { ProcessInputText(newPInput.GetComponentInChildren<InputField>(), state); });
                //disable all intially except start node
                if (state.currentState.Trim() != "Start")
                {
                    newPInput.SetActive(false);
                }
            }

             //Player slider input rating
            else if (state.utterance.Contains("[rating]"))
            {
                GameObject newRating = Instantiate(ratingSlider);
                newRating.transform.SetParent(transform, false);
                newRating.name = state.currentState.Trim();

                string instruction = state.utterance.Split(new string[] { "[rating]" },StringSplitOptions.None)[1].Trim();
                Button newButton = newRating.GetComponentInChildren<Button>();
                newButton.GetComponentInChildren<Text>().text = instruction;
                newButton.onClick.AddListener(() => { ProcessSliderValue(newRating.GetComponentInChildren<Slider>(), state); });
                //disable all intially except start node
                if (state.currentState.Trim() != "Start")
                {
                    newRating.SetActive(false);
                }
            }

            //player multiple choice
            else if (state.multi)
            {
                if (!transform.Find(state.currentState.Trim()))
                {
                    //create and add the parent for player options (a quiz) 
                    //with the current option check box and edited text
                    //add eventlistener for the parent quiz once the first check box checked go to the next state

                    GameObject newPMultipleChoiceDialogue = Instantiate(playerMultiChoicePrefab);
                    newPMultipleChoiceDialogue.transform.SetParent(transform, false);
                    newPMultipleChoiceDialogue.name = state.currentState.Trim();

                    Toggle newOption = newPMultipleChoiceDialogue.GetComponentInChildren<Toggle>();
                    newOption.GetComponentInChildren<Text>().text = state.utterance;
                    Button doneBtn = newPMultipleChoiceDialogue.GetComponentInChildren<Button>();

                    doneBtn.gameObject.GetComponent<PlayerOptions>().nextState = state.nextState;

                    newOption.onValueChanged.AddListener((bool a) => {
                        doneBtn.gameObject.GetComponent<PlayerOptions>().nextState = state.nextState;
                    });

                    doneBtn.onClick.AddListener(() => { ProcessMultiSelection(state, doneBtn.gameObject); });
                    //disable all intially except start node
                    if (state.currentState.Trim() != "Start")
                    {
                        newPMultipleChoiceDialogue.SetActive(false);
                    }
                }
                else
                {
                    //select the object with similar tag get the player option (quiz) list and clone the option and attach to it
                    Transform quiz = transform.Find(state.currentState.Trim());
                    quiz.gameObject.SetActive(true);
                    Transform options = quiz.Find("PlayerOptions");

                    //create a clone of the last option in the list then assign the text (relationship convention must be maintained)
                    //add the nextState select newOption.onValueChanged.AddListener to reassign the right nextState

                    int num_options = options.childCount;
                    GameObject clonedOption = Instantiate(options.GetChild(num_options - 1).gameObject);
                    clonedOption.transform.SetParent(options, false);

                    Toggle newOption = clonedOption.GetComponentInChildren<Toggle>();
                    newOption.GetComponentInChildren<Text>().text = state.utterance;
                    Button doneBtn = quiz.GetComponentInChildren<Button>();
                    newOption.onValueChanged.AddListener((bool a) => {
                        doneBtn.gameObject.GetComponent<PlayerOptions>().nextState = state.nextState;
                    });

                    quiz.gameObject.SetActive(false);
                }
            }

            //player select from a drop down list
            else if (state.select)
            {

                if (!transform.Find(state.currentState.Trim()))
                {
                    GameObject newPDialogue = Instantiate(dropDownPrefab);
                    newPDialogue.transform.SetParent(transform, false);
                    newPDialogue.name = state.currentState.Trim();
                    
                    Dropdown select = newPDialogue.GetComponentInChildren<Dropdown>();
                    //remove the default selection
                    select.ClearOptions();
                    select.options.Add(new Dropdown.OptionData() { text = "Please select" });
                    select.options.Add(new Dropdown.OptionData() { text = state.utterance });

                    //New Dropdown State object container of previous and nextstate
                    newPDialogue.GetComponent<DropDownState>().AddState(state.utterance, state.nextState);

                    select.onValueChanged.AddListener((int a) => {

                        ProcessDropDown(state, select.value, select , newPDialogue);
                    });
                    newPDialogue.SetActive(false);
                }
                else
                {
                    //add the option to the already loaded select dialogue

                    Transform Select = transform.Find(state.currentState.Trim());
                    Select.gameObject.SetActive(true);
                    Dropdown options = Select.gameObject.GetComponentInChildren<Dropdown>();
                    options.options.Add(new Dropdown.OptionData() { text = state.utterance });
                    options.gameObject.GetComponentInParent<DropDownState>().AddState(state.utterance,state.nextState);
                    //finish
                    Select.gameObject.SetActive(false);
                }
            }

            //player conventional one option -> one next state
            else
            {
                //prevent checking of duplicate of potential clone
                if (!transform.Find(state.currentState.Trim()))
                {
                    GameObject newPDialogue = Instantiate(playerDialoguePrefab);
                    newPDialogue.transform.SetParent(transform, false);
                    newPDialogue.name = state.currentState.Trim();

                    Button newButton = newPDialogue.GetComponentInChildren<Button>();
                    newButton.GetComponentInChildren<Text>().text = state.utterance;
                    newButton.onClick.AddListener(() => { ProcessSelection(state); });
                    //disable all intially except start node
                    if (state.currentState.Trim() != "Start")
                    {
                        newPDialogue.SetActive(false);
                    }
                }

                // Load state from map to create dialogue branches
                //one response more possible next state for the one stimulus    
                else
                {
                    //the player stated may include originally the alternative option of the player
                    Transform pre_loaded_state = transform.Find(state.currentState.Trim());
                    pre_loaded_state.gameObject.SetActive(true);

                    Transform options = pre_loaded_state;
                    if (pre_loaded_state.Find("Agentdialog") != null)
                    {
                        options = pre_loaded_state.Find("PlayerDialogue");
                    }

                    int num_options = options.childCount;
                    //last option
                    GameObject clonedOption = Instantiate(options.GetChild(num_options - 1).gameObject);
                    clonedOption.transform.SetParent(options, false);

                    Button newButton = clonedOption.GetComponent<Button>();
                    newButton.GetComponentInChildren<Text>().text = state.utterance;
                    newButton.onClick.AddListener(() => { ProcessSelection(state); });



                    pre_loaded_state.gameObject.SetActive(false);
                }

            }
        }
    }

    private IEnumerator ClearResponseCache()
    {
        string createURL = PlayerPrefs.GetString("base_url") + "/" + savingScript;
        WWWForm form = new WWWForm();

        //note all post variable names must have the same
        //on the php side
        form.AddField("username", PlayerPrefs.GetString("username"));
        string cache = PlayerPrefs.GetString("cachedResponses");
        form.AddField("cache", cache);

        using (UnityWebRequest www = UnityWebRequest.Post(createURL, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                //keep what was cached while the request was on its way
                string cached = PlayerPrefs.GetString("cachedResponses");
                PlayerPrefs.SetString("cachedResponses", cached.StartsWith(cache) ? cached.Substring(cache.Length) : cached);
            }
        }
    }

    private void ProcessInputText(InputField inpt, csvRow state)
    {
        state.utterance = inpt.text;
        ProcessSelection(state);
    }

    private void ProcessSliderValue(Slider slider, csvRow state)
    {
        state.utterance = slider.value.ToString();
        PlayerPrefs.SetFloat(state.currentState + "_rating",slider.value);
        ProcessSelection(state);
    }

    private void ProcessMultiSelection(csvRow state, GameObject btn)
    {
        //process player multiple choice
        PlayerOptions options = btn.GetComponent<PlayerOptions>();
        string allSelections = string.Join(",", options.optionValues.ToArray());

        state.utterance = allSelections;
        state.nextState = options.nextState;

        ProcessSelection(state);
    }

    private void ProcessDropDown(csvRow state, int valueIndex, Dropdown selectElement, GameObject parent)
    {
        //process player selected value from the drop down list
        //selectElement.value: selected index of options
        //selectElement.options[selectElement.value].text: name of the selected optioon

        string next_state = parent.GetComponent<DropDownState>().GetNextState(selectElement.options[valueIndex].text);
        state.nextState = next_state;
        ProcessSelection(state);
    }

    // The agent has selected a response
    private void ProcessAgentDialog(csvRow state)
    {

        CompleteStateActions(ref state);

        //cache the repeated options selection so that next time it will load the selected option
        if (state.nextState.IndexOf("re_") == 0 || state.nextState.IndexOf("multi_") == 0 || state.nextState.IndexOf("select_") == 0)
        {
            Transform pre_loaded_state = transform.Find(state.nextState.Trim());
            if (pre_loaded_state.Find("Agentdialog") != null)
            {
                //update agent dialog with the option selected
                //note this options should come after the options to be cached
                pre_loaded_state.Find("Agentdialog").gameObject.GetComponentInChildren<Text>(true).text = state.utterance;
            }
        }

        ShowNextState(state.nextState.Trim());
    }


    // The player has selected a response
    private void ProcessSelection(csvRow state)
    {
        //save the selection if flag selected
        if(savingScript != "")
        {
            StartCoroutine(SaveThisState(state));
        }

        CompleteStateActions(ref state);

        ShowNextState(state.nextState.Trim());
    }

    private void CompleteStateActions(ref csvRow state)
    {
        //a next state set here holds for this turn only, not for the row
        state = state.Copy();
        var actions = state.actions;
        var currntState = state.currentState;
        if (actions.Length > 0)
        {

            //actions expected to be a semi-colon separated list keys + value e.g.  navigate:somewebsite.com;log:comment
            //the keys vary get the left part of the ":" before splitting to the receiving script containing methods to process this actions function
            var str = actions.Trim('\"');
            var actions_list = str.Split(';');
            foreach (var actions_el in actions_list)
            {
                var action_method = actions_el.Split(':');
                var action_name = action_method[0].Trim();
                var action_value = action_method.Length > 1 ? action_method[1].Trim() : "";


                //call a function from another script
                if (action_name.IndexOf("func_") != -1)
                {
                    string func_name = action_name.Split('_')[1];
                    if (action_value == "null")
                    {
                        gameObject.BroadcastMessage(func_name);
                    }
                    else
                    {
                        gameObject.BroadcastMessage(func_name, action_value);
                    }
                }
                //conditional next state e.g. if(key1&key2):next_state
                else if (action_name.IndexOf("if(") != -1)
                {
                    string pattern = "if\\((?<word>[\\w|&]+)\\)";
                    Match match = Regex.Match(action_name, pattern, RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        string[] keys = match.Groups[1].ToString().Split('&');
                        bool allKeysSet = true;
                        foreach (string key in keys)
                        {
                            if (!PlayerPrefs.HasKey(key.Trim()))
                            {
                                allKeysSet = false;
                                break;
                            }
                        }
                        if (allKeysSet)
                        {
                            state.nextState = action_value;
                        }
                    }
                }
                else
                {
                    Transform link_holder = ParentEnabledObject.Find("buttons");

                    if (action_name == "enableobject")
                    {
                        ParentEnabledObject.Find(action_value).gameObject.SetActive(true);
                    }
                    else if (action_name == "disableobject")
                    {
                        ParentEnabledObject.Find(action_value).gameObject.SetActive(false);
                    }
                    else if (action_name == "changestate")
                    {
                        state.nextState = PlayerPrefs.GetString("next_state");
                    }
                    else if (action_name == "print")
                    {
                        Debug.Log(action_value);
                    }
                    else if (action_name == "set")
                    {
                        //only sets if the key doesnt exist
                        if (!PlayerPrefs.HasKey(action_value))
                        {
                            PlayerPrefs.SetInt(action_value, 1);
                        }
                    }
                    else if (action_name == "clear")
                    {
                        //only deletes if the key already exists
                        if (PlayerPrefs.HasKey(action_value))
                        {
                            PlayerPrefs.DeleteKey(action_value);
                        }
                        else if (action_value == "all")
                        {
                            //clear all except center access
                            string username = PlayerPrefs.GetString("username");
                            string base_url = PlayerPrefs.GetString("base_url");
                            string dialogpath = PlayerPrefs.GetString("dialogpath");
                            PlayerPrefs.DeleteAll();
                            PlayerPrefs.SetString("username", username);
                            PlayerPrefs.SetString("base_url", base_url);
                            PlayerPrefs.SetString("dialogpath", dialogpath);
                        }
                    }
                    else if (action_name == "webfunction")
                    {
                        BroadcastMessage(action_value);
                    }
                    else if (action_name == "createlink")
                    {
                        GameObject newLink = Instantiate(urlButtonPrefab);
                        newLink.transform.SetParent(link_holder, false);
                        newLink.name = "newlink_"+currntState;

                        var url_elele = actions_el.Split(new string[] { "[starturl]" },StringSplitOptions.None);
                        var link_attributes = url_elele[1].Split(new string[] { "[endurl]" }, StringSplitOptions.None);  
                       
                        string linktext = link_attributes[1].Trim();

                        Button newButton = newLink.GetComponent<Button>();
                        newButton.GetComponentInChildren<Text>().text = linktext;

                        if (Application.platform == RuntimePlatform.WebGLPlayer)
                        {
                            newButton.onClick.AddListener(() => { BroadcastMessage("openWebpage", link_attributes[0].Trim()); });
                        }
                        else
                        {
                            newButton.onClick.AddListener(() => { BroadcastMessage("openApplication", link_attributes[0].Trim()); });
                        }
                    }
                    else if (action_name == "deletelink")
                    {
                        int child_count = link_holder.childCount;
                        if (action_value.Equals("all"))
                        {
                            for(int i = 0; i < child_count; i++)
                            {
                                Destroy(link_holder.GetChild(i).gameObject);
                            }
                        }
                        else
                        {
                            for(int i = 0; i < child_count; i++)
                            {
                                if (link_holder.GetChild(i).name.Equals("newlink_" + action_value))
                                {
                                    Destroy(link_holder.GetChild(i).gameObject);
                                }
                            }
                        }
                    }
                }
            }

        }

    }

    private void ShowNextState(string state_name)
    {
        GameObject new_state = transform.Find(state_name).gameObject;
        new_state.SetActive(true);
        if (state_name.IndexOf("re_") != 0 && state_name.IndexOf("multi_") != 0 && state_name.IndexOf("select_") != 0)
        {
            new_state.GetComponent<Button>().Select();

            //Use audio to dictate the agent response
            if (!useTextToSpeech)
            {
                new_state.GetComponent<AgentConversationController>().PlayNextAudio();
            }
            //Use Text to speech Engine
            else
            {
                new_state.GetComponent<AgentConversationController>().PlayTTSAudio();
            }
        }
        else
        {
            Transform pre_loaded_state = new_state.transform.Find("Agentdialog");
            if (pre_loaded_state != null && pre_loaded_state.GetComponentInChildren<Text>().text == "some sample text")
            {
                pre_loaded_state.gameObject.SetActive(false);
            }
        }

    }

    #region Save Backend

    //**saving the response of the user when a selection is made
    //the response is posted with the username to the savingScript at the base url
    private IEnumerator SaveThisState(csvRow state)
    {
        string createURL = PlayerPrefs.GetString("base_url") + "/" + savingScript;
        WWWForm form = new WWWForm();

        //note all post variable names must have the same
        //on the php side
        form.AddField("username", PlayerPrefs.GetString("username"));
        form.AddField("state", state.currentState.Trim());
        form.AddField("response",state.utterance);

        using (UnityWebRequest www = UnityWebRequest.Post(createURL, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                //save if cache is set, it will send the response later when connection established
                if (cacheResponses)
                {
                    string response = PlayerPrefs.GetString("cachedResponses");
                    string unique_response = "[dialogfile::" + (CombinedDialogcsvFile ? CombinedDialogcsvFile : AgentcsvFile).name + ",,state::"+ state.currentState.Trim() + ",,response::" + state.utterance + ",,time::" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]";
                    PlayerPrefs.SetString("cachedResponses", response + unique_response);
                }
            }
        }
    }
    public void ClearDialog()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        //clear the state
        csvRows = new List<csvRow>();

    }

    //*** a convoluted way of changing the dialog state from the back
    public void UpdateAgentDialogInfo()
    {
        AgentConversationController[] controllers = GetComponentsInChildren<AgentConversationController>();
        foreach (AgentConversationController cc in controllers)
        {
            cc.AgentDialogue = AgentDialogue;
            cc.audio_source = audio_source;
        }
    }


    #endregion
    public class csvRow
    {
        public string currentState;
        public string nextState;
        public string utterance;
        public string meanings;
        public string styles;
        public string actions;
        public bool player;
        public bool multi;
        public bool select;

        public csvRow Copy()
        {
            return (csvRow)MemberwiseClone();
        }
    }

}
