using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using UnityEngine.Networking;



public class functionsEvie : MonoBehaviour
{

    public string baseURL = "";
    public bool generateID=true;


    // Start is called before the first frame update
    IEnumerator Start()
    {
        //set here instead
        PlayerPrefs.SetString("base_url", baseURL);

        // Off means the ID comes from getEvieSession.php, on WebGL only. On means a stored ID
        // longer than one character is kept, otherwise a GUID is made.
        if (!generateID)
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                // Start does not finish until the server reply arrives.
                using (WWW www = new WWW(baseURL +"/getEvieSession.php"))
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

    public void openApplication(string application_path)
    {
        Application.OpenURL(application_path);
    }
}
