using System.Collections.Generic;

/// <summary>
/// Random media events of the club game.
/// </summary>
public class RandomEvent
{
	// The type of the pre-match media question; the inbox drops such messages once the club has
	// played.
	private const int MEDIA_QUESTION_MESSAGE_TYPE = 1122;

	// At most one media question a day; the continue button clears this for the next day.
	public static bool MEDIA_QUESTION_SENT_TODAY = false;

	public enum QuestionType
	{
		NextFixture
	}

	/// <summary>
	/// Sends the press's question about the fixture to the inbox, unless one went out today.
	/// </summary>
	public static void SendMediaQuestion(QuestionType questionType, Fixture fixture)
	{
		if (MEDIA_QUESTION_SENT_TODAY)
		{
			return;
		}
		Message message = Messages.Add(MEDIA_QUESTION_MESSAGE_TYPE, fixture.clubid[0], fixture.clubid[1], (int)questionType);
		if (message != null)
		{
			message.Text = Translation.GetText("randev-title-media");
			message.FullText = Translation.GetText("randev-RTF-IT-0") + " " + Club.GetName(fixture.clubid[0]) + " " + Translation.GetText("Versus") + " " + Club.GetName(fixture.clubid[1]);
			message.InfoBoxType = InfoBoxType.MatchReport;
			message.Important = true;
		}
		MEDIA_QUESTION_SENT_TODAY = true;
	}
}

/// <summary>
/// One answer to a media question: its text and the ids of the effects it has.
/// </summary>
public class RandEvResponse
{
	public string stringID;
	public List<int> effects;

	public RandEvResponse(string stringID, List<int> effects)
	{
		this.stringID = stringID;
		this.effects = effects;
	}
}

/// <summary>
/// An answer offered with a message: its text, its index i among the answers, and the message it
/// belongs to (msgID, the message's values as a string; msgType; qType, the reaction id).
/// </summary>
public class QuestionDetails
{
	public string text;
	public int i;
	public string msgID;
	public string msgType;
	public string qType;
}
