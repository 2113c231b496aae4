/*
 * Holds the sound-effect volume in a static that other components read when they play sounds, kept
 * in step with a slider; unlike the master volume it never touches AudioListener.
 */
using UnityEngine;

public class RHUI_SFXVolume : MonoBehaviour 
{
	public UISlider slider;
	
	public static float volume = 1.0f;
	
	public void SetSFXVolume(float volume)
	{
		RHUI_SFXVolume.volume = volume;
		slider.sliderValue = volume;
		OnSliderChange();
	}
	
	void OnEnable()
	{
		slider = gameObject.GetComponent<UISlider>();	
		SetSFXVolume(volume);
	}
	
	void OnSliderChange()
	{
		volume = slider.sliderValue;
	}
}
