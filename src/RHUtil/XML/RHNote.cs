/*
 * Turns XML note charts into NoteElement arrays and compares notes by hit time.
 */
using UnityEngine;
using System.Xml;

namespace RHUtil.XML
{
	public class RHNote
	{
	    public RHNote()
	    {
	    }
	
	    /// <summary>
	    /// Each child of the root's first child is one note. Its first attribute parses into
	    /// pattern and its second into hitTime, and a value that fails to parse leaves 0.
	    /// </summary>
	    public static NoteElement[] ParseNoteData(TextAsset noteDocData)
	    {
	        XmlDocument doc = new XmlDocument();
	        // A null resolver keeps external entities and DTDs from being fetched.
	        doc.XmlResolver = null;
	        doc.LoadXml(noteDocData.text);
	
	        XmlElement document = doc.DocumentElement;
	
	        XmlNodeList noteNodeArray = document.ChildNodes[0].ChildNodes;
	
	        NoteElement[] notes = new NoteElement[noteNodeArray.Count];
	        for (int i = 0 ; i < noteNodeArray.Count; i++)
	        {
	            int.TryParse(noteNodeArray[i].Attributes[0].Value, out notes[i].pattern);
	            float.TryParse(noteNodeArray[i].Attributes[1].Value, out notes[i].hitTime);
	        }
	
	        return notes;	
	    }

	    /// <summary>
	    /// Orders notes by ascending hitTime for use as a sort comparison; for example, 1.5 against
	    /// 2.0 gives -1.
	    /// </summary>
	    public static int CompareNoteElemet(NoteElement note1, NoteElement note2)
	    {
	        if(note1.hitTime > note2.hitTime)
	        {
	            return 1;
	        }
	        else if(note1.hitTime < note2.hitTime)
	        {
	            return -1;
	        }
	        else
	        {
	            return 0;
	        }
	    }
	}
}
