/*
 * When the scene starts, builds a row of icons for the items used in the current stage. Start
 * walks the used-item list in order and passes each known item type, with its list position, to
 * AddItemIcon. AddItemIcon clones the matching prefab under this object and records the clone by
 * item type.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHUI_ShowItem : MonoBehaviour {
  public GameObject recovery;
  public GameObject comboDefence;
  public GameObject comboStart;
  public GameObject feverCombo;
  public GameObject feverUp;
  public GameObject feverStart;
  public AnimationClip activeAni;
  public AnimationClip inActiveAni;
  public Dictionary<ITEM, GameObject> showingObjs = new Dictionary<ITEM, GameObject>();  

  public Vector3 iconSize = new Vector3(1f, 1f, 1f);
  public float widthSize = 8f;
	// Use this for initialization
	void Start () 
    {
      RHSMainManager maincore = RHSMainManager.Instance;
      int count = 0;
      foreach (RHItemInfo item in maincore.stageStatus.usedItem)
      {
        switch (item.itemEnum)
        {
          case ITEM.RECOVERY:
          AddItemIcon(recovery, count, ITEM.RECOVERY);
          break;
          case ITEM.COMBO_DEFENCE:
          AddItemIcon(comboDefence, count, ITEM.COMBO_DEFENCE);
          break;
          case ITEM.COMBO_START:
          AddItemIcon(comboStart, count, ITEM.COMBO_START);
          break;
          case ITEM.FEVER_COMBO:
          AddItemIcon(feverCombo, count, ITEM.FEVER_COMBO);
          break;
          case ITEM.FEVER_UP:
          AddItemIcon(feverUp, count, ITEM.FEVER_UP);
          break;
          case ITEM.FEVER_START:
          AddItemIcon(feverStart, count, ITEM.FEVER_START);
          break;
        }
        // The position counter advances for every used item, even one with no matching case, so an
        // unknown item leaves an empty slot in the row.
        count++;
      }
	}
  
  bool AddItemIcon(GameObject iconPrefab, int count, ITEM item)
  {
    if(iconPrefab == null)
    {
      Debug.Log("There is no icon for item in game. message from RHUI_ShowItem");
      return false;
    }
    Vector3 iconLocalPos = new Vector3(0, 0, 0);
    // Icons run left to right: with widthSize 8, the third used item (count 2) lands at x = 16.
    iconLocalPos.x += count * widthSize;
    GameObject addedIconObj = GameObject.Instantiate(iconPrefab) as GameObject;
    addedIconObj.transform.parent = this.gameObject.transform;
    addedIconObj.transform.localScale = this.iconSize;
    addedIconObj.transform.localPosition = iconLocalPos;
    // Dictionary.Add throws if the same item type was used twice.
    showingObjs.Add(item, addedIconObj);
    return true;
  }
  
  
}
