/*
 * Routes text and color changes straight to an NGUI label.
 */
using UnityEngine;

public class RHUI_Text_NGUI : RHUI_Text 
{
	public UILabel nguiLabel;
	
	public override void WriteText(string text)
	{
		nguiLabel.text = text;
	}
	
	public override void ChageColor(Color color)
	{
		nguiLabel.color = color;
	}
}
