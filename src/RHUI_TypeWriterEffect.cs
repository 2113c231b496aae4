/*
 * Reveals the UILabel's text one character per step at charsPerSecond, pausing longer after
 * punctuation. SetDefaultLabel nulls mLabel, so the next Update rewraps the label's current text
 * and re-enables the companion message component. isEffectEnd turns true once all text is shown.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class RHUI_TypeWriterEffect : MonoBehaviour
{
	public RHUI_TypeWriterMessage typeWritterMessge;
	
	string	mText;
	int		mOffset		= 0;
	float	mNextChar	= 0f;
	
	UILabel	mLabel;
	
	[HideInInspector]	
	public bool	isEffectEnd	= false;
	public int	charsPerSecond = 40;

	void Update ()
	{
		if (mLabel == null)
		{
			mText		= "";
			mOffset 	= 0;
			mNextChar	= 0f;
			isEffectEnd = false;
			
			typeWritterMessge.enabled = true;
			
			mLabel = GetComponent<UILabel>();
			mLabel.supportEncoding	= false;
			mLabel.symbolStyle	= UIFont.SymbolStyle.None;
			Vector2 size		= mLabel.cachedTransform.localScale;
			mLabel.font.WrapText(mLabel.text, out mText, mLabel.lineWidth / size.x, mLabel.lineHeight / size.y, mLabel.maxLineCount, false, UIFont.SymbolStyle.None);
		}

		if (mOffset < mText.Length)
		{
			if (mNextChar <= Time.time)
			{
				// Clamped to at least 1 so the delay below never divides by zero.
				charsPerSecond = Mathf.Max(1, charsPerSecond);

				// Automatic delay on periods, line breaks, exclamation and question marks
				float delay			= 1f / charsPerSecond;
				char c				= mText[mOffset];
			
				if (c == '.' || c == '\n' || c == '!' || c == '?')
				{
					// At 40 characters per second a normal character waits 0.025 s, while a
					// period, newline, '!' or '?' waits 0.1 s.
					delay *= 4f;
				}
				mNextChar			= Time.time + delay;
				mLabel.text	= mText.Substring(0, ++mOffset);
			}
		}
		else
		{
			isEffectEnd = true;
		}
	}
	
	public void ShowWholeDialogue()
	{
		// Pushed past the end so Update stops typing and IsTypeWriterFinish returns true.
		mOffset = mText.Length + 1;
		mLabel.text = mText;
	}
	
	public bool IsTypeWriterFinish()
	{
		if(mOffset >= mText.Length)
		{
			return true;
		}
		
		return false;
	}
	
	public void SetDefaultLabel()
	{
		mLabel = null;
	}
}
