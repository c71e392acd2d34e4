/*
 * Drives the international team-select screen: it seeds the game random, wires the screen's
 * buttons, fills each group table with country names and flags, and tracks one picked club whose
 * name, flag, star rating and ticket or pass options appear in the team info panel. Clicking a
 * team calls SelectTeam. The swap button flips isSwappingGroups, which turns team clicks into
 * swaps between groups until DrawSelectableTeams redraws. Confirm or free play starts PickClub,
 * which initialises the game and then hides the screen. While the user has a pass, Update
 * refreshes a countdown in the credits text about twice a second.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TeamSelectScreenInternational:UnityEngine.MonoBehaviour {
    /// <summary>
    /// Club id currently picked. It starts at 64, which DrawSelectableTeams also uses as the
    /// fallback when a free game lands on a restricted club.
    /// </summary>
    private int clubIdPicked=64;
    /// <summary>
    /// Image of the highlighted team button, kept so the next selection can reset its colour.
    /// </summary>
    private UnityEngine.UI.Image currSelectedTeamImage;
    /// <summary>
    /// True while in swap mode. SelectTeam and the random button do nothing while it is set, so
    /// team clicks only perform swaps.
    /// </summary>
    private bool isSwappingGroups=false;
    /// <summary>
    /// Hex colour strings read by Helpers.HexToColour, for the selected team, the other teams and
    /// swap targets.
    /// </summary>
    private string selectedColour="53D841FF";
    private string unSelectedColour="28599AFF";
    private string SwapColour="9FCBF0FF";
    /// <summary>
    /// Set by DrawTeamInfo from GetInterPassExpireDate. UpdateInterPassCountdown reads
    /// InterExpireDate, not this field.
    /// </summary>
    private System.DateTime InterExoireDate;
    private string interTicketsText;
    private UnityEngine.UI.Button confirmBtn;
    /// <summary>
    /// Pass expiry read by the countdown. It is refreshed in InitSelectScreen and
    /// DrawSelectableTeams.
    /// </summary>
    private System.DateTime InterExpireDate;
    /// <summary>
    /// Selects DrawTeamInfo's pass branch and enables the countdown in Update.
    /// </summary>
    private bool doesHavePass=false;
    private float timeSinceLastTimerUpdate=0.0F;
    /// <summary>
    /// Sprites for the five-star display: full, empty and half.
    /// </summary>
    public UnityEngine.Sprite StarOn;
    public UnityEngine.Sprite StarOff;
    public UnityEngine.Sprite StarHalf;
    private void Start() {
        InitSelectScreen();
        return ;
    }

    private void Update() {
        // Only pass holders get a countdown. The accumulator resets once it passes 0.5 s, so the
        // text updates roughly twice a second rather than every frame.
        if (doesHavePass) {
            if (timeSinceLastTimerUpdate>0.5F) {
                timeSinceLastTimerUpdate=0.0F;
                UpdateInterPassCountdown();
                return ;
            }
            timeSinceLastTimerUpdate+=UnityEngine.Time.deltaTime;
            return ;
        }
    }

    /// <summary>
    /// Sets up the screen: wires the buttons, translates the labels and draws the info panel for
    /// clubIdPicked. The group tables themselves are filled by DrawSelectableTeams, which the
    /// random button and leaving swap mode also call.
    /// </summary>
    public void InitSelectScreen() {
        System.Random rand=new System.Random();
        // The seed is drawn below 1000 and pushed into the game's random, so later draws such as
        // selectRandomTeam follow it.
        Game.instance.Seed=rand.Next(1000);
        Game.instance.Random.SetSeed(Game.instance.Seed);
        var teamSelectScreen=UI.screens[201];
        // Desktop and mobile layouts place the random button at different paths.
        var randomBtnAddress=Game.isDesktop?"RandomBtn":"GroupList/Heading/RandomBtn";
        var randomBtnTextAddress=Game.isDesktop?"RandomBtn/Text":"GroupList/Heading/RandomBtn/Text";
        var swapGroupsBtnAddress=Game.isDesktop?"GroupList/Heading/SwapGroupBtn":"GroupList/Heading/SwapGroupBtn";
        var randomBtn=teamSelectScreen.transform.Find(randomBtnAddress).GetComponent<UnityEngine.UI.Button>();
        // confirmBtn is stored before DrawTeamInfo runs at the end, because DrawTeamInfo shows,
        // hides and relabels it.
        confirmBtn=teamSelectScreen.transform.Find("TeamInfo/ConfirmBtn").GetComponent<UnityEngine.UI.Button>();
        teamSelectScreen.transform.Find("TeamInfo/ConfirmBtn/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("confirm");
        var backBtn=teamSelectScreen.transform.Find("BackBtn").GetComponent<UnityEngine.UI.Button>();
        var shopBtn=teamSelectScreen.transform.Find("TeamInfo/ShopCreditsPanel/Shop").GetComponent<UnityEngine.UI.Button>();
        teamSelectScreen.transform.Find("TeamInfo/ShopCreditsPanel/Shop/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("shop");
        teamSelectScreen.transform.Find("TeamInfo/NoCreditsText").gameObject.SetActive(false);
        // The ticket count comes from PlayerPrefs, where a missing key reads as 0.
        int interTickets=UnityEngine.PlayerPrefs.GetInt("prefnumintertickets");
        // Listeners are cleared first, so running this method again leaves a single shop handler.
        shopBtn.onClick.RemoveAllListeners();
        shopBtn.onClick.AddListener(()=> {
            ModalController.Instance().ShowInternationalShopModal();
            return ;
        });
        backBtn.gameObject.SetActive(true);
        // Back returns to screen 0, restores the normal background, closes the modals and removes
        // the InternationalGame component from GameContainer if that object exists.
        backBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {
            teamSelectScreen.SetActive(false);
            UI.screens[0].SetActive(true);
            UI.GetInstance().ShowNormalModeBackground();
            ModalController.Instance().CloseAllModals();
            if (UnityEngine.GameObject.Find("GameContainer")!=null) {
                UnityEngine.GameObject.Destroy(UnityEngine.GameObject.Find("GameContainer").GetComponent<InternationalGame>());
            }
            return ;
        });
        teamSelectScreen.transform.Find("Top/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("select-country-manage");
        teamSelectScreen.transform.Find("GroupList/Heading/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("group-stage");
        teamSelectScreen.transform.Find(randomBtnTextAddress).GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("random");
        teamSelectScreen.transform.Find("TeamInfo/ConfirmBtn/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("confirm");
        teamSelectScreen.transform.Find(swapGroupsBtnAddress+"/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("swap-group");
        this.SetUpSwapGroupButton();
        // Regenerates the groups and redraws them. Ignored while swap mode is on.
        randomBtn.onClick.AddListener(()=> {
            if (!this.isSwappingGroups) {
                InternationalGame.Instance.Competition.CreateRandomGroups();
                this.DrawSelectableTeams();
            }
            return ;
        });
        var shuffleTeamBtn=teamSelectScreen.transform.Find("TeamInfo/ShuffleBtn").gameObject;
        shuffleTeamBtn.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {
            // Each click turns the icon by 1000 degrees times this frame's delta and then picks a
            // random team.
            shuffleTeamBtn.transform.Find("Image").Rotate(new UnityEngine.Vector3(0.0F,0.0F,1000.0F*UnityEngine.Time.deltaTime));
            this.selectRandomTeam();
            return ;
        });
        confirmBtn.onClick.RemoveAllListeners();
        // Confirm starts a game with isFree false, and FreePlay one with isFree true. Both hide
        // the shuffle and shop buttons as loading begins.
        confirmBtn.onClick.AddListener(()=> {
            StartCoroutine(this.PickClub(this.clubIdPicked,false));
            shuffleTeamBtn.gameObject.SetActive(false);
            shopBtn.gameObject.SetActive(false);
            return ;
        });
        teamSelectScreen.transform.Find("TeamInfo/FreePlayBtn").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        teamSelectScreen.transform.Find("TeamInfo/FreePlayBtn").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {
            StartCoroutine(this.PickClub(this.clubIdPicked,true));
            shuffleTeamBtn.gameObject.SetActive(false);
            shopBtn.gameObject.SetActive(false);
            return ;
        });
        teamSelectScreen.transform.Find("TeamInfo/FreePlayBtn/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("play-for-free");
        var ShopCreditsPanel=teamSelectScreen.transform.Find("TeamInfo/ShopCreditsPanel").gameObject;
        this.interTicketsText=Translation.GetText("international-tickets");
        // Shows the count as "x" followed by the number and the translated tickets label.
        ShopCreditsPanel.transform.Find("CreditsText").GetComponent<UnityEngine.UI.Text>().text="x"+interTickets+" "+interTicketsText;
        // Pass state must be read before DrawTeamInfo, because it branches on doesHavePass.
        this.InterExpireDate=InternationalGame.GetInterPassExpireDate();
        this.doesHavePass=InternationalGame.DoesUserHavePass();
        this.DrawTeamInfo(this.clubIdPicked);
        return ;
    }

    /// <summary>
    /// Picks a club uniformly from every club listed in any group, finds the group that holds it
    /// and its slot there, and selects it as if it were clicked. The group table is found by the
    /// name Group{n}.
    /// </summary>
    public void selectRandomTeam() {
        var possibleClubIDs=new System.Collections.Generic.List<int>();
        var i=0;
        for (i=0; i<InternationalGame.Instance.Competition.groups.Count; ++i) {
            var k=0;
            for (k=0; k<InternationalGame.Instance.Competition.groups[i].clubid.Count; ++k) {
                possibleClubIDs.Add(InternationalGame.Instance.Competition.groups[i].clubid[k]);
            }

        }

        // The range passed is 0 to Count-1, which matches the valid indexes of the list.
        var randomNumber=InternationalGame.Instance.Random.GetRand(0,possibleClubIDs.Count-1);
        var randomClub=possibleClubIDs[randomNumber];
        var groupNum=-1;
        var indexOf=-1;
        var j=0;
        // Scans the groups in order, so a club present in several groups resolves to the first
        // one.
        for (j=0; j<InternationalGame.Instance.Competition.groups.Count; ++j) {
            if (InternationalGame.Instance.Competition.groups[j].clubid.Contains(randomClub)) {
                groupNum=j;
                indexOf=InternationalGame.Instance.Competition.groups[j].clubid.IndexOf(randomClub);
                break;
            }
        }

        var groupsContent=UI.screens[201].transform.Find("GroupList/GroupListView/ScrollView/GroupListContent").gameObject;
        var groupParent=groupsContent.transform.Find("Group"+groupNum).gameObject;
        var teamInfo=UI.screens[201].transform.Find("TeamInfo").gameObject;
        var shopCreditsPanel=UI.screens[201].transform.Find("TeamInfo/ShopCreditsPanel").gameObject;
        this.SelectTeam(randomClub,indexOf,groupParent);
        return ;
    }

    /// <summary>
    /// Redraws every group table from the competition data and re-binds each team button to
    /// SelectTeam. It also leaves swap mode and refreshes pass state, so it serves as the common
    /// reset after random groups, a swap or cancelling swap mode.
    /// </summary>
    public void DrawSelectableTeams() {
        this.InterExpireDate=InternationalGame.GetInterPassExpireDate();
        this.doesHavePass=InternationalGame.DoesUserHavePass();
        var groupsContent=UI.screens[201].transform.Find("GroupList/GroupListView/ScrollView/GroupListContent").gameObject;
        var teamSelectScreen=UI.screens[201];
        var backBtn=teamSelectScreen.transform.Find("BackBtn").GetComponent<UnityEngine.UI.Button>();
        backBtn.gameObject.SetActive(true);
        this.isSwappingGroups=false;
        UnityEngine.GameObject cptObj=null;
        var cptTeamNum=-1;
        var i=0;
        // Group i maps to the child Group{i} and slot k to Team{k}. The heading shows the group's
        // letter.
        for (i=0; i<InternationalGame.Instance.Competition.groups.Count; ++i) {
            var interCompetition=InternationalGame.Instance.Competition;
            var groupData=interCompetition.groups[i];
            var groupTable=groupsContent.transform.Find("Group"+i).gameObject;
            groupTable.transform.Find("Group0Heading/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.TemplateReplace(Translation.GetText("cup-group-letter"),new System.Collections.Generic.Dictionary<string, string>{{"Letter",Helpers.GetCupGroupLetter(i).ToString()}});
            var k=0;
            for (k=0; k<groupData.numclubs; ++k) {
                // Old listeners, including swap listeners added by HighlightTeamsToSwapWith, are
                // removed before rebinding.
                groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                // clubID and teamNum are declared inside the loop, so each lambda below captures
                // its own values rather than the final counter.
                var clubID=groupData.clubid[k];
                var teamNum=k;
                // Records where club 64 sits, for the free-game fallback after the loop.
                if (clubID==64) {
                    cptObj=groupTable;
                    cptTeamNum=teamNum;
                }

                // The picked club is highlighted and selected again, which also redraws the info
                // panel.
                if (this.clubIdPicked==clubID) {
                    groupTable.transform.Find("Team"+teamNum).GetComponent<UnityEngine.UI.Image>().color=Helpers.HexToColour(this.selectedColour);
                    this.currSelectedTeamImage=groupTable.transform.Find("Team"+teamNum).GetComponent<UnityEngine.UI.Image>();
                    this.SelectTeam(clubID,teamNum,groupTable);
                }
                else {
                    groupTable.transform.Find("Team"+teamNum).GetComponent<UnityEngine.UI.Image>().color=Helpers.HexToColour(this.unSelectedColour);
                }

                groupTable.transform.Find("Team"+k).GetComponentInChildren<UnityEngine.UI.Text>().text=CountryData.GetName(clubID);
                groupTable.transform.Find("Team"+k+"/Image").GetComponent<UnityEngine.UI.Image>().sprite=ImageController.GetCountryFlag(CountryData.GetCode(clubID));
                // Restricted clubs keep their Animator running while unselected, and SelectTeam
                // stops it on the chosen club.
                var isRestricted=Constants.INTERNATIONAL_RESTRICTED_CLUBS.Contains(clubID);
                if (isRestricted) {
                    groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.Animator>().enabled=true;
                }
                else {
                    groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.Animator>().enabled=false;
                }

                groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.UI.Button>().interactable=true;
                groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {
                    this.SelectTeam(clubID,teamNum,groupTable);
                    return ;
                });
            }

        }

        // A free game with a restricted club picked switches the selection to club 64.
        if (InternationalGame.Instance.IsFreeGame&&Constants.INTERNATIONAL_RESTRICTED_CLUBS.Contains(this.clubIdPicked)) {
            this.SelectTeam(64,cptTeamNum,cptObj);
        }

        return ;
    }

    /// <summary>
    /// Moves the highlight from the previous team to the clicked one and redraws the info panel. It
    /// does nothing in swap mode, because the select listeners stay attached while
    /// HighlightTeamsToSwapWith adds swap listeners.
    /// </summary>
    private void SelectTeam(int clubID,int teamNum,UnityEngine.GameObject groupTable) {
        if (!this.isSwappingGroups) {
            if (this.currSelectedTeamImage!=null) {
                this.currSelectedTeamImage.color=Helpers.HexToColour(this.unSelectedColour);
                // clubIdPicked still holds the outgoing club here, so this check must come before
                // the assignment below to restart that club's animation.
                var isRestricted=Constants.INTERNATIONAL_RESTRICTED_CLUBS.Contains(this.clubIdPicked);
                if (isRestricted) {
                    this.currSelectedTeamImage.GetComponent<UnityEngine.Animator>().enabled=true;
                }

            }

            this.clubIdPicked=clubID;
            this.DrawTeamInfo(this.clubIdPicked);
            // Stops the animation on a restricted club while it is selected.
            if (Constants.INTERNATIONAL_RESTRICTED_CLUBS.Contains(clubID)) {
                groupTable.transform.Find("Team"+teamNum).GetComponent<UnityEngine.Animator>().enabled=false;
            }

            this.currSelectedTeamImage=groupTable.transform.Find("Team"+teamNum).GetComponent<UnityEngine.UI.Image>();
            this.currSelectedTeamImage.color=Helpers.HexToColour(this.selectedColour);
        }

        return ;
    }

    /// <summary>
    /// The swap button toggles swap mode. Entering it marks swap targets for the picked club, and
    /// leaving it redraws the normal tables.
    /// </summary>
    private void SetUpSwapGroupButton() {
        var teamSelectScreen=UI.screens[201];
        var swapGroupsBtnAddress=Game.isDesktop?"GroupList/Heading/SwapGroupBtn":"GroupList/Heading/SwapGroupBtn";
        teamSelectScreen.transform.Find(swapGroupsBtnAddress).GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        teamSelectScreen.transform.Find(swapGroupsBtnAddress).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {
            this.isSwappingGroups=!this.isSwappingGroups;
            if (this.isSwappingGroups) {
                this.HighlightTeamsToSwapWith(this.clubIdPicked);
            }
            else {
                this.DrawSelectableTeams();
            }

            return ;
        });
        return ;
    }

    /// <summary>
    /// Fills the info panel for clubID and decides which start buttons appear. With a pass, only
    /// confirm shows and the credits text becomes the countdown. With at least one ticket, confirm
    /// is labelled as using a ticket and free play shows unless the club is restricted. With no
    /// tickets, confirm is hidden and the no-tickets message shows only for restricted clubs. In
    /// that last case a restricted club offers no start button.
    /// </summary>
    private void DrawTeamInfo(int clubID) {
        // Paths here are relative to this component's own object rather than UI.screens[201].
        var teamInfo=this.gameObject;
        var teamInfoObj=teamInfo.transform.Find("TeamInfo").gameObject;
        var shopCreditsPanel=teamInfo.transform.Find("TeamInfo/ShopCreditsPanel").gameObject;
        int interTickets=UnityEngine.PlayerPrefs.GetInt("prefnumintertickets");
        teamInfoObj.transform.Find("TeamName").GetComponentInChildren<UnityEngine.UI.Text>().text=CountryData.GetName(clubID);
        teamInfoObj.transform.Find("TeamBadge").GetComponent<UnityEngine.UI.Image>().sprite=ImageController.GetCountryFlag(CountryData.GetCode(clubID));
        this.DrawStarRating(clubID);
        if (this.doesHavePass) {
            teamInfoObj.transform.Find("NoCreditsText").gameObject.SetActive(false);
            this.InterExoireDate=InternationalGame.GetInterPassExpireDate();
            shopCreditsPanel.transform.Find("CreditsImage").GetComponent<UnityEngine.UI.Image>().sprite=UnityEngine.Resources.Load<UnityEngine.Sprite>("monthpass");
            // Overwrites the credits text with the countdown right away instead of waiting for
            // Update.
            this.UpdateInterPassCountdown();
            this.confirmBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text=Translation.GetText("confirm");
            this.confirmBtn.gameObject.SetActive(true);
            teamInfoObj.transform.Find("FreePlayBtn").gameObject.SetActive(false);
        }
        else {
            if (interTickets>=1) {
                teamInfo.transform.Find("TeamInfo/ConfirmBtn/Text").GetComponent<UnityEngine.UI.Text>().text=Translation.TemplateReplace(Translation.GetText("use-option"),new System.Collections.Generic.Dictionary<string, string>{{"option",Translation.GetText("international-ticket")}});
                this.confirmBtn.gameObject.SetActive(true);
                teamInfoObj.transform.Find("NoCreditsText").gameObject.SetActive(false);
                teamInfoObj.transform.Find("FreePlayBtn").gameObject.SetActive(!Constants.INTERNATIONAL_RESTRICTED_CLUBS.Contains(clubID));
            }
            else {
                if (Constants.INTERNATIONAL_RESTRICTED_CLUBS.Contains(clubID)) {
                    teamInfoObj.transform.Find("NoCreditsText").gameObject.SetActive(true);
                    // Fills the "International Tickets" placeholder with the translated tickets
                    // label.
                    teamInfoObj.transform.Find("NoCreditsText").GetComponent<UnityEngine.UI.Text>().text=Translation.TemplateReplace(Translation.GetText("no-interational-tickets"),new System.Collections.Generic.Dictionary<string, string>{{"International Tickets",this.interTicketsText}});
                }
                else {
                    teamInfoObj.transform.Find("NoCreditsText").gameObject.SetActive(false);
                }

                this.confirmBtn.gameObject.SetActive(false);
                teamInfoObj.transform.Find("FreePlayBtn").gameObject.SetActive(!Constants.INTERNATIONAL_RESTRICTED_CLUBS.Contains(clubID));
            }

            // The ticket sprite and count are set in both non-pass cases, since the pass branch
            // replaces both.
            shopCreditsPanel.transform.Find("CreditsImage").GetComponent<UnityEngine.UI.Image>().sprite=UnityEngine.Resources.Load<UnityEngine.Sprite>("singleticket");
            shopCreditsPanel.transform.Find("CreditsText").GetComponent<UnityEngine.UI.Text>().text="x"+interTickets+" "+this.interTicketsText;
        }

        return ;
    }

    /// <summary>
    /// Maps the club's rating to 0–5 stars in half steps and paints Star1 to Star5, with ratings
    /// below 60 giving 0. The loop spends one star per slot. For a rating of 82, numStars is 2.5,
    /// so slots 1 and 2 are full (2.5, 1.5), slot 3 is half (0.5), and slots 4 and 5 are empty.
    /// </summary>
    private void DrawStarRating(int clubID) {
        var starRating=InternationalClub.GetTeamStarRating(clubID);
        double numStars=0;
        // Each band includes its lower bound and excludes its upper one. For example, 88 up to but
        // not including 90 gives 3.5.
        if (starRating>=60&&starRating<65) {
            numStars=1;
        }
        else if (starRating>=65&&starRating<70) {
            numStars=1.5;
        }
        else if (starRating>=70&&starRating<80) {
            numStars=2;
        }
        else if (starRating>=80&&starRating<85) {
            numStars=2.5;
        }
        else if (starRating>=85&&starRating<88) {
            numStars=3;
        }
        else if (starRating>=88&&starRating<90) {
            numStars=3.5;
        }
        else if (starRating>=90&&starRating<92) {
            numStars=4;
        }
        else if (starRating>=92&&starRating<93) {
            numStars=4.5;
        }
        else if (starRating>=93) {
            numStars=5;
        }

        var starRatingContainer=UI.screens[201].transform.Find("TeamInfo/StarRatingContainer").gameObject;
        var i=0;
        for (i=1; i<6; ++i) {
            if (numStars>=1) {
                starRatingContainer.transform.Find("Star"+i).GetComponent<UnityEngine.UI.Image>().sprite=this.StarOn;
            }
            else if (numStars>=0.5) {
                starRatingContainer.transform.Find("Star"+i).GetComponent<UnityEngine.UI.Image>().sprite=this.StarHalf;
            }
            else {
                starRatingContainer.transform.Find("Star"+i).GetComponent<UnityEngine.UI.Image>().sprite=this.StarOff;
            }

            --numStars;
        }

        return ;
    }

    /// <summary>
    /// Enters swap mode for clubID. Every team in the other groups gets the swap colour and a
    /// listener that swaps it with clubID. Teams in clubID's own group get the unselected colour,
    /// except clubID itself, which keeps its highlight. Animators are disabled on all teams.
    /// </summary>
    private void HighlightTeamsToSwapWith(int clubID) {
        this.isSwappingGroups=true;
        var groupsContent=UI.screens[201].transform.Find("GroupList/GroupListView/ScrollView/GroupListContent").gameObject;
        // First throws InvalidOperationException if no group contains clubID.
        var groupSelected=InternationalGame.Instance.Competition.groups.First((InterCupGroup group) => {
            return group.clubid.Contains(clubID);
        }
        );
        var i=0;
        for (i=0; i<InternationalGame.Instance.Competition.groups.Count; ++i) {
            var interCompetition=InternationalGame.Instance.Competition;
            var groupData=interCompetition.groups[i];
            var clubExistsInGroup=groupData.clubid.Contains(clubID);
            var groupTable=groupsContent.transform.Find("Group"+i).gameObject;
            var k=0;
            for (k=0; k<groupData.numclubs; ++k) {
                var swappingClubID=groupData.clubid[k];
                var teamBtn=groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.UI.Button>();
                if (!clubExistsInGroup) {
                    // Added on top of the select listener, which SelectTeam ignores in swap mode.
                    // DrawSelectableTeams later clears both. swappingClubID and teamBtn are
                    // per-iteration locals, so each lambda keeps its own.
                    teamBtn.onClick.AddListener(()=> {
                        this.SwapTeamIntoAnotherGroup(clubID,swappingClubID,teamBtn);
                        return ;
                    });
                    groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.Animator>().enabled=false;
                    groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.UI.Image>().color=Helpers.HexToColour(this.SwapColour);
                }
                else {
                    groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.Animator>().enabled=false;
                    if (swappingClubID!=clubID) {
                        groupTable.transform.Find("Team"+k).GetComponent<UnityEngine.UI.Image>().color=Helpers.HexToColour(this.unSelectedColour);
                    }

                }

            }

        }

        return ;
    }

    /// <summary>
    /// Exchanges the two clubs' slots between their groups in place, then leaves swap mode and
    /// redraws. For example, A at slot 1 of one group and B at slot 3 of another end up as B at
    /// slot 1 and A at slot 3. clubIdPicked is unchanged, so the picked club stays selected in its
    /// new group.
    /// </summary>
    private void SwapTeamIntoAnotherGroup(int clubSelected,int clubToSwapWith,UnityEngine.UI.Button buttonClicked) {
        this.isSwappingGroups=false;
        var groupSelected=InternationalGame.Instance.Competition.groups.First((InterCupGroup i) => {
            return i.clubid.Contains(clubSelected);
        }
        );
        var groupToSwapWith=InternationalGame.Instance.Competition.groups.First((InterCupGroup i) => {
            return i.clubid.Contains(clubToSwapWith);
        }
        );
        var indexOfClubSelected=groupSelected.clubid.IndexOf(clubSelected);
        var indexOfClubToSwap=groupToSwapWith.clubid.IndexOf(clubToSwapWith);
        groupSelected.clubid[indexOfClubSelected]=clubToSwapWith;
        groupToSwapWith.clubid[indexOfClubToSwap]=clubSelected;
        this.DrawSelectableTeams();
        return ;
    }

    /// <summary>
    /// Coroutine started by the confirm and free-play buttons. It sets the free flag, restarts the
    /// saved state and shows the loading panel at 0.05. It then runs
    /// InternationalGame.Instance.Init(clubID) through Thread Ninja's StartCoroutineAsync and waits
    /// for that task. Only afterwards does it charge a ticket, draw the international UI and hide
    /// this screen.
    /// </summary>
    public System.Collections.IEnumerator PickClub(int clubID,bool isFree) {
        InternationalGame.Instance.IsFreeGame=isFree;
        SaveInt.RestartGame();
        if (SaveInt.DoesSaveFileExist()) {
            InternationalGame.Instance.UpdateEndStatus(2);
        }

        var loadingPanel=UnityEngine.GameObject.Find("TeamSelectScreen").transform.Find("LoadingPanel").gameObject;
        loadingPanel.SetActive(true);
        loadingPanel.transform.Find("ProgressBar").gameObject.SetActive(true);
        loadingPanel.transform.Find("LoadSpin").gameObject.SetActive(false);
        UI.SetLoadingScreenStatusInt(Translation.GetText("loading-schedule-data"),0.05F);
        CielaSpike.Task task;
        CielaSpike.ThreadNinjaMonoBehaviourExtensions.StartCoroutineAsync(this,InternationalGame.Instance.Init(clubID),out task);
        yield return task.Wait();
        // A ticket is spent only when the game is neither free nor covered by a pass, and only
        // after Init has finished.
        if (!InternationalGame.DoesUserHavePass()&&!InternationalGame.Instance.IsFreeGame) {
            InternationalGame.Instance.RemoveInterTicket();
        }

        UI.GetInstance().DrawInternationalUI();
        this.HideClubPickerUIInter();
    }

    /// <summary>
    /// Reached through UI's teamSelectScreenInt reference rather than GameObject.Find.
    /// </summary>
    private void HideClubPickerUIInter() {
        var teamSelectScreen=UI.GetInstance().teamSelectScreenInt.gameObject;
        var loadingPanel=teamSelectScreen.transform.Find("LoadingPanel").gameObject;
        loadingPanel.SetActive(false);
        teamSelectScreen.SetActive(false);
        return ;
    }

    /// <summary>
    /// Shows the time left on the pass as HH:MM:SS, with hours not capped at 24. Subtracting 86400
    /// and later adding (days-1)*24 work together. If expiry is 2 hours ahead, the difference is
    /// -7200, then -93600 after the shift and 93600 after Abs. That gives days 1, hours 2, minutes
    /// 0 and seconds 0, and the text 02:00:00.
    /// </summary>
    public void UpdateInterPassCountdown() {
        var currTime=System.DateTime.UtcNow;
        // Copies the expiry to the whole second, marked as UTC, for comparison with UtcNow.
        var dt2=new System.DateTime(this.InterExpireDate.Year,this.InterExpireDate.Month,this.InterExpireDate.Day,this.InterExpireDate.Hour,this.InterExpireDate.Minute,this.InterExpireDate.Second,System.DateTimeKind.Utc);
        int total=(int) (currTime-dt2).TotalSeconds-86400;
        float num1=total;
        num1=UnityEngine.Mathf.Abs(num1);
        var days=UnityEngine.Mathf.Floor(num1/86400.0F);
        num1-=days*86400.0F;
        // The %24 keeps this to hours within the day. Whole days are folded back into hours two
        // lines below.
        var remainingHours=UnityEngine.Mathf.Floor(num1/3600.0F)%24.0F;
        num1-=remainingHours*3600.0F;
        remainingHours+=(days-1.0F)*24.0F;
        var remainingMinutes=UnityEngine.Mathf.Floor(num1/60.0F)%60.0F;
        num1-=remainingMinutes*60.0F;
        var remainingSeconds=UnityEngine.Mathf.Floor(num1%60.0F);
        this.gameObject.transform.Find("TeamInfo/ShopCreditsPanel/CreditsText").GetComponent<UnityEngine.UI.Text>().text=remainingHours.ToString("00")+":"+remainingMinutes.ToString("00")+":"+remainingSeconds.ToString("00");
        return ;
    }

}
