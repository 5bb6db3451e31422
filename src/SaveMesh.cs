/*
 * Caches its own MeshFilter whenever enabled, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SaveMesh : MonoBehaviour
{
    public bool optimizeMesh;
    public MeshFilter meshFilter;

    void OnEnable()
    {
        meshFilter = GetComponent<MeshFilter>();
    }
}
