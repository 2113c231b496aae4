/*
 * Shows the current combo count on a tk2d text label and darkens its gradient as the combo grows.
 * Start finds the animation manager and text mesh if they are not assigned, then subscribes
 * OnCombo to the manager's combo event. Each event optionally updates the text, recomputes the
 * gradient index, and commits the mesh so both changes appear.
 */
using UnityEngine;

public class RHComboLabel2DTK : MonoBehaviour {
	
	public Cani					aniMgr;
	public tk2dTextMesh			comboLabelTk2D;
	public AnimationClip		comboAnimation;
	public GameObject			animationObject;
	public bool					graidentOnly;
	
	protected int	comboFontGradient;
	protected int	lastCombo;
	
	private void Start() {
		if(aniMgr == null)
			aniMgr = GameObject.Find("AniManager").GetComponent<Cani>();
		
		if(comboLabelTk2D == null)
			comboLabelTk2D = gameObject.GetComponent<tk2dTextMesh>();
		
		aniMgr.ComboDelegate += new Cani.PlayMotion(OnCombo);
	}
	
	protected void OnCombo(int combo) {
		
		if(!graidentOnly)
			ChageComboLabelText(combo);
		
		ChageFontLook(combo);
		
		comboLabelTk2D.Commit();
	}
	
	protected void ChageComboLabelText(int combo) {
		// Combos of 0 or 1 and repeats of the last shown value neither change the text nor replay
		// the pop animation.
		if(combo != lastCombo && combo > 1) {
			animationObject.animation.Play(comboAnimation.name);
			lastCombo = combo;
			comboLabelTk2D.text = combo.ToString();
		}
	}
	
	protected void ChageFontLook(int combo) {
		if(combo > 1) {
			// Each event whose combo is a multiple of 20 raises the gradient by one, up to 5; for
			// example 20 gives 1, 40 gives 2, and 100 and beyond stay at 5.
			if(combo != 0 && combo % 20 == 0)
				comboFontGradient += comboFontGradient < 5 ? 1 : 0;
		}
		else {
			// A combo of 1 or less resets the label to the first gradient.
			comboFontGradient =  0;
		}
		
		RePaintFont();
	}
	
	protected void RePaintFont() {
		comboLabelTk2D.textureGradient = comboFontGradient;
	}
}
