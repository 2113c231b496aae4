using UnityEngine;

public class TopPlayerFromPublicLeaderboard
{
	public string id;
	public string rank;
	public string score;
	public string name;
	public string iconImgURL;

	public TopPlayerFromPublicLeaderboard(string id, string rank, 
	string score, string name, string iconImgURL)
	{
		this.id = id;
		this.rank = rank;
		this.score = score;
		this.name = name;
		this.iconImgURL = iconImgURL;
	}

	public TopPlayerFromPublicLeaderboard(TopPlayerFromPublicLeaderboard playerInfo)
	{
		this.id = playerInfo.id;
		this.rank = playerInfo.rank;
		this.score = playerInfo.score;
		this.name = playerInfo.name;
		this.iconImgURL = playerInfo.iconImgURL;
	}
}
