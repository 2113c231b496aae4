/*
 * Stores and loads any object with BinaryFormatter, either as a Base64 string or as a binary file;
 * the string is returned directly or kept in PlayerPrefs under a key. Each save has a matching
 * load: GetSerializedStrin with LoadFromSerializedString, SaveData with LoadData, and
 * SaveDataToFile with LoadDataFromFile. Loads return default(T) on empty input, and they log
 * rather than throw when deserializing or casting fails.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Xml.XPath;

namespace RHUtil.IO
{
	public class RHDataIO
	{	
		public static string GetSerializedStrin<T>(T data)
		{
			BinaryFormatter 	bformat 	= new BinaryFormatter();
			MemoryStream 		ms 			= new MemoryStream();
			bformat.Serialize(ms, data);
			return Convert.ToBase64String(ms.GetBuffer());			
		}
		
		
		public static void SaveData<T>(T data, string key)
		{
			BinaryFormatter 	bformat 	= new BinaryFormatter();
			MemoryStream 		ms 			= new MemoryStream();
			bformat.Serialize(ms, data);
			string serializedData 			= Convert.ToBase64String(ms.GetBuffer());
			PlayerPrefs.SetString(key, serializedData);
		}
		
		public static void SaveDataToFile<T>(T data, string path)
		{	
			BinaryFormatter 	bformat 	= new BinaryFormatter();

			// FileMode.Create overwrites any existing file at the path.
			FileStream 			fs 			= new FileStream(path, FileMode.Create, FileAccess.Write);
			
			bformat.Serialize(fs, data);
			fs.Close();
		}
		
		public static T LoadFromSerializedString<T>(string dataString)
		{
			T loadData;
			loadData = default(T);		
			if (!string.IsNullOrEmpty(dataString))
			{			
				BinaryFormatter		bformat		= new BinaryFormatter();
				// Base64 decoding runs outside the try, so a malformed string throws
				// FormatException to the caller.
				MemoryStream		ms			= new MemoryStream(Convert.FromBase64String(dataString));
				try 
				{
					loadData = (T)bformat.Deserialize(ms);
				}
				catch (Exception e)
				{
					Debug.LogWarning(e);
				}
			}
			return loadData;
		}
		
		public static T LoadDataFromFile<T>(string path)
		{
			T loadData;
			loadData = default(T);
			
			// The file is opened outside the try, so a missing path throws to the caller.
			FileStream 		fs 		= new FileStream(path, FileMode.Open, FileAccess.Read);
			BinaryFormatter bformat = new BinaryFormatter();
			
			try 
			{
				loadData = (T)bformat.Deserialize(fs);
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
			
			fs.Close();
			
			return loadData;
		}
		
		public static T LoadData<T>(string key)
		{
			// A key that was never saved reads as an empty string, so the method returns
			// default(T).
			string contents = PlayerPrefs.GetString(key);
			
			T loadData;
			loadData = default(T);		
			if (!string.IsNullOrEmpty(contents))
			{			
				BinaryFormatter		bformat		= new BinaryFormatter();
				MemoryStream		ms			= new MemoryStream(Convert.FromBase64String(contents));
				try 
				{
					loadData = (T)bformat.Deserialize(ms);

				}
				catch (Exception e)
				{
					Debug.Log(e);
				}
			}
			return loadData;
		}
	}
}
