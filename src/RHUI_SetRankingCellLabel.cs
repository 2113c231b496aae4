/*
 * Sets the text of the UILabel on this same object, looking the label up again on every call.
 */
using UnityEngine;

public class RHUI_SetRankingCellLabel : MonoBehaviour {

	
	public void SetRankingModeLabel(string name)
	{
		UILabel label = this.gameObject.GetComponent<UILabel>();
		label.text = name;
	}
	
}
