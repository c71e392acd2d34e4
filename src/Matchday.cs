using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

public class Matchday
{
	public class TacticsValid
	{
		public bool success;
		public string reason;
	}

	private enum MatchResult {Win,Lose,Draw};
	
	public	static bool BuildUpProcess()
	{
		//Build up: ask a media question ahead of today's match
        Fixture matchToday = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);

        if (matchToday != null)
        {

            RandomEvent.SendMediaQuestion(RandomEvent.QuestionType.NextFixture, matchToday);
			return true;
			
		}
		return false;
	}
	
	public	static bool Process()
	{
		bool timeIncreased = false;

        Fixture fix = null;

        switch (Game.instance.g_matchday_flowpos)
        {
            case 0:

				
				//Work out if there is a game to play today
				if (Game.instance.g_season.Schedule.UnplayedMatchExistsForDisplay())
                {
                    Fixture matchToday = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
                    fix = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                    if (matchToday != null && fix != null)
                    {
                        Game.instance.g_matchday_nextfix = matchToday;
                    }


					Game.instance.timeLocked = true;
                    
					return true;
				}
                else
                {
					//Each day advance the date to the start of the day...this only works when the player has no matches on any given date
					if(Game.instance.g_season.Schedule.UnplayedScheduleDate != DateTime.MinValue && Game.instance.g_season.Schedule.UnplayedScheduleDate <= Game.instance.CurrentDate.AddHours(-2))
					{
						Game.instance.g_season.Schedule.BringUpToDate();
					}

					return false;
				}
				
				
			case 1:

                if (Game.instance.ui.g_currentscreen != UI.SCREEN_INBOX_RESULTS)
                {
					UI.GetInstance().ChangeScreen(UI.SCREEN_INBOX_RESULTS, new MatchdayResultsFixturesScreenStackOpts() {scheduleIndex = Game.instance.g_season.Schedule.GetUnplayedScheduleIndex()});
					return true;
				}
				
				// need this because we may not have a game on this exact date slot (depends when you saved this game)...keep looking until we either find one or run out of slots
				if (Game.instance.g_matchday_nextfix == null)
                {
                    Fixture matchToday = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
					fix = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                    if (matchToday != null && fix != null)
                    {
                        Game.instance.g_matchday_nextfix = matchToday;
                    }
                }
				
				if (Game.instance.g_matchday_nextfix != null) {
					
					if(Game.instance.g_matchday_nextfix.competitiontype == 5)
					{
						Game.instance.g_matchday_flowpos = 3;

						Process();
						break;
					}
					else
					{
						Game.instance.g_matchday_flowpos += 1;
					}
					
					
				} else {
					
					Game.instance.g_matchday_flowpos = 11;
					
					Process();
					return true;
				}
				
				goto case 2;
            case 2:
				
				Game.instance.g_matchday_flowpos += 1;
				
				goto case 3;
            case 3:
				Fixture matchToday2 = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
				fix = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                if (matchToday2 != null && fix != null)
                {
                    Game.instance.g_matchday_nextfix = matchToday2;
                }

				if (Game.instance.ui.g_currentscreen != UI.SCREEN_TACTICS)
                {
					UI.GetInstance().ChangeScreen(UI.SCREEN_TACTICS, false);
					
					return true;

				} else {
					TacticsValid validityCheck = ValidateTactics();
					if (validityCheck.success || Game.instance.DEBUG_TOOLS_PROCESSING)
                    {
						
						// authorised player subs/tacs changes (not while match is live)
						Game.instance.g_matchday_flowpos = 4;
						
                        if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType != (int)Constants.MatchdayType.SIM)
						{
							Game.instance.g_matchday_flowpos = 6;
						}

                    }
                    else
                    {
						Helpers.ShowToast(validityCheck.reason);
                        break;
					}

				}
				
			    goto case 6;
            case 6:            	
				// check for any game to play today
				Fixture matchToday3 = Game.ClubHasUnplayedMatchToday(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
				fix = Game.ClubHasUnplayedMatchNow(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Game.instance.CurrentDate);

                if (matchToday3 != null && fix != null)
                {
                    Game.instance.g_matchday_nextfix = matchToday3;
                }
				
				if (Game.instance.ui.g_currentscreen != UI.SCREEN_MATCHPREVIEW)
                {
					if (!Game.instance.g_loadingSaveGame)
						Game.PreFixture(Game.instance.g_matchday_nextfix, Game.instance.CurrentDate);
					UI.GetInstance().ChangeScreen(UI.SCREEN_MATCHPREVIEW, new MatchPreviewScreenStackOpts()
					{ homeLineup = Game.instance.g_tm[0].lineup, awayLineup=Game.instance.g_tm[1].lineup,});
					
					return true;
				} else {
					Game.instance.g_matchday_saveseed = Game.instance.Random.GetSeed();
					
					int[][] fixture_tms_lineup = new int[2][];
							for(int tm_ix = 0; tm_ix < 2; tm_ix++) {
								fixture_tms_lineup[tm_ix] = new int[18];
								for(int ltm_ix = 0; ltm_ix < 18; ltm_ix++) {
									fixture_tms_lineup[tm_ix][ltm_ix] = Game.instance.g_tm[tm_ix].lineup[ltm_ix];
								}
							}
					
					Game.instance.g_fixtureTime = Game.instance.CurrentDate;

					Fixture tFix = Game.instance.g_matchday_nextfix;
					Game game = Game.instance;
					int seed = Game.instance.Random.GetSeed();
						Game.instance.g_matchday_flowpos = 4;
						
					goto case 4;
				}
            case 4:
                if (Game.instance.g_matchday_flowpos == 4)
                {
                    Game.instance.g_matchday_saveseed = Game.instance.Random.GetSeed();

                    int[][] fixtureTmsLineup = new int[2][];

                    for (int tmIX = 0; tmIX < 2; tmIX++)
                    {
                        fixtureTmsLineup[tmIX] = new int[18];
                        for (int ltmIX = 0; ltmIX < 18; ltmIX++)
                        {
                            fixtureTmsLineup[tmIX][ltmIX] = Game.instance.g_tm[tmIX].lineup[ltmIX];
                        }
                    }

                    Game.instance.g_fixtureTime = Game.instance.CurrentDate;					
						
					if (Game.instance.DEBUG_TOOLS_PROCESSING || Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == (int) Constants.MatchdayType.SIM)
                    { 
						
						EngineQuick.PlayFixture(Game.instance.g_matchday_nextfix, Game.instance.CurrentDate);

						ProcessAfterMatchDay();
					}
					else
					{
						//live
						if (Constants.LIVE_SCORES_ENABLED)
						{
							Game.instance.g_season.Schedule.BringUpToDate();
                            Game.instance.g_LiveScores = Game.instance.g_LiveScores.OrderBy(value => value.eventTime).ToList(); // Sorts Game.instance.g_LiveScores based on eventTime
						}

                    	Game.LoadFixtureToSE(Game.instance.g_matchday_nextfix, Game.instance.g_fixtureTime, Game.instance.g_matchday_saveseed);

						// Load the match UnityScene
						Game.instance.ReturningFromMatchday = true;
						String activeSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
						if ( activeSceneName != "Match" )
						{
							UnityEngine.Object.DontDestroyOnLoad(Game.instance);
							UnityEngine.SceneManagement.SceneManager.LoadScene("Scenes/Match");
						}
					}
                }

                break;
            case 11:
				
				Helpers.calculateTableEntries();

                Game.instance.g_season.Schedule.BringUpToDate();
                Game.instance.CurrentDate = Game.instance.CurrentDate.AddHours(2);

                Game.instance.ui.ChangeScreen(UI.SCREEN_INBOX_RESULTS, new MatchdayResultsFixturesScreenStackOpts() {scheduleIndex = Game.instance.g_season.Schedule.GetPlayedScheduleIndex()});

				Game.instance.g_matchday_flowpos += 1;

				Helpers.calculateTableEntries();

				ScheduleNextMatchReminders();

				if(Game.instance.g_matchday_nextfix != null)
				{
				  Game.instance.g_matchday_nextfix = null;
				  if(!Game.instance.DEBUG_TOOLS_PROCESSING)
				  {
				  		Save.SaveData(Save.currentSlot, true);				
				  }
				  CheckManagedPlayerAvailability(null);
				}
				
				
				return true;
            	
            case 5: //Test if game is a simple game and skips to results
                Game.instance.g_bringUpToDate = false; // use this so we don't get crazy loops when bringing schedule entries up to date

                if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == (int)Constants.MatchdayType.INSANE)
                {
                    return false;
                }

                break;
            case 12:

				Game.instance.g_bringUpToDate = false;
                Game.instance.timeLocked = false;
                Game.instance.g_matchday_flowpos = 13;
                return true;

            default:
                break;
        }
        
		return true;
	}

	public	static bool ProcessInt()
	{
        Fixture fix = null;

        switch (InternationalGame.Instance.g_matchday_flowpos)
        {
            case 0:

				
				//Work out if there is a game to play today
				if (InternationalGame.Instance.Schedule.UnplayedMatchExistsForDisplayInt())
                {
                    Fixture matchToday = InternationalGame.ClubHasUnplayedMatchToday(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID);
                    fix = InternationalGame.ClubHasUnplayedMatchNow(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID, InternationalGame.Instance.CurrentDate);

                    if (matchToday != null && fix != null)
                    {
                        InternationalGame.Instance.g_matchday_nextfix = matchToday;
                    }


					InternationalGame.Instance.timeLocked = true;
                    return true;
				} else {
					//Each day advance the date to the start of the day...this only works when the player has no matches on any given date
					if(InternationalGame.Instance.Schedule.UnplayedScheduleDate != DateTime.MinValue && InternationalGame.Instance.Schedule.UnplayedScheduleDate <= InternationalGame.Instance.CurrentDate.AddHours(-2))
					{
						InternationalGame.Instance.Schedule.BringUpToDateInt();
					}
					
					return false;
				}
				
				
			case 1:
                if (UI.GetInstance().g_currentscreen != UI.SCREEN_INTER_INBOX_RESULTS)
                {
					UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_INBOX_RESULTS, new MatchdayResultsFixturesScreenStackOpts() { scheduleIndex = InternationalGame.Instance.Schedule.GetUnplayedScheduleIndex() });
					
					return true;
				} else {
					
					 // need this because we may not have a game on this exact date slot (depends when you saved this game)...keep looking until we either find one or run out of slots
					if (InternationalGame.Instance.g_matchday_nextfix == null) {
						Fixture matchToday = InternationalGame.ClubHasUnplayedMatchToday(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID);
						fix = InternationalGame.ClubHasUnplayedMatchNow(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID, InternationalGame.Instance.CurrentDate);

						if (matchToday != null && fix != null) {

							InternationalGame.Instance.g_matchday_nextfix = matchToday;

						}
					}
					
					if (InternationalGame.Instance.g_matchday_nextfix != null) {
						
					
						if(InternationalGame.Instance.g_matchday_nextfix.competitiontype == 5)
						{
							InternationalGame.Instance.g_matchday_flowpos = 3;

							ProcessInt();
							break;
						}
						else
						{
							InternationalGame.Instance.g_matchday_flowpos += 1;
						}

						
					} else {
						
						InternationalGame.Instance.g_matchday_flowpos = 11;

						ProcessInt();
						return true;
					}
					
				}
				
				goto case 2;
            case 2:
				
				InternationalGame.Instance.g_matchday_flowpos += 1;
				
				goto case 3;
            case 3:
				Fixture matchToday2 = InternationalGame.ClubHasUnplayedMatchToday(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID);
				fix = InternationalGame.ClubHasUnplayedMatchNow(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID, InternationalGame.Instance.CurrentDate);

				if (matchToday2 != null && fix != null)
                {
                    InternationalGame.Instance.g_matchday_nextfix = matchToday2;
                }
				
				if (UI.GetInstance().g_currentscreen != UI.SCREEN_INTER_TACTICS)
                {
					UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_TACTICS, false);
					
					return true;
				} else {
					TacticsValid validityCheck = ValidateTacticsInt();
					if (validityCheck.success || InternationalGame.Instance.DEBUG_TOOLS_PROCESSING)
                    {
						
						// authorised player subs/tacs changes (not while match is live)
						InternationalGame.Instance.g_matchday_flowpos = 4;
						
						if (InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].MatchdayType != (int) Constants.MatchdayType.SIM) {
							InternationalGame.Instance.g_matchday_flowpos = 6;
						}

                    } else {
						Helpers.ShowToast(Translation.GetText(validityCheck.reason));
                        break;
					}

				}
				
			    goto case 6;
            case 6:            	
				// check for any game to play today
				Fixture matchToday3 = InternationalGame.ClubHasUnplayedMatchToday(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID);
				fix = InternationalGame.ClubHasUnplayedMatchNow(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID, InternationalGame.Instance.CurrentDate);

				if (matchToday3 != null && fix != null)
                {
                    InternationalGame.Instance.g_matchday_nextfix = matchToday3;
                }
				
				if (UI.GetInstance().g_currentscreen != UI.SCREEN_INTER_MATCHPREVIEW)
                {
					 InternationalGame.Instance.PreFixture(InternationalGame.Instance.g_matchday_nextfix, InternationalGame.Instance.CurrentDate);					
					UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_MATCHPREVIEW, new MatchPreviewScreenStackOpts()
					{ homeLineup = InternationalGame.Instance.g_tm[0].lineup, awayLineup=InternationalGame.Instance.g_tm[1].lineup,});
					
					return true;
				} else {
					InternationalGame.Instance.g_matchday_saveseed = InternationalGame.Instance.Random.GetSeed();
					
					int[][] fixture_tms_lineup = new int[2][];
							for(int tm_ix = 0; tm_ix < 2; tm_ix++) {
								fixture_tms_lineup[tm_ix] = new int[18];
								for(int ltm_ix = 0; ltm_ix < 18; ltm_ix++) {
									fixture_tms_lineup[tm_ix][ltm_ix] = InternationalGame.Instance.g_tm[tm_ix].lineup[ltm_ix];
								}
							}
					
					InternationalGame.Instance.g_fixtureTime = InternationalGame.Instance.CurrentDate;

					Fixture tFix = InternationalGame.Instance.g_matchday_nextfix;
					int seed = InternationalGame.Instance.Random.GetSeed();
						InternationalGame.Instance.g_matchday_flowpos = 4;
						
					goto case 4;
				}
            case 4:
                if (InternationalGame.Instance.g_matchday_flowpos == 4)
                {
                    InternationalGame.Instance.g_matchday_saveseed = InternationalGame.Instance.Random.GetSeed();

                    int[][] fixtureTmsLineup = new int[2][];

                    for (int tmIX = 0; tmIX < 2; tmIX++)
                    {
                        fixtureTmsLineup[tmIX] = new int[18];
                        for (int ltmIX = 0; ltmIX < 18; ltmIX++)
                        {
                            fixtureTmsLineup[tmIX][ltmIX] = Game.instance.g_tm[tmIX].lineup[ltmIX];
                        }
                    }

                    InternationalGame.Instance.g_fixtureTime = InternationalGame.Instance.CurrentDate;
					
						
					if (InternationalGame.Instance.DEBUG_TOOLS_PROCESSING || InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].MatchdayType == (int) Constants.MatchdayType.SIM)
                    {
						
						EngineQuick.PlayFixtureInt(InternationalGame.Instance.g_matchday_nextfix, InternationalGame.Instance.CurrentDate);
						ProcessAfterMatchDayInt();
					}
					else
					{
						//live
						if (Constants.LIVE_SCORES_ENABLED)
						{
							InternationalGame.Instance.Schedule.BringUpToDateInt();
						}

                    	InternationalGame.Instance.LoadFixtureToSE(InternationalGame.Instance.g_matchday_nextfix, InternationalGame.Instance.g_fixtureTime, InternationalGame.Instance.g_matchday_saveseed);

						// Load the match UnityScene
						InternationalGame.Instance.ReturningFromMatchday = true;
						String activeSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
						if ( activeSceneName != "Match" )
						{
							UnityEngine.Object.DontDestroyOnLoad(InternationalGame.Instance);
							UnityEngine.SceneManagement.SceneManager.LoadScene("Scenes/Match");
						}
					}
                }

                break;
			
            case 11:
                InternationalGame.Instance.Schedule.BringUpToDateInt();
				
                InternationalGame.Instance.CurrentDate = InternationalGame.Instance.CurrentDate.AddHours(2);

				//Go straight to win screen if cup competition is won
				if (InternationalGame.Instance.Competition.cup.InCup.Count == 1)
				{
					InternationalGame.Instance.UpdateEndStatus(1);
					//check if winner
					if(InternationalGame.Instance.winner == InternationalGame.Instance.ManagedClub[0].ClubID)
					{
                    	UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_WIN);
					}else{
						UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_LOSE);
					}
            	}
				else if (InternationalGame.Instance.Competition.Status == InternationalCompStatus.CupStage)
				{

						UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_CUP_STAGE);
					
				}
				else
				{

					UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_INBOX_RESULTS, new MatchdayResultsFixturesScreenStackOpts() { scheduleIndex = InternationalGame.Instance.Schedule.GetPlayedScheduleIndex() });
				}

				InternationalGame.Instance.g_matchday_flowpos += 1;
				InternationalComp Competition = InternationalGame.Instance.Competition;
				int managedClub = InternationalGame.Instance.ManagedClub[0].ClubID;

                bool schedulenotifications = Competition.cup.InCup.Contains(managedClub) || !Competition.ManagedClubGroupfinished();
                
				//Check if we need to schedule notifications
				if (schedulenotifications)
					ScheduleNextMatchRemindersInt();
				else
					NotificationController.CancelScheduledNotifications();

				if(InternationalGame.Instance.g_matchday_nextfix != null)
				{
					InternationalGame.Instance.g_matchday_nextfix = null;
					if(!InternationalGame.Instance.DEBUG_TOOLS_PROCESSING)
				  	{
					  SaveInt.SaveData(true);
				    }
				}
				
				
				return true;
            	
            case 5: //Test if game is a simple game and skips to results
                if (InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].MatchdayType == (int)Constants.MatchdayType.INSANE)
                {
                    return false;
                }

                return true;
            case 12:

                InternationalGame.Instance.timeLocked = false;
                InternationalGame.Instance.g_matchday_flowpos = 13;
                return true;

            default:
                break;
        }
        
		return true;
	}

    public static LiveTableOutput AddLiveTableRow(LiveTable row)
    {
        if (!Constants.LIVE_SCORES_ENABLED)
            return null;

        LiveTableOutput newrow = new LiveTableOutput();
        newrow.clubID = row.clubID;
        newrow.clubName = row.clubName;
        newrow.StartPosition = row.StartPosition;
        newrow.StartingGD = row.goalDifference;
        newrow.leagueID = row.leagueID;
        newrow.played = row.played;
        newrow.startingPoints = row.points;
        newrow.currentPoints = newrow.startingPoints;
        newrow.currentPosition = newrow.StartPosition;
        newrow.currentGoalDifference = newrow.StartingGD;

        return newrow;
    }

    public static LiveTable SetUpLiveTable(bool groupStages = true)
    {
        if (!Constants.LIVE_SCORES_ENABLED)
            return null;

        int clubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;

        ContinentalComp comp = Game.instance.g_continentalCompetitions[Game.instance.g_matchday_nextfix.competitionid];

        LiveTable row = new LiveTable();
        
        List<CupGroup> groups = comp.groups;
        int sortedgp = 0;
        int groupNum = 0;

        for (int x = 0; x < comp.numclubs; ++x)
        {
            for (int y = 0; y < groups[groupNum].numclubs; ++y)
            {
                sortedgp = groups[groupNum].clubix[y];
                row.clubID = groups[groupNum].clubid[sortedgp];
                if (clubID == row.clubID)
                    break;
            }
            if (clubID == row.clubID)
                break;
            groupNum++;
        }

        int goalsFor = 0;
        int goalsAgainst = 0;
        int goalDif = 0;
        int gamesPld = 0;
        int points = 0;


        for (int i = 0; i < groups[groupNum].numclubs; i++)
        {
            sortedgp = groups[groupNum].clubix[i];
            row.clubID = groups[groupNum].clubid[sortedgp];
            row.clubName = Club.GetName(row.clubID);
            row.StartPosition = i + 1;

            if (groups[groupNum].gamespld.Count != 0)
            {
                goalsFor = groups[groupNum].goalsfor[sortedgp];
                goalsAgainst = groups[groupNum].goalsagainst[sortedgp];
                gamesPld = groups[groupNum].gamespld[sortedgp];
                points = (groups[groupNum].gameswon[sortedgp] * 3) + (groups[groupNum].gamesdrawn[sortedgp]);
            }
            goalDif = goalsFor - goalsAgainst;
            row.goalDifference = goalDif;
            row.played = gamesPld;
            row.points = points;
            
            Game.instance.g_LiveTable.Add(AddLiveTableRow(row));
        }

        return row;

    }

    public static LiveTable SetUpLiveTableInt(bool groupStages = true)
    {
        if (!Constants.LIVE_SCORES_ENABLED)
            return null;

        int clubID = InternationalGame.Instance.ManagedClub[0].ClubID;

        InternationalComp comp = InternationalGame.Instance.Competition;

        LiveTable row = new LiveTable();
        
        List<InterCupGroup> groups = comp.groups;
        int sortedgp = 0;
        int groupNum = 0;

        for (int x = 0; x < comp.numclubs; ++x)
        {
            for (int y = 0; y < groups[groupNum].numclubs; ++y)
            {
                sortedgp = groups[groupNum].clubix[y];
                row.clubID = groups[groupNum].clubid[sortedgp];
                if (clubID == row.clubID)
                    break;
            }
            if (clubID == row.clubID)
                break;
            groupNum++;
        }

        int goalsFor = 0;
        int goalsAgainst = 0;
        int goalDif = 0;
        int gamesPld = 0;
        int points = 0;


        for (int i = 0; i < groups[groupNum].numclubs; i++)
        {
            sortedgp = groups[groupNum].clubix[i];
            row.clubID = groups[groupNum].clubid[sortedgp];
            row.clubName = InternationalClub.GetName(row.clubID);
            row.StartPosition = i + 1;

            if (groups[groupNum].gamespld.Count != 0)
            {
                goalsFor = groups[groupNum].goalsfor[sortedgp];
                goalsAgainst = groups[groupNum].goalsagainst[sortedgp];
                gamesPld = groups[groupNum].gamespld[sortedgp];
                points = (groups[groupNum].gameswon[sortedgp] * 3) + (groups[groupNum].gamesdrawn[sortedgp]);
            }
            goalDif = goalsFor - goalsAgainst;
            row.goalDifference = goalDif;
            row.played = gamesPld;
            row.points = points;
            
            InternationalGame.Instance.g_LiveTable.Add(AddLiveTableRow(row));
        }

        return row;

    }

    public static LiveTable SetUpLiveTable()
    {
        if (!Constants.LIVE_SCORES_ENABLED)
            return null;

        int clubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        int clubPos = Club.GetLeaguePosition(clubID) - 1;

        int leagueNo = Club.GetLeagueDataId((short)clubID);
        int division = Club.GetDivision((short)clubID);
        League league = Helpers.GetLeagueFromSeason(leagueNo);

        LiveTable row = new LiveTable();

        for (int i = 0; i < league.NumClubs; i++)
        {
            int j = league.ClubIX[i];
            row.clubID = league.ClubID[j];
            row.clubName = Club.GetName(row.clubID);
            row.StartPosition = i + 1;

            int goalDif = league.GoalsFor[j] - league.GoalsAgainst[j];
            row.leagueID = leagueNo;
            row.goalDifference = goalDif;
            row.played = league.GamesPld[j];
            int points = (league.GamesWon[j] * 3) + (league.GamesDrawn[j]);
            row.points = points;

            Game.instance.g_LiveTable.Add(AddLiveTableRow(row));
        }

        return row;

    }

    public static LiveScoresOutput AddEvent(LiveScores Event)
    {
        LiveScoresOutput newItem = new LiveScoresOutput();
        newItem.homeScore = Event.homeScore;
        newItem.awayScore = Event.awayScore;
        newItem.awayClubID = Event.awayClubID;
        newItem.awayClubName = Event.awayClubName;
        newItem.homeClubID = Event.homeClubID;
        newItem.homeClubName = Event.homeClubName;
        newItem.competitionID = Event.competitionID;
        newItem.HomeEvent = Event.isAtHome;
        newItem.redCard = Event.redCard;
        newItem.goalEvent = Event.goalEvent;
        if (!newItem.redCard)
        {
            newItem.playerID = Event.playerID;
            newItem.playerName = Event.playerName;
            newItem.eventTime = Event.eventTime;
            newItem.type = Event.type;
        }
        else
        {
            newItem.playerID = Event.playerID;
            newItem.playerName = Event.playerName;
            newItem.eventTime = Event.eventTime;
            newItem.cardTime = Event.cardTime;
        }

        return newItem;
    }

    public static LiveScores SetTodaysFixturesLiveScores(Fixture fixture, DateTime fixturetime, Fixture playerNextfixture)
    {

        LiveScores gameEvent = new LiveScores();

        if (fixture.competitionid == playerNextfixture.competitionid)
        {
            //club and comp data
            gameEvent.homeClubID = fixture.clubid[0];
            gameEvent.awayClubID = fixture.clubid[1];
            gameEvent.homeClubName = Club.GetName(gameEvent.homeClubID);
            gameEvent.awayClubName = Club.GetName(gameEvent.awayClubID);
            gameEvent.competitionID = fixture.competitionid;
            fixture.red = fixture.red.OrderBy(x => x.time).ToList();

            for (int i = 0; i < fixture.red.Count; i++)
            {
                gameEvent.redCard = true;
                gameEvent.eventTime = fixture.red[i].time;
                gameEvent.cardTime = fixture.red[i].time;
                gameEvent.playerID = fixture.red[i].playerid;
                gameEvent.playerName = Player.GetName(gameEvent.playerID, false);

                //score at time of red card
                for (int j = 0; j < fixture.goal.Count; j++)
                {
                    if (fixture.goal[j].time < fixture.red[i].time)
                    {
                        if (gameEvent.homeClubID == Player.GetClubID(fixture.goal[j].playerid))
                            gameEvent.homeScore++;
                        else
                            gameEvent.awayScore++;
                    }
                }
                gameEvent.goalEvent = false;
                if (gameEvent.homeClubID == Player.GetClubID(gameEvent.playerID))
                    gameEvent.isAtHome = true;
                else
                    gameEvent.isAtHome = false;

                addToLiveScores(AddEvent(gameEvent));
            }

            gameEvent.homeScore = 0;
            gameEvent.awayScore = 0;
            gameEvent.redCard = false;

            fixture.goal.Sort(delegate(Goal a, Goal b) { return a.time.CompareTo(b.time); });

            for (int i = 0; i < fixture.goal.Count; i++)
            {
                gameEvent.eventTime = fixture.goal[i].time;
                gameEvent.playerID = fixture.goal[i].playerid;
                gameEvent.playerName = Player.GetName(gameEvent.playerID, false);
                gameEvent.goalEvent = true;

                if (gameEvent.homeClubID == Player.GetClubID(gameEvent.playerID))
                {
                    gameEvent.homeScore++;
                    gameEvent.isAtHome = true;
                }
                else
                {
                    gameEvent.awayScore++;
                    gameEvent.isAtHome = false;
                }

                gameEvent.type = fixture.goal[i].type;

                addToLiveScores(AddEvent(gameEvent));
            }

            addToAllGames(AddEvent(gameEvent));
        }

        return gameEvent;
    }

    private static void addToLiveScores(LiveScoresOutput item)
    {
        if (Game.isInternational)
        {
            InternationalGame.Instance.g_LiveScores.Add(item);
        }
        else
        {
            Game.instance.g_LiveScores.Add(item);
        }
    }

    private static void addToAllGames(LiveScoresOutput item)
    {
        if (Game.isInternational)
        {
            InternationalGame.Instance.g_allGames.Add(item);
        }
        else
        {
            Game.instance.g_allGames.Add(item);
        }
    }

    private static void ScheduleNextMatchReminders()
    {
        int clubid = Game.GetCurrentUserClubID();
        NextFixtureInfo nextfix = Game.instance.GetNextFixture(clubid);
        if (nextfix != null)
        {
            string weClubName = Game.instance.g_ClubData[clubid].Name;
            string nextOppClubName = Game.instance.g_ClubData[nextfix.fixture.clubid[0]].Name;
            if (nextfix.fixture.clubid[0] == clubid)
            {
                nextOppClubName = Game.instance.g_ClubData[nextfix.fixture.clubid[1]].Name;
            }
            NotificationController.ScheduleNextMatchReminders(weClubName, nextOppClubName);
        }
    }

    private static void ScheduleNextMatchRemindersInt()
    {
        int clubid = InternationalGame.Instance.ManagedClub[0].ClubID;
        NextFixtureInfo nextfix = InternationalGame.Instance.GetNextFixture(clubid);
        if (nextfix != null)
        {
            string weClubName = InternationalGame.Instance.g_InternationalTeamData[clubid].Name;
            string nextOppClubName = InternationalGame.Instance.g_InternationalTeamData[nextfix.fixture.clubid[0]].Name;
            if (nextfix.fixture.clubid[0] == clubid)
            {
                nextOppClubName = InternationalGame.Instance.g_InternationalTeamData[nextfix.fixture.clubid[1]].Name;
            }
            NotificationController.ScheduleNextMatchReminders(weClubName, nextOppClubName);
        }
    }

	public static void CheckMatchDayAchievements(Fixture fixture)
	{
		int clubId = Game.GetCurrentUserClubID();
		int userScore = fixture.score[0];
		int oppScore = fixture.score[1];
		int scoreTotal = oppScore + userScore;
		int userPens = fixture.pen[0];
		int oppPens = fixture.pen[1];
		int numberOfCorners = fixture.corners[0];
		int oppCorners = fixture.corners[1];
		int yellows = 0;
		int oppYellows = 0;
		int reds = 0;
		int oppReds = 0;
		int backPass = 0;
		
		int usersPoss = fixture.possession[0];
		int oppPoss = fixture.possession[1];
		
		int numberOfSubs = 0;
		int numberOfOppSubs = 0;
		int currentPlayer = 0;
        int backFour = 0;
        
		bool inUserTeam = false;
		bool inOppTeam = false;
		int playerSubs = fixture.tm1_playerid.Length;
		
		bool beenACleanSheet = false;
		int[] playersScoredIDs = new int[scoreTotal];
        int[] goalTimes = new int[scoreTotal];
        int[] playersScoredIDsPeriod1 = new int[scoreTotal];
        int goalsInPeriod1 = 0;
        int goalsInPeriod2 = 0;
		
		int[] useLineupIDs = new int[playerSubs];
		int[] useLineupStats = new int[playerSubs];
		int[] oppLineupIDs = new int[playerSubs];
		int[] oppLineupStats = new int[playerSubs];
		int headers = 0;
		int headersWon = 0;
		bool sixtyGoalsByHomePlayer = false;
		bool sixtyGoalsByAwayPlayer = false;
		int hwonTotal = fixture.shotsongoal[0];
		int awonTotal = fixture.shotsongoal[1];
		int hshots = fixture.shotsontarget[0];
		int ashots = fixture.shotsontarget[1];
		
		int numberOfYellows = fixture.yellow.Count;
		int numberOfReds = fixture.red.Count;

        int numberOfAssists = fixture.assist.Count;

        int[] playersYellowCarded = new int[numberOfYellows];
		int[] playersRedCarded = new int[numberOfReds];
		int[] assistingPlayerIDS = new int[numberOfAssists];

        if (fixture.competitiontype != 5)
		{
			for (int i = 0; i < playerSubs; i++)
			{
				useLineupIDs[i] = fixture.tm1_playerid[i];	
				useLineupStats[i] = fixture.tm1_performance[i];	
				oppLineupIDs[i] = fixture.tm2_playerid[i];	
				oppLineupStats[i] = fixture.tm2_performance[i];	

				if (useLineupStats[i] == 10)
                    numberOfSubs++;
				else if (oppLineupStats[i] == 10)
                    numberOfOppSubs++;

			}

			if (useLineupStats[0] == 10)
			{
				sixtyGoalsByHomePlayer = true;
			}
			
			if (oppLineupStats[0] == 10)
			{
				sixtyGoalsByAwayPlayer = true;
			}
			
			//get Assists
			for (int i = 0; i < numberOfAssists; i++)
			{
				if (clubId == Player.GetClubID(fixture.assist[i].playerid))
				{
					assistingPlayerIDS[i] = fixture.assist[i].playerid;
				}
			}
			
			//Get Yellow Cards
			for (int i = 0; i < numberOfYellows; i++)
			{
				if (clubId == Player.GetClubID(fixture.yellow[i].playerid))
				{
					playersYellowCarded[i] = fixture.yellow[i].playerid;
					yellows++;
				}
			}
			
			//Get Red Cards
			for (int i = 0; i < numberOfReds; i++)
			{
				if (clubId == Player.GetClubID(fixture.red[i].playerid))
				{
					playersRedCarded[i] = fixture.red[i].playerid;
					reds++;
				}
			}

            fixture.goal.Sort(delegate(Goal a, Goal b) { return a.time.CompareTo(b.time); });

			//find the goal scorer
			for (int i = 0; i < fixture.goal.Count; i++)
			{                
                if (fixture.goal[i].playerid != 0)
				{
                  currentPlayer = fixture.goal[i].playerid;
                  if (goalTimes[i] < 46)
                  {
                      playersScoredIDsPeriod1[i] = fixture.goal[i].time;
                  }
                  goalTimes[i] = fixture.goal[i].time; // collects time at interval into game of a goal scored
                  
                  if (clubId == Player.GetClubID(currentPlayer))
                  {
                      playersScoredIDs[i] = fixture.goal[i].playerid;
                      if (fixture.goal[i].type == Game.EVENT_GOAL_TYPE_PENALTY)
                      {
                          backPass++;				
                      }
                      goalsInPeriod2++;
                  }
                  else
                  {
                      goalsInPeriod1++;
                  }
                }
			}

            int fix1HomeGoals = 0;
            int fix1AwayGoals = 0;

            for (int i = 0; i < fixture.goal.Count; i++)
            {
                if (goalTimes[i] < 46)
                {
                    if (clubId == Player.GetClubID(fixture.goal[i].playerid)) // user club
                    {
                        fix1HomeGoals++;
                    }
                    else
                    {
                        fix1AwayGoals++;
                    }
                }
                if (clubId == Player.GetClubID(fixture.goal[i].playerid)) // if user club
                {
                    if (goalTimes[i] < 6) // score first 5 minutes
                    {
                        // pass achievement
                        Achievements.CheckSignificantGoal(goalTimes[i]);
                    }
                    else if (goalTimes[i] > 84 && i == scoreTotal - 1 && goalsInPeriod2 == goalsInPeriod1 + 1) // late last goal that wins by one
                    {
                        Achievements.CheckSignificantGoal(goalTimes[i]);
                    }
                }               
                if (fix1AwayGoals > fix1HomeGoals && goalsInPeriod2 > goalsInPeriod1)
                {
                    // achievement pass for home team for come back;
                    Achievements.CheckComeBackKingAchievement();
                }
			}

            if (fixture.clubid[0] == clubId)
			{
				backFour = userScore - oppScore; // goal difference - used for big win achievements
							
				if (numberOfSubs > 2)
				{
					Achievements.CheckManManagerAchievement(numberOfSubs);
				}
				
				if (sixtyGoalsByHomePlayer && oppScore == 0)
				{
					Achievements.CheckPerfectKeepingAchievement();
				}
				
				if (reds == 0 && yellows == 0)
				{
					Achievements.CheckFairPlayAchievement();
				}
				
				if (hwonTotal >= 25)
					Achievements.checkTotalShotsAchievement(hwonTotal);
				
				if (hshots >= 15)
					Achievements.checkTotalShotsOnTargetAchievement(hshots);

				if (userScore > 2)
				{
					CheckHatTrick(userScore, playersScoredIDs);
					CheckPlayerAssists(userScore, assistingPlayerIDS);
				}
 				if (userScore > 4)
				{
					if (oppScore == 0)
					{
						Achievements.SetGameDominatedAchievement(userScore);
					}
					
					CheckNumOfScorers(userScore, playersScoredIDs);
				}
				
				if (oppScore == 0)
				{
					// for steam achievement 
					if (userScore > 0)
					{
						Game.instance.g_ClubData[clubId].cleanSheetsTally += 1;
						beenACleanSheet = true;
					}
					else
					{
						Game.instance.g_ClubData[clubId].cleanSheetsTally = 1;
						beenACleanSheet = false;
					}
					
					Achievements.SetCleanSheetAchievement(Game.instance.g_ClubData[clubId].cleanSheetsTally, clubId, beenACleanSheet);
				}
                else
                {
                    Game.instance.g_ClubData[clubId].cleanSheetsTally = 0;
                }

				if (userPens > oppPens)
				{
					Achievements.SetPenaltyShootoutwinAchievement();
				}
				
				if (usersPoss > oppPoss)
				{
					Achievements.SetPossesionAchievement(usersPoss);
				}
				
				if(numberOfCorners > 9)
					Achievements.SetLotsOfCornersAcievement(numberOfCorners);

                if (backPass > 0)
                {
                    Achievements.SetScoredPenalty();
                }

            }
			else 
			{
				backFour = oppScore - userScore; // goal difference - used for big win achievements
				
				if (numberOfOppSubs > 2)
				{
					Achievements.CheckManManagerAchievement(numberOfOppSubs);
				}
				
				if (sixtyGoalsByAwayPlayer && userScore == 0)
				{
				    Achievements.CheckPerfectKeepingAchievement();
				}
				
				if (reds == 0 && yellows == 0)
				{
				    Achievements.CheckFairPlayAchievement();
				}
				
				if (awonTotal >= 25)
					Achievements.checkTotalShotsAchievement(awonTotal);
				
				if (ashots >= 15)
					Achievements.checkTotalShotsOnTargetAchievement(ashots);

				if (oppScore > 2)
				{
					CheckHatTrick(oppScore, playersScoredIDs);
					CheckPlayerAssists(oppScore, assistingPlayerIDS);
				}
				if (oppScore > 4)
				{
					if (userScore == 0)
					{
						Achievements.SetGameDominatedAchievement(oppScore);
					}
					CheckNumOfScorers(oppScore, playersScoredIDs);
				}
				
				if (userScore == 0)
				{
					// for steam achievement 
					if (oppScore > 0)
					{
						Game.instance.g_ClubData[clubId].cleanSheetsTally += 1;
						beenACleanSheet = true;
					}
					else
					{
						Game.instance.g_ClubData[clubId].cleanSheetsTally = 1;
						beenACleanSheet = false;
					}

				Achievements.SetCleanSheetAchievement(Game.instance.g_ClubData[clubId].cleanSheetsTally, clubId, beenACleanSheet);
				}
                else
                {
                    Game.instance.g_ClubData[clubId].cleanSheetsTally = 0;
                }

                if (backPass > 0)
                {
                    Achievements.SetScoredPenalty();
                }

                if (oppPens > userPens)
				{
					Achievements.SetPenaltyShootoutwinAchievement();
				}
				
				if (oppPoss > usersPoss)
				{
					Achievements.SetPossesionAchievement(oppPoss);
				}
				
				if(oppCorners > 9)
					Achievements.SetLotsOfCornersAcievement(oppCorners);

                Achievements.SetSteamProgressStatistic(Game.instance.g_ClubData[clubId].cleanSheetsTally, AchievementType.MATCH_CLEAN_SHEET_2);
            }

			if (backFour == 0)
			{
				Achievements.SetBigDrawAchievement(userScore);
			}
				
			Achievements.SetBigWinAchievement(backFour);
		}
	}
	
	public static void CheckNumOfScorers(int score, int[] playersScoredIDs)
	{	
		int numberOfDifferentScorers = 0;
		int differentScorers = 0;
		int[] sortThroughScorers = new int[score];
		
		for (int i = 0; i < playersScoredIDs.Length; i++)
		{
			bool isDifferent = false;
			
			if (playersScoredIDs[i] == 0) //guard against own goals.
				continue;
			
			//loop through, seeing if the playerID is already recorded.
			for (int j = 0; j < score; j++)
			{
				if (playersScoredIDs[i] == sortThroughScorers[j])
				{
					isDifferent = true;
				}
			}
			
			if (!isDifferent)
			{
				//add goalScorer to different players
				
				sortThroughScorers[differentScorers] = playersScoredIDs[i];
				differentScorers++;
			}
		}
		if (differentScorers >= 5)
		{	
			Achievements.SetDifferentScorers(differentScorers);
		}
		
		Debug.Log("Number of Scorers = " + differentScorers);
	}
	
	public static void CheckHatTrick(int score, int[] playersScoredIDs)
	{
		int totalScored = 0;
		
		for (int i = 0; i < playersScoredIDs.Length; i++)
		{
			
			if (playersScoredIDs[i] == 0)
				continue;
			for (int j = 0; j < playersScoredIDs.Length; j++)
			{
				if (playersScoredIDs[i] == playersScoredIDs[j])
				{
					totalScored++;
				}
			}
			if (totalScored >= 3)
			{
				Achievements.SetHatTrickScored(totalScored);
			}
			totalScored = 0;
		}
	}
	
	public static void CheckPlayerAssists(int score, int[] playersAssisted)
	{
		int totalAssists = 0;
		
		for (int i = 0; i < playersAssisted.Length; i++)
		{
			if (playersAssisted[i] == 0)
				continue;
			for (int j = 0; j < playersAssisted.Length; j++)
			{
				if (playersAssisted[i] == playersAssisted[j])
				{
					totalAssists++;
				}
			}
			if (totalAssists >= 3)
			{
				Achievements.SetLotsOfAssists(totalAssists);
			}
			totalAssists = 0;
		}
	}
	
    public static void ProcessAfterMatchDay()
    {
		Save.saveInProgress = false; //Match day completed, save can continue cleanly now
		
		Game.PostFixture(Game.instance.g_matchday_nextfix, Game.instance.CurrentDate);

		Game.instance.Random.SetSeed(Game.instance.g_matchday_saveseed);

        Game.instance.g_matchday_flowpos = 11;

		Game.instance.ui.ChangeScreen(UI.SCREEN_MATCHREPORT, new MatchReportScreenStackOpts()
		{ fixture = Game.instance.g_matchday_nextfix});

		UI.GetInstance().ClearStack();

		//Make Play Match screen interactable (incase it was disabled)
		if(Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == (int)Constants.MatchdayType.SIM)
		{
			if (Game.isDesktop)
			{
					UI.GetInstance().CheckForAndCreateScreenIfNeeded(UI.SCREEN_MATCHPREVIEW);
                	GameObject tMatchScreen = UI.screens[UI.SCREEN_MATCHPREVIEW];
			}
			else
			{
				UI.GetInstance().CheckForAndCreateScreenIfNeeded(UI.SCREEN_MATCHPREVIEW);
                GameObject tMatchScreen = UI.screens[UI.SCREEN_MATCHPREVIEW];
				UnityEngine.UI.Button playMatchButton = tMatchScreen.transform.Find("TopPanel/PlayMatch").GetComponent<UnityEngine.UI.Button>();
				playMatchButton.interactable = true;
			}
		}
		

		{
			GameObject gameObjectLoader = GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner").gameObject;
			if (gameObjectLoader.activeSelf)
            {
                gameObjectLoader.transform.Find("LoadingPanel/GameCalendar").gameObject.SetActive(false);
                gameObjectLoader.SetActive(false);
            }

		}
		
	{
			//Player has just played match for the first time...great achievement!!
		if(!PlayerPrefs.HasKey("prefanalyticsmatchcomplete"))
		{

			AppsFlyerPluginWrapper.TrackEvent("MatchCompleted", "true");
            UnityEngine.Analytics.Analytics.CustomEvent("MatchCompleted");
			
			#if !UNITY_ANDROID //Android needs its hands held, so don't do this once for that platform
			PlayerPrefs.SetInt("prefanalyticsmatchcomplete", 1);
			#endif

		}
	}

		AppsFlyerPluginWrapper.TrackEvent("MatchComplete", "true");
        UnityEngine.Analytics.Analytics.CustomEvent("MatchComplete");


        int usersClubID = Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[0].ClubID ? Game.instance.g_matchday_nextfix.clubid[0] : Game.instance.g_matchday_nextfix.clubid[1];
        int oppClubID = Game.instance.g_matchday_nextfix.clubid[0] != Game.instance.ManagedClub[0].ClubID ? Game.instance.g_matchday_nextfix.clubid[0] : Game.instance.g_matchday_nextfix.clubid[1];
        
        // write stats to profile if user won
        if (Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[0].ClubID && Game.instance.g_matchday_nextfix.score[0] > Game.instance.g_matchday_nextfix.score[1] || 
            Game.instance.g_matchday_nextfix.clubid[1] == Game.instance.ManagedClub[0].ClubID && Game.instance.g_matchday_nextfix.score[1] > Game.instance.g_matchday_nextfix.score[0])
        {
            Game.instance.AddManagerPoints(Constants.CONST_MANAGER_REWARD_WIN_MATCH);
            if (Game.instance.g_matchday_nextfix.competitiontype != 5)
            {
                UpdateManagerProfile(usersClubID, oppClubID, MatchResult.Win);
            }
            // ask for a rating once a few games have been played
            if (Game.instance.ManagedProfile.GetGamesPlayedCurrentClub() > 5)
            {
                Game.instance.showRateAppModalOnContinue = true;
            }
        }
		
        // write stats to profile if user lost
        if (Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[0].ClubID && Game.instance.g_matchday_nextfix.score[0] < Game.instance.g_matchday_nextfix.score[1] || 
            Game.instance.g_matchday_nextfix.clubid[1] == Game.instance.ManagedClub[0].ClubID && Game.instance.g_matchday_nextfix.score[1] < Game.instance.g_matchday_nextfix.score[0])	
        {
            if (Game.instance.g_matchday_nextfix.competitiontype != 5)
            {
                UpdateManagerProfile(usersClubID, oppClubID, MatchResult.Lose); 
            }
        }
        
        // write stats to profile if it's a draw
        if (Game.instance.g_matchday_nextfix.clubid[0] == Game.instance.ManagedClub[0].ClubID && Game.instance.g_matchday_nextfix.score[0] == Game.instance.g_matchday_nextfix.score[1] ||
            Game.instance.g_matchday_nextfix.clubid[1] == Game.instance.ManagedClub[0].ClubID && Game.instance.g_matchday_nextfix.score[1] == Game.instance.g_matchday_nextfix.score[0])
        {
            if (Game.instance.g_matchday_nextfix.competitiontype != 5)
            {
                UpdateManagerProfile(usersClubID, oppClubID, MatchResult.Draw); 
            }
        }
    }

	public static void ProcessAfterMatchDayInt()
    {
		Save.saveInProgress = false; //Match day completed, save can continue cleanly now
		
		InternationalGame.Instance.PostFixture(InternationalGame.Instance.g_matchday_nextfix, InternationalGame.Instance.CurrentDate);

		InternationalGame.Instance.Random.SetSeed(InternationalGame.Instance.g_matchday_saveseed);

        InternationalGame.Instance.g_matchday_flowpos = 11;

		UI.GetInstance().ChangeScreenInternational(UI.SCREEN_INTER_MATCHREPORT, new MatchReportScreenStackOpts()
		{ fixture = InternationalGame.Instance.g_matchday_nextfix});

		UI.GetInstance().ClearStack();

		//Make Play Match screen interactable (incase it was disabled)
		if(InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].MatchdayType == (int)Constants.MatchdayType.SIM)
		{
			if (Game.isDesktop)
			{
					UI.GetInstance().CheckForAndCreateScreenIfNeededInt(UI.SCREEN_INTER_MATCHPREVIEW);
                	GameObject tMatchScreen = UI.screens[UI.SCREEN_INTER_MATCHPREVIEW];
			}
			else
			{
				UI.GetInstance().CheckForAndCreateScreenIfNeededInt(UI.SCREEN_INTER_MATCHPREVIEW);
                GameObject tMatchScreen = UI.screens[UI.SCREEN_INTER_MATCHPREVIEW];
				UnityEngine.UI.Button playMatchButton = tMatchScreen.transform.Find("TopPanel/PlayMatch").GetComponent<UnityEngine.UI.Button>();
				playMatchButton.interactable = true;
			}
		}
		

		{
			GameObject gameObjectLoader = GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner").gameObject;
			if (gameObjectLoader.activeSelf)
            {
                gameObjectLoader.transform.Find("LoadingPanel/GameCalendar").gameObject.SetActive(false);
                gameObjectLoader.SetActive(false);
            }

		}
		
	{
			//Player has just played match for the first time...great achievement!!
		if(!PlayerPrefs.HasKey("prefanalyticsmatchcomplete"))
		{

			AppsFlyerPluginWrapper.TrackEvent("MatchCompleted", "true");
            UnityEngine.Analytics.Analytics.CustomEvent("MatchCompleted");
			
			#if !UNITY_ANDROID //Android needs its hands held, so don't do this once for that platform
			PlayerPrefs.SetInt("prefanalyticsmatchcomplete", 1);
			#endif

		}
	}

		AppsFlyerPluginWrapper.TrackEvent("MatchComplete", "true");
        UnityEngine.Analytics.Analytics.CustomEvent("MatchComplete");

        int usersClubID = InternationalGame.Instance.g_matchday_nextfix.clubid[0] == InternationalGame.Instance.ManagedClub[0].ClubID ? InternationalGame.Instance.g_matchday_nextfix.clubid[0] : InternationalGame.Instance.g_matchday_nextfix.clubid[1];
        int oppClubID = InternationalGame.Instance.g_matchday_nextfix.clubid[0] != InternationalGame.Instance.ManagedClub[0].ClubID ? InternationalGame.Instance.g_matchday_nextfix.clubid[0] : InternationalGame.Instance.g_matchday_nextfix.clubid[1];
    }

    public static int EncodeWinningAndUnbeatenStreak(int winning, int unbeaten, int cleansheet)
    {
        return ((winning & 0xFF)) | ((unbeaten & 0xFF) << 8) | ((cleansheet & 0xFF) << 16);
    }

    public static int[] DecodeWinningStreakAndUnbeatenStreak(int encodedUnbeatenWinStreak)
    {
        return new int[] { (encodedUnbeatenWinStreak & 0xFF), (encodedUnbeatenWinStreak >> 8) & 0xFF, (encodedUnbeatenWinStreak >> 16) & 0xFF };
    }

    private static void UpdateManagerProfile(int usersClubID, int oppClubID, MatchResult result)
    {
        int usersAvRate = Club.GetAverageRating(usersClubID);
        int oppAvRate = Club.GetAverageRating(oppClubID);
                
        switch(result)
        {
            case MatchResult.Win:
                //add points for a win against an "easy" team
                if (usersAvRate > oppAvRate)
                    Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].gamePoints += (oppAvRate * 1.13);
                else
                    Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].gamePoints += (oppAvRate * 1.45);
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].wins += 1;
                Game.instance.g_ClubData[usersClubID].winTally += 1;
                Game.instance.g_ClubData[usersClubID].unbeatenTally += 1;
                
                break;
            case MatchResult.Draw:
                //add points for a draw against an "easy" team
                if (usersAvRate > oppAvRate)
                    Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].gamePoints += (oppAvRate * 0.95);
                else
                    Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].gamePoints += (oppAvRate * 1.15);
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].draws += 1;
                Game.instance.g_ClubData[usersClubID].winTally = 0;
                Game.instance.g_ClubData[usersClubID].unbeatenTally += 1;

                break;
            case MatchResult.Lose:
                //add points for a loss against an "easy" team
                if (usersAvRate > oppAvRate)
                    Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].gamePoints += (oppAvRate * 0.7);
                else
                    Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].gamePoints += (oppAvRate * 0.725);
                Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].loses += 1;
                Game.instance.g_ClubData[usersClubID].winTally = 0;
                Game.instance.g_ClubData[usersClubID].unbeatenTally = 0;

                break;
           }
        
        Game.instance.ManagedProfile.CareerHistory[usersClubID].seasonHistory[Game.instance.g_season.SeasonID].gamesPlayed += 1;
    } 

	public static void AddFixtureClubMessages(Fixture fixture)
    {
        AddFixtureClubMessages(fixture, DateTime.MinValue);
    }

    public static void AddFixtureClubMessages(Fixture fixture, DateTime fixturetime)
    {
        if (fixture != null)
        {
            //Process club messages
            if (fixturetime == DateTime.MinValue || (Game.instance.CurrentDate - fixturetime).Days <= 14) //only allow to add 2 weeks back when loading savefile
            {
                List<Message> messageList = Game.instance.ManagedClub[Game.instance.g_currUser].messages;
                int messageCount = messageList.Count;
                for (int i = 0; i < messageCount; i++)
                {
                    Message existingmessage = messageList[i];
                    if (existingmessage.Type == (int)Constants.ClubMessage.CLUB_MESSAGE_RESULT)
                    {
                        if ((int)existingmessage.Params[0] == fixture.clubid[0] && (int)existingmessage.Params[1] == fixture.clubid[1] &&
                            (int)existingmessage.Params[2] == fixture.score[0] && (int)existingmessage.Params[3] == fixture.score[1])
                        {
                            return; // Already got a message for this fixture result
                        }
                    }
                }
                Messages.Add((int)Constants.ClubMessage.CLUB_MESSAGE_RESULT, new object[] { fixture.clubid[0], fixture.clubid[1], fixture.score[0], fixture.score[1], fixture.pen[0], fixture.pen[1], fixture.competitiontype, fixture.competitionid });

                if (fixture.competitiontype == 2)
                {
                    int userpos = 0;
                    int oppos = 1;
                    if (fixture.clubid[1] == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
                    {
                        userpos = 1;
                        oppos = 0;
                    }
                    int userleaguepos = Club.GetLeaguePosition(fixture.clubid[userpos]);
                    int oppleaguepos = Club.GetLeaguePosition(fixture.clubid[oppos]);
                    if (Math.Abs(userleaguepos - oppleaguepos) > 7)
                    {
                        if (userleaguepos < oppleaguepos && fixture.score[userpos] < fixture.score[oppos])
                        {
                            //Manager of big club upset by defeat against small club
                            Messages.Add((int)Constants.ClubMessage.CLUB_MESSAGE_UPSET_DEFEAT, new object[] { fixture.clubid[0], fixture.clubid[1] });
                        }
                        else if (userleaguepos > oppleaguepos && fixture.score[userpos] > fixture.score[oppos])
                        {
                            //Manager of small club thrilled by win against big club
                            Messages.Add((int)Constants.ClubMessage.CLUB_MESSAGE_UPSET_WIN, new object[] { fixture.clubid[0], fixture.clubid[1] });
                        }
                    }
                }
            }
        }
    }

    public static TacticsValid ValidateTactics()
	{
		int playerid;
		bool isValid = true;
		string reason = String.Empty;
		int clubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        int compType = -1;
        int compId = -1;
        NextFixtureInfo nextFix = null;

        if (Game.instance.ManagedClub.Length > 0) // chance for 0 if user hits continue too quick
        {
            nextFix = Game.instance.GetNextFixture(clubid);
            if (nextFix != null)
            {
                compType = nextFix.fixture.competitiontype;
                compId = nextFix.fixture.competitionid;
            }
        }

        int clubCtyId = Club.GetCountryDataID(clubid);
        String clubCtyCode = CountryData.GetCode(clubCtyId);

        int countForeign = 0;
		for (int i = 0; i < Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length; i++)
		{
			playerid = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup[i];
            int plCtyId = PlayerData.GetCountryDataID(playerid);
            if (playerid != 0)
			{
                if (Player.IsInjured(playerid, Game.instance.CurrentDate))
				{
					isValid = false;
					reason = Translation.GetText("tact-submit-inj-suspended-err");
					break;
                }

                if (Player.IsSuspended(playerid, Player.GetAssociationID(playerid), compType, compId))
                {
					isValid = false;
					reason = Translation.GetText("tact-submit-inj-suspended-err");
					break;
                }

                if (Game.instance.IsChinaBuild && clubCtyCode == "CHN" && compType != -1 &&
                        compType != 5 && 
                        plCtyId != clubCtyId)
                {
                    if (++countForeign > 3)
                    {
                        isValid = false;
                        reason = Translation.TemplateReplace(Translation.GetText("tact-submit-too-many-foreign"),
                        new System.Collections.Generic.Dictionary<string, string>
                        {
                            {"Number", 3.ToString()},
                            {"Nationality", Translation.GetText("nat-China")}
                        });
                        break;
                    }
                }
            }
			else
			{
                Helpers.ShowToast(Translation.GetText("invalid-lineup"));
				UI.GetInstance().ChangeScreen(9, false);

                isValid = false;
				reason = String.Empty;
                break;
			}
		}
		
        TacticsValid tacticsValidity = new TacticsValid();
        tacticsValidity.success = isValid;
        tacticsValidity.reason = reason;

        return tacticsValidity;
	}

    public static TacticsValid ValidateTacticsInt()
    {
        int playerid;
        bool isValid = true;
        string reason = String.Empty;
        int clubid = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].ClubID;
        int compType = -1;
        int compId = -1;
        NextFixtureInfo nextFix = null;

		if (InternationalGame.Instance.ManagedClub.Length > 0) // chance for 0 if user hits continue too quick
        {
            nextFix = InternationalGame.Instance.GetNextFixture(clubid);
            if (nextFix != null)
            {
                compType = nextFix.fixture.competitiontype; 
                compId = nextFix.fixture.competitionid;
            }
        }

        for (int i = 0; i < 11; i++)
        {
            playerid = InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].Lineup[i];
            if (playerid != 0)
            {
                

                if (InternationalPlayer.IsInjured(playerid, InternationalGame.Instance.CurrentDate))
				{
					isValid = false;
					reason = "tact-submit-inj-suspended-err";
					break;
                }

                if (InternationalPlayer.IsSuspended(playerid, Player.GetAssociationID(playerid), compType, compId))
				{
					isValid = false;
					reason = "tact-submit-inj-suspended-err";
					break;
                }
            }
            else
            {                
                Helpers.ShowToast(Translation.GetText("invalid-lineup"));
                UI.GetInstance().ChangeScreenInternational(9, false);

                isValid = false;
                reason = String.Empty;
                break;
            }
        }
        

        TacticsValid tacticsValidity = new TacticsValid();
        tacticsValidity.success = isValid;
        tacticsValidity.reason = reason;

        return tacticsValidity;
    }

    public static void MultipleFixtureTimes(bool managedFixture)
	{
			//allow play of multiple games
			if (Game.AssociationHasUnplayedMatch(Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID, Game.instance.CurrentDate))
			{
                if (managedFixture)
                {
				Game.instance.g_matchday_flowpos = 1;
                }
                else
                {
                	Game.instance.g_matchday_flowpos = 11;
                }
				Game.instance.g_bringUpToDate = true; // use this so we don't get crazy loops when bringing schedule entries up to date
			}else{
				Game.instance.g_matchday_flowpos += 1;
			}
	}

    public static void CheckManagedPlayerAvailability(NextFixtureInfo nextFix)
    {
        List<int> playerslist = Club.GetPlayers(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        
        int pSquad = playerslist.Count;
        int pAvailable = 0;
        int pAvailableCount = 0;
        int playerid = 0;
        int compType = -1;
        int compId = -1;
        if (nextFix != null)
        {
            compType = nextFix.fixture.competitiontype;
            compId = nextFix.fixture.competitionid;
        }

        for (int j = 0; j < pSquad; j++)
        {
            playerid = playerslist[j];
            bool isAvailable = true;

            if (Player.IsInjured(playerid, Game.instance.CurrentDate))
            {
                isAvailable = false;
            }
            else if (nextFix != null && Player.IsSuspended(playerid, Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID, compType, compId))
            {
                isAvailable = false;
            }

            if (isAvailable)
            {
                if (Player.GetPosition(playerid) == 1)
                    pAvailableCount++;
                else
                    pAvailable++;
            }
        }

        int randomSeed = Game.instance.Random.GetSeed();
        Game.instance.Random.SetSeed((Game.instance.Seed + Extensions.GetEpochSeconds(Game.instance.CurrentDate)) % 32768);

        bool respawterCreated = true;
        while (respawterCreated && pAvailableCount == 0)
        {
            ++pAvailableCount;
            respawterCreated = Transfers.RespawnPlayerForClub(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, Constants.PlayerPosition.PLAYER_POS_GK);
        }

        while (respawterCreated && pAvailable < Constants.NUM_SQUAD_PLAYERS)
        {
            int addPosition = -1;   
            do
            {
                addPosition = Player.GetRandomPosition();
            } while (addPosition == (int)Constants.PlayerPosition.PLAYER_POS_GK);
            ++pAvailable;
            respawterCreated = Transfers.RespawnPlayerForClub(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, (Constants.PlayerPosition)addPosition);
        }

        Game.instance.Random.SetSeed(randomSeed);
	}

    public static string GetMatchOutcome(int homeScore, int awayScore, int homePenScore, int awayPenScore, int homeAway) {
        string result = string.Empty;

        // home away:-> 0 = home , 1 = away
        if (homeScore > awayScore) //If home score is higher than the away score...
        {
            //HOME WIN
            if (homeAway == 0) {
                result = "w"; //...return win for home side
            }
            else {
                result = "l"; //...return lose for away side
            }

        }
        else if (awayScore > homeScore) //If away score is higher than home score...
        {
            //AWAY WIN
            if (homeAway == 0) {
                result = "l"; //...return lose for home side
            }
            else {
                result = "w"; //...return win for away side
            }
        }
            //DRAW/HOME WIN ON PENALTIES
        else if ((homePenScore > 0 || awayPenScore > 0) && (homePenScore > awayPenScore)) //If penalty scores are not zero and home score is higher...
        {
            if (homeAway == 0) {
                result = "wp"; //...return win by penalties for home side
            }
            else {
                result = "lp"; //...return lose by penalties for away side
            }

        }
            //DRAW/AWAY WIN ON PENALTIES
        else if ((homePenScore > 0 || awayPenScore > 0) && (homePenScore < awayPenScore))  //If penalty scores are not zero and away score is higher...
        {
            if (homeAway == 0) {
                result = "lp"; //...return lose by penalties for home side
            }
            else {
                result = "wp"; //...return win by penalties for away side
            }
        }
            //ALL OTHER DRAWS
        else {
            result = "d"; //...otherwise return draw for both sides
        }

        return result;
    }
}
