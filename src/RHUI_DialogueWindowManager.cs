/*
 * Runs a dialogue sequence. ActiveDialogueWindow hides each portrait, one per frame, and looks up
 * the line list for a key built from channel, episode, stage and draw order. It then shows the
 * main character and the first line, and opens the window and skip button. Each NextStepDialogue
 * call either completes the typed text or moves to the next line. After the last line it resets
 * the index, hides the UI and sets the game manager's dialogueFinished flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public struct DialogueInfo
{
	public int characterIndex;
	public string speakerName;
	public string dialogue;
	
	public DialogueInfo(int index, string speakerName, string dialogue)
	{
		this.characterIndex = index;
		this.speakerName = speakerName;
		this.dialogue = dialogue;
	}
}

[System.Serializable]
public class PortraitInfo
{
	public DIALOGUE_CHARACTER_INDEX	characterIndex;
	public GameObject				portraitObject;
}

public class RHUI_DialogueWindowManager : MonoBehaviour 
{
	/// <summary>
	/// Digit weights for CombineIndex: channel 2, episode 3, stage 4, draw order 1 gives 2000 + 300
	/// + 40 + 1 = 2341; keys stay distinct only while episode, stage and draw order are each below
	/// 10.
	/// </summary>
	private const int	CHANNEL_START_INDEX = 1000;
	private const int 	EPISODE_START_INDEX = 100;
	private const int	STAGE_START_INDEX = 10;
	private const int 	DRAWORDER_START_INDEX = 1;
	/// <summary>
	/// The main (left) portrait for channel c has index c + 999; indices of 2010 and up are
	/// right-side speakers that get hidden when the speaker changes.
	/// </summary>
	private const int 	LEFT_CHARACTER_START_INDEX = 1000;
	private const int 	RIGHT_CHARACTER_START_INDEX = 2010;
	
	
	/// Type Writer
	public RHUI_TypeWriterEffect	typeWriter;
	
	/// Dialogue Label
	public UILabel					dialogueLabel;
	public UILabel					speakerName;
	
	/// Dialogue Window
	public GameObject				dialogueWindow;
	
	/// NextArrow
	public GameObject				NextArrow;
	
	/// Skip Button
	public GameObject				skipButton;
	
	/// DialogueInfo;
	public List<PortraitInfo>		portraitInfoList;
	
	/// <summary>
	/// Filled once in Awake; a repeated characterIndex in portraitInfoList makes Dictionary.Add
	/// throw.
	/// </summary>
	private Dictionary<int, GameObject>	characterFinder = new Dictionary<int, GameObject>();
	
	private List<DialogueInfo> 		dialogueInfoList;
	/// <summary>
	/// After SetDialogueWindow runs this points one past the line on screen, so it equals Count
	/// once the last line is showing.
	/// </summary>
	private int						nextdialogueIndex;
	
	public RHDialogueColorChanger	nameTagColorChanger;
	public RHGameManager			gameMgr;
	
	void Awake()
	{
		foreach(PortraitInfo info in portraitInfoList)
		{
			characterFinder.Add((int)info.characterIndex, info.portraitObject);
		}		
	}

	public void ActiveDialogueWindow(int channel, int ep, int stage, int drawOrder)
	{
		StartCoroutine(ChangeActiveAll(channel, ep, stage, drawOrder));
	}

	/// <summary>
	/// state defaults to false, so every portrait is hidden before the new sequence starts.
	/// </summary>
	IEnumerator ChangeActiveAll(int channel, int ep, int stage, int drawOrder, bool state = false)
	{
		foreach(PortraitInfo info in portraitInfoList)
		{
			info.portraitObject.SetActive(state);
			
			yield return null;
		}
		
		int key = CombineIndex(channel, ep, stage, drawOrder);
		// The dictionary indexer throws if no dialogue is stored under this key.
		dialogueInfoList = RHSMainManager.Instance.dataManager.stringHandler.dialogueMessageDict[key];
		
		SetMainCharacter(channel);
		SetDialogueWindow();
		
		yield return null;
		
		ActiveWindow(true);
		ActiveSkipButton(true);
	}

	int CombineIndex(int channel, int ep, int stage, int drawOrder)
	{
		channel *= CHANNEL_START_INDEX;
		ep *= EPISODE_START_INDEX;
		stage *= STAGE_START_INDEX;
		drawOrder *= DRAWORDER_START_INDEX;
		
		return channel + ep + stage + drawOrder;
	}

	void SetMainCharacter(int channel)
	{
		// Channel 1 gives index 1000; the indexer throws if portraitInfoList has no entry for it.
		int leftCharacter = channel + LEFT_CHARACTER_START_INDEX - 1;
		characterFinder[leftCharacter].SetActive(true);
	}

	void SetDialogueWindow()
	{
		DialogueInfo info = dialogueInfoList[nextdialogueIndex];
		
		// left character disable
		if(nextdialogueIndex - 1 >= 0)
		{
			DialogueInfo before = dialogueInfoList[nextdialogueIndex - 1];
			bool isSameCharacter = info.characterIndex == before.characterIndex;
			// Only a right-side speaker is hidden on a speaker change; the main character stays
			// visible throughout.
			if(before.characterIndex >= RIGHT_CHARACTER_START_INDEX && !isSameCharacter)
			{	
				characterFinder[before.characterIndex].SetActive(false);
			}
		}	
		
		// right character enable
		characterFinder[info.characterIndex].SetActive(true);
		if(nameTagColorChanger)
		{
			nameTagColorChanger.SetColor(info.characterIndex);
		}
		
		// UI Setting
		NextArrow.SetActive(false);
		speakerName.text = info.speakerName;
		dialogueLabel.text = info.dialogue;
		
		nextdialogueIndex++;
	}
	
	public void NextStepDialogue()
	{
		if(typeWriter.IsTypeWriterFinish())
		{
			typeWriter.SetDefaultLabel();
			
			// All lines have been shown: index and list are cleared so the next
			// ActiveDialogueWindow starts from the first line.
			if(nextdialogueIndex >= dialogueInfoList.Count)
			{
				nextdialogueIndex = 0;
				dialogueInfoList = null;
				NextArrow.SetActive(false);
				ActiveWindow(false);
				ActiveSkipButton(false);
				gameMgr.dialogueFinished = true;
			}
			else
			{
				SetDialogueWindow();
			}
		}
		else
		{
			// A press while text is still typing only completes it; the next press advances.
			typeWriter.ShowWholeDialogue();
			ActiveNextArrow();
		}
	}
	
	public void ActiveWindow(bool isActive)
	{
		dialogueWindow.SetActive(isActive);
	}
	
	public void ActiveSkipButton(bool isActive)
	{
		skipButton.SetActive(isActive);
	}
	
	void ActiveNextArrow()
	{
		if(nextdialogueIndex >= dialogueInfoList.Count)
		{
			NextArrow.SetActive(false);
		}
		else
		{
			NextArrow.SetActive(true);	
		}
	}
		
	/// <summary>
	/// Same reset as the end of NextStepDialogue, plus returning the back button manager to the
	/// Playing state.
	/// </summary>
	void SkipDialogueWindow()
	{
		typeWriter.SetDefaultLabel();
		nextdialogueIndex = 0;
		dialogueInfoList = null;
		NextArrow.SetActive(false);
		ActiveWindow(false);
		ActiveSkipButton(false);
		gameMgr.dialogueFinished = true;
		
		FindObjectOfType<RHUI_BackButtonManager>().currentState = IN_GAME_UI_STATE.Playing;
	}
}
