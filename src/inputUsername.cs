/*
 * Login screen that stores the player's username in PlayerPrefs and hides itself once a username
 * is accepted. Start shows the screen but skips it when a saved stay-logged-in choice and a
 * non-empty username already exist. SaveAuntID accepts the input text unchecked, while
 * SaveUsername posts it to the authenticate endpoint under base_url and keeps the server's reply.
 * Both record the toggle as oneTimeLogin 1 or 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using UnityEngine.Networking;

using UnityEngine.UI;

public class inputUsername : MonoBehaviour
{
    public Text error_text;
    public GameObject screen;

    public int oneTimeLogin;

    public Toggle stayLoggedIn;

    // Start is called before the first frame update
    void Start()
    {
        error_text.gameObject.SetActive(false);
        screen.SetActive(true);
        //its first time login, set to false
        if (PlayerPrefs.HasKey("oneTimeLogin"))
        {
            oneTimeLogin = PlayerPrefs.GetInt("oneTimeLogin");
        }
        else {

            // On the first run the inspector value is persisted, so later runs read that default
            // back.
            PlayerPrefs.SetInt("oneTimeLogin", oneTimeLogin);
        }
     

        if (oneTimeLogin == 1 && PlayerPrefs.HasKey("username") && (PlayerPrefs.GetString("username")!="")){
            {

                screen.SetActive(false);
                gameObject.SetActive(false);
            }
        }
    }

    public void toggleOneTimeLogin()
    {

        if (stayLoggedIn.isOn)
        {
            PlayerPrefs.SetInt("oneTimeLogin", 1);
        }
        else
        {
            PlayerPrefs.SetInt("oneTimeLogin", 0);
        }

        // Reads back the value just written, so the field mirrors the stored 0 or 1.
        oneTimeLogin = PlayerPrefs.GetInt("oneTimeLogin");
    }


    public void SaveAuntID()
    {
        //just take what's in the input field and save as auntID
        InputField i = gameObject.GetComponentInChildren<InputField>();

        PlayerPrefs.SetString("username", i.text);

        //no authentication needed here, just quit the screen. 
        if (stayLoggedIn.isOn)
        {
            PlayerPrefs.SetInt("oneTimeLogin", 1);
        }
        else
        {
            PlayerPrefs.SetInt("oneTimeLogin", 0);
        }

        oneTimeLogin = PlayerPrefs.GetInt("oneTimeLogin");

        screen.SetActive(false);
        gameObject.SetActive(false);
    }


    public IEnumerator authenticateUsername(){
        InputField i = gameObject.GetComponentInChildren<InputField>();

        // The raw input is stored before the request, so it stays the username even if
        // authentication fails.
        PlayerPrefs.SetString("username", i.text);

        //makes sure authentication is done
        string url = PlayerPrefs.GetString("base_url")+"/authenticate_evie_data.php";
        WWWForm form = new WWWForm();

        form.AddField("username", PlayerPrefs.GetString("username"));

        using (UnityWebRequest www = UnityWebRequest.Post(url,form))
        {
    
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                error_text.text = "Error: Dr Evie could not connect to the internet to check your ID. Please make sure you are using a computer that is connected to the internet."; error_text.gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("text: " + www.downloadHandler.text);

                // A reply containing "error" or "Error" counts as a rejection. The panel then
                // shows whatever text error_text already holds.
                if (www.downloadHandler.text.Contains("error") || www.downloadHandler.text.Contains("Error"))
                {
                    error_text.gameObject.SetActive(true);
                }
                else
                {

                    // On success the response body replaces the typed text as the stored username.
                    PlayerPrefs.SetString("username", www.downloadHandler.text);

                    screen.SetActive(false);
                    gameObject.SetActive(false);
                }
        }
        }
    }



    public void SaveUsername()
    {
       // Started as a coroutine because the request yields across frames.
       StartCoroutine(authenticateUsername());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
