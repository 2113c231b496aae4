/*
 * Reports a click on a jukebox cell: it highlights the cell, then sends SetSelectCell with this
 * GameObject to the D_JukeBoxMode object found under UIManager. The target is static and shared
 * across cells, so only a Start that runs after Awake cleared it performs the lookup.
 */
using UnityEngine;

public class RHUI_JukeboxCellMessage : MonoBehaviour
{
	static GameObject targetObj;
	static RHUI_JukeBoxHandler jukeboxHandler ;
	[HideInInspector]
	public string musicID;

	void Awake()
	{
		targetObj = null;
	}
	void Start()
	{
		if (targetObj != null)
		{
			return;
		}
		var jukeboxMode = GameObject.Find("UIManager").transform.Find("D_JukeBoxMode");
		targetObj = jukeboxMode.gameObject;
	}
	
	void OnClick()
	{
		var component = gameObject.GetComponent<RHUI_JukeboxCellInfo>();
		component.ActiveHighlight();

		targetObj.SendMessage("SetSelectCell", gameObject);
	}

}
