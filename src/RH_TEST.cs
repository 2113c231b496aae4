/*
 * Round-trips a small struct through PlayerPrefs. Start writes its int, string and float with
 * BinaryWriter and stores the bytes as a Base64 string under the key "test". The first Update
 * reads them back in the same order and logs them.
 */
using UnityEngine;
using System;
using System.IO;

public class RH_TEST : MonoBehaviour
{
	private bool notDis;
	private test doesItPossible = default(test);
	private test yeah = default(test);

	[Serializable]
	public struct test
	{
		public int testInt;
		public string testString;
		public float testFloat;
	}

	void Start ()
	{
		doesItPossible.testInt = 8907;
		doesItPossible.testString = "itit";
		doesItPossible.testFloat = 0.4f;

		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(doesItPossible.testInt);
		// BinaryWriter.Write(string) throws on null, so null is written as an empty string; the
		// string is length-prefixed, which makes 13 bytes in total here.
		writer.Write(doesItPossible.testString ?? string.Empty);
		writer.Write(doesItPossible.testFloat);
		writer.Flush();

		string encoded = Convert.ToBase64String(stream.ToArray());
		PlayerPrefs.SetString("test", encoded);
		Debug.Log(encoded);
	}

	void Update ()
	{
		if(!notDis)
		{
			string encoded = PlayerPrefs.GetString("test");
			MemoryStream stream = new MemoryStream(Convert.FromBase64String(encoded));
			BinaryReader reader = new BinaryReader(stream);
			// Reads must follow the write order exactly: Int32, then the length-prefixed string,
			// then Single.
			yeah.testInt = reader.ReadInt32();
			yeah.testString = reader.ReadString();
			yeah.testFloat = reader.ReadSingle();
			Debug.Log(yeah.testInt.ToString() + " " + yeah.testFloat.ToString() + " " + yeah.testString);
			// Set so the read happens only on the first frame.
			notDis = true;
		}
	}
}
