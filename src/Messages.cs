using System.Linq;

/// <summary>
/// The club game's inbox. The international game's inbox (InternationalMessages) builds on it.
/// </summary>
public class Messages
{
	/// <summary>
	/// Returns null and stores nothing when club messages are disabled. Otherwise the message is
	/// dated with the club game's current date and appended to the current user's inbox. The club
	/// game's message texts are not part of this build, so the title names the message type and
	/// the body lists its values.
	/// </summary>
	public static Message Add(int msgType, params object[] messageParams)
	{
		Message newMessage = null;
		if (Game.instance.ClubMessagesEnabled)
		{
			newMessage = new Message();
			newMessage.Date = Game.instance.CurrentDate;
			newMessage.Type = msgType;
			newMessage.Params = messageParams;
			newMessage.Text = "Message " + msgType;
			newMessage.FullText = GetParamsAsString(messageParams);
			Game.instance.ManagedClub[Game.instance.g_currUser].messages.Add(newMessage);
		}
		return newMessage;
	}

	/// <summary>
	/// The message's values as one string, separated by commas; a null value gives an empty entry.
	/// For example { 12, "A", null } gives "12,A,".
	/// </summary>
	protected static string GetParamsAsString(object[] messageParams)
	{
		if (messageParams == null)
		{
			return string.Empty;
		}
		return string.Join(",", messageParams.Select(p => p == null ? string.Empty : p.ToString()));
	}
}
