/*
 * Drives screen navigation for a phone-style UI where one main screen shows at a time.
 * ChangeScreen activates the requested entry in the shared screens dictionary, creating it on
 * demand, and hides every other screen except the top bar. It then calls OverlaySpecifics to pick
 * the sidebar tab set and back button, and ScreenSpecifics to redraw that screen's data from an
 * opts object that each case casts to its own expected type. Navigation history goes through
 * AddToStack unless backBtnPressed is set, and that flag is cleared at the end of every change.
 * The opponent-club screens share oppClubID, which DrawClubScreen and the unmanaged cases set and
 * which tab and bottom-bar listeners read when clicked.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class UI : MonoBehaviour
{
	//This is called a LOT whenever we want to switch screens. It is desined for a phone view where only one screen is visible at a time.
	public void ChangeScreen(int screenID, object opts)
	{
		// While debug tools are processing, only the current screen ID is recorded. No screen is
		// activated, stacked or redrawn, and backBtnPressed is not reset.
		if (Game.instance.DEBUG_TOOLS_PROCESSING)
		{
			//Doesnt change screens, as these need to be preserved
			instance.g_currentscreen = screenID;
			return;
		}

		//Instantiate the screen at runtime if it isnt already in the screen dictionary
		if (!screens.ContainsKey(screenID))
			CreateScreen(screenID);

		// Walks every integer from 0 up to the largest key, so the ContainsKey check below skips
		// any gaps in the screen ID range.
		for (int i = 0; i <= screens.Keys.Max(); i++)
		{
			if (screens.ContainsKey(i))
			{
				if (i == screenID)
				{
					//Activate or deactivate the screens as needed
					if (!screens[i].activeSelf)
					{
						// A screen that is already active is left alone, so selecting the current
						// screen again does not replay the slide animation.
						screens[i].SetActive(true);

						//Only animate if we're on mobile/small window
						if (!Game.isDesktop)
						{
							//Dont animate some screens
							switch (screenID)
							{
								// On mobile these three screens appear in place, and every other
								// screen slides in through SlideScreenTransition.
								case (int)Constants.ScreenNames.MATCHREPORT:
								case (int)Constants.ScreenNames.STADIUM:
								case (int)Constants.ScreenNames.UNMANAGED_STADIUM:
									break;
								default:
									StartCoroutine(SlideScreenTransition(screens[i], screenID));
									break;

							}
						}
					}
				}
				else if (i != (int)Constants.ScreenNames.TOP_BAR)
				{
					//Deactivate unwanted screens that are active
					if (screens[i].activeSelf)
						screens[i].SetActive(false);
				}
			}
		}

		//Perform any screen opening customisation
		OverlaySpecifics(screenID, 0);
		// OverlaySpecifics has already chosen the sidebar tabs and back button by this point, so
		// ScreenSpecifics can highlight a tab in secondSideBars[currentSideBar] and override the
		// page title (the stadium cases do this).
		ScreenSpecifics(screenID, opts);
		if (Game.isDesktop)
			UpdateFacilitiesBlobs();

		// Passing true includes inactive children, so tabs on a screen that was only just
		// activated are still found.
		TabsBlue tabs = screens[screenID].GetComponentInChildren<TabsBlue>(true);
		if (tabs != null && !Game.isDesktop)
		{
			// Invoking onClick runs the same listeners as a real tap, so on mobile the screen
			// always reopens on its default tab.
			tabs.defaultTab.GetComponent<Button>().onClick.Invoke();
		}

		//Clear the stack
		if (screenID == (int)Constants.ScreenNames.OVERVIEW && backBtnPressed == false)
			ClearStack();

		//Add to the stack as long as we didnt come from back button
		if (!backBtnPressed)
			AddToStack(screenID, opts);

		//Key the current screen id
		instance.g_currentscreen = screenID;

		//Close the sidebar if its open
		if (menuShown)
			StartCoroutine(ShowHideSidebar());

		// The tutorial moves on only when it is enabled, is not skipping the match, is not
		// returning from matchday and is waiting for a screen, and only when the screen just
		// opened is the one it waits for.
		if (!Game.instance.ReturningFromMatchday && Game.instance.tutorial.getEnableTutorial() && !Game.instance.tutorial.getSkipMatch() && Tutorial.waitForScreen)
		{
			if (Tutorial.screenIDForNextStage == screenID)
			{
				Game.instance.tutorial.GotoNextStage();
			}
		}
		// Cleared last because ScreenSpecifics reads this flag earlier in the same call to skip
		// redrawing some screens on back navigation. Clearing it means the next ChangeScreen
		// counts as forward navigation and is pushed onto the stack.
		backBtnPressed = false;
	}

	//Transitions the screen from left to right
	public IEnumerator SlideScreen(GameObject screen)
	{
		// Moves the screen left by its own rect width over about 0.3 seconds.
		float width = screen.GetComponent<RectTransform>().rect.width;
		Vector3 orginalPos = screen.transform.localPosition;
		// The target keeps x minus width and the current y, but z is set to 0.
		Vector3 newPos = new Vector3(screen.transform.localPosition.x - width, screen.transform.localPosition.y, 0);
		float time = 0;

		while (time < 1f)
		{
			// time climbs from 0 to 1 in steps of deltaTime / 0.3. At 60 fps each frame adds about
			// 0.056, so the slide takes about 18 frames. Vector3.Lerp clamps t to 1, so an
			// overshoot on the last frame still lands exactly on newPos.
			time += Time.deltaTime / 0.3f;
			screen.transform.localPosition = Vector3.Lerp(orginalPos, newPos, time);
			// Each step waits for the end of the frame, so there is one position update per
			// rendered frame.
			yield return new WaitForEndOfFrame();
		}	
	}

	public void ReadMessage(int messageId)
	{
	}

	// Show player profile modal
	public void ShowPlayerPage(int playerID)
	{
		// Opens the profile as a modal through the ModalController singleton, without changing
		// screens or touching the stack.
		ModalController.Instance().ShowPlayerProfileModal(playerID);
	}

	public void DrawClubScreen(int clubID)
    {
		// Only ManagedClub[0] is compared. That club goes to its own squad screen, and any other
		// club ID goes to the unmanaged screens.
		if (clubID == Game.instance.ManagedClub[0].ClubID)
			ChangeScreen((int)Constants.ScreenNames.SQUAD);
		else
		{
			// Stored in the shared field because the schedule, transfers and stadium listeners
			// below read oppClubID when clicked, not when they are added.
			oppClubID = clubID;
			//Have to delete and readd listeners as they wont update otherwise
			Button testButton = overlayCanvas.transform.Find("SideBar/OppClubTabs/SquadTab").GetComponent<Button>();
			// RemoveAllListeners clears the runtime listeners from the previous visit. Without it,
			// each visit would add one more listener and a single tap would open the screen
			// several times.
			testButton.onClick.RemoveAllListeners();

			testButton.onClick.AddListener(delegate
			{
				// This listener captures the clubID parameter itself. The other three tab
				// listeners read oppClubID at click time, so they follow whatever club was set
				// last.
				ChangeScreen((int)Constants.ScreenNames.UNMANAGED_SQUAD, new SquadScreenStackOpts { clubID = clubID });
			});
			Button scheduleButton = overlayCanvas.transform.Find("SideBar/OppClubTabs/ScheduleTab").GetComponent<Button>();
			scheduleButton.onClick.RemoveAllListeners();
			scheduleButton.onClick.AddListener(delegate
			{
				ChangeScreen((int)Constants.ScreenNames.UNMANAGED_SCHEDULE, oppClubID);
			});
			Button clubTransfersButton = overlayCanvas.transform.Find("SideBar/OppClubTabs/ClubTransfersTab").GetComponent<Button>();
			clubTransfersButton.onClick.RemoveAllListeners();
			clubTransfersButton.onClick.AddListener(delegate
			{
				ChangeScreen((int)Constants.ScreenNames.UNMANAGED_TRANSFERS, oppClubID);
			});
			// Unlike the other three tabs, this one is looked up from sideBar with a path relative
			// to it.
			Button stadiumButton = sideBar.transform.Find("OppClubTabs/StadiumTab").GetComponent<Button>();
			stadiumButton.onClick.RemoveAllListeners();
			stadiumButton.onClick.AddListener(delegate
			{
				ChangeScreen((int)Constants.ScreenNames.UNMANAGED_STADIUM, new StadiumScreenStackOpts { clubID = oppClubID });
			});

			//Disable the club transfers button when fetching from screens
			clubTransfersButton.gameObject.SetActive(false);

			// Opening the squad with SquadScreenStackOpts lets ScreenSpecifics set oppClubID and
			// the club again from the opts.
			ChangeScreen((int)Constants.ScreenNames.UNMANAGED_SQUAD, new SquadScreenStackOpts { clubID = clubID });
		}
	}

	//Call any functions that need to update the screen based on data
	public void ScreenSpecifics(int screenID, object opts)
	{
		// Defaults to the first managed club. The unmanaged cases overwrite it, and the value is
		// passed to the top bar at the end.
		int clubID = Game.instance.ManagedClub[0].ClubID;

		// The team name and logo are rewired on every call so they always lead back to the managed
		// club's squad.
		topBar.transform.Find("TeamName").GetComponent<Button>().onClick.RemoveAllListeners();
		topBar.transform.Find("TeamName").GetComponent<Button>().onClick.AddListener(delegate
		{
			ChangeScreen((int)Constants.ScreenNames.SQUAD);
		});

		topBar.transform.Find("ClubLogo").GetComponent<Button>().onClick.RemoveAllListeners();
		topBar.transform.Find("ClubLogo").GetComponent<Button>().onClick.AddListener(delegate
		{
			ChangeScreen((int)Constants.ScreenNames.SQUAD);
		});

		switch (screenID)
		{
			// opts is a ManagerScreen.ScreenTypes value naming the page to draw, and with null
			// opts nothing is drawn. Both branches draw the same page, and only the mobile branch
			// reaches a tab selection, at index 6.
			case (int)Constants.ScreenNames.MANAGER_SCREEN:
				// if opts are passed, go directly to indicated page (used in profile screen)
				if (!Game.isDesktop)
				{
					if (opts != null)
					{
						// Unboxing throws InvalidCastException if opts holds any type other than
						// ManagerScreen.ScreenTypes.
						ManagerScreen.ScreenTypes type = (ManagerScreen.ScreenTypes)opts;
						managerScreen.DrawManagerScreen(type);

						if (!Game.isDesktop)
							secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(6);
					}
				}
				else
				{
					if (opts != null)
					{
						ManagerScreen.ScreenTypes type = (ManagerScreen.ScreenTypes)opts;
						managerScreen.DrawManagerScreen(type);

						if (!Game.isDesktop)
							secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(5);
					}
				}
				break;
			// opts is a ShopScreen.ScreenTypes value. On mobile the highlighted tab index equals
			// the enum's integer value, so the enum order must match the tab order.
			case (int)Constants.ScreenNames.SHOP:
				if (opts != null)
				{
					ShopScreen.ScreenTypes type = (ShopScreen.ScreenTypes)opts;
					shopScreen.DrawShopScreen(type);

					if (!Game.isDesktop)
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex((int)type);
				}
				if (opts != null)
				{
					if ((ShopScreen.ScreenTypes)opts == ShopScreen.ScreenTypes.Spotlight)
					{
						// The PlayerPrefs key makes the first-visit event fire only once per
						// PlayerPrefs store, while the plain visit event below fires on every
						// visit.
						if (!PlayerPrefs.HasKey("prefanalyticsvisitedshopspotlight"))
						{
							AppsFlyerPluginWrapper.TrackEvent("VisitedShopSpotlight", "true");
							Analytics.CustomEvent("VisitedShopSpotlight");
							PlayerPrefs.SetInt("prefanalyticsvisitedshopspotlight", 1);
						}
						AppsFlyerPluginWrapper.TrackEvent("VisitShopSpotlight", "true");
						Analytics.CustomEvent("VisitShopSpotlight");
					}
					else if ((ShopScreen.ScreenTypes)opts == ShopScreen.ScreenTypes.Bundles)
					{
						AppsFlyerPluginWrapper.TrackEvent("VisitShopBundles", "true");
						Analytics.CustomEvent("VisitShopBundles");
					}
					else if ((ShopScreen.ScreenTypes)opts == ShopScreen.ScreenTypes.Cash)
					{
						AppsFlyerPluginWrapper.TrackEvent("VisitShopCash", "true");
						Analytics.CustomEvent("VisitShopCash");
					}
					else if ((ShopScreen.ScreenTypes)opts == ShopScreen.ScreenTypes.Points)
					{
						AppsFlyerPluginWrapper.TrackEvent("VisitShopPoints", "true");
						Analytics.CustomEvent("VisitShopPoints");
					}
					else if ((ShopScreen.ScreenTypes)opts == ShopScreen.ScreenTypes.Credits)
					{
						AppsFlyerPluginWrapper.TrackEvent("VisitShopCredits", "true");
						Analytics.CustomEvent("VisitShopCredits");
					}
					else
					{
						// Any shop type not matched above is tracked as a bundles visit.
						AppsFlyerPluginWrapper.TrackEvent("VisitShopBundles", "true");
						Analytics.CustomEvent("VisitShopBundles");
					}
				}
				else
				{
					// With null opts the shop is not drawn here. Only the first-visit event and a
					// bundles visit are tracked.
					if (!PlayerPrefs.HasKey("prefanalyticsvisitedshop"))
					{
						AppsFlyerPluginWrapper.TrackEvent("VisitedShop", "true");
						Analytics.CustomEvent("VisitedShop");
						PlayerPrefs.SetInt("prefanalyticsvisitedshop", 1);
					}
					AppsFlyerPluginWrapper.TrackEvent("VisitShopBundles", "true");
					Analytics.CustomEvent("VisitShopBundles");
				}
				break;

			case (int)Constants.ScreenNames.TRANSFER_TARGETS:
				// opts is a TransferScreen.ScreenTypes value. On mobile it is also used as the tab
				// index.
				if (opts != null)
				{
					TransferScreen.ScreenTypes type = (TransferScreen.ScreenTypes)opts;
					transferScreen.drawScreen(type);

					if (!Game.isDesktop)
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex((int)type);
				}
				break;

            case (int)Constants.ScreenNames.FACILITIES:
				faciltiiesOverviewScreen.DrawFacilitiesOverviewScreen();
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0);
				// The same once-only PlayerPrefs pattern as the shop records the first facilities
				// visit.
				if (!PlayerPrefs.HasKey("prefanalyticsvisitedfacilities"))
				{
					AppsFlyerPluginWrapper.TrackEvent("VisitedFacilities", "true");
					Analytics.CustomEvent("VisitedFacilities");
					PlayerPrefs.SetInt("prefanalyticsvisitedfacilities", 1);
				}
				break;

			case (int)Constants.ScreenNames.TRAINING:
				// Unlockables are redrawn before the sub-screen switch so the chosen sub-screen
				// shows current unlock state.
				trainingScreen.RedrawAllUnlockedUnlockables(false);
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1);
				if (opts != null)
				{
					// The facility cases expect FacilityScreenStackOpts, and its forceScreen picks
					// the sub-screen. With null opts, training, scouting and youth open sub-screen
					// 2.
					FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
					trainingScreen.switchScreens(facilityScreenStackOpts.forceScreen);
				}
				else
				{
					trainingScreen.switchScreens(2);
				}
				break;

			case (int)Constants.ScreenNames.SCOUTING:
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2);
				if (opts != null)
				{
					FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
					scoutScreen.switchScreens(facilityScreenStackOpts.forceScreen);
				}
				else
				{
					scoutScreen.switchScreens(2);
				}
				break;

			case (int)Constants.ScreenNames.STADIUM:
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(3);
				if (opts != null)
				{
					FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
					stadiumScreen.SwitchScreens(facilityScreenStackOpts.forceScreen, false);
				}
				else
				{
					// With null opts the stadium opens sub-screen 1, not 2 as the other facility
					// screens do.
					stadiumScreen.SwitchScreens(1, false);
				}
				// Replaces the translated title that OverlaySpecifics just set with the name of
				// the managed club's stadium.
				topBar.transform.Find("PageName").GetComponent<Text>().text = StadiumData.GetName(Club.GetStadiumDataID(clubID)); //Update this based on the stadium name

				//Turn off edit mode and the model piece modal if currently on
				StadiumBuilderModel stadiumBuilderModel = stadiumScreen.GetComponentInChildren<StadiumBuilderModel>(true);
				StadiumBuilder stadiumBuilder = stadiumScreen.GetComponentInChildren<StadiumBuilder>(true);

				// Edit mode is left and the part picker hidden so a reopened stadium never starts
				// mid-edit.
				if (stadiumBuilderModel.inEditMode)
					stadiumBuilder.ToggleEditScreen();

				stadiumBuilderModel.HideStadiumPartPickerModal();

				//If this is a generator, reload the model as it might have been changed in another game mode
				if (stadiumScreen.GetComponentInChildren<StadiumGenerator>(true) != null)
				{
					// This regeneration uses ManagedClub[g_currUser], while the rest of this
					// method uses index 0.
					stadiumScreen.GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, false, true);
				}

				// The stadium screen is drawn after any regeneration so it reflects the reloaded
				// model.
				stadiumScreen.drawStadiumScreen();
				break;

			case (int)Constants.ScreenNames.YOUTH:
				youthScreen.RedrawAllUnlockedUnlockables(false);
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(4);
				if (opts != null)
				{
					FacilityScreenStackOpts facilityScreenStackOpts = (FacilityScreenStackOpts)opts;
					youthScreen.SwitchScreens(facilityScreenStackOpts.forceScreen);
				}
				else
				{
					youthScreen.SwitchScreens(2);
				}
				break;
			case (int)Constants.ScreenNames.MEDICAL:
				medicalScreen.RedrawAllUnlockedUnlockables(false);
				break;
			case (int)Constants.ScreenNames.MATCHDAY_VIEW:
				if (opts != null)
				{
					MatchdayResultsFixturesScreenStackOpts matchOpts = (MatchdayResultsFixturesScreenStackOpts)opts;
					matchdayResultsFixturesScreen.drawMatchdayFixtures(matchOpts);
				}
				break;

			case (int)Constants.ScreenNames.CONTINENTAL_COMPETITION:
				// opts must be ContinentalCompScreenStackOpts, and its CompID selects the
				// competition.
				ContinentalCompScreenStackOpts continentalCompScreenStackOpts = (ContinentalCompScreenStackOpts)opts;
				if (opts != null)
				{
					continentalCompScreen.drawContinentalCompScreen(continentalCompScreenStackOpts.CompID);
					// index counts the competitions ahead of the requested one in the dictionary's
					// enumeration order. If it is third, index is 2 and the tab "ContinentalCup2"
					// is selected.
					int index = 0;
					foreach (ContinentalComp continentalComp in Game.instance.g_continentalCompetitions.Values)
					{
						if (continentalComp.competitionid == continentalCompScreenStackOpts.CompID)
							break;
						index++;
					}

					if (!Game.isDesktop)
					{
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelected(secondSideBars[currentSideBar].transform.Find("ContinentalCup" + index).gameObject);
					}
				}
				break;

			case (int)Constants.ScreenNames.INBOX:
				inboxScreen.DrawInbox();
				break;

			case (int)Constants.ScreenNames.INBOX_MESSAGE:
				// The inbox screen is reactivated beneath the message, because ChangeScreen has
				// just hidden every screen but this one and the top bar.
				screens[(int)Constants.ScreenNames.INBOX].SetActive(true);
				if (opts != null)
				{
					InboxScreenStackOpts inboxScreenStackOpts = (InboxScreenStackOpts)opts;
				}
				else
				{
					inboxScreen.DrawInbox();
				}
				break;

			case (int)Constants.ScreenNames.SQUAD:
				// Always draws the managed club's squad, ignoring opts.
				squadScreen.DrawSquad(Game.instance.ManagedClub[0].ClubID);
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0);
				break;

			case (int)Constants.ScreenNames.UNMANAGED_SQUAD:
				// opts must be SquadScreenStackOpts. Its clubID replaces both the local club and
				// the shared oppClubID.
				SquadScreenStackOpts squadScreenStackOpts = (SquadScreenStackOpts)opts;
				clubID = squadScreenStackOpts.clubID;
				oppClubID = squadScreenStackOpts.clubID;
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0);
				unmanagedSquadScreen.DrawSquad(clubID);
				break;

			case (int)Constants.ScreenNames.UNMANAGED_STADIUM:
				StadiumScreenStackOpts stadiumScreenStackOpts = (StadiumScreenStackOpts)opts;
				clubID = stadiumScreenStackOpts.clubID;
				oppClubID = stadiumScreenStackOpts.clubID;
				// This tab selection runs on desktop as well as mobile.
				secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(4);
				unmanagedStadiumScreen.drawStadiumScreenUnmanaged(clubID);
				topBar.transform.Find("PageName").GetComponent<Text>().text = StadiumData.GetName(Club.GetStadiumDataID((int)clubID)); //Update this based on the stadium name
				break;

			case (int)Constants.ScreenNames.TACTICS:
				// The redraw flag is set before drawing so the tactics screen rebuilds instead of
				// reusing its current state.
				tacticsScreen.redraw = true;
				tacticsScreen.DrawTacticsScreen();
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1);
				break;

			case (int)Constants.ScreenNames.LEAGUE_TABLES:
				// On back navigation the table already shown is kept. Otherwise opts is a boxed
				// int league index, and null means index 0.
				if (!backBtnPressed)
                {
					if(opts != null)
						leagueTablesScreen.drawLeagueTablesScreen((int)opts);
					else
						leagueTablesScreen.drawLeagueTablesScreen(0);
                    if (!Game.isDesktop)
                        secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0);
                }
				break;

			case (int)Constants.ScreenNames.SCHEDULE:
				// The schedule is not redrawn on back navigation, but its mobile tab is still
				// highlighted.
				if (!backBtnPressed)
				{
					//Dont draw a league index, it'll pick one out automatically.
					scheduleScreen.drawScheduleScreen();
                }
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2);
				break;

			// Both branches redraw finances only on forward navigation, and only the mobile branch
			// reaches a tab selection, at index 5.
			case (int)Constants.ScreenNames.FINANCES:
				if (!Game.isDesktop)
				{
					if (!backBtnPressed)
					{
						financeScreen.drawFinanceScreen();
					}
					if (!Game.isDesktop)
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(5);
				}
				else
				{
					if (!backBtnPressed)
					{
						financeScreen.drawFinanceScreen();
					}
					if (!Game.isDesktop)
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(4);
				}
				break;

			case (int)Constants.ScreenNames.CLUB_LIST:
				// The club list is drawn only on forward navigation with an int in opts. Otherwise
				// the previous list stays.
				if (!backBtnPressed && opts != null)
				{
					clubListScreen.drawClubList((int)opts);
				}
				break;

			case (int)Constants.ScreenNames.MATCHREPORT:
				if (opts != null)
				{
					MatchReportScreenStackOpts matchReportScreenStackOpts = (MatchReportScreenStackOpts)opts;
					matchReportScreen.DrawMatchReport(matchReportScreenStackOpts.fixture);
				}
				break;
				
			case (int)Constants.ScreenNames.MATCHPREVIEW:
				if (opts != null)
				{
					MatchPreviewScreenStackOpts matchPreviewScreenStackOpts = (MatchPreviewScreenStackOpts)opts;
					// opts only decides whether the preview is drawn, because DrawMatchPreview
					// takes no arguments.
					matchPreviewScreen.DrawMatchPreview();
				}
				break;

			case (int)Constants.ScreenNames.OVERVIEW:
				// The managed overview passes 0, while OPPONENT_OVERVIEW passes the boxed club ID
				// from opts.
				overviewScreen.DrawOverviewScreen(0);
				break;

			case (int)Constants.ScreenNames.OPPONENT_OVERVIEW:
				if (opts != null)
				{
					overviewScreen.DrawOverviewScreen((int)opts);
				}
				break;

			case (int)Constants.ScreenNames.UNMANAGED_SCHEDULE:
				if (opts != null)
				{
					// Setting the local club makes the top bar at the end show this club, since
					// UNMANAGED_SCHEDULE counts as an opposition screen.
					clubID = (int)opts;

					unmanagedScheduleScreen.drawScheduleScreen((int)opts);
					if (!Game.isDesktop)
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1);
				}
				break;

			case (int)Constants.ScreenNames.UNMANAGED_TRANSFERS:
				if (opts != null)
				{
					clubID = (int)opts;

					unmanagedTransfersScreen.DrawClubTransfers((int)opts);
					if (!Game.isDesktop)
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2);
				}
				break;

			case (int)Constants.ScreenNames.CUP_DRAW:
				if (opts != null)
				{
					// The exact type comparison means a subclass of ContinentalComp or Cup matches
					// neither branch and nothing is drawn.
					if (opts.GetType() == typeof(ContinentalComp))
						cupDrawScreen.drawGroupDrawScreen((ContinentalComp)opts);
					else if (opts.GetType() == typeof(Cup))
					{
						Cup cup = (Cup)opts;
						// The second argument is true when the cup's draw is not due.
						cupDrawScreen.drawCupDrawScreen(cup, !cup.DrawIsDue);
					}
				}
				break;

			case (int)Constants.ScreenNames.CLUB_TRANSFERS:
				searchScreen.drawClubSearchScreen();
				if (opts != null)
				{
					// The club search screen is drawn first. A boxed bool then adds the transfer
					// list for true or the loan list for false.
					bool isTransferList = (bool)opts;
					if (isTransferList)
						searchScreen.drawTransferList();
					else
						searchScreen.drawLoanList();
				}
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(0);
				break;

			case (int)Constants.ScreenNames.CLUB_SEARCH:
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(1);
				break;

			case (int)Constants.ScreenNames.PLAYER_SEARCH:
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(2);
				break;

			case (int)Constants.ScreenNames.MANAGER_PROFILE:
				// This case draws the club transfers screen and highlights tab 3 on mobile.
				clubTransfersScreen.DrawClubTransfers();
				if (!Game.isDesktop)
					secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(3);
				break;

			case (int)Constants.ScreenNames.NATIONS_CUP_5:
				if (opts != null)
				{
					Cup nationsCup = (Cup)opts;
					cupScreen.drawCupScreen(nationsCup);
					if (!Game.isDesktop)
						secondSideBars[currentSideBar].GetComponent<TabsBlue>().TabSelectedIndex(nationsCup.CompetitionID + 1);
				}
				break;

			case (int)Constants.ScreenNames.PLAYER_COMPARE:
				if (opts != null)
				{
					List<int> compPlayerIds = (List<int>)opts;
					// The list must hold at least two IDs, and only the first two are compared.
					playerCompareScreen.DrawPlayerCompareScreen(compPlayerIds[0], compPlayerIds[1]);
				}
				break;
		}

		// The top bar is left untouched while returning from matchday. Opposition screens show the
		// club chosen above, and all other screens, OPPONENT_OVERVIEW included, show the managed
		// club.
		if (!Game.instance.ReturningFromMatchday)
		{
			if (IsOppositionClubScreen(screenID))
				topBar.GetComponent<TopBar>().ShowUnmanagedClub(clubID);
			else
				topBar.GetComponent<TopBar>().ShowManagedClub();
		}
	}
	//Do special things depending on the screenID. Eg. show what's Active in sidebar
	public void OverlaySpecifics(int screenID, int clubID = 0)
	{
		// Menu is looked up again on each call, so it always refers to the current overlay
		// canvas's panel.
		Menu = overlayCanvas.transform.Find("SideBar/Menu/Panel").gameObject;
		bool doesExist = true;
		if (topBar != null)
		{
			topBar.SetActive(true);
			// Sets the page title. TranslateScreenName returns false when the ID has no screen
			// name, which triggers the error log below. When topBar is null, doesExist stays true
			// and nothing is logged.
			doesExist = Translation.TranslateScreenName(topBar.transform.Find("PageName").gameObject, screenID);
		}

		if (!doesExist)
			Debug.LogError("Screen ID '" + screenID + "' not found in Constants.ScreenNames!");

		if (!Game.isDesktop)
		{
			// The back button is shown by default here, and the match report, preview, cup draw
			// and default cases hide it again.
			if (overlayCanvas.transform.Find("SideBar/BackBtn") != null)
				overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(true);
		}
		else
		{
			if (Menu.transform.Find("BackBtn") != null)
				Menu.transform.Find("BackBtn").gameObject.SetActive(true);
		}

		topBar.SetActive(true);
		sideBar.SetActive(true);

		// show the second sidebar tabs that belong to the current screen
		switch (screenID)
		{
			// clubTabs
			case (int)Constants.ScreenNames.SQUAD:
			case (int)Constants.ScreenNames.SCHEDULE:
			case (int)Constants.ScreenNames.TACTICS:
			case (int)Constants.ScreenNames.MANAGER_SCREEN:
			case (int)Constants.ScreenNames.PLAYER_COMPARE:
			case (int)Constants.ScreenNames.MANAGER_PROFILE:
			case (int)Constants.ScreenNames.FINANCES:
				// Each group of screen IDs shares one second-sidebar tab set, so a new screen ID
				// needs a case here or it falls to the default with no tabs.
				ToggleSideBarTabs(SecondSideBars.ClubTabs);
				break;
			// facilitiesTabs
			case (int)Constants.ScreenNames.TRAINING:
			case (int)Constants.ScreenNames.SCOUTING:
			case (int)Constants.ScreenNames.YOUTH:
			case (int)Constants.ScreenNames.MEDICAL:
			case (int)Constants.ScreenNames.STADIUM:
			case (int)Constants.ScreenNames.FACILITY_UPGRADE_TREE:
			case (int)Constants.ScreenNames.FACILITIES:
				ToggleSideBarTabs(SecondSideBars.FacilitiesTabs);
				// The facility screens also refresh the sidebar blobs after their tab set is
				// shown.
				UpdateFacilitiesSideBarBlobs();
				break;
			// compTabs
			case (int)Constants.ScreenNames.LEAGUE_TABLES:
			case (int)Constants.ScreenNames.CONTINENTAL_COMPETITION:
			case (int)Constants.ScreenNames.NATIONS_CUP_5:
				ToggleSideBarTabs(SecondSideBars.CompTabs);
				break;
			// transferTabs
			case (int)Constants.ScreenNames.TRANSFER_TARGETS:
				ToggleSideBarTabs(SecondSideBars.TransferTabs);
				break;
			// communityTabs
			case (int)Constants.ScreenNames.YOUR_FILES:
				ToggleSideBarTabs(SecondSideBars.CommunityTabs);
				break;
			// shopTabs
			case (int)Constants.ScreenNames.SHOP:
				ToggleSideBarTabs(SecondSideBars.ShopTabs);
				break;
			// searchTabs
			case (int)Constants.ScreenNames.PLAYER_SEARCH:
			case (int)Constants.ScreenNames.CLUB_TRANSFERS:
			case (int)Constants.ScreenNames.CLUB_LIST:
			case (int)Constants.ScreenNames.CLUB_SEARCH:
				ToggleSideBarTabs(SecondSideBars.SearchTabs);
				break;
			// oppClubTabs
			case (int)Constants.ScreenNames.UNMANAGED_SQUAD:
			case (int)Constants.ScreenNames.UNMANAGED_PLAYERS:
			case (int)Constants.ScreenNames.OPPONENT_OVERVIEW:
			case (int)Constants.ScreenNames.UNMANAGED_SCHEDULE:
			case (int)Constants.ScreenNames.UNMANAGED_TRANSFERS:
			case (int)Constants.ScreenNames.UNMANAGED_STADIUM:
				ToggleSideBarTabs(SecondSideBars.OppClubTabs);
				// The opponent tab set is shown first and then trimmed according to oppClubID's
				// association.
				HideSideBarTabsForOutsideClub();
				break;
			// preview
			case (int)Constants.ScreenNames.MATCHREPORT:
				// The match report hides the top bar on both platforms, and desktop also hides the
				// whole sidebar.
				if (!Game.isDesktop)
				{
					topBar.SetActive(false);
					if (overlayCanvas.transform.Find("SideBar/BackBtn") != null)
						overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false);
				}
				else
				{
					topBar.SetActive(false);//Team names cant be used, report doesn't match the game
					sideBar.SetActive(false);
					if (Menu.transform.Find("BackBtn") != null)
						Menu.transform.Find("BackBtn").gameObject.SetActive(false);
				}
				break;
			case (int)Constants.ScreenNames.MATCHPREVIEW:
			case (int)Constants.ScreenNames.CUP_DRAW:
				// Passes null to ToggleSideBarTabs instead of a tab set.
				ToggleSideBarTabs(null);
				if (!Game.isDesktop)
				{
					topBar.SetActive(false);
					overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false);
				}
				else
				{
					Menu.transform.Find("BackBtn").gameObject.SetActive(false);
				}
				break;
			default:
				// Any screen not listed gets no tab set and has its back button hidden.
				ToggleSideBarTabs(null);
				if (!Game.isDesktop)
				{
					overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false);
				}
				else
				{
					Menu.transform.Find("BackBtn").gameObject.SetActive(false);
				}
				break;
		}
	}

	/// <summary>
	/// Clubs whose association ID is in ChosenCountries get the schedule, transfers and stadium
	/// tabs. Other clubs lose the schedule and transfers tabs, and the stadium tab is set active in
	/// both branches.
	/// </summary>
	private void HideSideBarTabsForOutsideClub()
	{
		if (Game.instance.ChosenCountries.Contains(Club.GetAssociationID((int)oppClubID)))
		{
			secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ScheduleTab").gameObject.SetActive(true);
			secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ClubTransfersTab").gameObject.SetActive(true);
			secondSideBars[SecondSideBars.OppClubTabs].transform.Find("StadiumTab").gameObject.SetActive(true);
		}
		else
		{
			secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ScheduleTab").gameObject.SetActive(false);
			secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ClubTransfersTab").gameObject.SetActive(false);
			secondSideBars[SecondSideBars.OppClubTabs].transform.Find("StadiumTab").gameObject.SetActive(true);
		}
		
	}

	/// <summary>
	/// Visits every value of the bottom-bar enum, activating only the requested one and
	/// deactivating the rest. Passing null hides them all, and values with no entry in bottomBars
	/// are skipped. With three bars and the second requested, the first and third go inactive and
	/// the second active.
	/// </summary>
	public void ChangeBottomBar(Constants.ScreenBottomBars? bottomBarID)
	{
		// loop over all bottomBars, hide all and show the active one
		Constants.ScreenBottomBars[] bottomBarIds = ((Constants.ScreenBottomBars[])System.Enum.GetValues(typeof(Constants.ScreenBottomBars)));
		for (int i = 0; i < bottomBarIds.Length; i++)
		{
			// activate if it is the requested one
			// (bottomBarID == null) means do not show any
			if (bottomBarIds[i] == bottomBarID && bottomBarID != null)
			{
				if (bottomBars.ContainsKey(bottomBarIds[i]))
				{
					bottomBars[bottomBarIds[i]].SetActive(true);
				}
			}
			// otherwise, deactivate
			else
			{
				if (bottomBars.ContainsKey(bottomBarIds[i]))
				{
					bottomBars[bottomBarIds[i]].SetActive(false);
				}
			}
		}
	}

	public void setUnmanagedClubBottomBarOnclicks()
	{
		// set actions for bottom bar buttons
		//  verbose since for each button you need to:
		//  (a) call button.onClick.RemoveAllListeners(); - clear any existing onclick events
		//  (b) call button.onClick.AddListener( ... ); - assign the new onclick
		GameObject bottomBar = bottomBars[Constants.ScreenBottomBars.UNMANAGED_CLUB_BOTTOM_BAR];

		// Clears the listeners on every direct child, so each child is expected to carry a Button
		// component.
		for (int bBarBtn = 0; bBarBtn < bottomBar.transform.childCount; bBarBtn++)
		{
			bottomBar.transform.GetChild(bBarBtn).GetComponent<Button>().onClick.RemoveAllListeners();
		}

		// These listeners read oppClubID when tapped, so they act on whichever opponent club was
		// set most recently.
		bottomBar.transform.Find("OverviewBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			ChangeScreen((int)Constants.ScreenNames.OPPONENT_OVERVIEW, oppClubID);
		});
		bottomBar.transform.Find("SquadBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			// The squad button goes through DrawClubScreen so the opponent sidebar tabs are
			// rewired as well.
			DrawClubScreen(oppClubID);
		});
		bottomBar.transform.Find("ScheduleBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			ChangeScreen((int)Constants.ScreenNames.UNMANAGED_SCHEDULE, oppClubID);
		});
		bottomBar.transform.Find("TransfersBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			ChangeScreen((int)Constants.ScreenNames.UNMANAGED_TRANSFERS, oppClubID);
		});
	}

	/// <summary>
	/// OPPONENT_OVERVIEW is not in this list, so ScreenSpecifics shows the managed club in the top
	/// bar for it.
	/// </summary>
	public bool IsOppositionClubScreen(int screenID)
	{
		return screenID == (int)Constants.ScreenNames.UNMANAGED_SQUAD
			|| screenID == (int)Constants.ScreenNames.UNMANAGED_PLAYERS
			|| screenID == (int)Constants.ScreenNames.UNMANAGED_SCHEDULE
			|| screenID == (int)Constants.ScreenNames.UNMANAGED_TRANSFERS
			|| screenID == (int)Constants.ScreenNames.UNMANAGED_STADIUM;
	}

	//Hides all screens. This should be used rarely, DOTween and other calls will regenerate the screens they see fit
	public void hideScreens()
	{
		// Deactivates only the main menu entry. This throws KeyNotFoundException if that screen
		// was never created.
		screens[(int)Constants.ScreenNames.MAIN_MENU].SetActive(false);
	}

	public Toast getToast()
	{
		return toast;
	}

	public Toast getSaveToast()
	{
		return saveToast;
	}

	//This is a bandaid fix for when an autosave fails because on a bad connection. It resets the dictionary.
	public static void resetDictionaries()
	{
		// Replaces the static dictionaries with empty ones. It does not destroy the old objects,
		// so the next ChangeScreen fails its ContainsKey check and calls CreateScreen again.
		screens = new Dictionary<int, GameObject>();
		bottomBars = new Dictionary<Constants.ScreenBottomBars, GameObject>();
		secondSideBars = new Dictionary<SecondSideBars, GameObject>();
	}

	public void DrawCashFlying(GameObject source)
	{
		// Passing false for worldPositionStays spawns the effect as a child of source, at the
		// prefab's local position relative to it.
		Instantiate(flyingCashPrefab, source.transform, false);
	}

	public void DrawCreditsFlying(GameObject source)
	{
		Instantiate(flyingCreditsPrefab, source.transform, false);
	}

	public void DrawTokensFlying(GameObject source)
	{
		Instantiate(flyingTokenPrefab, source.transform, false);
	}

	public Tutorial getTutorialObject()
	{
		// Reads the Tutorial component from the tutorial object on each call.
		return tutorial.GetComponent<Tutorial>();
	}

	public void ChangeCompMenuToMatchCountry(int countryID, int leagueID)
	{
		// The comp tabs are rebuilt from the current user's club association and league.
		DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((short)Game.GetCurrentUserClubID()));
	}

	/// <summary>
	/// Does nothing when settingsBlob is null. With hideBlobs true the blob is always hidden.
	/// Otherwise it shows only when there are unread support messages, so 3 unread gives a visible
	/// blob reading "3" and 0 hides it.
	/// </summary>
	public void UpdateSupportBlobImages(bool hideBlobs = false)
	{
		if (settingsBlob != null)
		{
			if (!hideBlobs)
			{
				if (Game.instance.NumUnreadSupportMsgs > 0)
				{
					settingsBlob.gameObject.SetActive(true);
					settingsBlob.transform.Find("Text").GetComponent<Text>().text = Game.instance.NumUnreadSupportMsgs.ToString();
				}
				else
				{
					settingsBlob.SetActive(false);
				}
			}
			else
			{
				settingsBlob.SetActive(false);
			}
		}
	}
}
