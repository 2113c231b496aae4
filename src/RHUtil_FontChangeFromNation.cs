/*
 * Styles its UILabel from the locale's font holder on every enable, including in the editor. The
 * font, color and uniform x/y scale all come from the entry for labelType.
 */
using UnityEngine;
using Melmemex.ScriptableObjects;
using Melmemex.DeviceSystem;

[ExecuteInEditMode]
public class RHUtil_FontChangeFromNation : MonoBehaviour
{
	public LABEL_TYPE labelType;

	protected UILabel label;
	protected RH_SO_FontHolder fontHolder;

	private void OnEnable()
	{
		Init();
        EffectToLabel();
    }
    
	void EffectToLabel()
	{
		label.font = fontHolder.FontInfoDict[labelType].Font;
		label.color = fontHolder.FontInfoDict[labelType].FontColor;

		float scale = fontHolder.FontInfoDict[labelType].FontSize;

		// These two label types use seven times the stored size; for example, a size of 3 becomes
		// a scale of 21.
		if(labelType == LABEL_TYPE.commons ||labelType == LABEL_TYPE.DialogString)
		{
            scale *= 7f;
		}

        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }

	void Init()
	{
		label = gameObject.GetComponent<UILabel>();
		fontHolder = RHLocale.FontHolder;
	}
}
