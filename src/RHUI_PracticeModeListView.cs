/*
 * Builds a scrolling practice-mode song list under an NGUI grid and scrolls it to a given song.
 * For each of four channels and three episodes that has tracks, it appends two spacer cells, the
 * second carrying a title, and then one cell per track. Every cell is named "item" plus a running
 * index from 100, and the resulting cell count is kept for the scroll math. On enable the list
 * jumps to the cell for the song id held by the entrance popup handler, so the list must already
 * contain that cell.
 */
using UnityEngine;

public class RHUI_PracticeModeListView : MonoBehaviour
{
    /// <summary>
    /// Number of spacer cells placed before each channel/episode block; the title goes in the
    /// second one.
    /// </summary>
    private const int EMPTY_CELL_CNT = 2;
    /// <summary>
    /// First cell index: names start at item100, and subtracting this value gives a cell's
    /// zero-based position.
    /// </summary>
    private const int CELL_NAME_START_INDEX = 100;
    public UIDraggablePanel daggablePanel;
    public UIGrid uiGrid;

    public GameObject prefabEmptyCell;
    public GameObject prefabTitleCell;
    public GameObject prefabMusicCell;

    int totalCellCnt;
    /// <summary>
    /// Running index shared by all cell builders; each new cell takes the current value and then
    /// increments it.
    /// </summary>
    private int nameIndex = CELL_NAME_START_INDEX;

    void OnEnable()
    {
        // Nothing is scrolled when no song id is set.
        if (RHUI_EntrancePopHandler.practiceModeMusicID == string.Empty) return;
        MoveToCenterScrollView(RHUI_EntrancePopHandler.practiceModeMusicID);
    }

