/*
 * Reads a note chart XML into four NoteElement arrays, one for each section tag: MusicNote,
 * InputNote, ItemNote and NoticeNote. Either overload starts the parse; the string overload first
 * loads the TextAsset from Resources.
 */
using UnityEngine;
using System.Xml;

public class RHNoteParser
{
	public NoteElement[] musicNotes;
	public NoteElement[] inputNotes;
	public NoteElement[] itemNotes;
	public NoteElement[] noticeNotes;
	
	/// <summary>
	/// 텍스트 에셋을 가져와서 파싱해서 저장한다.
	/// </summary>
	public void LoadNoteXml(TextAsset noteTextAsset)
	{
		XmlDocument parser = new XmlDocument();
		// A null resolver stops the parser from fetching external DTDs or entities that the text
		// refers to.
		parser.XmlResolver = null;
		parser.LoadXml(noteTextAsset.text);
		
		XmlElement documentElement = parser.DocumentElement;
		
		musicNotes = GetParseNotes(documentElement, "MusicNote");
		inputNotes = GetParseNotes(documentElement, "InputNote");
		itemNotes = GetParseNotes(documentElement, "ItemNote");
		noticeNotes = GetParseNotes(documentElement, "NoticeNote");
	}
	
	/// <summary>
	/// 리소스에서 파일을 로드하고, 파싱 해서 저장한다.
	/// </summary>
	public void LoadNoteXml(string resourceFileName)
	{
		TextAsset noteFilename = Resources.Load<TextAsset>(resourceFileName);
		
		// When the file is missing, the method logs and returns, leaving any previously parsed
		// arrays as they were.
		if(noteFilename == null)
		{
			Debug.Log("There is no NoteFile named " + resourceFileName);
			return;
		}
		
		LoadNoteXml(noteFilename);
	}
	
	private NoteElement[] GetParsedNotes(XmlNodeList xmlNotes)
	{
		NoteElement[] notes = new NoteElement[xmlNotes.Count];
		
		for(int i = 0; i < xmlNotes.Count; i++)
		{
			// Every child node of a section must carry type and time attributes. A value that
			// TryParse rejects becomes 0. For example, type="3" time="12.5" gives pattern 3 and
			// hitTime 12.5.
			int.TryParse(xmlNotes[i].Attributes["type"].Value, out notes[i].pattern);
			float.TryParse(xmlNotes[i].Attributes["time"].Value, out notes[i].hitTime);
		}
		return notes;
	}
	
	private NoteElement[] GetParseNotes(XmlElement documentElement, string elementTagName)
	{
		// Only the first element with the tag is read, and that tag must exist for the [0] index
		// to find a node.
		XmlNodeList noteNodes = documentElement.GetElementsByTagName(elementTagName)[0].ChildNodes;
		return GetParsedNotes(noteNodes);
	}
}
