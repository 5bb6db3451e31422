using UnityEngine;

public class AgentFocus : MonoBehaviour
{
    public Transform agentFocus;
    Transform head;

    // Start is called before the first frame update
    void Start()
    {
        head = this.transform.Find("mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:Neck/mixamorig:Head");
    }

    private void LateUpdate()
    {
        head.LookAt(agentFocus);
    }
}
