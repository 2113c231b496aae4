/*
 * On its first Update only, sends ActiveLastPlayedMusicCell to the assigned handler object, after
 * all Start callbacks have run.
 */
using UnityEngine;

public class RHUI_JukeboxMessage : MonoBehaviour
{
	public GameObject jukeboxhandler;
	private bool isFirstJukeboxOpen = false;

	void Update ()
	{
		if (isFirstJukeboxOpen != true)
		{
			isFirstJukeboxOpen = true;
			jukeboxhandler.SendMessage("ActiveLastPlayedMusicCell");
		}
	}
}
