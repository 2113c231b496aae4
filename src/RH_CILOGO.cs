/*
 * Runs the splash sequence. It keeps the screen awake, plays two clips on one logo and loads the
 * intro scene additively. Then it starts social sign-in and removes itself.
 */
using UnityEngine;
using System.Collections;

public class RH_CILOGO : MonoBehaviour 
{
	public GameObject vinylLogoObject;
	public GameObject googleLogoObject;
	public GameObject koreaMarketLogoObject;

	public AnimationClip fadeInAni;
	public AnimationClip fadeOutAni;

	// Use this for initialization
	IEnumerator Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		ApplyDefineActiveState();

        vinylLogoObject.SetActive(false);
		koreaMarketLogoObject.SetActive(false);
		
		PlayAnimation(googleLogoObject, fadeOutAni);
		// Wait times before the load: 2.0 s after the first clip, then 1.2 s plus another 1.2 s
		// after the second, 4.4 s in all.
		yield return new WaitForSeconds(2.0f);

		PlayAnimation(googleLogoObject, fadeInAni);
		yield return new WaitForSeconds(1.2f);

		yield return new WaitForSeconds( 1.2f );

		AsyncOperation async = Application.LoadLevelAdditiveAsync("intro");
		
		yield return async;
		
		RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
		socialService.Authenticate();
		yield return new WaitForSeconds(0.2f);
		Destroy(this.gameObject);
	}

	void ApplyDefineActiveState()
	{
		koreaMarketLogoObject.SetActive(false);
		googleLogoObject.SetActive(true);
	}

	void PlayAnimation(GameObject targetObj, AnimationClip anim )
	{
		targetObj.animation.clip = anim;
		targetObj.animation.Play();
	}
}
