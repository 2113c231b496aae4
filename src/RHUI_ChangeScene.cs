/*
 * Steps the shared selected stage through STAGE_NAME.stages with wraparound and shows the selected
 * stage's name.
 */
using UnityEngine;

public class RHUI_ChangeScene : MonoBehaviour
{
  public UILabel stageLabel;
  
  private string stageName = string.Empty;
  /// <summary>
  /// Read when the component is constructed, so the manager instance must already exist then.
  /// </summary>
  private RHSMainManager mainMgr = RHSMainManager.Instance;
  void Start () 
  {
    Redraw();
  }

  void IncreaseSelection()
  {
    // With three stages, Next from index 2 returns to 0, and Previous from 0 goes to 2.
    if ( mainMgr.selectedStage + 1 < STAGE_NAME.stages.Length )
    {
      mainMgr.selectedStage++;
    }
    else
    {
      mainMgr.selectedStage = 0;
    }
    Redraw();
  }
  void DecreaseSelection()
  {
    if ( mainMgr.selectedStage> 0 )
    {
      mainMgr.selectedStage--;
    }
    else
    {
      mainMgr.selectedStage = STAGE_NAME.stages.Length-1;
    }
    Redraw();
  }
  void Redraw()
  {
    stageLabel.text = STAGE_NAME.stages[mainMgr.selectedStage];
  }
 
  public void OnNextButton()
  {
    IncreaseSelection();
  }
  
  public void OnPreButton()
  {
    DecreaseSelection();
  }
}
