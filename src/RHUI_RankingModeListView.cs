/*
 * Builds the ranking list inside a draggable panel, with one cell per entry of the loaded
 * top-player list and two prefabs alternating by rank. An extra rank-0 user row is added when the
 * user is missing from the list or the leaderboard has not loaded. After the cells exist, the
 * panel and its clip range are shifted toward the user's row, then the grid is sorted and enabled.
 * The _EDITOR variants do the same with MAX_RANKING_CNT cells and TEMP_USER_RANK in place of the
 * service data.
 */
using UnityEngine;

public class RHUI_RankingModeListView : MonoBehaviour {

	/// <summary>
	/// Suffix for cell names. Each cell is named from the current value, and the loops advance it
	/// afterwards, so ranks 1..15 become Rank101..Rank115 and a following user row gets Rank116,
	/// which keeps name order equal to creation order.
	/// </summary>
	private int nameIndex = 101;
	
	public UIDraggablePanel daggablePanel;
	public UIGrid uiGrid;
	
	public GameObject prefabRankGoldCell ;
	public GameObject prefabRankWhiteCell ;

	
	/// <summary>
	/// Cell count for the editor path; the live path uses the service list count instead.
	/// </summary>
	const int MAX_RANKING_CNT = 15;

	
	/// <summary>
	/// User rank read by the editor path; 0 adds the extra user row and scrolls to the end.
	/// </summary>
	public static int TEMP_USER_RANK = 0;
	
	public void CreateRankingModeListView()
	{
		RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
		if(socialService.googlePlayGameService.isGPGSListLoadSuccess == true)
		{			
			
			int topListCount = 0;
			if(socialService.googlePlayGameService.topPlayerLocalList != null)
			{
				topListCount = socialService.googlePlayGameService.topPlayerLocalList.Count;		
			}
			
			
			if(topListCount != 0)
			{
				// i runs 1..count, so it serves both as the 1-based rank and as the parity
				// choosing gold for even ranks and white for odd ranks.
				for(int i=1; i<=topListCount; ++i)
				{
					GameObject targetCell;
					if(IsEvenNumber(i) == true)
					{
						targetCell = prefabRankGoldCell;
					}
					else 
					{
						targetCell = prefabRankWhiteCell;
					}
					
					CreateRankingCell(targetCell, i);
					nameIndex++;
				}
			}	
			
			
			// 사용자가 Top15 리스트에 들지 못했을 경우 동적으로 셀을 생성해 준다. 
			bool isContain = socialService.googlePlayGameService.IsUserInRankList();
			if(isContain == false)
			{
				GameObject targetCell = prefabRankWhiteCell;
				// Rank 0 makes the cell load the user's own entry and highlight it; its name sorts
				// after every ranked cell.
				CreateRankingCell(targetCell, 0);
			}
			
			MoveToCenterListlView(socialService.googlePlayGameService.getUserRank());
			
		}
		else
		{
			// Without leaderboard data only the user's row is built, and that cell falls back to
			// the local best score.
			GameObject targetCell = prefabRankWhiteCell;
			CreateRankingCell(targetCell, 0);			
			
		}
		
		
		// Sorting and enabling the grid happen only after every cell is parented to it.
		uiGrid.sorted = true;
		uiGrid.enabled = true;

	}
	
	public void CreateRankingModeListView_EDITOR()
	{
		
		int topListCount = MAX_RANKING_CNT;
		if( topListCount != 0 )
		{
				
			for(int i=1; i<=topListCount; ++i)
			{
				GameObject targetCell;
				if(IsEvenNumber(i) == true)
				{
					targetCell = prefabRankGoldCell;
				}
				else 
				{
					targetCell = prefabRankWhiteCell;
				}
				
				CreateRankingCell(targetCell, i);
				nameIndex++;
			}
		}	

		if(TEMP_USER_RANK == 0)
		{
			GameObject targetCell = prefabRankWhiteCell;
			CreateRankingCell(targetCell, TEMP_USER_RANK);
		}
		
		MoveToCenterListlView_EDITOR(TEMP_USER_RANK);
		
		uiGrid.sorted = true;
		uiGrid.enabled = true;

	}
	
