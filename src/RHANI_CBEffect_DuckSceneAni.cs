/*
 * Swaps an idle object for a show object. ShowStart rewinds showAnim to frame 0 before playing it,
 * and ShowEnd brings the idle object back. The component also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RHANI_CBEffect_DuckSceneAni : MonoBehaviour {
	public GameObject		pervertIdle;
	public GameObject		pervertShow;
	public tk2dSpriteAnimator	showAnim;
	
	public void			ShowStart()
	{
		pervertIdle.SetActive(false);
		pervertShow.SetActive(true);
		
		showAnim.SetFrame(0);
		showAnim.Play();
	}
	
	public void			ShowEnd()
	{
		pervertIdle.SetActive(true);
		pervertShow.SetActive(false);
	}
}
