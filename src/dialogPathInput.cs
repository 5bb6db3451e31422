using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


public class dialogPathInput : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Prefills only when a path was saved before; otherwise the field keeps its scene text.
        if (PlayerPrefs.HasKey("dialogpath"))
        {
            GetComponent<InputField>().text = PlayerPrefs.GetString("dialogpath");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
