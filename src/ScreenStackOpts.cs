/*
 * Option objects that go with a screen change. The base class carries a scroll position and a
 * redraw flag, and each subclass adds the one ID, index or data item that a screen needs to draw
 * itself.
 */
using UnityEngine;

//Screen specific option classes that may be sent as a param to
//UI.changeScreen function

public class ScreenStackOpts
{
	public int scrollPos;
	public bool redraw;
}

public class ContinentalCompScreenStackOpts : ScreenStackOpts
{
	/// <summary>
	/// A value of -1 means no competition has been chosen yet.
	/// </summary>
	public int CompID = -1;
}

public class InboxScreenStackOpts : ScreenStackOpts
{
	/// <summary>
	/// A value of -1 means no message has been chosen yet.
	/// </summary>
	public int msgID = -1;
}

public class SquadScreenStackOpts : ScreenStackOpts
{
	public int clubID;
	public int viewDropdown;
	public int squadFilter;
}

public class PlayerScreenStackOpts : ScreenStackOpts
{
	public int playerID;
}

public class StadiumScreenStackOpts : ScreenStackOpts
{
	public int clubID;
}

public class MatchdayResultsFixturesScreenStackOpts : ScreenStackOpts
{
	public int scheduleIndex;
}

public class CompetitionScreenInternationalScreenStackOpts : ScreenStackOpts
{
	public int tabIndex;
	public int dropDownIndex;
}

public class MatchReportScreenStackOpts : ScreenStackOpts
{
	public Fixture fixture;
}

public class MatchPreviewScreenStackOpts : ScreenStackOpts
{
	public int[] homeLineup;
	public int[] awayLineup;
}

public class FacilityScreenStackOpts : ScreenStackOpts
{
	public int forceScreen;
}

/// <summary>
/// This class does not derive from ScreenStackOpts, so it has no scroll position or redraw flag.
/// </summary>
public class PlayerSearchIntStackOpts
{
    public int playerID = -1;
}
