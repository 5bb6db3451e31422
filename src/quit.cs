using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class quit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    public void quitApplication()
    {
        // Application.Quit is ignored while running in the Editor.
        Application.Quit();
    }
}
