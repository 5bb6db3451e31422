/*
 * Plays named expression groups, such as Smile or Frown, on a RandomEyes3D component for a
 * duration the caller supplies.
 */
using CrazyMinnow.SALSA;
using UnityEngine;

public class CustomExpression : MonoBehaviour
{

    public RandomEyes3D randomEyes;
    // Start is called before the first frame update
    void Start()
    {
        // This overwrites any value assigned in the inspector, so the component must be on this
        // same GameObject before any expression method is called.
        randomEyes = GetComponent<RandomEyes3D>();
    }

    public void Smile(float duration)
    {
        randomEyes.SetGroup("Smile", duration);
    }

    public void Frown(float duration)
    {
        randomEyes.SetGroup("Frown",duration);
    }

    public void Sympathy(float duration)
    {
        randomEyes.SetGroup("Sympathy", duration);
    }

    public void BigSmile(float duration)
    {
        randomEyes.SetGroup("BigSmile", duration);
    }
}
