/*
 * Sends text and color to a 2D Toolkit text mesh, committing each change so the mesh updates.
 */
using UnityEngine;

public class RHUI_Text_TK2D : RHUI_Text 
{
	public tk2dTextMesh tk2dText;

	public override void WriteText(string text)
	{
		tk2dText.text = text;
		tk2dText.Commit();
		Debug.Log("asdg");
	}
	
	public override void ChageColor(Color color)
	{
		tk2dText.color = color;
		tk2dText.Commit();
	}
}
