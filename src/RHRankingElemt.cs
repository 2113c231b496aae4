/*
 * Fills one ranking row's labels and photo sprite, and can swap its background sprite to mark the
 * player's own row.
 */
using UnityEngine;

public class RHRankingElemt : MonoBehaviour 
{
	public UILabel rankLabel;
	public UILabel levelLabel;
	public UILabel userName;
	public UILabel userScore;
	public UISprite userPhoto;
	public UILabel vinylLabel;
	public UILabel ticketLabel;
	public UISprite backGround;
	
    public void DrawElement(int rank, int level, string photo, string name, int score, string ticket, string vinyl)
    {
        rankLabel.text = rank.ToString();
        levelLabel.text = level.ToString();
        userPhoto.spriteName = photo;
        userName.text = name;
        // N0 adds group separators and no decimals, e.g. 1234567 becomes 1,234,567 under an
        // English culture.
        userScore.text = string.Format("{0:N0}",score);
        vinylLabel.text = vinyl;
        ticketLabel.text = ticket;
       
    }
    
    public void ItMyRank()
    {
    	this.backGround.spriteName = "ListElementBackMine";
    	Debug.Log ("backChanged");
    }

	void Start () 
    {
	
	}
}
