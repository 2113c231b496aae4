/*
 * Lets one configured collector watch other GameObjects and notify receivers when any of them is
 * enabled. In Awake, the configured instance attaches a hidden observer copy of itself to each
 * watched target. That observer's OnEnable then sends eventMessage to every receiver, either all
 * in one frame or one receiver per frame. Observers share the configured instance's receiver list
 * object, so changes to that list reach all of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Melmemex.UI
{
	[AddComponentMenu("Melmemex/UI/OnEnable Event Collector")]
	public class RH_CP_OnEnableEventCollector : MonoBehaviour
	{
		public bool		behaveAsObserver;
		public bool		useCoroutineWhenReport;
		public bool		useBroadcastMessage;
		public bool		makeErrorWhenNoSendMessageReciever;
		
		public SendMessageOptions	sendMessageOption;

		public List<GameObject>		observingTargetList = new List<GameObject>();
		public List<GameObject>		recieverList = new List<GameObject>();

		public string				eventMessage = "OnTargetEanbled";


		void Awake ()
		{
			if(behaveAsObserver)
				return;

			foreach(GameObject target in observingTargetList)
			{
				// Targets that already have a collector are skipped, so their settings are left as
				// they are.
				if(target.GetComponent<RH_CP_OnEnableEventCollector>() == null)
				{
					RH_CP_OnEnableEventCollector collector = target.AddComponent<RH_CP_OnEnableEventCollector>();
					// These fields are set after AddComponent returns, so the Awake and OnEnable
					// that Unity runs inside AddComponent on an active target still see
					// behaveAsObserver false and do nothing; reporting starts at the target's next
					// enable.
					collector.behaveAsObserver = true;
					// Assigns the same list reference, not a copy.
					collector.recieverList = this.recieverList;
					collector.eventMessage = this.eventMessage;
					collector.useBroadcastMessage = this.useBroadcastMessage;
					collector.useCoroutineWhenReport = this.useCoroutineWhenReport;
					collector.sendMessageOption = this.sendMessageOption;
					// Keeps the added component out of saved scenes and read-only in the
					// inspector.
					collector.hideFlags = HideFlags.DontSave | HideFlags.NotEditable;
				}
			}
		}

		void OnEnable ()
		{
			if(recieverList.Count > 0 && behaveAsObserver)
			{
				if(useCoroutineWhenReport)
				{
					StartCoroutine(CoReport());
				}
				else
				{
					Report ();
				}
			}
		}

		void Report()
		{
			foreach(GameObject reciever in recieverList)
			{
				if(useBroadcastMessage)
					reciever.BroadcastMessage(eventMessage, sendMessageOption);
				else
					reciever.SendMessage(eventMessage, sendMessageOption);
			}
		}

		IEnumerator CoReport()
		{
			foreach(GameObject reciever in recieverList)
			{
				if(useBroadcastMessage)
					reciever.BroadcastMessage(eventMessage, sendMessageOption);
				else
					reciever.SendMessage(eventMessage, sendMessageOption);

				// Waits one frame between receivers, so with three receivers the last one gets the
				// message two frames after the first.
				yield return null;
			}
		}
	}
}