    /// <summary>
    /// CreatePracticeModeListView
    /// </summary>
    public void CreatePracticeModeListView()
    {
        // Channels and episodes are zero-based in these loops, while GetTrackList takes one-based
        // numbers.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                System.Collections.Generic.List<TrackPlayListInfo> listMusic = RHSMainManager.Instance.GetTrackList(i + 1, j + 1);
                // A block with no tracks adds no cells at all, not even spacers.
                if (listMusic.Count != 0)
                {
                    CreateTitleNameCell(i, j);
                    CreateMusicCell(i, j);
                }
            }
        }
        // NGUI sorts grid children by name. Every name is "item" plus a three-digit index, so
        // alphabetical order matches creation order while the index stays below 1000.
        uiGrid.sorted = true;
        uiGrid.enabled = true;
        // Example: two non-empty blocks with 3 and 5 tracks create 2+3+2+5 = 12 cells, item100 to
        // item111, so totalCellCnt is 12.
        totalCellCnt = nameIndex - CELL_NAME_START_INDEX;
    }

    /// <summary>
    /// CreateTitleNameCell
    /// </summary>
    private void CreateTitleNameCell(int curChannel, int curEP)
    {
        for (int i = 0; i < EMPTY_CELL_CNT; i++)
        {
            string cellName = GetCurrentCellName(nameIndex);

            GameObject emptyCellObj = CreateCellWithComponent(uiGrid.gameObject, prefabEmptyCell, cellName, daggablePanel);
            // Spacers also get the title checker, tagged with the zero-based channel.
            AddListViewTitleNameInfoComponent(emptyCellObj, curChannel);

            // Only the second spacer (i == 1) gets the nested title cell, which receives the
            // zero-based channel and episode.
            if (IsSecond(i))
            {
                GameObject titleCell = CreateCell(emptyCellObj, prefabTitleCell);
                RHUI_CellTitleInfo cellTitle = titleCell.GetComponent<RHUI_CellTitleInfo>();
                cellTitle.SetCellTitleInfo(UI_SCENE_STATE.TrackPlay, curChannel, curEP);
            }
            ++nameIndex;
        }
    }

    /// <summary>
    /// CreateMusicCell
    /// </summary>
    private void CreateMusicCell(int curChannel, int curEP)
    {
        // The list is fetched again with the same one-based numbers the caller used.
        System.Collections.Generic.List<TrackPlayListInfo> listMusic = RHSMainManager.Instance.GetTrackList(curChannel + 1, curEP + 1);
        for (int k = 0; k < listMusic.Count; k++) // 음악을 붙임
        {
            string cellName = GetCurrentCellName(nameIndex);

            GameObject musicCell = CreateCellWithComponent(uiGrid.gameObject, prefabMusicCell, cellName, daggablePanel);
            RHUI_CellInfo cellInfo = musicCell.GetComponent<RHUI_CellInfo>();
            TrackPlayListInfo music = listMusic[k];
            // Unlike the title cell, the music cell receives the one-based episode number.
            cellInfo.SetCellInfo(music.title, music.achievement, music.songID, curEP + 1);



            AddListViewTitleNameInfoComponent(musicCell, curChannel);

            ++nameIndex;
        }
    }

    /// <summary>
    /// MoveToCenterScrollView
    /// </summary>
    private void MoveToCenterScrollView(string musicID)
    {
        // Precondition: a cell with this music id must exist. FindCell returns null otherwise, and
        // the next line throws.
        GameObject findedObj = FindCell(musicID);
        Transform findedTransform = findedObj.transform;
        UIPanel panel = daggablePanel.GetComponent<UIPanel>();

        float cellHeight = uiGrid.cellHeight;
        int cellMaxCountOfOnePage = 4;
        // Relies on the "item<number>" naming: item105 yields 105, and subtracting 100 gives
        // position 5.
        string cellName = findedTransform.name.Substring("item".Length);
        int cellNumber = int.Parse(cellName);
        cellNumber -= CELL_NAME_START_INDEX;

        // Cells stack downward, so position n lies at -n cell heights.
        float targetY = cellHeight * cellNumber * -1;
        // Positions 0 to 3 fit on the first page, so the panel snaps to the top. With height 100,
        // position 2 gives -200, which is above -400.
        if (targetY > -1 * cellHeight * cellMaxCountOfOnePage)
        {
            float moveY = 0f;
            panel.clipRange = new Vector4(panel.clipRange.x, moveY, panel.clipRange.z, panel.clipRange.w);
            daggablePanel.transform.localPosition = new Vector3(daggablePanel.transform.localPosition.x, moveY, daggablePanel.transform.localPosition.z);
        }
        else if (targetY - (cellHeight * cellMaxCountOfOnePage) < -1 * cellHeight * totalCellCnt)
        {
            // Reached when the cell lies within four cells of the end. With height 100 and 20
            // cells, position 18 gives -1800 - 400 = -2200, which is below -2000, so moveY is 100
            // * (20 - 8) = 1200.
            float moveY = cellHeight * (totalCellCnt - cellMaxCountOfOnePage * 2);
            // The clip offset and the panel position move by opposite amounts, which keeps the
            // clip window over the content the panel shift brings into view.
            panel.clipRange = new Vector4(panel.clipRange.x, -1 * moveY, panel.clipRange.z, panel.clipRange.w);
            daggablePanel.transform.localPosition = new Vector3(daggablePanel.transform.localPosition.x, moveY, daggablePanel.transform.localPosition.z);
        }
        else
        {
            // Otherwise the target is raised by four cells so the cell sits below the top.
            // Position 10 gives -1000 + 400 = -600, so the clip y is -600 and the panel y is 600.
            targetY += cellHeight * cellMaxCountOfOnePage;
            panel.clipRange = new Vector4(panel.clipRange.x, targetY, panel.clipRange.z, panel.clipRange.w);
            daggablePanel.transform.localPosition = new Vector3(daggablePanel.transform.localPosition.x, -targetY, daggablePanel.transform.localPosition.z);
        }
    }

    /// <summary>
    /// FindCell with musicID
    /// </summary>
    private GameObject FindCell(string musicID)
    {
        GameObject ret = null;
        // Includes inactive children and returns the first match in hierarchy order, or null.
        RHUI_CellMessage[] cells = uiGrid.GetComponentsInChildren<RHUI_CellMessage>(true);
        foreach (RHUI_CellMessage cellMessage in cells)
        {
            if (cellMessage.musicID == musicID)
            {
                ret = cellMessage.gameObject;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Create Cell GameObject
    /// </summary>
    private GameObject CreateCell(GameObject parentObj, GameObject sourceObj)
    {
        GameObject retObj = (GameObject)MonoBehaviour.Instantiate(sourceObj);
        // Assigning transform.parent keeps the world transform, so scale and local position are
        // reset to place the cell at the parent's origin at unit scale.
        retObj.transform.parent = parentObj.transform;
        retObj.transform.localScale = new Vector3(1f, 1f, 1f);
        retObj.transform.localPosition = new Vector3(0f, 0f, 0f);

        return retObj;
    }

    /// <summary>
    /// Create Cell with name
    /// </summary>
    private GameObject CreateCellWithName(GameObject parentObj, GameObject sourceObj, string name)
    {
        GameObject retObj = CreateCell(parentObj, sourceObj);
        retObj.name = name;

        return retObj;
    }

    /// <summary>
    /// Create Cell Component
    /// </summary>
    private GameObject CreateCellWithComponent(GameObject parentObj, GameObject sourceObj, string name, UIDraggablePanel targetPanel)
    {
        GameObject retObj = CreateCellWithName(parentObj, sourceObj, name);
        // The drag contents component forwards drags on the cell to the draggable panel, so
        // dragging a cell scrolls the list.
        UIDragPanelContents comp = retObj.AddComponent<UIDragPanelContents>();
        comp.draggablePanel = targetPanel;

        return retObj;
    }

    /// <summary>
    /// Add ListView TitleNameInfo Component
    /// </summary>
    private void AddListViewTitleNameInfoComponent(GameObject targetObj, int curChannel)
    {
        RHUI_ScrollViewTitleNameChecker titleNameChecker = targetObj.AddComponent<RHUI_ScrollViewTitleNameChecker>();
        // Casts the zero-based loop index straight to the character enum.
        titleNameChecker.channel = (USER_SELCTED_CHARCTER)curChannel;
    }

    /// <summary>
    /// Create Cell Name
    /// </summary>
    private string GetCurrentCellName(int nameIndex)
    {
        return "item" + nameIndex.ToString();
    }

    /// <summary>
    /// check the value is second 
    /// </summary>
    private bool IsSecond(int value)
    {
        // True only for exactly 1.
        return (value == 1) ? true : false;
    }
}
