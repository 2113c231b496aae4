/*
 * Flashes a material to a color and restores the color it had at Start after a short delay.
 */
using UnityEngine;
using System.Collections;

public class RHChageOverlayColor : MonoBehaviour
{
	public Material targetMaterial;
	public Color targetColor = new Color(0.3f,0.3f,0.3f,1.0f);
	Color colorOrigin;
	public float restoreTime = 0.05f;
	public bool restWhenStart = true;

	void Start()
	{
		if(restWhenStart)
		{
			// With restWhenStart the material starts as opaque black, and that black becomes the
			// color restored after each flash.
			targetMaterial.color = new Color(0,0,0,1);
		}
		colorOrigin = targetMaterial.color;
	}

	public void ChangeColor()
	{
		ChangeColor(targetColor,restoreTime);
	}

	public void ChangeColor(Color color,float delay = 0.05f)
	{
		targetMaterial.color = color;
		// Each call starts its own restore, so overlapping flashes end when the earliest delay
		// runs out.
		StartCoroutine(RestoreColorAfter(delay));
	}

	IEnumerator RestoreColorAfter(float delay)
	{
		yield return new WaitForSeconds(delay);
		targetMaterial.color = colorOrigin;
	}
	
}
