/*
 * On Awake, and in the editor too, fills the second UV set of a mesh with one constant value. It
 * edits the shared mesh, so every object using that mesh sees the change.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("Melmemex/Utility/Mesh")]
[RequireComponent(typeof(MeshFilter))]
public class RHUtil_UV2Changer : MonoBehaviour {

    public MeshFilter targetMeshFilter;
    public Vector2 newUV2 = new Vector2(0.0f, 0.0f);

	// Use this for initialization
	void Awake () {
        // Store
        if (!targetMeshFilter) {
            targetMeshFilter = gameObject.GetComponent<MeshFilter>();
            if (targetMeshFilter == null) {
                Debug.LogError("There is no MeshFiler component in " + gameObject.name + ".");
            }
        }

        Vector3[] vertices = targetMeshFilter.sharedMesh.vertices;
        // The array is sized to the vertex count, because a mesh's uv2 array must have the same
        // length.
        Vector2[] uv2 = new Vector2[vertices.Length];

        for (int i = 0; i < uv2.Length; ++i) {
            uv2[i] = newUV2;
        }

        targetMeshFilter.sharedMesh.uv2 = uv2;
	}
}
