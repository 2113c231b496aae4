/*
 * Turns raw touches into at most one play-area tap and one item tap per call. GetInput raycasts
 * each new touch, sorts it by collider tag into slot 0 or slot 1, and ignores taps on objects
 * tagged Pause. A slot stays latched to its finger until that finger ends or is canceled, so
 * holding a finger or adding fingers produces no repeats.
 */
using UnityEngine;
public class RHInput : MonoBehaviour {
	private bool isDownMouseButton;
	private bool isDownAKey;
	private bool isDownSpaceKey;

	private NOTE_TYPE[] lastResult = new NOTE_TYPE[2];

	private bool[] isDownFinger = new bool[5];

	public struct touchResult {
		public NOTE_TYPE touchType;
		public int fingerID;
	}

	private touchResult[] lastTouchResult = new touchResult[2];
	public NOTE_TYPE[] GetInput() {
		NOTE_TYPE[] result = new NOTE_TYPE[2];
		int touchCount = Input.touchCount;
		if(touchCount > 0) {
			foreach(Touch touch in Input.touches) {

				switch(touch.phase){
				case TouchPhase.Began:
					string tag = GetTouchHit(touch);
					if(tag == "GameItem")
					{
						// Only a Began touch reports a tap, and only when the slot is free and
						// this finger is not already in use, so one press yields one ITEM.
						if(lastTouchResult[1].touchType == NOTE_TYPE.NONE && !isDownFinger[touch.fingerId]) {
							result[1] = NOTE_TYPE.ITEM;
							lastTouchResult[1].touchType = NOTE_TYPE.ITEM;
							lastTouchResult[1].fingerID = touch.fingerId;
							isDownFinger[touch.fingerId] = true;
						}
					} else if(tag != "Pause") {
						if(lastTouchResult[0].touchType == NOTE_TYPE.NONE && !isDownFinger[touch.fingerId]) {
							result[0] = NOTE_TYPE.TOUCH;
							lastTouchResult[0].touchType = NOTE_TYPE.TOUCH;
							lastTouchResult[0].fingerID = touch.fingerId;
							isDownFinger[touch.fingerId] = true;
						}
					}
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					if(lastTouchResult[0].fingerID == touch.fingerId) {
						result[0] = NOTE_TYPE.NONE;
						lastTouchResult[0].fingerID = 0;
						lastTouchResult[0].touchType = NOTE_TYPE.NONE;
						isDownFinger[touch.fingerId] = false;
					}
					if(lastTouchResult[1].fingerID == touch.fingerId) {
						result[1] = NOTE_TYPE.NONE;
						lastTouchResult[1].fingerID = 0;
						lastTouchResult[1].touchType = NOTE_TYPE.NONE;
						isDownFinger[touch.fingerId] = false;
					}
					break;
				}
			}
		}
		return result;
	}

	bool IsItemTouch(Touch touch) {
		Ray ray = Camera.main.ScreenPointToRay(touch.position);
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(ray, out hit)) {
			if(hit.collider.tag == "GameItem") {
				return true;
			}
		}
		return false;
	}
	
	string GetTouchHit(Touch touch) {
		Ray ray = Camera.main.ScreenPointToRay(touch.position);
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(ray, out hit)) {
			return hit.collider.tag;
		}
		// When the ray hits nothing, the empty string falls through to the play-area branch in
		// GetInput.
		return string.Empty;		
	}
}
