/*
 * Fills one jukebox list cell and toggles its playing mark and highlight background. The static
 * curHighligtCell keeps one highlighted cell across all instances, because highlighting a cell
 * first clears the previous one's background. SetCellInfo copies the song ID to the cell's
 * RHUI_JukeboxCellMessage, where searches by ID read it.
 */
using UnityEngine;

public class RHUI_JukeboxCellInfo : MonoBehaviour
{
	public UILabel musicTitle;
	public GameObject playingMark;
	public GameObject playingBackgroundTile;
	private static RHUI_JukeboxCellInfo curHighligtCell;

	public void SetCellInfo(string title, string musicID)
	{	
		musicTitle.text = title;
		playingMark.SetActive(false);
		var component = gameObject.GetComponent<RHUI_JukeboxCellMessage>();
		if (component != null)
		{
			component.musicID = musicID;
		}
	}

	#region cell behavior
	public void ActiveHighlight()
	{
		// 違う曲を選んだなら以前の曲を非ハイライト化する
		if (curHighligtCell != null)
		{
			curHighligtCell.InactiveHighlight();
		}

		curHighligtCell = this;
		playingBackgroundTile.SetActive(true);
	}

	private void InactiveHighlight()
	{
		playingBackgroundTile.SetActive(false);
	}

	private void ActivePlayMark()
	{
		playingMark.SetActive(true);
	}
	
	/// <summary>
	/// The jukebox handler reaches this and ActivePlayMark by name through SendMessage, which also
	/// calls private methods.
	/// </summary>
	private void InactivePlayMark()
	{
		playingMark.SetActive(false);
	}

	private void ActivePlay()
	{
		ActiveHighlight();
		ActivePlayMark();
	}

	/// <summary>
	/// ActiveStop hides the background but leaves curHighligtCell pointing here, so the next
	/// highlight still clears this cell.
	/// </summary>
	public void ActiveStop()
	{		
		playingMark.SetActive(false);
		playingBackgroundTile.SetActive(false);
	}
	#endregion
}
