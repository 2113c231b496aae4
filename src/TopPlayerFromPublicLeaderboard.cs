/*
 * Holds one public leaderboard entry, with every field stored as a string.
 */
using UnityEngine;

public class TopPlayerFromPublicLeaderboard
{
	public string id;
	public string rank;
	public string score;
	public string name;
	public string iconImgURL;

	/// <summary>
	/// Every parameter is optional, so a call with no arguments gives a placeholder entry with rank
	/// and score "0" and the name "Not Found".
	/// </summary>
	public TopPlayerFromPublicLeaderboard(string id = "0", string rank = "0", 
	string score = "0", string name = "Not Found", string iconImgURL = "url")
	{
		this.id = id;
		this.rank = rank;
		this.score = score;
		this.name = name;
		this.iconImgURL = iconImgURL;
	}

	/// <summary>
	/// Copies all five fields from an existing entry.
	/// </summary>
	public TopPlayerFromPublicLeaderboard(TopPlayerFromPublicLeaderboard playerInfo)
	{
		this.id = playerInfo.id;
		this.rank = playerInfo.rank;
		this.score = playerInfo.score;
		this.name = playerInfo.name;
		this.iconImgURL = playerInfo.iconImgURL;
	}
}
