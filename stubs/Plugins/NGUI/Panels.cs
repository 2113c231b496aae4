// Stand-in for NGUI 2.x layout holders (UIPanel, UIDraggablePanel, UIDragPanelContents, UIGrid, UIAnchor, UICamera): plain data; UIGrid lays out its children.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}

public class UIAnchor : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
    // No text input exists here, so nothing ever has the input focus.
    public static bool inputHasFocus = false;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;
    public bool sorted = false;
    public bool hideInactive = true;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    // Places the direct children cell by cell (by name when sorted), keeping each child's z.
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in GetComponentsInChildren<Transform>(true))
        {
            if (t.parent == transform && (!hideInactive || t.gameObject.activeInHierarchy))
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }

        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
