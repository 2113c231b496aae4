/*
 * On start, sets the assigned material's colour to the chosen colour, which is opaque black by
 * default.
 */
using UnityEngine;

public class RHUtil_RestoreColor : MonoBehaviour {

    public Material targetMaterial;
    public Color targetColor = new Color(0f, 0f, 0f, 1f);

    // Use this for initialization
    void Start () {
        targetMaterial.color = targetColor;
	}
}
