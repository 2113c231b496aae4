/*
 * Keeps the master volume in a static so it survives scene loads, and mirrors it to the slider and
 * to AudioListener.volume; OnEnable pushes the stored value back into the slider.
 */
using UnityEngine;

public class RHUI_MasterVolume : MonoBehaviour 
{
	public UISlider slider;
	
	public static float volume = 1.0f;
	
	public void SetMasterVolume(float volume)
	{
		RHUI_MasterVolume.volume = volume;
		slider.sliderValue = volume;
		OnSliderChange();
	}
	
	void OnEnable()
	{
		slider = gameObject.GetComponent<UISlider>();
		
		SetMasterVolume(volume);
	}
	
	void OnSliderChange()
	{
		volume = slider.sliderValue;
        AudioListener.volume = slider.sliderValue;
    }
}
