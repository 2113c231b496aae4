/*
 * Computes a camera viewport rect that keeps the screen's aspect between 16:9 and 16:10. The first
 * read of ratioRect builds a throwaway instance and runs DetectTargetRatio. That method measures
 * the screen as 16 by n and clamps n into 9 to 10. When clamping changed it, it stores a centred
 * pillarbox or letterbox rect; otherwise the full-screen default stays.
 */
using UnityEngine;

namespace RHUtil
{
	public class CameraRatio
	{
		private static bool isInitialized = false;
		
	    private static Rect _ratioRect = new Rect() {x = 0.0f, y = 0.0f, width = 1.0f, height = 1.0f};
	    public static Rect ratioRect
	    {
	        get 
	        {
				if(!isInitialized)
				{
					CameraRatio cameraRatio = new CameraRatio();
					cameraRatio.DetectTargetRatio();
				}
				
	            return _ratioRect;
	        }
	    }
	
	
	    public bool needToChangeRatio;
	    private Vector2 originRatio = new Vector2();
	    private Vector2 targetRatio = new Vector2();
	
	    private void DetectTargetRatio()
	    {
	        // A 1280x720 screen gives (16, 9), and a 1024x768 one gives (16, 12), which is clamped
	        // to (16, 10).
	        originRatio = GetCurrentRatio();
	        targetRatio = GetProperRatio(originRatio);
	
	        if (originRatio != targetRatio)
	        {
	            _ratioRect = GetProperCameraRatio(originRatio, targetRatio);
	            needToChangeRatio = true;
	        }
			
			isInitialized = true;
	    }
	
	    private Rect GetProperCameraRatio(Vector2 origin, Vector2 target)
	    {
	        // SO : Screen Original Handling
	        Vector2 SO;
	        SO = new Vector2();
	        // SO holds the long side in x and the short side in y.
	        SO.x = (Screen.height <= Screen.width)? Screen.width : Screen.height;
	        SO.y = (Screen.height <= Screen.width)? Screen.height : Screen.width;
	
	        float x, y, w, h;
	        // A screen wider than 16:9 narrows the width: 2400x1080 gives n = 7.2 and target 9, so
	        // w = (1080/9)*16/2400 = 0.8 and x = 0.1. Otherwise the height shrinks: 1024x768 gives
	        // h = (1024/16)*10/768 ≈ 0.833 and y ≈ 0.083.
	        if (origin.y < 9)
	        {
	            x = 0.0f;
	            w = 0.0f;
	            w = (SO.y / target.y) * target.x / SO.x;
	            x = (1 - w) / 2.0f;
	            return new Rect() { x = x, y = 0, width = w, height = 1.0f };
	        }
	        else
	        {
	            y = 0.0f;
	            h = 0.0f;
	            h = (SO.x / target.x) * target.y / SO.y;
	            y = (1 - h) / 2.0f;
	            return new Rect() { x = 0.0f, y = y, width = 1.0f, height = h };
	        }
	    }
	
	    private bool IsIPAD()
	    {
    	    bool result = false;
    	    return result;
	    }
	
	    private Vector2 GetCurrentRatio()
	    {
	        return new Vector2(16, Screen.height / (Screen.width / 16f));
	    }
	
	    Vector2 GetProperRatio(Vector2 currentRatio)
	    {
	        Vector2 result;
	        result = new Vector2();
	
	        result.x = currentRatio.x;
	
	        if (IsIPAD())
	        {
	            result.y = 9f;
	        }
	        else if(currentRatio.y > 10)
	        {
	            result.y = 10;
	        }
	        else if(currentRatio.y < 9f)
	        {
	            result.y = 9f;
	        }
	        else
	        {
	            result.y = currentRatio.y;
	        }
	
	        return result;
	    }
	}
}
