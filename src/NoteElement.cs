/*
 * One note of a chart: its pattern (the note type) and its time in seconds from the start of the
 * song. A struct, because the parsers fill a fresh array with out notes[i].pattern.
 */
[System.Serializable]
public struct NoteElement
{
	public int pattern;
	public float hitTime;
}
