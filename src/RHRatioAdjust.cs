using UnityEngine;

public class RHRatioAdjust : MonoBehaviour
{
	void Start ()
	{
		// Target FrameRate for high resolution devices
		Application.targetFrameRate 	= 60;
		
		// To prevent poor TextureQuality for High Resolutions.
		tk2dSystem.CurrentPlatform		= "4x";
	}
	
	private void ChangeRatio(Rect targetSize)
	{
		foreach(Camera cam in Camera.allCameras)
			cam.rect = targetSize;
	}
}
