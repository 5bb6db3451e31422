using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public class functionsAunt : MonoBehaviour
{
    public string baseURL = "";
    public bool generateID = true;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        //set here instead
        PlayerPrefs.SetString("base_url", baseURL);

        // With generateID off, only WebGL asks the server for an ID; other platforms leave
        // username untouched.
        if (!generateID)
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                // Yielding on the WWW holds Start until the download ends, and the whole response
                // body becomes the username unless the request failed.
                using (WWW www = new WWW(baseURL + "/getEvieSession.php"))
                {
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        PlayerPrefs.SetString("username", www.text);
                    }
                }
            }
        }

        else
        {
            //check if one has been specified, if not then generate
            //this is to make sure that for web version the same users always return to the same bucket of eggs. 
            if ((!PlayerPrefs.HasKey("username")) || (PlayerPrefs.GetString("username").Length <= 1))
            {
                System.Guid g;
                g = System.Guid.NewGuid();

                Debug.Log(g.ToString());
                PlayerPrefs.SetString("username", g.ToString());
            }
        }


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The first call stores 1 and picks Aunt1; each later call adds one and picks Aunt3, so a
    /// stored 2 becomes 3.
    /// </summary>
    void numvisits()
    {
        string nextState = "Aunt1";
        //How many times has the user been?
        if (PlayerPrefs.HasKey("numvisits"))
        {
            nextState = "Aunt3";
            int v = PlayerPrefs.GetInt("numvisits") + 1;
            PlayerPrefs.SetInt("numvisits", v);
        }
        else
        {
            PlayerPrefs.SetInt("numvisits", 1);
        }
        PlayerPrefs.SetString("next_state", nextState);
    }

    /// <summary>
    /// Reads the count without changing it. Only 2 or more gives re_whatDialog; a count of 1 or no
    /// count gives Aunt14.
    /// </summary>
    void firstdialog()
    {
        string nextState = "Aunt14";
        if (PlayerPrefs.HasKey("numvisits") && PlayerPrefs.GetInt("numvisits") > 1)
        {
            nextState = "re_whatDialog";
        }
        PlayerPrefs.SetString("next_state", nextState);
    }

    /// <summary>
    /// Tuesday to Thursday share Aunt5 and the weekend shares Aunt4, while Monday and Friday have
    /// their own states.
    /// </summary>
    void whichday()
    {
        string day = "";
        System.DateTime date = System.DateTime.Now;
        day = date.DayOfWeek.ToString();

        string nextState = "";

        switch (day)
        {
            case "Monday":
                nextState = "Aunt8";
                break;
            case "Tuesday":
                nextState = "Aunt5";
                break;
            case "Wednesday":
                nextState = "Aunt5";
                break;
            case "Thursday":
                nextState = "Aunt5";
                break;
            case "Friday":
                nextState = "Aunt7";
                break;
            case "Saturday":
                nextState = "Aunt4";
                break;
            case "Sunday":
                nextState = "Aunt4";
                break;

        }
        PlayerPrefs.SetString("next_state", nextState);
    }

    public void openApplication(string application_path)
    {
        Application.OpenURL(application_path);
    }
}
