/*
 * Makes browser actions available to Unity messages: openWebpage and closePage forward to
 * functions that a WebGL build links through "__Internal" to its JavaScript plugin.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class WebGLFunctions : MonoBehaviour
{
    [DllImport("__Internal")]
    private static extern void OpenURL(string str);

    [DllImport("__Internal")]
    private static extern void CloseWebPage();

    void Start()
    {

    }

    void Update()
    {

    }

    public void openWebpage(string url)
    {
        OpenURL(url);
    }

    public void closePage()
    {
        CloseWebPage();
    }
}
