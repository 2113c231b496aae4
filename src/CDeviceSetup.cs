/*
 * On Awake, caps the frame rate at 60 and selects the tk2d "4x" platform.
 */
using UnityEngine;

public class CDeviceSetup : MonoBehaviour
{
	void Awake()
	{	
		Application.targetFrameRate = 60;
		tk2dSystem.CurrentPlatform = "4x";
	}
}
