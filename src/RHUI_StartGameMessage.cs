/*
 * On click, if a target is set, turns off this object's collider so it takes no repeat clicks. It
 * then enables the touch block collider and sends the configured message to the target.
 */
using UnityEngine;

public class RHUI_StartGameMessage : MonoBehaviour 
{
	private BoxCollider		collider;
	public GameObject		msgTarget;
	public string			fuctionName;
	public BoxCollider		touchBlockCollider;
	
	void OnEnable()
	{
		collider = this.gameObject.GetComponent<BoxCollider>();
	}
	
	void OnClick()
	{
		if(msgTarget != null)
		{	
			if(collider != null)
			{
				collider.enabled = false;
			}
			
			if(touchBlockCollider != null)
			{
				touchBlockCollider.enabled = true;
			}
			
			msgTarget.SendMessage(fuctionName);
		}
	}
}
