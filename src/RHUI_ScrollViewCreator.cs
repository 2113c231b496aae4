/*
 * Static helpers for filling a scroll view. They clone a source object under a parent at unit
 * scale and the parent's origin, and can rename it, attach a UIDragPanelContents bound to a
 * UIDraggablePanel, or tag it with a channel checker. The create helpers chain:
 * CreateCellWithComponent calls CreateCellWithName, which calls CreateCell.
 */
using UnityEngine;

public class RHUI_ScrollViewCreator : MonoBehaviour
{
    public RHUI_ScrollViewCreator() {}

    public static GameObject CreateCell(GameObject parentObj,  GameObject sourceObj)
    {
        GameObject CreatedCell = (GameObject)Instantiate( sourceObj );
        // Setting the parent keeps the world transform, so scale and local position are reset
        // afterwards to sit exactly at the parent's origin.
        CreatedCell.transform.parent = parentObj.transform;
        CreatedCell.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        CreatedCell.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

        return CreatedCell;
    }

    public static GameObject CreateCellWithName(GameObject parentObj,  GameObject sourceObj, string name)
    {
        GameObject CreatedCell = CreateCell( parentObj, sourceObj);
        CreatedCell.name = name;

        return CreatedCell;
    }


    public static GameObject CreateCellWithComponent(GameObject parentObj,  GameObject sourceObj, string name,
                                                     UIDraggablePanel targetPanel)
    {
        GameObject CreatedCell = CreateCellWithName( parentObj, sourceObj, name );
        AddDragPanelComponent( CreatedCell, targetPanel );

        return CreatedCell;
    }

    public static void AddDragPanelComponent( GameObject targetObj, UIDraggablePanel targetPanel)
    {
        UIDragPanelContents draggableComponent = targetObj.AddComponent<UIDragPanelContents>();
        draggableComponent.draggablePanel = targetPanel;
    }

    public static void AddNameCheckerComponent( GameObject targetObj, int curChannel )
    {
        RHUI_ScrollViewTitleNameChecker nameChecker = targetObj.AddComponent<RHUI_ScrollViewTitleNameChecker>();
        // The int is cast straight to the enum, and RHUI_ScrollViewTitleNameChange later uses the
        // value as a list index, so it must fall within those lists.
        nameChecker.channel = (USER_SELCTED_CHARCTER)curChannel;
    }

}
