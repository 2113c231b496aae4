/*
 * Plays a tk2d sprite animation from its first frame on request. When autoTurnOffRenderer is set,
 * the animator's renderer is shown for the run and hidden again when the clip completes.
 */
using UnityEngine;

namespace Melmemex.Components
{
	/// <summary>
	/// 2둘키트에 애니메이션 이벤트 정보를 저장할 곳이 없기때문에,
	/// 별도로 이벤트를 처리하는 클래스가 존재 해야 하는 것을 컴포넌트로 작성한 클래스.
	/// </summary>
	[AddComponentMenu("Melmemex/Components/2dToolKit AniEvents")]
	public class RH_CP_2DToolKitAniEvets : MonoBehaviour 
	{
		
		public tk2dSpriteAnimator	tk2dAnimator;
		
		public bool					autoTurnOffRenderer;

		void Awake()
		{
			if(tk2dAnimator != null)
			{
				// Subscribes only when an animator is assigned at Awake. One assigned later never
				// triggers the completion handler.
				tk2dAnimator.AnimationCompleted								+= OnAnimationCompleted;
			}
		}
			
		public void PlayOnce()
		{
			if(tk2dAnimator != null)
			{
				if(autoTurnOffRenderer)
				{
					// Turns the renderer on first, because the completion handler hid it after the
					// previous run.
					tk2dAnimator.transform.renderer.enabled = true;
				}
				
				tk2dAnimator.PlayFrom(0);
				Debug.Log ("ani PLayOnce");
			}
		}

		public void OnAnimationCompleted(tk2dSpriteAnimator caller, tk2dSpriteAnimationClip clip)
		{
			if(autoTurnOffRenderer)
			{
				tk2dAnimator.transform.renderer.enabled = false;
				Debug.Log ("ended");
			}
		}
	}
}
