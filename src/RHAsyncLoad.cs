/*
 * Starts loading sceneName asynchronously at Start and writes the raw progress value to an
 * attached GUIText each frame until loading is done.
 */
using UnityEngine;
using System.Collections;

public class RHAsyncLoad : MonoBehaviour
{
	public string sceneName;

	// Use this for initialization
	IEnumerator Start ()
	{
		AsyncOperation async = Application.LoadLevelAsync( sceneName );

		while(!async.isDone)
		{
			// guiText is null when no GUIText is attached, and loading then continues without a
			// display.
			if(guiText != null)
				guiText.text = async.progress.ToString();

			yield return null;
		}

		yield return null;
	}
}
