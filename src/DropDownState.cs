using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropDownState : MonoBehaviour
{
    public IDictionary<string, string> nextState = new Dictionary<string, string>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddState(string utterance, string next_state)
    {
        nextState.Add(utterance, next_state);
    }

    public string GetNextState(string key)
    {   
        return nextState[key];
    }
}
