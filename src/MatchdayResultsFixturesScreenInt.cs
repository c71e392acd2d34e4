/*
 * Builds the international fixtures and results screen for one schedule entry by cloning template
 * objects found under the screen's FixturePanel. drawMatchdayFixtures sorts that entry's fixtures
 * by competition and starts a new league container each time the competition changes. It adds one
 * row per fixture, showing either the kick-off time or the score and any penalty line, and resizes
 * each container to fit its rows. During a group stage it calls DrawGroupTable to fill the
 * GroupHelper standings panel; otherwise it hides that panel. LoadHeaderImage is called for each
 * container it creates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen component; the hierarchy paths it looks up are relative to its own gameObject.
/// </summary>
public class MatchdayResultsFixturesScreenInt : MonoBehaviour {
    public MatchdayResultsFixturesScreenInt ()
    {
    }
    
    /// <summary>
    /// Redraws the whole panel on every call: earlier clones are destroyed first, so calling it
    /// again with another scheduleIndex replaces what was shown.
    /// </summary>
    public void drawMatchdayFixtures (MatchdayResultsFixturesScreenStackOpts opts)
    {
        // With no options nothing is drawn or cleared, and the previous contents stay on screen.
        if(opts == null) {
            return;
        }
        
        InternationalGame internationalGame = InternationalGame.Instance;
        GameObject gameCanvas = UI.GetInstance ().gameCanvas;
        GameObject gameObject = this.gameObject;
        GameObject gameObject2 = gameObject.transform.Find ("OverviewContainer/Container/Contents").gameObject;
        GameObject gameObject3 = gameObject2.transform.Find ("ScrollView/FixturePanel").gameObject;
        GameObject gameObject4 = gameObject3.transform.Find ("LeagueContainer").gameObject;
        // Desktop and other layouts keep the title label under different parents.
        string text = (!Game.isDesktop) ? "OverviewContainer/Container/Header/Name" : "OverviewContainer/Container/Contents/Header/Name";
        gameObject.transform.Find (text).GetComponent<Text> ().text = Translation.GetText ("fixtures") + "/" + Translation.GetText ("results");
        // The second orderby sorts the whole list again, so competitionid sets the final order.
        // LINQ's stable sort keeps countryid order among equal ids: (comp 2, country 9), (comp 1,
        // country 4), (comp 2, country 3) become (1,4), (2,3), (2,9).
        List<Fixture> list = (from item in internationalGame.Schedule.schedule [opts.scheduleIndex].Fixtures
                              orderby item.countryid
                              select item into item
                              orderby item.competitionid
                              select item).ToList<Fixture> ();
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        int num4 = 0;
        // Breaks after the first pass, so this only seeds the competition type, id and country
        // from the first sorted fixture. With an empty list they stay 0 and num4 stays 0.
        for (int i = num4; i < list.Count; i++) {
            num4 = i;
            num = list [i].competitiontype;
            num2 = list [i].competitionid;
            num3 = list [i].countryid;
            break;
        }
        List<GameObject> list2 = new List<GameObject> ();
        // Keeps the LeagueContainer and GroupHelper templates and gathers every other child, the
        // clones from the last draw, before destroying them.
        foreach (object obj in gameObject3.transform) {
            Transform transform = (Transform)obj;
            if (transform.name != "LeagueContainer" && transform.name != "GroupHelper") {
                list2.Add (transform.gameObject);
            }
        }
        list2.ForEach (delegate (GameObject child) {
            GameObject.Destroy (child);
        });
        // Returns the scrolled panel to its origin so a new draw starts at the top.
        gameObject3.transform.localPosition = Vector3.zero;
        GameObject gameObject5 = UnityEngine.Object.Instantiate<GameObject> (gameObject4);
        gameObject5.transform.SetParent (gameObject3.transform);
        gameObject5.transform.localScale = gameObject4.transform.localScale;
        // Only the first container is put at sibling index 1; later containers are appended after
        // it in creation order.
        gameObject5.transform.SetSiblingIndex (1);
        gameObject5.SetActive (true);
        gameObject5.name = "League " + num2;
        gameObject5.transform.Find ("Header/LeagueName").GetComponent<Text> ().text = Helpers.getCompetitionName (num, num2, num3);
        this.LoadHeaderImage (gameObject5, num, num2, num3);
        // Header, row and penalty-line heights are read once and reused in every container height
        // calculation.
        float y = gameObject5.transform.Find ("Header").GetComponent<RectTransform> ().sizeDelta.y;
        GameObject gameObject6 = gameObject4.transform.Find ("FixtureRow").gameObject;
        GameObject gameObject7 = gameObject4.transform.Find ("Agg-Pen").gameObject;
        float y2 = gameObject6.GetComponent<RectTransform> ().sizeDelta.y;
        float y3 = gameObject7.GetComponent<RectTransform> ().sizeDelta.y;
        int num5 = 0;
        int num6 = 0;
        int num7 = num4;
        // num5 counts fixture rows and num6 counts penalty lines in the current container; both
        // reset when a new container starts.
        while (num7 < list.Count) {
            Fixture fixture = list [num7];
            // Type 5 fixtures get the friendly label. Others show the group name during the group
            // stage and the cup round text otherwise. The text goes into whichever container is
            // current at this point in the loop.
            if (fixture.competitiontype != 5) {
                if (InternationalGame.Instance.Competition.Status == InternationalCompStatus.GroupStage) {
                    // First throws if no group contains the home club, so every group-stage
                    // fixture's home club must belong to a group.
                    string groupName = InternationalGame.Instance.Competition.groups.First ((InterCupGroup j) => j.clubid.Contains (fixture.clubid [0])).groupName;
                    gameObject5.transform.Find ("Header/RoundName").GetComponent<Text> ().text = groupName;
                } else {
                    gameObject5.transform.Find ("Header/RoundName").GetComponent<Text> ().text = Helpers.GetInternationalCupRoundText (InternationalGame.Instance.Competition.cup.CurrentRound);
                }
            } else {
                gameObject5.transform.Find ("Header/RoundName").GetComponent<Text> ().text = Translation.GetText ("friendly");
            }
            // The container that has been filling is closed out and a new one starts when the type
            // or id differs from the previous fixture.
            if (num != fixture.competitiontype || (num == fixture.competitiontype && num2 != fixture.competitionid)) {
                RectTransform component = gameObject5.GetComponent<RectTransform> ();
                // Height is rows × row height + penalty lines × line height + header. For example,
                // 3 rows of 60, one line of 30 and an 80 header give 290.
                component.sizeDelta = new Vector2 (component.sizeDelta.x, (float)num5 * y2 + (float)num6 * y3 + y);
                num5 = 0;
                num6 = 0;
                GameObject gameObject8 = UnityEngine.Object.Instantiate<GameObject> (gameObject4);
                gameObject8.transform.SetParent (gameObject3.transform);
                gameObject8.transform.localScale = gameObject4.transform.localScale;
                gameObject8.SetActive (true);
                gameObject8.name = "League " + fixture.competitionid;
                gameObject8.transform.Find ("Header/LeagueName").GetComponent<Text> ().text = Helpers.getCompetitionName (fixture.competitiontype, fixture.competitionid, fixture.countryid);
                num2 = fixture.competitionid;
                num = fixture.competitiontype;
                this.LoadHeaderImage (gameObject8, fixture.competitiontype, fixture.competitionid, fixture.countryid);
                gameObject5 = gameObject8;
            }
            // Each row is cloned from the template's FixtureRow and parented under the current
            // container.
            GameObject gameObject9 = UnityEngine.Object.Instantiate<GameObject> (gameObject6);
            gameObject9.transform.SetParent (gameObject5.transform);
            gameObject9.transform.localScale = gameObject4.transform.localScale;
            gameObject9.SetActive (true);
            gameObject9.name = "Fixture " + num7;
            // clubid[0] is the home side and clubid[1] the away side; names and flag images both
            // open that club's screen.
            gameObject9.transform.Find ("HomeName").GetComponent<Text> ().text = InternationalClub.GetName (fixture.clubid [0]);
            gameObject9.transform.Find ("AwayName").GetComponent<Text> ().text = InternationalClub.GetName (fixture.clubid [1]);
            // Listeners copied from the template are cleared before the club handlers are added.
            gameObject9.transform.Find ("HomeName").GetComponent<Button> ().onClick.RemoveAllListeners ();
            gameObject9.transform.Find ("AwayName").GetComponent<Button> ().onClick.RemoveAllListeners ();
            gameObject9.transform.Find ("HomeName").GetComponent<Button> ().onClick.AddListener (delegate () {
                UI.GetInstance ().DrawClubScreenInternational (fixture.clubid [0]);
            });
            gameObject9.transform.Find ("AwayName").GetComponent<Button> ().onClick.AddListener (delegate () {
                UI.GetInstance ().DrawClubScreenInternational (fixture.clubid [1]);
            });
            gameObject9.transform.Find ("HomeImage/Image").GetComponent<Image> ().sprite = ImageController.GetCountryFlag (CountryData.GetCode (fixture.clubid [0]));
            gameObject9.transform.Find ("AwayImage/Image").GetComponent<Image> ().sprite = ImageController.GetCountryFlag (CountryData.GetCode (fixture.clubid [1]));
            gameObject9.transform.Find ("HomeImage").GetComponent<Button> ().onClick.RemoveAllListeners ();
            gameObject9.transform.Find ("AwayImage").GetComponent<Button> ().onClick.RemoveAllListeners ();
            gameObject9.transform.Find ("HomeImage").GetComponent<Button> ().onClick.AddListener (delegate () {
                UI.GetInstance ().DrawClubScreenInternational (fixture.clubid [0]);
            });
            gameObject9.transform.Find ("AwayImage").GetComponent<Button> ().onClick.AddListener (delegate () {
                UI.GetInstance ().DrawClubScreenInternational (fixture.clubid [1]);
            });
            // A zero home possession marks the fixture as not yet played, so the row shows the
            // kick-off time.
            if (fixture.possession [0] == 0) {
                // The stored language uses an underscore, which is replaced with a hyphen to form
                // a culture name; en-EN is mapped to en-GB before CreateSpecificCulture builds the
                // culture used for the HH:mm time.
                string text2 = PlayerPrefs.GetString ("PrefLang").Replace ("_", "-");
                if (text2 == "en-EN") {
                    text2 = "en-GB";
                }
                gameObject9.transform.Find ("Panel/Time").GetComponent<Text> ().text = fixture.Time.ToString ("HH:mm", CultureInfo.CreateSpecificCulture (text2));
            } else {
                // On desktop the whole Panel is hidden, while other layouts hide only its Time
                // label.
                if (Game.isDesktop) {
                    gameObject9.transform.Find ("Panel").gameObject.SetActive (false);
                } else {
                    gameObject9.transform.Find ("Panel/Time").gameObject.SetActive (false);
                }
                GameObject gameObject10 = gameObject9.transform.Find ("Score").gameObject;
                gameObject10.gameObject.SetActive (true);
                gameObject10.transform.Find ("HomeScore").GetComponent<Text> ().text = fixture.score [0].ToString ();
                gameObject10.transform.Find ("AwayScore").GetComponent<Text> ().text = fixture.score [1].ToString ();
                // Clicking the score opens the match report for this fixture.
                gameObject10.GetComponent<Button> ().onClick.AddListener (delegate () {
                    ModalController.Instance ().ShowMatchReportModalInt (new MatchReportScreenStackOpts {
                        fixture = fixture
                    });
                });
                // A penalty line is added only when either side has a shootout score above zero;
                // it sits in the container below the row and adds to num6.
                bool flag = fixture.pen [0] > 0 || fixture.pen [1] > 0;
                if (flag) {
                    GameObject gameObject11 = UnityEngine.Object.Instantiate<GameObject> (gameObject7, gameObject5.transform, false);
                    gameObject11.SetActive (true);
                    if (flag) {
                        gameObject11.transform.Find ("PenTitle").GetComponent<Text> ().text = Translation.GetText ("penalties");
                        gameObject11.transform.Find ("PenScore").GetComponent<Text> ().text = string.Concat (new object[] {
                            fixture.pen [0],
                            "-",
                            fixture.pen [1]
                        });
                    } else {
                        gameObject11.transform.Find ("PenTitle").gameObject.SetActive (false);
                        gameObject11.transform.Find ("PenScore").gameObject.SetActive (false);
                    }
                    // The aggregate fields are always hidden, so this line shows penalties alone,
                    // e.g. "Penalties 4-3".
                    gameObject11.transform.Find ("AggTitle").gameObject.SetActive (false);
                    gameObject11.transform.Find ("AggScore").gameObject.SetActive (false);
                    num6++;
                }
            }
            // The group table is redrawn for every group-stage fixture, so the standings shown are
            // for the last such fixture's group. Any later fixture outside this case hides the
            // panel again.
            if (fixture.competitiontype != 5 && InternationalGame.Instance.Competition.Status == InternationalCompStatus.GroupStage) {
                InterCupGroup group = InternationalGame.Instance.Competition.groups.FirstOrDefault ((InterCupGroup x) => x.clubid.Contains (fixture.clubid [0]));
                this.DrawGroupTable (group, fixture);
            } else {
                gameObject.transform.Find ("OverviewContainer/Container/Contents/ScrollView/FixturePanel/GroupHelper").gameObject.SetActive (false);
            }
            num5++;
            num7++;
        }
        // Closes out the last container, which the change check in the loop never reaches.
        RectTransform component3 = gameObject5.GetComponent<RectTransform> ();
        component3.sizeDelta = new Vector2 (component3.sizeDelta.x, (float)num5 * y2 + (float)num6 * y3 + y);
    }
    
    /// <summary>
    /// Fills the GroupHelper panel's header, column titles and rows for one group, then shows the
    /// panel.
    /// </summary>
    private void DrawGroupTable (InterCupGroup group, Fixture fixture)
    {
        GameObject gameObject = this.gameObject.transform.Find ("OverviewContainer/Container/Contents/ScrollView/FixturePanel/GroupHelper").gameObject;
        // The title is looked up again from the fixture's home club rather than taken from the
        // group passed in.
        gameObject.transform.Find ("GroupHeader/GroupName").GetComponent<Text> ().text = InternationalGame.Instance.Competition.groups.First (delegate(InterCupGroup i) {
            return i.clubid.Contains (fixture.clubid [0]);
        }).groupName;
        // Position and row index both start at 1 and rise together, so Pos is the row's place in
        // clubix order. Rows are found by name as Row1, Row2 and so on, and the panel must hold at
        // least as many rows as clubix has entries.
        int num = 1;
        int num2 = 1;
        GameObject gameObject2 = gameObject.transform.Find ("LeagueHeaders").gameObject;
        gameObject2.transform.Find ("Pos").GetComponent<Text> ().text = Translation.GetText ("Squad-Position");
        gameObject2.transform.Find ("TeamName").GetComponent<Text> ().text = Translation.GetText ("team");
        gameObject2.transform.Find ("Played").GetComponent<Text> ().text = Translation.GetText ("p");
        gameObject2.transform.Find ("Won").GetComponent<Text> ().text = Translation.GetText ("w");
        gameObject2.transform.Find ("Drawn").GetComponent<Text> ().text = Translation.GetText ("d");
        gameObject2.transform.Find ("Lost").GetComponent<Text> ().text = Translation.GetText ("l");
        gameObject2.transform.Find ("GoalDiff").GetComponent<Text> ().text = Translation.GetText ("gd");
        gameObject2.transform.Find ("Points").GetComponent<Text> ().text = Translation.GetText ("pts");
        gameObject2.transform.Find ("Form").GetComponent<Text> ().text = Translation.GetText ("Squad-Form");
        // Each clubix value is an index into the group's parallel lists (clubid, gamespld,
        // gameswon, gamesdrawn, goalsfor, goalsagainst, form).
        foreach (int num3 in group.clubix) {
            GameObject gameObject3 = gameObject.transform.Find ("Row" + num2).gameObject;
            int clubID = group.clubid [num3];
            int num4 = 0;
            int num5 = 0;
            int num6 = 0;
            int num7 = 0;
            int num8 = 0;
            int num9 = 0;
            // With no games-played entries all stats stay 0, but the form text is still read.
            if (group.gamespld.Count > 0) {
                num6 = group.gamespld [num3];
                num4 = group.gameswon [num3];
                num5 = group.gamesdrawn [num3];
                // Losses and points are derived. For played 3, won 2 and drawn 1, lost = 3 − 2 − 1
                // = 0 and points = 2×3 + 1 = 7.
                num7 = num6 - num4 - num5;
                num8 = group.goalsfor [num3] - group.goalsagainst [num3];
                num9 = num4 * 3 + num5;
            }
            gameObject3.transform.Find ("Pos").GetComponent<Text> ().text = num.ToString ();
            gameObject3.transform.Find ("TeamName").GetComponent<Text> ().text = InternationalClub.GetName (clubID);
            gameObject3.transform.Find ("TeamName").GetComponent<Button> ().onClick.RemoveAllListeners ();
            // The club's name and its flag both open that club's screen; clubID is a per-iteration
            // local, so each row keeps its own id.
            gameObject3.transform.Find ("TeamName").GetComponent<Button> ().onClick.AddListener (delegate () {
                UI.GetInstance ().DrawClubScreenInternational (clubID);
            });
            gameObject3.transform.Find ("TeamImage").GetComponent<Button> ().onClick.RemoveAllListeners ();
            gameObject3.transform.Find ("TeamImage").GetComponent<Button> ().onClick.AddListener (delegate () {
                UI.GetInstance ().DrawClubScreenInternational (clubID);
            });
            gameObject3.transform.Find ("TeamImage/Image").GetComponent<Image> ().sprite = ImageController.GetCountryFlag (CountryData.GetCode (clubID));
            gameObject3.transform.Find ("Played").GetComponent<Text> ().text = num6.ToString ();
            gameObject3.transform.Find ("Won").GetComponent<Text> ().text = num4.ToString ();
            gameObject3.transform.Find ("Drawn").GetComponent<Text> ().text = num5.ToString ();
            gameObject3.transform.Find ("Lost").GetComponent<Text> ().text = num7.ToString ();
            gameObject3.transform.Find ("GoalDiff").GetComponent<Text> ().text = num8.ToString ();
            gameObject3.transform.Find ("Points").GetComponent<Text> ().text = num9.ToString ();
            gameObject3.transform.Find ("Form").GetComponent<Text> ().text = group.form [num3];
            num++;
            num2++;
        }
        gameObject.SetActive (true);
    }
    
    /// <summary>
    /// Only hides the container header's LeagueImage; the competition arguments are not read.
    /// </summary>
    public void LoadHeaderImage (GameObject LeagueClone, int lastCompType, int lastCompID, int lastCountryID)
    {
        bool flag = false;
        if (!flag) {
            LeagueClone.transform.Find ("Header/LeagueImage").gameObject.SetActive (false);
        }
    }
}
