using UnityEngine;

public class ClearChildren : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ClearAll()
    {
        foreach (Transform item in this.transform)
        {
            Destroy(item.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
