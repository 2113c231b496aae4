/*
 * Sets a material's color per dialogue character from an inspector list, which Awake turns into a
 * dictionary; a later duplicate entry wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class RHDialogueColorChanger : MonoBehaviour
{
	public Material targetMaterial;

	[System.Serializable]
	public class DialogCharacterColor
	{
		public DIALOGUE_CHARACTER_INDEX character;
		public Color color;
	}

	public DialogCharacterColor[]	characterColorArray;
	private Dictionary<DIALOGUE_CHARACTER_INDEX, Color> characterColorDict = new Dictionary<DIALOGUE_CHARACTER_INDEX, Color>();

	void Awake()
	{
		foreach(DialogCharacterColor dcc in characterColorArray)
		{
			characterColorDict[dcc.character] = dcc.color;
		}
	}

	public void SetColor(DIALOGUE_CHARACTER_INDEX character)
	{
		// Throws KeyNotFoundException for a character absent from characterColorArray; the int
		// overload casts to the enum without a range check.
		targetMaterial.color = characterColorDict[character];
	}

	public void SetColor(int characterIndex)
	{
		SetColor((DIALOGUE_CHARACTER_INDEX)characterIndex);
	}
}
