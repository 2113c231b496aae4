/*
 * On enable, looks up a shader with the same name as the target material's shader and reassigns
 * it. If no material is set, it falls back to the renderer's material.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class RH_ResetMaterail : MonoBehaviour
{
    public Material targetMaterial;

	// Use this for initialization
	void OnEnable ()
    {
        if(this.targetMaterial == null)
        {
            targetMaterial = this.renderer.material;
        }

        string shaderString = targetMaterial.shader.name;
        Shader foundShader = Shader.Find(shaderString);

        if(foundShader != null)
        {
            targetMaterial.shader = foundShader;
        }
        
	}
	
}
