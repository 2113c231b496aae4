/*
 * Sets the attached camera's viewport to the rect from RHUtil.CameraRatio at Awake.
 */
using UnityEngine;

[AddComponentMenu("Melmemex/Utility/Camera Ratio Adjust")]
[RequireComponent(typeof(Camera))]
public class RHU_CameraRatioAdjust : MonoBehaviour
{
	void Awake()
	{
		camera.rect = RHUtil.CameraRatio.ratioRect;
	}
}
