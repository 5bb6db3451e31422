/*
 * Records the configured base URL and per-visit flags in PlayerPrefs for other scripts to read. On
 * Start it stores base_url, then assigns a random GUID username when generation is enabled and no
 * username of two or more characters is stored. It then flags the current time of day. Helper
 * methods write a weekday flag or a weekday-based next_state key, and openApplication passes a
 * path to Application.OpenURL.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public class functions : MonoBehaviour
{
    public Transform uiObjectsParent;
    public GameObject attributePrefab;
    public string baseURL = "";
    public bool generateID = true;


    // Start is called before the first frame update
    void Start()
    {
        //set here instead
        PlayerPrefs.SetString("base_url", baseURL);


        if (generateID)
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

        FindTimeOfDay();
    }


    // Update is called once per frame
    void Update()
    {

    }

    void getday()
    {
        string day = "";
        System.DateTime date = System.DateTime.Now;
        day = date.DayOfWeek.ToString();

        string nextState = ""; 

        switch (day)
        {
            case "Monday":
                nextState = "audio4_monday";
                break;
            case "Tuesday":
                nextState = "audio5_tuesday";
                break;
            case "Wednesday":
                nextState = "audio6_wednesday";
                break;
            case "Thursday":
                nextState = "audio7_thursday";
                break;
            case "Friday":
                nextState = "audio8_friday";
                break;
            case "Saturday":
                nextState = "audio9_saturday";
                break;
            case "Sunday":
                nextState = "audio10_sunday";
                break;

        }
        PlayerPrefs.SetString("next_state", nextState);
    }

    public void FindDay()
    {
        // Uses the weekday name as the key, so on a Tuesday it sets Tuesday to 1. Nothing here
        // clears keys set on earlier days.
        PlayerPrefs.SetInt(System.DateTime.Now.DayOfWeek.ToString(), 1);
    }

    public void FindTimeOfDay()
    {
        System.DateTime current_time = System.DateTime.Now;
        // HH gives the 24-hour hour: 09 sets Morning, 14 sets Afternoon, and 18 or later sets
        // Evening. Only the matching flag is written, and flags from earlier runs stay.
        string thour = current_time.ToString("HH");
        if (Int32.Parse(thour) < 12)
        {
            PlayerPrefs.SetInt("Morning", 1);
        }

        else if (Int32.Parse(thour) < 18)
        {
            PlayerPrefs.SetInt("Afternoon", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Evening", 1);
        }
    }

    public void openApplication(string application_path)
    {
        Application.OpenURL(application_path);
    }
}
