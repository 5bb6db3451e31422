using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerOptions : MonoBehaviour
{

    public string nextState = "";
    public List<string> optionValues;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddOrRemovePlayerOption(Text label)
    {
        string str = label.text;
        if (!optionValues.Contains(str))
        {
            optionValues.Add(str);
        }
        else
        {
            optionValues.Remove(str);
        }
    }
}
