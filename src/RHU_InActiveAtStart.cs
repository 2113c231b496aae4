/*
 * Sets its own object's active state to stateAtStart when Start runs. With false, the object
 * deactivates itself.
 */
using UnityEngine;

[AddComponentMenu("Melmemex/Utility/Inactive At Start")]
public class RHU_InActiveAtStart : MonoBehaviour {
	
	public enum ACTIVE_START_SELECTION
	{
		Awake,
		Start
	}
	
	public bool stateAtStart;
	
	void	Start () {
		gameObject.SetActive(stateAtStart);
	}
}
