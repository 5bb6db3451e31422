// The start: builds in code the scene and prefabs that the engine would load, with their Inspector
// values and wiring, then hands over to the text player.
using System;
using CrazyMinnow.SALSA;
using Crosstales.RTVoice;
using Crosstales.RTVoice.Model;
using Crosstales.RTVoice.Tool;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static void Main(string[] args)
    {
        // The player is created before Build because Build reads the player's functions setting.
        // Run is handed standard input only after the whole scene exists.
        TextPlayer player = new TextPlayer(args);
        Build(player);
        player.Run(Console.In);
    }

    public static void Build(TextPlayer player)
    {
        // Prefabs is made inactive before any prefab is built under it. AddComponent only awakens
        // a component while its object is active in the hierarchy, and a child of an inactive root
        // never is, so no prefab component is awakened.
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);

        GameObject links = Make("Links", null);
        // The ClearChildren on this child is found again further down by the name buttons, when
        // the Clear links button is wired.
        Make("buttons", links.transform).AddComponent<ClearChildren>();
        GameObject info = Label(links.transform, "Info", "Links and notes of the dialog show here.").gameObject;
        info.SetActive(false);

        GameObject dialog = Make("Dialog", null);
        // the functions script first: its Start saves base_url before CreateDialog's Start posts the cache
        dialog.AddComponent(typeof(CreateDialog).Assembly.GetType(player.Setting("functions", "functions"), true));
        CreateDialog create = dialog.AddComponent<CreateDialog>();
        dialog.AddComponent<WebGLFunctions>();
        // From here the CreateDialog fields are filled as the Inspector would fill them. Each
        // prefab is built under the inactive Prefabs root and handed over as its GameObject.
        create.loadDialogFromFile = true;
        create.ParentEnabledObject = links.transform;
        create.agentDialoguePrefab = AgentDialogue(prefabs.transform);
        create.playerDialoguePrefab = PlayerDialogue(prefabs.transform);
        create.playerTextInputPrefab = TextInput(prefabs.transform);
        create.ratingSlider = Rating(prefabs.transform);
        create.playerMultiChoicePrefab = MultiChoice(prefabs.transform);
        create.dropDownPrefab = DropDown(prefabs.transform);
        create.urlButtonPrefab = MakeButton(prefabs.transform, "UrlButton", "link").gameObject;

        GameObject path = Make("DialogPath", null);
        InputField pathInput = Make("Path", path.transform).AddComponent<InputField>();
        pathInput.text = "Dialogs/sample.csv";
        pathInput.gameObject.AddComponent<dialogPathInput>();
        // The Load button passes the InputField itself, not its text, to getDialogFilePath.
        MakeButton(path.transform, "Load", "Load").onClick.AddPersistentCall(create, "getDialogFilePath", pathInput);

        GameObject controls = Make("Controls", null);
        quit quitter = controls.AddComponent<quit>();
        MakeButton(controls.transform, "Clear", "Clear dialog").onClick.AddPersistentCall(create, "ClearDialog");
        // Transform.Find matches direct children by name. If either object is renamed, Find
        // returns null and GetComponent on it throws during Build.
        MakeButton(controls.transform, "ClearLinks", "Clear links").onClick.AddPersistentCall(links.transform.Find("buttons").GetComponent<ClearChildren>(), "ClearAll");
        MakeButton(controls.transform, "Quit", "Quit").onClick.AddPersistentCall(quitter, "quitApplication");

        GameObject screen = Make("LoginScreen", null);
        GameObject login = Make("Login", screen.transform);
        inputUsername user = login.AddComponent<inputUsername>();
        user.error_text = Label(login.transform, "Error", "Error: that ID is not known.");
        user.screen = screen;
        Make("ID", login.transform).AddComponent<WebGLNativeInputField>();
        user.stayLoggedIn = Make("StayLoggedIn", login.transform).AddComponent<Toggle>();
        Label(user.stayLoggedIn.transform, "Label", "Stay logged in");
        user.stayLoggedIn.onValueChanged.AddPersistentCall(user, "toggleOneTimeLogin");
        MakeButton(login.transform, "LogIn", "Log in").onClick.AddPersistentCall(user, "SaveUsername");
        MakeButton(login.transform, "SaveID", "Save ID").onClick.AddPersistentCall(user, "SaveAuntID");

        Transform focus = Make("Focus", null).transform;
        focus.position = new Vector3(0, 1.6f, 2);
        GameObject female = Character("Female", focus);
        GameObject male = Character("Male", focus);
        // Only the female starts active. The dialog's agent, audio and speech fields below all
        // point at her components.
        male.SetActive(false);
        create.AgentDialogue = female.GetComponent<Salsa3D>();
        create.audio_source = female.GetComponent<AudioSource>();
        create.speech_component = Make("Speech", null).AddComponent<SpeakDialog>();
        // The speech component sits on its own object but plays through the female's AudioSource,
        // the same one CreateDialog and playClip are given.
        create.speech_component.Source = create.audio_source;

        GameObject characters = Make("Characters", null);
        CharacterSelecter selecter = characters.AddComponent<CharacterSelecter>();
        selecter.femaleCharacter = female;
        selecter.maleCharacter = male;
        selecter.dialogEngine = create;
        selecter.speakDialog = create.speech_component;
        Dropdown voices = Make("Voices", characters.transform).AddComponent<Dropdown>();
        // The voice list is read once, at build time. An empty list leaves the dropdown with no
        // options.
        foreach (Voice voice in Speaker.Voices)
        {
            voices.options.Add(new Dropdown.OptionData { text = voice.Name });
        }
        voices.onValueChanged.AddPersistentCall(selecter, "LoadNewCharacter", voices);
        foreach (string expression in new[] { "Smile", "Frown", "Sympathy", "BigSmile" })
        {
            // Each button calls the method named by its caption, with 1 as the argument, on the
            // female's CustomExpression only. The male's CustomExpression gets no buttons.
            MakeButton(characters.transform, expression, expression).onClick.AddPersistentCall(female.GetComponent<CustomExpression>(), expression, 1f);
        }
        playClip clip = characters.AddComponent<playClip>();
        clip.evieAudio = create.audio_source;
        MakeButton(characters.transform, "PlayClip", "Play Aunt1").onClick.AddPersistentCall(clip, "PlayAudioClip", "Aunt1");

        GameObject wheel = Make("Wheel", null);
        // The Rigidbody is added before the controller, so it is already on the wheel when the
        // controller is added. The controller's motion renderer is a Renderer on the same object.
        wheel.AddComponent<Rigidbody>();
        ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 50;
        controller.motionVectorRenderer = wheel.AddComponent<Renderer>();

        GameObject mesh = Make("Mesh", null);
        mesh.AddComponent<MeshFilter>();
        mesh.AddComponent<SaveMesh>();
    }

    /// <summary>
    /// Builds a character whose bones form one chain, each a child of the one before, with all of
    /// its scripts on the root object.
    /// </summary>
    static GameObject Character(string name, Transform focus)
    {
        GameObject character = Make(name, null);
        Transform bone = character.transform;
        // The loop leaves mixamorig:Head six levels below the root, reachable by the path
        // mixamorig:Hips/mixamorig:Spine/.../mixamorig:Head.
        foreach (string part in new[] { "Hips", "Spine", "Spine1", "Spine2", "Neck", "Head" })
        {
            bone = Make("mixamorig:" + part, bone).transform;
        }
        character.AddComponent<AgentFocus>().agentFocus = focus;
        character.AddComponent<Salsa3D>();
        character.AddComponent<AudioSource>();
        character.AddComponent<RandomEyes3D>();
        character.AddComponent<CustomExpression>();
        return character;
    }

    /// <summary>
    /// The GameObject constructor registers each new object as a scene root. SetParent moves it
    /// from the roots into the parent's children, and a null parent leaves it a root.
    /// </summary>
    static GameObject Make(string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.SetParent(parent, false);
        }
        return obj;
    }

    static Text Label(Transform parent, string name, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The caption is a Text on a child object named Text, so a button and its label are two
    /// objects.
    /// </summary>
    static Button MakeButton(Transform parent, string name, string text)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        Label(button.transform, "Text", text);
        return button;
    }

    // a prefab's button hides its own panel when clicked; the input and rating panels stay, since their
    // listeners look up the field and slider in the panel after the scene's calls have run
    static void Hides(Button button, GameObject panel)
    {
        button.onClick.AddPersistentCall(panel, "SetActive", false);
    }

    static GameObject AgentDialogue(Transform prefabs)
    {
        // The agent line is itself a button, and clicking it hides that same button.
        Button line = MakeButton(prefabs, "AgentDialogue", "some sample text");
        line.gameObject.AddComponent<AgentConversationController>();
        Hides(line, line.gameObject);
        return line.gameObject;
    }

    static GameObject PlayerDialogue(Transform prefabs)
    {
        // The panel holds the agent line as a label. An inner object, also named PlayerDialogue,
        // holds one Option button whose click hides the whole outer panel.
        GameObject panel = Make("PlayerDialogue", prefabs);
        Label(panel.transform, "Agentdialog", "some sample text");
        Hides(MakeButton(Make("PlayerDialogue", panel.transform).transform, "Option", "answer"), panel);
        return panel;
    }

    static GameObject TextInput(Transform prefabs)
    {
        GameObject panel = Make("PlayerTextInput", prefabs);
        Label(panel.transform, "heading", "heading");
        Make("Input", panel.transform).AddComponent<InputField>();
        MakeButton(panel.transform, "Send", "Send");
        return panel;
    }

    static GameObject Rating(Transform prefabs)
    {
        GameObject panel = Make("RatingSlider", prefabs);
        Slider slider = Make("Slider", panel.transform).AddComponent<Slider>();
        Text value = Label(panel.transform, "Value", "0");
        // Moving the slider hands the slider to UpdateTextValue on the Value label, whose text
        // starts at 0.
        slider.onValueChanged.AddPersistentCall(value.gameObject.AddComponent<UpdateTextValue>(), "UpdateValue", slider);
        MakeButton(panel.transform, "Send", "Send");
        return panel;
    }

    static GameObject MultiChoice(Transform prefabs)
    {
        GameObject panel = Make("PlayerMultiChoice", prefabs);
        Toggle option = Make("Option", Make("PlayerOptions", panel.transform).transform).AddComponent<Toggle>();
        Button done = MakeButton(panel.transform, "Done", "Done");
        // Changing the single Option toggle calls AddOrRemovePlayerOption on the Done button's
        // PlayerOptions, passing the toggle's label Text. Clicking Done hides the panel.
        option.onValueChanged.AddPersistentCall(done.gameObject.AddComponent<PlayerOptions>(), "AddOrRemovePlayerOption", Label(option.transform, "Label", "option"));
        Hides(done, panel);
        return panel;
    }

    static GameObject DropDown(Transform prefabs)
    {
        GameObject panel = Make("DropDown", prefabs);
        panel.AddComponent<DropDownState>();
        Dropdown select = Make("Select", panel.transform).AddComponent<Dropdown>();
        select.options.Add(new Dropdown.OptionData { text = "Option A" });
        // Any change of selection in this dropdown, which starts with only Option A, hides its
        // panel.
        select.onValueChanged.AddPersistentCall(panel, "SetActive", false);
        return panel;
    }
}
