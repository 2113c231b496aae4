/*
 * Builds the practice list once in Awake. On each enable it waits frame by frame until the UI
 * manager is loaded, then copies the selected track-play character into the shared practice
 * selection.
 */
using UnityEngine;
using System.Collections;

public class RHUI_PracticeModeManager : MonoBehaviour
{
    public RHUI_PracticeModeListView listView;

    void Awake()
    {
        listView.CreatePracticeModeListView();
    }
	
	void OnEnable()
    {
       StartCoroutine(EnableLoad());
    }
	
	IEnumerator EnableLoad() {
		while(!RHSMainManager.Instance.uiManagerLoaded) {
			yield return null;	
		}
		RHUI_PracticeCharacterSelectInfo.CurCharacter = RHUI_UIData.Instance.trackPlaySelectedCharacter;
	}
}
