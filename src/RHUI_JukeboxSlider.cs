using UnityEngine;

public class RHUI_JukeboxSlider : MonoBehaviour
{
	public UISlider uiSlider;

	// Call this function when the slider changes
	void OnSliderChange()
	{
	}
}
