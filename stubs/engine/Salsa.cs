// Stand-in for the lip-sync and expression asset (CrazyMinnow.SALSA): expression groups that stay on
// for a number of seconds; the text player shows those that are on.
using System.Collections.Generic;
using UnityEngine;

namespace CrazyMinnow.SALSA
{
    public class Salsa3D : MonoBehaviour
    {
    }

    public class RandomEyes3D : MonoBehaviour
    {
        readonly Dictionary<string, float> until = new Dictionary<string, float>();

        public void SetGroup(string groupName, float duration)
        {
            until[groupName] = Time.time + duration;
        }

        public List<string> groupsOn
        {
            get
            {
                List<string> on = new List<string>();
                foreach (KeyValuePair<string, float> group in until)
                {
                    if (Time.time < group.Value)
                    {
                        on.Add(group.Key);
                    }
                }
                return on;
            }
        }
    }
}
