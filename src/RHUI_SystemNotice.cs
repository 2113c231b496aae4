/*
 * Escape or OnPause opens the notice window with its tween and a grey backdrop. OnClose reverses
 * the tween, then hides the backdrop after 0.2 s and the window after 0.5 s.
 */
using UnityEngine;

public class RHUI_SystemNotice : MonoBehaviour
{
  public GameObject noticeWindow;
  public UITweener tweener;
  public GameObject greyBack;
  
  void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      OnPause();
    }
  }
  
  public void OnPause()
  {
    StopAllCoroutines();
    noticeWindow.SetActive(true);
    tweener.Play(true);
    greyBack.SetActive(true);
  }

  void OnClose()
  {
    tweener.Play(false);
    
    StartCoroutine(DisableAfter(noticeWindow, false, 0.5f));
    StartCoroutine(DisableAfter(greyBack, false, 0.2f));
  }

  void OnQuitApp()
  {
    Application.Quit();
  }
  
  System.Collections.IEnumerator DisableAfter(GameObject target, bool visible, float delay)
  {
    yield return new WaitForSeconds(delay);
    target.SetActive(visible);
  }
}
