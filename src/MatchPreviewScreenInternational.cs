/*
 * Fills a Unity screen for an international match with the match preview and a scout report, using
 * state from InternationalGame.Instance. DrawMatchPreview reads both sides from g_tm, builds a
 * FixtureKitHelper, fills the header and middle texts, then lays out each lineup through the array
 * overload of DrawTeam. DrawScoutReport finds the managed club's next opponent and stores that
 * side's away colour in kitColour. It then fills the match information, players to watch,
 * injuries, suspensions and a predicted opponent eleven. The club ids, formation ids and
 * fixtureKitHelper fields are written by the public methods before the drawing helpers read them.
 * Children are found by hierarchy path, so the prefab must contain every named child.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
using System.Text;

public class MatchPreviewScreenInternational : MonoBehaviour {
	/// <summary>
	/// Starters sit at indices 0 to 10 and bench players at 11 to 22, so the array overload of
	/// DrawTeam needs at least 23 entries.
	/// </summary>
	int[] homeLineup;
	int[] awayLineup;

	/// <summary>
	/// In the scout report homeClubId holds the managed club and awayClubId is not written.
	/// </summary>
	int homeClubId;
	int awayClubId;

	int homeFormationID;
	int awayFormationID;

	/// <summary>
	/// Both public methods replace this helper, and DrawTeam(int[], ...) reads its colours, so it
	/// must be built before the lineups are drawn.
	/// </summary>
	FixtureKitHelper fixtureKitHelper;

	int[] lineup;
	/// <summary>
	/// Opponent shirt colour, read by the suspension slots and DrawTeam(int). DrawTeam(int[], ...)
	/// uses its own local of the same name instead.
	/// </summary>
	Color kitColour;

	public void DrawMatchPreview()
    {
		GameObject go = this.gameObject;
		Button playMatchBtn = go.transform.Find("TopPanel/PlayMatch").GetComponent<Button>();

		// The stored preference uses an underscore, so "pt_BR" becomes the culture name "pt-BR".
		// "en-EN" is mapped to "en-GB", so the date is formatted with British English names.
		string lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
		if (lang == "en-EN")
		{
			lang = "en-GB";
		}

		// g_tm index 0 is treated as the home side and index 1 as the away side, for lineups, club
		// ids and formations alike.
		homeLineup = InternationalGame.Instance.g_tm[0].lineup;
		awayLineup = InternationalGame.Instance.g_tm[1].lineup;

		homeClubId = InternationalGame.Instance.g_tm[0].clubid;
		awayClubId = InternationalGame.Instance.g_tm[1].clubid;

		fixtureKitHelper = new FixtureKitHelper();
		// Passes the home side's home colours, then both kits of the away side. DrawTeam later
		// reads homeColour1, awayColour1 and awayColour2 from the helper.
		fixtureKitHelper.SetFixtureKits(InternationalGame.Instance.g_InternationalTeamData[homeClubId].HomeColour1, InternationalGame.Instance.g_InternationalTeamData[homeClubId].HomeColour2, InternationalGame.Instance.g_InternationalTeamData[awayClubId].HomeColour1, InternationalGame.Instance.g_InternationalTeamData[awayClubId].HomeColour2, InternationalGame.Instance.g_InternationalTeamData[awayClubId].AwayColour1, InternationalGame.Instance.g_InternationalTeamData[awayClubId].AwayColour2);

		// AddListener adds to what is already there, so earlier handlers are cleared first to keep
		// a single handler on the button.
		playMatchBtn.onClick.RemoveAllListeners();
		// The coroutine runs on the InternationalGame instance, not on this component.
		playMatchBtn.onClick.AddListener(() => {
			InternationalGame.Instance.StartCoroutine(UI.GetInstance().ContinueButtonClickInt(playMatchBtn));
		});

		go.transform.Find ("TopPanel/HomeTeamImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(homeClubId));
		go.transform.Find ("TopPanel/AwayTeamImage/Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(awayClubId));
		go.transform.Find ("TopPanel/HomeTeam/teamname").GetComponent<Text>().text = InternationalClub.GetName(homeClubId);
		go.transform.Find ("TopPanel/AwayTeam/teamname").GetComponent<Text>().text = InternationalClub.GetName(awayClubId);
		go.transform.Find ("TopPanel/PlayMatch/Text").GetComponent<Text>().text = Translation.GetText("play-match");
		go.transform.Find ("MiddlePanel/Stadium").GetComponent<Text>().text = StadiumData.GetName(InternationalGame.Instance.g_matchday_nextfix.stadiumid);
		// Shows the abbreviated weekday, the two-digit day, the abbreviated month and the
		// four-digit year in the chosen culture.
		go.transform.Find ("MiddlePanel/Date").GetComponent<Text>().text = InternationalGame.Instance.CurrentDate.ToString("ddd dd MMM yyyy",CultureInfo.CreateSpecificCulture(lang));
		go.transform.Find ("MiddlePanel/Comp").GetComponent<Text>().text = Helpers.getCompetitionName(InternationalGame.Instance.g_matchday_nextfix.competitiontype);
		DrawCompImage(InternationalGame.Instance.g_matchday_nextfix.competitiontype);

		// These fields must be set before the DrawTeam calls below, because DrawTeam picks the
		// formation from them and not from a parameter.
		homeFormationID = InternationalGame.Instance.g_tm[0].formationid;
		awayFormationID = InternationalGame.Instance.g_tm[1].formationid;

		DrawTeam(homeLineup, MatchPreviewTeam.Home);
		DrawTeam(awayLineup, MatchPreviewTeam.Away);
	}

	public void DrawScoutReport()
	{

		NextFixtureInfo nextFixtureInfo = InternationalGame.Instance.GetNextFixture(InternationalGame.Instance.ManagedClub[0].ClubID);

		Fixture fixture = nextFixtureInfo.fixture;
		// Chooses the side that is not the managed club. With clubid {12, 40} and managed club 12,
		// the index is 1 and the opponent is 40. If the managed club is at index 1, the index is
		// 0.
		int fixtureIndex = fixture.clubid[0] == InternationalGame.Instance.ManagedClub[0].ClubID ? 1 : 0;

		int clubId = fixture.clubid[fixtureIndex];

		// The managed club is passed to the kit helper as the home side whichever side it actually
		// plays, so the opponent's away kit is the one used.
		homeClubId = InternationalGame.Instance.ManagedClub[0].ClubID;

		GameObject bottomPanel = base.transform.Find("BottomPanel").gameObject;

		bottomPanel.transform.Find("Badge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(fixture.clubid[fixtureIndex]));

		fixtureKitHelper = new FixtureKitHelper();
		fixtureKitHelper.SetFixtureKits(InternationalGame.Instance.g_InternationalTeamData[homeClubId].HomeColour1, InternationalGame.Instance.g_InternationalTeamData[homeClubId].HomeColour2, InternationalGame.Instance.g_InternationalTeamData[clubId].HomeColour1, InternationalGame.Instance.g_InternationalTeamData[clubId].HomeColour2, InternationalGame.Instance.g_InternationalTeamData[clubId].AwayColour1, InternationalGame.Instance.g_InternationalTeamData[clubId].AwayColour2);

		// The opponent is always drawn in its away primary colour here. Unlike the match preview,
		// there is no check against a colour clash.
		kitColour = fixtureKitHelper.awayColour1;

		// kitColour must be set before these calls, because the suspension slots and DrawTeam(int)
		// read it.
		DrawScoutReportInformation(fixture);
		DrawScoutReportPlayersToWatch(clubId);
		DrawScoutReportInjuredPlayers(fixture);
		DrawScoutReportSuspensions(clubId);
		DrawTeam(clubId);
	}

	void DrawScoutReportSuspensions(int clubId)
	{
		GameObject bottomPanel = base.transform.Find("BottomPanel").gameObject;

		List<int> players = InternationalClub.GetPlayers(clubId);
		List<int> suspendedPlayers = new List<int>();

		foreach (int player in players)
		{
			// Opponent players whose suspension checks pass with these arguments are collected.
			// The list is not capped here, but only Player1 to Player3 exist, so only the first
			// three suspensions are shown.
			if (InternationalPlayer.IsSuspended(player, clubId, 6, 1))
			{
				suspendedPlayers.Add(player);
			}
		}

		bottomPanel.transform.Find("Info Panel/Suspended/Header/Text").GetComponent<Text>().text = Translation.GetText("suspensions");
		GameObject playersGO = bottomPanel.transform.Find("Info Panel/Suspended").gameObject;

		// i is the next 1-based slot number, so once the loop ends, i - 1 slots have been filled.
		// With two suspended players i ends at 3, and the loop below hides Player3.
		int i = 1;
		foreach (int playerId in suspendedPlayers)
		{
			if (i > 3) break;
			GameObject playerGO = playersGO.transform.Find("Player" + i).gameObject;
			playerGO.SetActive(true);
			playerGO.transform.Find("Text").GetComponent<Text>().text = Player.GetName(playerId, false);
			DrawPlayerImage(playerId, playerGO.transform.Find("image").GetComponent<Image>());

			playerGO.transform.Find("image").GetComponent<Image>().color = Player.GetPosition(playerId) == 1 ? Color.green : kitColour;

			// Slots are reused on each redraw, and without clearing, every redraw would add
			// another handler to the same button.
			playerGO.transform.Find("image").GetComponent<Button>().onClick.RemoveAllListeners();
			// playerId is the foreach variable, and C# captures it per iteration, so each slot
			// opens its own player.
			playerGO.transform.Find("image").GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().ShowPlayerPageInt(playerId);
			});
			i++;
		}

		for (int j = i; j < 4; j++)
		{
			GameObject playerGO = playersGO.transform.Find("Player" + j).gameObject;
			playerGO.SetActive(false);
		}

		// The None label is hidden first and shown only when no slot was filled, which clears a
		// label left over from a previous draw.
		bottomPanel.transform.Find("Info Panel/Suspended/None").gameObject.SetActive(false);
		if (i == 1)
		{
			bottomPanel.transform.Find("Info Panel/Suspended/None").GetComponent<Text>().text = Translation.GetText("randev-PG-MUNMHF-0");
			bottomPanel.transform.Find("Info Panel/Suspended/None").gameObject.SetActive(true);
		}
	}

	void DrawScoutReportInjuredPlayers(Fixture fixture)
	{
		// Picks the opponent in the same way DrawScoutReport does: the side that is not the
		// managed club.
		int clubId = fixture.clubid[0] == InternationalGame.Instance.ManagedClub[0].ClubID ? fixture.clubid[1] : fixture.clubid[0];

		GameObject bottomPanel = base.transform.Find("BottomPanel").gameObject;

		List<int> players = InternationalClub.GetPlayers(clubId);
		List<int> injuredPlayers = new List<int>();

		foreach (int player in players)
		{
			// Injury is checked on the fixture's date rather than the current date, so only
			// players still injured on match day are listed.
			if (InternationalPlayer.IsInjured(player, fixture.Time.Date))
			{
				injuredPlayers.Add(player);
			}
		}

		bottomPanel.transform.Find("Info Panel/Injured/Header/Text").GetComponent<Text>().text = Translation.GetText("injuries");
		GameObject playersGO = bottomPanel.transform.Find("Info Panel/Injured").gameObject;

		int i = 1;
		foreach (int playerId in injuredPlayers)
		{
			// Only Player1 to Player3 exist, so any injured players after the third are dropped.
			if (i > 3) break;
			GameObject playerGO = playersGO.transform.Find("Player" + i).gameObject;
			playerGO.SetActive(true);
			playerGO.transform.Find("Text").GetComponent<Text>().text = Player.GetName(playerId, false);
			DrawPlayerImage(playerId, playerGO.transform.Find("image").GetComponent<Image>());

			playerGO.transform.Find("image").GetComponent<Button>().onClick.RemoveAllListeners();
			playerGO.transform.Find("image").GetComponent<Button>().onClick.AddListener(() =>
			{
				UI.GetInstance().ShowPlayerPageInt(playerId);
			});
			i++;
		}

		for (int j = i; j < 4; j++)
		{
			GameObject playerGO = playersGO.transform.Find("Player" + j).gameObject;
			playerGO.SetActive(false);
		}

		bottomPanel.transform.Find("Info Panel/Injured/None").gameObject.SetActive(false);
		if (i == 1)
		{
			bottomPanel.transform.Find("Info Panel/Injured/None").GetComponent<Text>().text = Translation.GetText("randev-PG-MUNMHF-0");
			bottomPanel.transform.Find("Info Panel/Injured/None").gameObject.SetActive(true);
		}
	}

	void DrawScoutReportInformation(Fixture fixture)
	{
		string lang = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
		if (lang == "en-EN")
		{
			lang = "en-GB";
		}

		GameObject bottomPanel = base.transform.Find("BottomPanel").gameObject;

		bottomPanel.transform.Find("Info Panel/MatchDetails/Header/Text").GetComponent<Text>().text = Translation.GetText("information");
		// The date line is followed by a 24-hour time on a second line.
		bottomPanel.transform.Find("Info Panel/MatchDetails/Date/Text").GetComponent<Text>().text = fixture.Time.ToString("ddd dd MMM yyyy", CultureInfo.CreateSpecificCulture(lang)) + "\n" + fixture.Time.ToString("HH:mm", CultureInfo.CreateSpecificCulture(lang));
		bottomPanel.transform.Find("Info Panel/MatchDetails/Stadium/Text").GetComponent<Text>().text = StadiumData.GetName(fixture.stadiumid);
		bottomPanel.transform.Find("Info Panel/MatchDetails/Comp/Text").GetComponent<Text>().text = Helpers.getCompetitionName(fixture.competitiontype);
	}

	private void DrawScoutReportPlayersToWatch(int clubId)
	{
		List<int> players = InternationalClub.GetPlayers(clubId);
		// Maps each player to their stats list. Only element 0 is read, and players with an empty
		// list are skipped in every pass.
		Dictionary<int, List<PlayerStats>> playerStats = new Dictionary<int, List<PlayerStats>>();
		List<int> bestPlayers = new List<int>();

		GameObject bottomPanel = base.transform.Find("BottomPanel").gameObject;

		foreach (int player in players)
		{
			playerStats.Add(player, InternationalPlayer.GetStats(player));
		}

		//loop x3
		//looking for goals, assists and points
		for (int type = 0; type < 3; type++)
		{
			// points starts at 0, so only a strictly positive total can win a pass, and ties keep
			// the player met first in dictionary order. Example: A has 5 goals and 0 assists, B
			// has 2 goals and 4 assists, C has 3 goals and 3 assists. Pass 0 picks A with 5, pass
			// 1 picks B with 4, and pass 2 skips A and B and picks C with 6.
			int points = 0;
			int playerID = 0;

			foreach (KeyValuePair<int, List<PlayerStats>> entry in playerStats)
			{
				int key = entry.Key;
				List<PlayerStats> value = entry.Value;

				if (value.Count > 0 && type == 0)
				{
					if (value[0].GS > points && !bestPlayers.Contains(key))
					{
						points = value[0].GS;
						playerID = key;
					}
				}
				else if (value.Count > 0 && type == 1)
				{
					if (value[0].Ass > points && !bestPlayers.Contains(key))
					{
						points = value[0].Ass;
						playerID = key;
					}
				}
				else if (value.Count > 0 && type == 2)
				{
					if ((value[0].GS + value[0].Ass > points) && !bestPlayers.Contains(key))
					{
						// Prioritise between goal scorers and assisters
						points = value[0].GS + value[0].Ass;
						playerID = key;
					}
				}
			}

			//due to no goals or assirs we do not have all 3 best, well anticipate this and add a random filler instead at the end
			if (points > 0) bestPlayers.Add(playerID);
		}

		bottomPanel.transform.Find("Info Panel/KeyPlayers/Header/Text").GetComponent<Text>().text = Translation.GetText("players-to-watch");

		// Rows are filled in the order the players were picked: top scorer, then top assister,
		// then best combined total.
		for (int c = 0; c < bestPlayers.Count; c++)
		{
			DrawPlayerImage(bestPlayers[c], bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/image").GetComponent<Image>());
			bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/Text").GetComponent<Text>().text = Player.GetName(bestPlayers[c], false);

			Text GoalsAssists = bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/GoalsAssists").GetComponent<Text>();
			string goalsPerformance = Translation.TemplateReplace(Translation.GetText("club-overviewScreen-Statistics-goals"), new Dictionary<string, string>() { { "number", playerStats[bestPlayers[c]][0].GS.ToString() } });
			GoalsAssists.text = goalsPerformance + " " + Translation.TemplateReplace(Translation.GetText("club-overviewScreen-Statistics-assists"), new Dictionary<string, string>() { { "number", playerStats[bestPlayers[c]][0].Ass.ToString() } });
		}

		//verifying that we have 3 players
		if (bestPlayers.Count < 3)
		{
			// Sorts the list from GetPlayers in place, highest rating first, because the
			// comparison puts y before x.
			players.Sort((int x, int y) => Player.GetRatingQuick(y).CompareTo(Player.GetRatingQuick(x)));

			// p carries over between slots. Each filler is added to bestPlayers, so the while loop
			// steps past it when filling the next slot.
			int p = 0;
			//just filling for nonnexistant people
			for (int c = bestPlayers.Count; c < 3; c++)
			{
				//skip anyone covered already
				while ((p < players.Count) && bestPlayers.Contains(players[p]))
				{
					p++;
				}

				DrawPlayerImage(players[p], bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/image").GetComponent<Image>());
				// The id is copied into a local so that each button's lambda keeps its own slot's
				// player.
				int playerID = players[p];
				bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/Text").GetComponent<Text>().text = Player.GetName(players[p], false);
				// Fillers are chosen by rating rather than by stats, so their goals and assists
				// line is hidden.
				bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/GoalsAssists").gameObject.SetActive(false);

				bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/image").GetComponent<Button>().onClick.RemoveAllListeners();
				bottomPanel.transform.Find("Info Panel/KeyPlayers/Player" + (c + 1) + "/image").GetComponent<Button>().onClick.AddListener(() =>
				{
					UI.GetInstance().ShowPlayerPageInt(playerID);
				});

				bestPlayers.Add(players[p]);
			}
		}
	}

	private void DrawPlayerImage(int playerId, Image image)
	{
		string photoFilename = InternationalGame.Instance.g_PlayerData[playerId].PhotoFileName;

		// An empty filename loads the default image. Any other name starts an asynchronous load on
		// this component, using the shared cachedPlayerImages dictionary.
		if (photoFilename.Length == 0)
        {
			Game.instance.LoadDefaultImage(photoFilename, image);
		}
        else
        {
			StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(photoFilename), photoFilename, image, Game.instance.cachedPlayerImages, "SM2018_player_image_cache", "https://cdn.media-host.example/images/player/"));
		}
	}

	private void DrawCompImage(int compType)
	{
		GameObject go = this.gameObject;
		string fileName = String.Empty;
		
	}

	/// <summary>
	/// Mirrors a column index across the seven pitch columns, so 0 to 6 becomes 6 - x; for example,
	/// 1 becomes 5. Any other value falls to column 0.
	/// </summary>
	int SwitchPosXFormationData(int posX)
	{
		switch (posX)
		{
			case 6:
				return 0;
			case 5:
				return 1;
			case 4:
				return 2;
			case 3:
				return 3;
			case 2:
				return 4;
			case 1:
				return 5;
			case 0:
				return 6;
			default:
				return 0;
		}
	}

	void DrawTeam(int clubid)
	{

		// The predicted eleven comes from a fresh TeamInter that picks its own formation and
		// lineup for the opponent, not from any lineup stored in the game.
		TeamInter team = new TeamInter();
		team.clubid = clubid;
		team.formationid = team.PickFormation(clubid);
		int usedFormation = team.formationid;

		// When no next fixture is stored, -1 is passed for both the competition id and the
		// competition type.
		int compid = -1;
		int comptype = -1;

		if (InternationalGame.Instance.g_matchday_nextfix != null)
		{
			compid = InternationalGame.Instance.g_matchday_nextfix.competitionid;
			comptype = InternationalGame.Instance.g_matchday_nextfix.competitiontype;
		}

		team.PickTeam(team.formationid, InternationalGame.Instance.CurrentDate, 0, comptype, compid);
		int[] m_lineup = team.lineup;

		GameObject go = this.gameObject;

		GameObject pitchFormation = go.transform.Find("BottomPanel/Tactics/TacticPitch/Formation").gameObject as GameObject;
		go.transform.Find("BottomPanel/Tactics/Heaeder/Text").GetComponent<Text>().text = Translation.GetText("scout-for-starting");


		Vector2 formationSize = pitchFormation.GetComponent<RectTransform>().sizeDelta;

		// The pitch is split into 7 columns and 9 rows, and each modifier is half a cell, so cell
		// * 2 * modifier + modifier is the cell's centre. With a width of 700, xmodifier is 50,
		// and column 2 is placed at 2 * 100 + 50 = 250.
		float xmodifier = formationSize.x / 7.0f / 2.0f;
		float ymodifier = formationSize.y / 9.0f / 2.0f;

		float y = xmodifier;
		//draw the 11 on pitch
		for (int i = 0; i < 11; i++)
		{
			//get formation data
			int[] posData = FormationData.g_formations[usedFormation][i];

			int playerID = m_lineup[i];

			int playerPos = PlayerData.GetPreferredPosition(playerID);
			// Bit 0 of the position value marks a goalkeeper, who is drawn in green instead of the
			// kit colour.
			bool goalie = ((playerPos & 1) == 0) ? false : true;

			int PosX = SwitchPosXFormationData(posData[0]);
			int PosY = posData[1];

			// The first eleven children of Formation are reused in lineup order and renamed after
			// the player they now show.
			GameObject playerContainer = pitchFormation.transform.GetChild(i).gameObject;
			playerContainer.transform.name = "Player" + playerID;

			playerContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(xmodifier * 2 * PosX + xmodifier, ymodifier * 2 * PosY + ymodifier);

			//name box
			playerContainer.transform.Find("PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
			playerContainer.transform.Find("image").GetComponent<Image>().color = goalie ? Color.green : kitColour;
			playerContainer.transform.Find("image/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(playerPos);

			//do the on click
			playerContainer.transform.Find("image").GetComponent<Button>().onClick.RemoveAllListeners();
			playerContainer.transform.Find("image").GetComponent<Button>().onClick.AddListener(() =>
																							   {
																								   UI.GetInstance().ShowPlayerPageInt(playerID);
																							   });
		}
	}

	private enum MatchPreviewTeam
	{
		Home,
		Away
	};

	private void DrawTeam(int[] lineup, MatchPreviewTeam homeAway)
	{
		string lineupContainerName = homeAway == MatchPreviewTeam.Home ? "HomeTactics" : "AwayTactics";
		int clubId = homeAway == MatchPreviewTeam.Home ? homeClubId : awayClubId;
		int formationId = homeAway == MatchPreviewTeam.Home ? homeFormationID : awayFormationID;

		Color kitColour = homeAway == MatchPreviewTeam.Home ? fixtureKitHelper.homeColour1 : fixtureKitHelper.awayColour1;
		// When the home and away primary colours match, the away side uses its secondary colour so
		// the two teams can be told apart.
		if (homeAway == MatchPreviewTeam.Away && fixtureKitHelper.homeColour1 == fixtureKitHelper.awayColour1)
		{
			kitColour = fixtureKitHelper.awayColour2;
		}

		GameObject go = this.gameObject;
		GameObject pitchFormation = go.transform.Find(lineupContainerName + "/TacticPitch/Formation").gameObject as GameObject;
		GameObject benchPanel = go.transform.Find(lineupContainerName + "/SubBench").gameObject as GameObject;

		Vector2 formationSize = pitchFormation.GetComponent<RectTransform>().sizeDelta;

		float xmodifier = formationSize.x / 7.0f / 2.0f;
		float ymodifier = formationSize.y / 9.0f / 2.0f;

		float y = xmodifier;
		//initialise the 11 on the pitch
		for (int i = 0; i < 11; i++)
		{
			//get formation data
			int[] posData = FormationData.g_formations[formationId][i];

			int playerID = lineup[i];

			int playerPos = Player.GetPosition(playerID);
			bool goalie = ((playerPos & 1) == 0) ? false : true;

			int PosX = SwitchPosXFormationData(posData[0]);
			int PosY = posData[1];

			GameObject playerContainer = pitchFormation.transform.GetChild(i).gameObject;
			playerContainer.transform.name = "Player" + playerID;

			playerContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(xmodifier * 2 * PosX + xmodifier, ymodifier * 2 * PosY + ymodifier);

			//name box
			playerContainer.transform.Find("PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
			playerContainer.transform.Find("PlayerShirt").GetComponent<Image>().color = goalie ? Color.green : kitColour;
			// The injury marker uses Game.instance.CurrentDate, not the fixture date.
			playerContainer.transform.Find("Injured").gameObject.SetActive(InternationalPlayer.IsInjured(playerID, Game.instance.CurrentDate));
		}

		//draw the subs
		int startIdx = 11;
		int y2 = 0;
		// Bench entries 11 to 22 map to SubBench children 0 to 11, so the bench needs at least 12
		// children.
		for (int i = startIdx; i < 23; i++)
		{
			int playerID = lineup[i];

			int playerPos = Player.GetPosition(playerID);
			bool goalie = ((playerPos & 1) == 0) ? false : true;

			GameObject playerContainer = benchPanel.transform.GetChild(i - startIdx).gameObject;
			playerContainer.transform.name = "Player" + playerID;

			//name box
			playerContainer.transform.Find("PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
			playerContainer.transform.Find("PlayerShirt").GetComponent<Image>().color = goalie ? Color.green : kitColour;
			playerContainer.transform.Find("Injured").gameObject.SetActive(InternationalPlayer.IsInjured(playerID, Game.instance.CurrentDate));
		}
    }

}
