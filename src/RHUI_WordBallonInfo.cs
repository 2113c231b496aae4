/*
 * Marks a word balloon object with the notice message it shows.
 */
using UnityEngine;

public class RHUI_WordBallonInfo : MonoBehaviour
{
	public NOTICE_MESSAGE wordBallonInfo;
}
