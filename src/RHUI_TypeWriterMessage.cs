/*
 * When the typewriter reports its end, sends ActiveNextArrow to the target once, then disables
 * itself until the typewriter re-enables it.
 */
using UnityEngine;

public class RHUI_TypeWriterMessage : MonoBehaviour 
{
	public RHUI_TypeWriterEffect	typeWriterEffect;
	public GameObject				targetObject;
	
	void Update()
	{
		if(typeWriterEffect.isEffectEnd)
		{
			targetObject.SendMessage("ActiveNextArrow");
			enabled = false;
		}
	}
}
