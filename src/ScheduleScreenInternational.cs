/*
 * Fills the international schedule screens with one row per fixture taken from
 * InternationalClub.GetSchedule. DrawScheduleScreen picks either the managed-club screen or the
 * unmanaged-club screen, stores it in scheduleScreen, clears the old rows and draws new ones.
 * switchMonths reuses that stored screen for the managed club, so DrawScheduleScreen must run
 * first. drawScheduleRows clones a template row for each fixture, fills in names, flags, date,
 * venue and competition, and wires buttons to the club, competition and match report screens. For
 * played games it also shows the scores and colours a form marker from the viewing club's side.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class ScheduleScreenInternational : MonoBehaviour
{
    /// <summary>
    /// Set by DrawScheduleScreen and read by every row method; it stays null until that method has
    /// run.
    /// </summary>
    private GameObject scheduleScreen;
    private static GameObject SelectedRow;

    /// <summary>
    /// A clubid of 0 means the managed club on ScheduleScreen. Any other id draws that club's
    /// schedule on unmanagedScheduleScreen and makes that club the viewing side for result
    /// colouring.
    /// </summary>
    public void DrawScheduleScreen(int clubid = 0)
	{
        InternationalGame theGame = InternationalGame.Instance;
        GameObject canvas = UI.GetInstance().gameCanvas;

		int managedClubId = theGame.ManagedClub[0].ClubID; 
		int toUseClubId = (clubid == 0) ? theGame.ManagedClub[0].ClubID : clubid;
        if (clubid == 0)
        {
            scheduleScreen = canvas.transform.Find("ScheduleScreen").gameObject;
        }
        else
        {
            scheduleScreen = canvas.transform.Find("unmanagedScheduleScreen").gameObject;
            managedClubId = clubid;
        }
		List<ClubScheduleInfo> schedule = InternationalClub.GetSchedule(toUseClubId);
		DateTime currentDate = theGame.CurrentDate;

        // Old rows are cleared before drawing so that repeated calls do not stack fixtures on top
        // of each other.
        removeScheduleScreenRows();
        drawScheduleRows(schedule, currentDate.Month, managedClubId);       
	}

    void drawScheduleRows(List<ClubScheduleInfo> schedule, int theMonth, int viewingClubId)
    {
        GameObject scheduleContainer = scheduleScreen.transform.Find("Schedule/ScheduleContainer/ScrollView/SchedulePanel").gameObject;
        GameObject scheduleRow = scheduleContainer.transform.Find("ScheduleRow").gameObject;
        GameObject scheduleHeader = scheduleScreen.transform.Find("Schedule/Header").gameObject;

        int clubID = InternationalGame.Instance.ManagedClub[0].ClubID;

        // A PrefLang value such as pt_BR becomes pt-BR; en-EN is not a standard culture name, so
        // it is swapped for en-GB before CreateSpecificCulture is called.
        string clcheck = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (clcheck == "en-EN")
        {
            clcheck = "en-GB";
        }

        int pos = 0;
        // Counts only played fixtures, and that count sets the panel height at the end.
        int markRow = 0;

        foreach (ClubScheduleInfo scheduleItem in schedule) 
        {
            // The template row stays in place, and each clone is named Fixture0, Fixture1 and so
            // on by its position in the schedule.
            GameObject fixture = GameObject.Instantiate(scheduleRow);
            fixture.transform.SetParent(scheduleContainer.transform);
            fixture.transform.localScale = scheduleRow.transform.localScale;
            fixture.name = "Fixture" + pos.ToString();
            fixture.transform.Find("HomeTeam").GetComponent<Text>().text = InternationalClub.GetName(scheduleItem.HomeClubID);
            fixture.transform.Find("AwayTeam").GetComponent<Text>().text = InternationalClub.GetName(scheduleItem.AwayClubID);
            fixture.transform.Find("HomeTeam").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(scheduleItem.HomeClubID); });
            fixture.transform.Find("AwayTeam").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(scheduleItem.AwayClubID); });

            // replace the badge with the country flags
            fixture.transform.Find("HomeTeamImg").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(scheduleItem.HomeClubID)); 
            fixture.transform.Find("AwayTeamImg").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(scheduleItem.AwayClubID));

            // change onclicklisteners to open club screens for respective flag
            fixture.transform.Find("HomeTeamImg").GetComponent<Button>().onClick.RemoveAllListeners();
            fixture.transform.Find("HomeTeamImg").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(scheduleItem.HomeClubID); });

            fixture.transform.Find("AwayTeamImg").GetComponent<Button>().onClick.RemoveAllListeners();
            fixture.transform.Find("AwayTeamImg").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().DrawClubScreenInternational(scheduleItem.AwayClubID); });


            // The date uses the player's language culture, while the kick-off time below uses a
            // fixed 24-hour pattern in the current culture.
            fixture.transform.Find("Date").GetComponent<Text>().text = scheduleItem.Date.ToString("ddd dd MMM", CultureInfo.CreateSpecificCulture(clcheck));
            fixture.transform.Find("KickOff/Value").GetComponent<Text>().text = scheduleItem.Date.ToString("HH:mm");
            fixture.transform.Find("KickOff").GetComponent<Text>().text = Translation.GetText("mr-ko");
            fixture.transform.Find("Location").GetComponent<Text>().text = StadiumData.GetName(scheduleItem.Fixture.stadiumid);
            fixture.transform.Find("CompName").GetComponent<Text>().text = Helpers.getCompetitionName(scheduleItem.CompetitionType, scheduleItem.CompetitionID, scheduleItem.CountryID);

            // Only competition type 6 turns the competition name into a button that opens the
            // competitions screen.
            if (scheduleItem.CompetitionType == 6)
            {
                fixture.transform.Find("CompName").GetComponent<Button>().onClick.AddListener(() => { UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.Comps); });
            }


            bool played = scheduleItem.Played;
            if (played)
            {
                fixture.transform.Find("Score/HomeScore").GetComponent<Text>().text = scheduleItem.HomeScore.ToString();
                fixture.transform.Find("Score/AwayScore").GetComponent<Text>().text = scheduleItem.AwayScore.ToString();
                fixture.transform.Find("Match Report").GetComponent<Button>().onClick.AddListener(() => { ModalController.Instance().ShowMatchReportModalInt(new MatchReportScreenStackOpts { fixture = scheduleItem.Fixture }); });
                fixture.transform.Find("Match Report/Image").GetComponent<Text>().text = Translation.GetText("MatchReport");
                markRow++;

                int pk;
                int awaypk;
                // A penalty value of -1 means no shoot-out and is turned into 0, so the
                // comparisons below always use goals plus penalties.
                if (scheduleItem.Fixture.pen[0] == -1) pk = 0;
                else pk = scheduleItem.Fixture.pen[0];

                if (scheduleItem.Fixture.pen[1] == -1) awaypk = 0;
                else awaypk = scheduleItem.Fixture.pen[1];

                // Example: 1-1 with penalties 4-3 gives totals of 5 against 4, so a viewing home
                // club gets the win colour. A viewing away club matches no branch and keeps the
                // Form image's prefab colour. Level totals, such as 2-2 with no shoot-out, get the
                // first colour for either side.
                if ((scheduleItem.HomeScore+pk)==(scheduleItem.AwayScore+awaypk))
                {
                    fixture.transform.Find("Form").GetComponent<Image>().color = Helpers.HexToColour("0900FFFF");
                }
                else if ((viewingClubId == scheduleItem.AwayClubID) && (scheduleItem.AwayScore + awaypk) > (scheduleItem.HomeScore + pk))
                {
                    fixture.transform.Find("Form").GetComponent<Image>().color = Helpers.HexToColour("00A908FF");
                }
                else if ((viewingClubId == scheduleItem.HomeClubID) && (scheduleItem.HomeScore + pk) > (scheduleItem.AwayScore + awaypk))
                {
                    fixture.transform.Find("Form").GetComponent<Image>().color = Helpers.HexToColour("00A908FF");
                }

                // Penalty scores are shown only when either side scored at least one, so a
                // shoot-out recorded as 0-0 stays hidden.
                if (pk > 0 || awaypk > 0)
                {
                    fixture.transform.Find("PenScore").gameObject.SetActive(true);
                    fixture.transform.Find("PenScore/HomeScore").GetComponent<Text>().text = pk.ToString();
                    fixture.transform.Find("PenScore/AwayScore").GetComponent<Text>().text = awaypk.ToString();
                }


                fixture.transform.Find("Score").gameObject.SetActive(true);
                fixture.transform.Find("KickOff").gameObject.SetActive(false);
            }
            else
            {	// not played yet
                // Unplayed rows hide the score and form marker and show the kick-off label
                // instead.
                fixture.transform.Find("Score").gameObject.SetActive(false);
                fixture.transform.Find("KickOff").gameObject.SetActive(true);
                fixture.transform.Find("Form").gameObject.SetActive(false);
            }
            // The match report button is visible only for played games, which are also the only
            // rows that got its listener.
            fixture.transform.Find("Match Report").gameObject.SetActive(played);
            fixture.SetActive(true);
            pos++;
        }

        DateTimeFormatInfo dtformat = new DateTimeFormatInfo();
        string curmonth = dtformat.GetMonthName(theMonth);
        scheduleHeader.transform.Find("HeaderText").GetComponent<Text>().text = Translation.GetText("schedule");



        // The panel's top offset grows by 90 units per played fixture: with 4 played and 3
        // unplayed fixtures, offsetMax becomes (0, 360).
        scheduleContainer.GetComponent<RectTransform>().offsetMax = new Vector2(0, (markRow * 90));
    }

    void removeScheduleRows()
    {
        GameObject scheduleContainer = scheduleScreen.transform.Find("Schedule/ScheduleContainer/ScrollView/SchedulePanel").gameObject;
        // Destroy takes effect only after the current frame's update, so the child count read once
        // here stays valid for index access throughout the loop, which keeps child 0 and destroys
        // the rest.
        int numOfRows = scheduleContainer.transform.childCount;
        if (numOfRows > 1)
        {
            //Destroy all items in scrollview apart from the header
            for (int i = 1; i < numOfRows; i++)
            {
                GameObject row = scheduleContainer.transform.GetChild(i).gameObject;
                GameObject.Destroy(row);
            }
        }
    }
    void removeScheduleScreenRows()
    {
        GameObject scheduleContainer = scheduleScreen.transform.Find("Schedule/ScheduleContainer/ScrollView/SchedulePanel").gameObject;
        // Same clearing rule as removeScheduleRows: child 0 is kept and every later child is
        // destroyed, with the count read once before any deferred Destroy takes effect.
        int numOfRows = scheduleContainer.transform.childCount;
        if (numOfRows > 1)
        {
            //Destroy all items in scrollview apart from the header
            for (int i = 1; i < numOfRows; i++)
            {
                GameObject row = scheduleContainer.transform.GetChild(i).gameObject;
                GameObject.Destroy(row);
            }
        }
    }
	/// <summary>
	/// Always redraws the managed club's schedule into whatever scheduleScreen the last
	/// DrawScheduleScreen call stored, which may be the unmanaged screen.
	/// </summary>
	public void switchMonths(int theMonth)
	{
        InternationalGame theGame = InternationalGame.Instance;
		int clubID = theGame.ManagedClub[0].ClubID;
		List<ClubScheduleInfo> schedule = InternationalClub.GetSchedule(clubID);

        removeScheduleRows();
        drawScheduleRows(schedule, theMonth, clubID);
    }
}
