/*
 * Serializable record of a bundle file's version, name, download path and MD5 hash. The strings
 * default to empty.
 */
using UnityEngine;

[System.Serializable]
public class AssetBundleVersionInfo 
{
	[SerializeField]
	public int			version;
	
	[SerializeField]
	public string		assetFileName = string.Empty;
	
	[SerializeField]
	public string		downloadPath = string.Empty;
	
	[SerializeField]
	public string		MD5Hash = string.Empty;
}
