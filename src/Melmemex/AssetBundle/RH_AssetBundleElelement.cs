/*
 * ScriptableObject record for one asset bundle. SetValues writes its names, version, size text and
 * CRC, and a serialized flag marks whether the bundle lives inside Resources. IsDownloaded is
 * always true for such nested bundles. Otherwise it is true only when a file named assetBundleName
 * exists under persistentDataPath. StreamAssetPath joins that same name to streamingAssetsPath.
 */
using UnityEngine;
using System.IO;

namespace Melmemex.AssetBundle
{
	[System.Serializable]
	public class RH_AssetBundleElelement : ScriptableObject
	{
		[SerializeField]
		string		name;
		
		[SerializeField]
		string		assetBundleName;
		
		[SerializeField]
		int			version;
		
		[SerializeField]
		string		byteSize;
		
		[SerializeField]
		string		crc;
		
		[SerializeField]
		bool		isNestedAsset;			// true 면 Resources 로 로드하고, false 면 외부 파일로 로딩한다.
		
		public string	AssetBundleName
		{
			// A null or empty serialized value is returned as string.Empty, so callers never
			// receive null here.
			get { return (string.IsNullOrEmpty(assetBundleName)) ? string.Empty : assetBundleName; }
		}
		
		public string	Name
		{
			get { return (string.IsNullOrEmpty(name)) ? string.Empty : name;}
		}
		
		public int		Version
		{
			get { return version; }	
		}
		
		public string	ByteSize
		{
			get { return byteSize; }
		}
		// 번들 파일의 저장 경로.
		public string	StreamAssetPath
		{
			get { return Path.Combine(Application.streamingAssetsPath, assetBundleName); }
		}
		
		public bool		IsNestedAsset {
			get { return isNestedAsset; }
		}
		
		public string	CRC
		{
			get { return crc; }
		}
		
		//아이템이 Data폴더 안에 있을때. 이것은 항상 true
		//Resources Folder에 있을시.
		public bool		IsDownloaded
		{
			get {
				
				// Nested bundles count as present without any file check.
				if(isNestedAsset)
				{
					return true;
				}
				
				//내부 저장소가 아닌 데이터 폴더에 존재할 시.
				//asset Bundle이 다운로드 가능한지 여부.
				//Persistent Data Path.
				// 아이폰 : 장치/애플리케이션/데이터/Library/Caches/
				// 안드로이드 : 장치/Android/data/com.company.product/files/
				string persistentFullPath					= Path.Combine(Application.persistentDataPath, assetBundleName);
				// The check is existence only; the version, size and CRC are not compared here.
				if(File.Exists(persistentFullPath))
				{
					return true;
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// isNestedAsset is left unchanged and keeps its serialized value.
		/// </summary>
		public void			SetValues( string assetBundleName, string name, string byteSize, int version, string crc )
		{
			this.name = name;
			this.assetBundleName = assetBundleName;
			this.byteSize = byteSize;
			this.version = version;
			this.crc = crc;
		}
	}
}
