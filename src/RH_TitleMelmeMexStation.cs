/*
 * Drives the title station. Start waits on the main manager, then sets the main state to TITLE.
 * Update enables the start button once anim is playing and offers a quit popup on Escape.
 * StartGame plays the outro and loads FirstLoading.
 */
using UnityEngine;
using System.Collections;

public class RH_TitleMelmeMexStation : MonoBehaviour
{
	public BoxCollider startBtnCollider = null; 
    public Animator animator = null;
    public Animation anim = null;
    public GameObject outroObj = null;
    public UIButtonSound buttonSound;

    private bool isEnableStartBtn = false;
    private RHSMainManager mainMgr;
	
	IEnumerator Start () 
    {                
		
		if( mainMgr == null ) mainMgr = RHSMainManager.Instance;
		while( mainMgr.isInitialized == false )
      {
        yield return null;
      }
		
      mainMgr.mainState = MAIN_STATE.TITLE;
    }

    void Update()
    {
        // The flag makes this happen only once, and StartGame checks the same flag.
        if (isEnableStartBtn == false
            && anim.isPlaying == true)
        {
            isEnableStartBtn = true;
            startBtnCollider.enabled = true;
        }
        
        
        if (Input.GetKeyDown(KeyCode.Escape)
            && RHSMainManager.Instance.popupWindowMananger.IsEnableToProcessPopup == true)
        {
            Melmemex.UI.PopupWindowContentsInfo info = new Melmemex.UI.PopupWindowContentsInfo();
            info.type = Melmemex.UI.PopupWindowType.GameQuit;
            info.callBackFunc = OnExitWindowCLosed;
            RHSMainManager.Instance.popupWindowMananger.Enqueue(info, Melmemex.UI.PopupWindowQueueType.Immediatly);
        }
    }

    void OnExitWindowCLosed(Melmemex.UI.PopupWindowResult result)
    {
      if(result == Melmemex.UI.PopupWindowResult.Ok)
      {
        Application.Quit();
      }
    }

    void StartGame() 
    {
        if (isEnableStartBtn)
        {
			// Clearing the flag and collider first keeps a second tap from starting the outro
			// twice; the button sound component is removed in the same frame.
			isEnableStartBtn = false;
            startBtnCollider.enabled = false;
            DestroyImmediate(buttonSound);
            StartCoroutine(PlayOutroAnimation());
        }
    }

    IEnumerator PlayOutroAnimation()
    {
        outroObj.SetActive(true);
        animator.SetTrigger("Outro_Trigger");
        yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel("FirstLoading");
    }

}
