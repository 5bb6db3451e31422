using UnityEngine;
using UnityEngine.UI;

public class UpdateTextValue : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void UpdateValue(Slider slider)
    {
        transform.GetComponent<Text>().text = slider.value.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
