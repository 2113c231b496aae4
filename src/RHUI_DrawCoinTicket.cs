/*
 * Declares coin and ticket labels and a change speed, but its Awake and Update are empty.
 */
using UnityEngine;

public class RHUI_DrawCoinTicket : MonoBehaviour {
	public UILabel coinLabel;
	public UILabel ticketLabel;
	private int coin;
	private int ticket;
	public int numChangeSpeed = 100;
	
	// Use this for initialization
	void Awake () 
	{
	}
	// Update is called once per frame
	void Update () 
	{

	}
}