	// 내 순위를 기준으로 전체 리스트 뷰의 뷰잉 위치를 조정한다.
	void MoveToCenterListlView(int rank)
	{
		// Scrolls the list so the user's row comes into view, based on the user's rank.
		RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
		
		int topListCount = 0;
		if(socialService.googlePlayGameService.topPlayerLocalList != null)
		{
			topListCount = socialService.googlePlayGameService.topPlayerLocalList.Count;		
		}
		
		UIPanel panel = this.daggablePanel.gameObject.GetComponent<UIPanel>();
		float cellHeight = uiGrid.cellHeight;
		
		float movePosition = 0;
		float offsetPos = 0;
		
		// Four or fewer entries, or ranks 1 and 2, need no scroll. Otherwise the shift is
		// cellHeight times rank, capped at count-2 rows, or count-1 rows for rank 0 because the
		// user row comes after the list. With 15 entries and cellHeight 100: rank 7 shifts 700,
		// rank 14 shifts 1300 and rank 0 shifts 1400.
		if(topListCount <= 4)
		{
			return;
		}
		else if(topListCount > 4 && rank <= 2 && rank != 0)
		{
			return;
		}
		else 
		{
			if((topListCount-2) <= rank )
			{		
				movePosition = cellHeight * (topListCount-2);
				
			}
			else if(rank == 0)	// 내 순위가 16 위 이하일 때
			{
				movePosition = cellHeight * (topListCount-1);
			}
			else
			{	
				movePosition =  cellHeight * rank;
			}
		}
		
		// The panel position rises by the shift minus two cell heights, and the clip y falls by
		// the same amount, so the clipped window stays put while the content moves. For example, a
		// shift of 700 with cellHeight 100 gives +500 to the position and -500 to the clip y.
		float localPosY = ((this.daggablePanel.transform.localPosition.y) + movePosition) - cellHeight;
		localPosY = localPosY - (cellHeight + offsetPos);
		
		
		float clipRangeY = panel.clipRange.y - movePosition + cellHeight; 		
		clipRangeY = clipRangeY + ((cellHeight) + offsetPos);			
		
		Vector4 vec4;
		vec4 = new Vector4(
			panel.clipRange.x,
			clipRangeY,
			panel.clipRange.z,
			panel.clipRange.w); 

		Vector3 vec3;
		vec3 = new Vector3(
			this.daggablePanel.transform.localPosition.x,
			localPosY,
			this.daggablePanel.transform.localPosition.z);
		
		panel.clipRange = vec4;
		this.daggablePanel.transform.localPosition = vec3;		
	}
	
	
	// 테스트용 위치 조정
	void MoveToCenterListlView_EDITOR(int rank)
	{
		// Same rule as MoveToCenterListlView with a fixed list of 15 and no small-list check:
		// ranks 1 and 2 stay put, 13 and above shift 13 rows, and rank 0 shifts 14 rows.
		UIPanel panel = this.daggablePanel.gameObject.GetComponent<UIPanel>();
		float cellHeight = uiGrid.cellHeight;
		
		float movePosition = 0;
		float offsetPos = 0;
		
		if(rank <= 2 && rank != 0)
		{
			return;
		}
		else 
		{
			if(13 <= rank )
			{		
				movePosition = cellHeight * 13;
				
			}
			else if(rank == 0)	// 내 순위가 16 위 이하일 때
			{
				movePosition = cellHeight * 14;
			}
			else
			{	
				movePosition =  cellHeight * rank;
			}
		}
		
		float clipRangeY = panel.clipRange.y - movePosition + cellHeight; 		
		clipRangeY = clipRangeY + (cellHeight);			
		
		float localPosY = ((this.daggablePanel.transform.localPosition.y) + movePosition) - cellHeight;
		localPosY = localPosY - (cellHeight + offsetPos);
		
		
		
		Vector4 vec4;
		vec4 = new Vector4(
			panel.clipRange.x,
			clipRangeY,
			panel.clipRange.z,
			panel.clipRange.w); 

		Vector3 vec3;
		vec3 = new Vector3(
			this.daggablePanel.transform.localPosition.x,
			localPosY,
			this.daggablePanel.transform.localPosition.z);
		
		panel.clipRange = vec4;
		this.daggablePanel.transform.localPosition = vec3;		
	}
	
	
	/// <summary>
	/// Instantiates a cell under the grid at unit scale and z -12, names it from nameIndex without
	/// advancing it, and attaches drag handling for the panel. It sets the rank before the cell's
	/// Start runs and highlights the cell when the rank matches the service's user rank or is 0.
	/// </summary>
	GameObject CreateRankingCell(GameObject targetCell, int rank)
	{
		string currentCellName = GetCurrentCellName(nameIndex);
		
		GameObject cell = (GameObject)Instantiate(targetCell);
		cell.transform.parent = uiGrid.transform;
		cell.transform.localScale = new Vector3(1f, 1f, 1f);
		cell.transform.localPosition = new Vector3(0f, 0f, -12f);
		cell.name = currentCellName;
		
		// Draggables require colliders and a UIDraggablePanelContents script on them to function
		UIDragPanelContents dragComp = cell.AddComponent<UIDragPanelContents>();
		dragComp.draggablePanel = daggablePanel;
		
		// Ranking Information 설정 
		RHUI_CellRanking rankingInfo = cell.GetComponent<RHUI_CellRanking>();
		rankingInfo.CurRanking = rank;
		
		// User Highlight
		RH_SocialGameService socialService = RHSMainManager.Instance.maincoreHelper.GetHelperComponent<RH_SocialGameService>();
		int userRank = socialService.googlePlayGameService.getUserRank();
		if(userRank == rank || rank == 0)
		{
			rankingInfo.SetCellHighlight(true);
		}

		
		
		
		return cell;
		
	}
	
	
	/// <summary>
	/// Scans the grid's children, inactive ones included, and returns the first cell with the given
	/// rank, or null when none match.
	/// </summary>
	GameObject FindCell(int rank)
	{
		GameObject cell = null;
		
		RHUI_CellRanking[] createdCellList = uiGrid.GetComponentsInChildren<RHUI_CellRanking>(true);
		foreach(var info in createdCellList)
		{
			if(info.CurRanking == rank)
			{
				cell = info.gameObject;
				break;
			}
		}
		
		
		return cell;
	}
	
	
	bool IsEvenNumber(int num)
	{
		if(num % 2 == 0)
		{
			return true;
		}
		
		return false;
	}

	string GetCurrentCellName(int nameIndex)
	{
		return "Rank" + nameIndex.ToString() ;
	}
}
