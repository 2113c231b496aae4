/*
 * Text-output base class; both methods do nothing until overridden.
 */
using UnityEngine;

public class RHUI_Text 
{
	virtual public void WriteText(string text)
	{
	
	}
	virtual public void ChageColor(Color color)
	{
	
	}
}
