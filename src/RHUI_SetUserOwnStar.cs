/*
 * On each enable, writes the player's total star count into this object's label, fetching the main
 * manager once and reusing it afterwards.
 */
using UnityEngine;

public class RHUI_SetUserOwnStar : MonoBehaviour {

	UILabel starNumlabel;
	/// <summary>
	/// Melmemex main manager
	/// </summary>
	private RHSMainManager mainMgr;

	void OnEnable()
	{
		
		if (mainMgr == null)
		{
			mainMgr = RHSMainManager.Instance;
		}
		starNumlabel = gameObject.GetComponent<UILabel>();
		if(starNumlabel != null)
		{
			SetStarOwnLabel();
		}
		else
		{
			Debug.Log ("ERROR!!!! UILabel is NULL ");
		}
	}

	void SetStarOwnLabel()
	{
		// Pads to at least three digits: 7 shows as 007, while 1234 stays 1234.
		starNumlabel.text = string.Format("{0:d3}", mainMgr.TotalStarNumber);
	}
}
