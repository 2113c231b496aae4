/*
 * When enabled, moves this sprite onto one of several placed transforms chosen by the current
 * episode. It copies that transform's local position, rotation and scale and, if the transform has
 * a UISprite, its sprite name.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_SetActiveEpisodeNumberFromChannelName : MonoBehaviour
{
    private UISprite epNumber;
    public List<Transform> transformList;
	// Use this for initialization


	void OnEnable ()
	{
        epNumber = gameObject.GetComponent<UISprite>();

        if (epNumber != null) {
            SetEpisodeNumberFromChannelName();
        } else {
            Debug.Log("ERROR!!!! UISprite is NULL!");
        }
	}

    private void SetEpisodeNumberFromChannelName()
    {
        EPISODE_STATE currentEpisode = RHUI_Episode.curEpState;
        // The episode's enum value is the list index, so the list needs an entry for every episode
        // value. Episode value 2 uses the third transform, and a shorter list throws
        // ArgumentOutOfRangeException.
        Transform targetTransfom = transformList[(int)currentEpisode];

        gameObject.transform.localPosition =new Vector3(targetTransfom.localPosition.x,
                                                        targetTransfom.localPosition.y,
                                                        targetTransfom.localPosition.z);
        
        gameObject.transform.localEulerAngles = new Vector3(targetTransfom.localEulerAngles.x,
                                                            targetTransfom.localEulerAngles.y,
                                                            targetTransfom.localEulerAngles.z);
        
        gameObject.transform.localScale = new Vector3(targetTransfom.localScale.x,
                                                            targetTransfom.localScale.y,
                                                            targetTransfom.localScale.z);


        UISprite target = targetTransfom.gameObject.GetComponent<UISprite>();

        // If the target has no UISprite, this sprite keeps the name it already had.
        if (target != null)
        {
            epNumber.spriteName = target.spriteName;
        }

    }
}
