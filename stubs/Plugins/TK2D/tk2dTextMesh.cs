// Stand-in for 2D Toolkit's tk2dTextMesh: keeps text, color and gradient; Commit builds no mesh.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public int textureGradient;

    public void Commit()
    {
    }
}
