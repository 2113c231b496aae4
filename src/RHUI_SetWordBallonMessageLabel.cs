/*
 * Each time the object is enabled, fills its UILabel with the notice text the data manager returns
 * for noticeMsgState, and logs an error instead if the label is missing.
 */
using UnityEngine;

public class RHUI_SetWordBallonMessageLabel : MonoBehaviour
{
	private UILabel wordBallonLabel;

	public NOTICE_MESSAGE noticeMsgState;

	private void OnEnable()
	{
		wordBallonLabel = gameObject.GetComponent<UILabel>();

		if(wordBallonLabel != null)
		{
			SetWordBallonLabel();
		}
		else
		{
			Debug.Log("ERROR!!!! UILabel is NULL!!!");
		}
	}
	
	private void SetWordBallonLabel()
	{
		wordBallonLabel.text = RHSMainManager.Instance.dataManager.GetNoticeMessage(noticeMsgState);
	}
}
