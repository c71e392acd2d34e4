/*
 * Drives the program with typed commands through GameRun and checks what it prints about the
 * inbox. NewGame opens International Mode, picks the third team of group 0 in free play and waits.
 * After that, each test opens messages by row, steps between them with the modal's buttons, or
 * deletes them. The assertions read message headers, the unread count on MessageBlob, and the
 * state of the modal's buttons. The group-stage test reads the single tournament run it shares
 * with other tests instead of playing a game of its own.
 */
using System.Text.RegularExpressions;
using Xunit;

public class InboxTests
{
	const string NewGame = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
		+ "click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group0/Team2\n"
		+ "click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\nwait 5\n";
	const string Inbox = "GameCanvas/OverviewScreen/OverviewInbox";
	/// <summary>
	/// The row's path contains a space ("Message 0"), so the quote opens here and each use closes
	/// it after the index, as in `Message 0"`.
	/// </summary>
	const string Row = "\"GameCanvas/OverviewScreen/OverviewInbox/InboxContainer/ScrollView/InboxPanel/Message ";
	const string Message = "OverlayCanvas/ModalPanel(Clone)/InboxMessageModal_Int(Clone)/BottomPanel/MessageContainer";
	const string Continue = "click OverlayCanvas/TopBar/ContinueBtn\n";

	[Fact]
	public void TheTournamentsMessagesAreListedReadAndAnswered()
	{
		// The first message is opened, and the order of the steps matters. LastMsg is tried on it
		// because it has no previous message, and deleteBtn is tried because it is an important
		// message. NextMsg then opens message 1, the deadline message, whose action button is
		// clicked last.
		GameRun run = GameRun.Play(NewGame
			+ "show " + Inbox + "\n"
			+ "click " + Row + "0\"\n"
			+ "click " + Message + "/LastMsg\n"
			+ "click " + Message + "/deleteBtn\n"
			+ "show " + Message + "/MessageContent/OldText\n"
			+ "click " + Message + "/NextMsg\n"
			+ "show " + Message + "/MessageHeading/Title\n"
			+ "show " + Inbox + "/Inbox\n"
			+ "click " + Message + "/MessageContent/Panel/SinglePanel/SingleButton2/actionButton\n"
			+ "show OverlayCanvas/TopBar/PageName\n");

		Assert.Contains("InboxPanel/Message 0/MessageContent/MessageHeader: Welcome to the job", run.Output);
		Assert.Contains("InboxPanel/Message 1/MessageContent/MessageHeader: Squad deadline approaching", run.Output);
		Assert.Contains("Inbox/MessageBlob/Text: 2", run.Output);
		// The first message has no previous one, and an important one cannot be deleted.
		Assert.Contains("LastMsg is not interactable", run.Output);
		Assert.Contains("deleteBtn is not active", run.Output);
		Assert.Contains("OldText: Welcome, Manager. You have been appointed manager of the Tunisian national team", run.Output);
		Assert.Contains("MessageHeading/Title: Squad deadline approaching", run.Output);
		// Both read: the unread count is gone.
		Assert.Single(Regex.Matches(run.Output, "MessageBlob"));
		// The answer to the deadline message is the squad selection.
		Assert.Contains("OverlayCanvas/TopBar/PageName: Squad", run.Output);
		Assert.DoesNotContain("Exception", run.Log);
	}

	[Fact]
	public void TheScoutReportNamesTheNextMatchAndADeletedMessageLeavesTheInbox()
	{
		// Two Continue clicks move the game on two days, so that a third message, the scout
		// report, is at row 2.
		GameRun run = GameRun.Play(NewGame + Continue + Continue
			+ "click " + Row + "2\"\n"
			+ "show " + Message + "/MessageContent/OldText\n"
			+ "click " + Message + "/deleteBtn\n"
			+ "show " + Message + "/MessageHeading/Title\n"
			+ "show " + Inbox + "\n");

		// In the verbatim string, \\n matches a literal backslash followed by n, which is how the
		// printed text shows its line breaks.
		Assert.Matches(@"OldText: <size=50>Scout Report</size>\\n\\nFriendly\\n[A-Za-z ]+ v [A-Za-z ]+\\n06/06/2018 15:00\\n", run.Output);
		// The previous message is shown, and the list holds the other two, one of them unread.
		Assert.Contains("MessageHeading/Title: Squad deadline approaching", run.Output);
		// After the delete, nothing is printed under row 2. The remaining messages are listed at
		// rows 0 and 1.
		Assert.DoesNotContain("InboxPanel/Message 2/", run.Output);
		Assert.Contains("InboxPanel/Message 1/MessageContent/MessageHeader: Squad deadline approaching", run.Output);
		Assert.Contains("Inbox/MessageBlob/Text: 1", run.Output);
		Assert.DoesNotContain("Exception", run.Log);
	}

	[Fact]
	public void TheGroupStageSendsItsNewsAndTheLeadingPlayers()
	{
		// Reads the shared played-through tournament instead of playing a game of its own.
		WholeTournament played = WholeTournament.Played.Value;

		Assert.Contains("MessageHeader: Group A complete", played.Inbox);
		Assert.Contains("MessageHeader: Group H complete", played.Inbox);
		Assert.Contains("MessageHeader: Group stage complete", played.Inbox);
		Assert.Matches("MessageHeader: .+ (leads the scoring|leads the assists|keeps them out)", played.Inbox);
		Assert.DoesNotContain("ERROR: Message type", played.Inbox);
		Assert.DoesNotContain("Exception", played.Log);
	}
}
