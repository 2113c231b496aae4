/*
 * Animation-event hooks that replace the current scene, either with a named level or with the
 * AssetLoad scene.
 */
using UnityEngine;

public class RHAU_LoadLevel : MonoBehaviour {
	/// <summary>
    /// Load level with specified name in animation event.
	/// </summary>
	public void OnLoadLevelMessage(string level)
	{
		Application.LoadLevel(level);
	}
	
	public void OnLoadLoadingScene()
	{
		Application.LoadLevel("AssetLoad");
	}
}
