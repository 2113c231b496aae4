/*
 * Test harness that steps a Cani animation manager through sequence numbers 0 to 5 and can spawn
 * one July Ann character over the background. Awake fetches or adds the Cani, tags the object
 * AnimationManager and starts at sequence 0. OnGUI then draws the sequence stepper and a one-time
 * character button in every GUI pass.
 */
using UnityEngine;

namespace Melmemex.DevTools
{
	[RequireComponent(typeof(Cani))]
	[AddComponentMenu("Melmemex/DevTools/Background Test")]
	public class RH_Dev_TestBackground : MonoBehaviour
	{
		private Cani aniMgr;
		private int currentSequanceNum;
		private bool characterInstantinated;

		void Awake()
		{
			aniMgr = gameObject.GetComponent<Cani>();
			if(aniMgr == null)
			{
				aniMgr = gameObject.AddComponent<Cani>();
			}
			if(gameObject.tag != "AnimationManager")
			{
				gameObject.tag = "AnimationManager";
			}
			
			currentSequanceNum = 0;
		}
		
		void OnGUI ()
		{
			
			GUILayout.BeginArea(new Rect(15, 15, 200, 600));	
			DrawSequanceButtons();
			DrawCharacterAddButtons();
			GUILayout.EndArea();
		}
		
		private void DrawSequanceButtons()
		{
			GUILayout.BeginHorizontal();
			
			// Button is evaluated before the bound check, so the button is always drawn but has no
			// effect at the limit. The number therefore stays within 0 to 5; for example, at 5 the
			// ">>" button changes nothing.
			if(GUILayout.Button("<<") && 0 < currentSequanceNum)
			{
				currentSequanceNum--;
				aniMgr.SequenceDelegate((SEQUENCE)currentSequanceNum);
			}
			GUILayout.Label(currentSequanceNum.ToString(), GUILayout.Width(30));
			if(GUILayout.Button(">>") && 5 > currentSequanceNum)
			{
				currentSequanceNum++;
				aniMgr.SequenceDelegate((SEQUENCE)currentSequanceNum);
			}
			
			GUILayout.EndHorizontal();
		}
		
		private void DrawCharacterAddButtons()
		{
			// The flag is checked first, so the button disappears once a character exists, which
			// allows at most one.
			if(characterInstantinated == false && GUILayout.Button("character"))
			{
				GameObject character = LoadCharacter(CHARACTER.JULY_ANN);
				characterInstantinated = true;
				
				character.AddComponent<RH_Dev_AutoDestroyer>();
				aniMgr.CharacterSequenceDelegate(SEQUENCE.INTRO);
				
				character.layer = 9;
				foreach(Transform characterTrans in character.GetComponentsInChildren<Transform>())
				{
					characterTrans.gameObject.layer = 9;
					
					if(characterTrans.name == "AimingPoint")
					{
						characterTrans.gameObject.SetActive(false);
					}
				}
			}
		}
		
		private GameObject LoadCharacter(CHARACTER character){
			// The prefab path is built from the character's prefebFilename under
			// Prefebs/Characters/ in Resources.
			string filename = "Prefebs/Characters/" + MelmemexInfo.Game.PlayerCharacterInfo.infoDict[character].prefebFilename;
			return Object.Instantiate(Resources.Load(filename, typeof(GameObject))) as GameObject;
		}

	}
}
