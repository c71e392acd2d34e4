using System;
using System.Collections.Generic;

/// <summary>
/// An inbox message. Text is the title and FullText the body; both start empty and are filled
/// once. Params keeps the values the text was made from. InfoBoxType (an InfoBoxType value) picks
/// the media shown with the message and InfoBoxID1 the player it shows. questions holds the
/// answers offered to a media question, or null.
/// </summary>
public class Message
{
	public DateTime Date;
	public int Type;
	public int SubType;
	public string Text = string.Empty;
	public string FullText = string.Empty;
	public object[] Params;
	public bool Read;
	public bool Important;
	public bool ResponseRequired;
	public int InfoBoxType = global::InfoBoxType.OK;
	public int InfoBoxID1;
	public List<QuestionDetails> questions;
}
