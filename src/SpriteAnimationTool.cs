/*
 * Public helpers that play or stop animations, particles, sprites and sounds, toggle renderers and
 * objects, and load levels. Update also plays the three assigned clips on the legacy Animation
 * component when Z, X or C is pressed. Methods that take objectName look the object up with
 * GameObject.Find, which returns null when no active object has that name, so the component call
 * that follows would then throw.
 */
using UnityEngine;

public class SpriteAnimationTool : MonoBehaviour
{
	public AnimationClip zKeyAnimation;
	public AnimationClip xKeyAnimation;
	public AnimationClip cKeyAnimation;

	public ParticleSystem[] particle;

	void Start()
	{
	
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
			animation.Play(zKeyAnimation.name);
		}
		if(Input.GetKeyDown(KeyCode.X))
		{
			animation.Play(xKeyAnimation.name);

		}
		if(Input.GetKeyDown(KeyCode.C))
		{
			animation.Play(cKeyAnimation.name);
		}
	}
	public void PlayParticle(int particleNumber) 
	{
		// The check covers an empty slot but not an index outside the array.
		if (particle[particleNumber])
		{
			particle[particleNumber].Play ();
		}
	}

	public void PlaySpriteAnimation(string objectName) {
		GameObject obj = GameObject.Find (objectName);
		tk2dAnimatedSprite sprite = obj.GetComponent<tk2dAnimatedSprite> ();
		sprite.Play ();
	}

	public void StopSpriteAnimation(string objectName) {
		GameObject obj = GameObject.Find (objectName);
		tk2dAnimatedSprite sprite = obj.GetComponent<tk2dAnimatedSprite> ();
		sprite.Stop ();
	}

	public void DisableAllChidren(string objectName) {
		GameObject obj = GameObject.Find (objectName);
		// GetComponentsInChildren includes the renderer on the found object itself and skips
		// inactive children.
		MeshRenderer[] childMeshes = obj.GetComponentsInChildren<MeshRenderer>();
		
		if (childMeshes.Length > 0) {
			foreach (MeshRenderer child in childMeshes) {
				child.enabled = false;
			}
		}
	}

	public void EnableAllChidren(string objectName) {
		GameObject obj = GameObject.Find (objectName);
		MeshRenderer mesh = obj.GetComponent<MeshRenderer>();
		if (mesh) {
			mesh.enabled = true;
		}

		MeshRenderer[] childMeshes = obj.GetComponentsInChildren<MeshRenderer>();
		
		if (childMeshes.Length > 0) {
			foreach (MeshRenderer child in childMeshes) {
				child.enabled = true;
			}
		}
	}

	public void PlayAnimation(string objectName) {
		GameObject obj = GameObject.Find (objectName);
		obj.animation.Play();
	}

	public void StopAnimation(string objectName) {
		GameObject obj = GameObject.Find (objectName);
		obj.animation.Stop ();
	}

	public void DisableMe() {
		gameObject.SetActive (false);
	}

	public void EnableMe() {
		gameObject.SetActive (true);
	}

	public void DisableRenderer() {
		gameObject.renderer.enabled = false;
	}

	public void EnableRenderer() {
		gameObject.renderer.enabled = true;
	}

	public void playAnimationClip(AnimationClip animClip) {
		if (animClip)
		{
			animation.Play(animClip.name);
		}
	}

	public void ChangeAnimationClip(AnimationClip animClip) {
		animation.clip = animClip;
	}

	public void DisActive(string objectName) {
		GameObject obj = GameObject.Find (objectName);
		obj.SetActive (false);
	}

	/// <summary>
	/// Stopping and rewinding first makes the fail clip restart from its first frame, even if it
	/// was already playing.
	/// </summary>
	public void MellowFail() {
		GameObject obj = GameObject.Find ("Character_Re");
		obj.animation.Stop ();
		obj.animation.Rewind ();
		obj.animation.Play ("Mellow_Fail");
	}

	public void PlayAudioClip(AudioClip clip) {
		if (clip) {
			// PlayOneShot layers the clip over whatever this AudioSource is already playing. With
			// no clip given, the source's own clip plays from the start.
			audio.PlayOneShot(clip);
		}
		
		else {
			audio.Play();
		}
	}

	public void LoadLevel(int stage) {
		// stage is a scene's index in the build settings.
		Application.LoadLevel(stage);
	}

	public void PlayMyAudio() {
		audio.Play ();
	}
}
