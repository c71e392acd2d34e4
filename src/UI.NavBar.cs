/*
 * Binds the mobile navigation bar's buttons and tabs to screen changes, and hands the desktop
 * layout to SetupNavBarDesktop. On non-desktop builds SetupNavBar looks up the SideBar and TopBar
 * children of overlayCanvas by name. It then finds each button by its hierarchy path and replaces
 * its onClick listeners with a delegate that calls ChangeScreen, sometimes followed by a search
 * reset or a submenu change. It also sets some labels from Translation, hides or reskins elements
 * depending on Application.identifier, stores the settings blob in settingsBlob and draws the
 * competition tabs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class UI : MonoBehaviour
{
	/// <summary>
	/// Must run after overlayCanvas is assigned. Transform.Find returns null for a missing child,
	/// and each result here is dereferenced at once through .gameObject or GetComponent. A renamed
	/// or moved object therefore throws partway through setup and leaves every button after it
	/// unbound.
	/// </summary>
	public void SetupNavBar() {
        if (!Game.isDesktop) {
            // Find paths are relative to the transform they are called on; nested paths such as
            // Panel/Club below descend one level per slash.
            var sideBar = overlayCanvas.transform.Find("SideBar").gameObject;
            var sideMenu = sideBar.transform.Find("Menu").gameObject;
            var topBar = overlayCanvas.transform.Find("TopBar").gameObject;

            // The Close button toggles the sidebar by starting the ShowHideSidebar coroutine on
            // this MonoBehaviour.
            sideMenu.transform.Find("Close").GetComponent<Button>().onClick.AddListener(delegate
            {


                // While mainMenuMoving is true the click is ignored, so no further ShowHideSidebar
                // coroutine starts as long as that flag is set.
                if (!mainMenuMoving)
                {
                    StartCoroutine(ShowHideSidebar());
                }
            });

            var sideHomeButton = topBar.transform.Find("Home").GetComponent<Button>();
            // Clearing the listeners before adding makes repeated SetupNavBar calls replace this
            // handler rather than stack another copy that would call ChangeScreen twice per click.
            sideHomeButton.onClick.RemoveAllListeners();
            // Home gets two listeners, and UnityEvent invokes them in the order they were added,
            // so the screen switches to NewsFeed before HideSelectedSubMenu runs.
            sideHomeButton.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.NewsFeed, false);
            });
            sideHomeButton.onClick.AddListener(delegate
            {
                HideSelectedSubMenu();
            });
            
            var clubButton = sideMenu.transform.Find("Panel/Club").GetComponent<Button>();
            clubButton.onClick.RemoveAllListeners();
            clubButton.onClick.AddListener(delegate
            {
                // Club opens Squad with false as the second argument, while the Squad tab below
                // calls ChangeScreen(Screen.Squad) without it, so these two entry points are not
                // identical calls.
                ChangeScreen(Screen.Squad, false);
            });
            
            var facilitiesButton = sideMenu.transform.Find("Panel/Facilities").GetComponent<Button>();
            facilitiesButton.onClick.RemoveAllListeners();
            facilitiesButton.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.FacilitiesOverview);
            });
			
            var competitionsButton = sideMenu.transform.Find("Panel/Competitions").GetComponent<Button>();
            competitionsButton.onClick.RemoveAllListeners();
            competitionsButton.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.CompetitionsOverview);
				// After the screen switch, the competition menu is set to the user club's country
				// data ID and league data ID. Both IDs are read from Game.GetCurrentUserClubID at
				// click time, so they follow the current club.
				ChangeCompMenuToMatchCountry(Club.GetCountryDataID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((Int16)Game.GetCurrentUserClubID()));
            });
            
            var transferButton = sideMenu.transform.Find("Panel/Transfers").GetComponent<Button>();
            transferButton.onClick.RemoveAllListeners();
            transferButton.onClick.AddListener(delegate
            {
                // The main Transfers button opens the same TransferList view as the TransferList
                // tab further down, and Shop likewise opens Bundles, matching the Bundles tab.
                ChangeScreen(Screen.Transfers, TransferScreen.ScreenTypes.TransferList);
            });

            var shopButton = sideMenu.transform.Find("Panel/Shop").GetComponent<Button>();
            shopButton.onClick.RemoveAllListeners();
            shopButton.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Shop, ShopScreen.ScreenTypes.Bundles);
            });

            if (!Game.isDesktop)
            {
            // The Community entry is labelled and wired only when Application.identifier does not
            // contain the checked identifier. For the matching build it is hidden instead.
            if (!Application.identifier.Contains("com.jallevik.sm2018"))
            {
                var settingsButtonCommunity = sideMenu.transform.Find("Panel/Community").GetComponent<Button>();

                    // The label is written once per SetupNavBar call, using the
                    // community-page-heading translation key.
                    settingsButtonCommunity.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("community-page-heading");
                settingsButtonCommunity.onClick.RemoveAllListeners();
                settingsButtonCommunity.onClick.AddListener(delegate
                {
                    ChangeScreen(Screen.CommunityLinks);
                });
            }
            else
            {
                
                // SetActive(false) hides the Community entry together with its children, so it is
                // neither drawn nor clickable.
                sideMenu.transform.Find("Panel/Community").gameObject.SetActive(false);
            }
            }
            var settingsButton = sideMenu.transform.Find("Settings").GetComponent<Button>();
            settingsButton.onClick.RemoveAllListeners();
            settingsButton.onClick.AddListener(delegate
            {
                // Settings does not change screens; it asks the ModalController instance to show
                // the settings modal.
                ModalController.Instance().ShowSettingsModal();
            });
            // The Blob child of Settings is kept in the settingsBlob field so it can be reached
            // outside this method, and UpdateSupportBlobImages(false) is called only after that
            // assignment.
            settingsBlob = settingsButton.transform.Find("Blob").gameObject;
            UpdateSupportBlobImages(false);
            
            var searchButton = sideMenu.transform.Find("Panel/Search").GetComponent<Button>();
            searchButton.onClick.RemoveAllListeners();
            searchButton.onClick.AddListener(delegate
            {
                // The Search button and the SearchPlayer tab do the same two steps in the same
                // order: open ClubLeagueProfile, then reset ClubSearchScreen's search.
                ChangeScreen(Screen.ClubLeagueProfile);
                ClubSearchScreen.resetSearch();

            });
            
            // Club tabs
            var squadTab = sideBar.transform.Find("ClubTabs/SquadTab").GetComponent<Button>();
            squadTab.onClick.RemoveAllListeners();
            squadTab.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Squad);
            });

            var tacticsTab = sideBar.transform.Find("ClubTabs/TacticsTab").GetComponent<Button>();
            tacticsTab.onClick.RemoveAllListeners();
            tacticsTab.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Tactics);
            });
            
            var scheduleTab = sideBar.transform.Find("ClubTabs/ScheduleTab").GetComponent<Button>();
            scheduleTab.onClick.RemoveAllListeners();
            scheduleTab.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Schedule);
            });
            
            var financeTab = sideBar.transform.Find("ClubTabs/FinanceTab").GetComponent<Button>();
            financeTab.onClick.RemoveAllListeners();
            financeTab.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.OfficeFinances);
            });
            
            var clubTransfersTab = sideBar.transform.Find("ClubTabs/ClubTransfersTab").GetComponent<Button>();
            clubTransfersTab.onClick.RemoveAllListeners();
            clubTransfersTab.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.ClubTransfers);
            });
            
            var managerTab = sideBar.transform.Find("ClubTabs/ManagerTab").GetComponent<Button>();
            managerTab.onClick.RemoveAllListeners();
            managerTab.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Manager, ManagerScreen.ScreenTypes.Profile);
            });

            // Facilities tabs
            var facilitiesOverview = sideBar.transform.Find("FacilitiesTabs/Overview").GetComponent<Button>();
            facilitiesOverview.onClick.RemoveAllListeners();
            facilitiesOverview.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.FacilitiesOverview);
            });
            var trainingFacility = sideBar.transform.Find("FacilitiesTabs/Training").GetComponent<Button>();
            trainingFacility.onClick.RemoveAllListeners();
            trainingFacility.onClick.AddListener(delegate
            {
                // Each facility tab passes a FacilityScreenStackOpts with forceScreen set to 2,
                // while the Overview tab and the Facilities button pass no options.
                ChangeScreen(Screen.TrainingFacility, new FacilityScreenStackOpts() { forceScreen = 2});
            });
            var scoutingFacility = sideBar.transform.Find("FacilitiesTabs/Scouting").GetComponent<Button>();
            scoutingFacility.onClick.RemoveAllListeners();
            scoutingFacility.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.ScoutingFacility, new FacilityScreenStackOpts() { forceScreen = 2 });
            });
            var youthFacility = sideBar.transform.Find("FacilitiesTabs/Youth").GetComponent<Button>();
            youthFacility.onClick.RemoveAllListeners();
            youthFacility.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.YouthFacility, new FacilityScreenStackOpts() { forceScreen = 2 });
            });
            var stadiumFacility = sideBar.transform.Find("FacilitiesTabs/Stadium").GetComponent<Button>();
            stadiumFacility.onClick.RemoveAllListeners();
            stadiumFacility.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.StadiumFacility, new FacilityScreenStackOpts() { forceScreen = 2 });
            });

            // Shop tabs
            var bundles = sideBar.transform.Find("ShopTabs/Bundles").GetComponent<Button>();
            bundles.onClick.RemoveAllListeners();
            bundles.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Shop, ShopScreen.ScreenTypes.Bundles);
            });
            var cash = sideBar.transform.Find("ShopTabs/Cash").GetComponent<Button>();
            cash.onClick.RemoveAllListeners();
            cash.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Shop, ShopScreen.ScreenTypes.Cash);
            });
            var points = sideBar.transform.Find("ShopTabs/Points").GetComponent<Button>();
            points.onClick.RemoveAllListeners();
            points.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Shop, ShopScreen.ScreenTypes.Points);
            });
            var credits = sideBar.transform.Find("ShopTabs/Credits").GetComponent<Button>();
            credits.onClick.RemoveAllListeners();
            credits.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Shop, ShopScreen.ScreenTypes.Credits);
            });
            var spotlight = sideBar.transform.Find("ShopTabs/Spotlight").GetComponent<Button>();
            spotlight.onClick.RemoveAllListeners();
            spotlight.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Shop, ShopScreen.ScreenTypes.Spotlight);
            });

            // For the build whose identifier matches, the Cash and Points tab icons are replaced
            // with sprites loaded from Resources. Resources.Load returns null when an asset is
            // missing, which would leave that Image without a sprite.
            if (Application.identifier.Contains("com.jallevik.sm2018"))
            {
                cash.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/greencash1");
                points.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
            }
            // Competition tabs are drawn once, at setup, from the user club's association ID and
            // league data ID. The Competitions button instead passes the country data ID and reads
            // its IDs on each click.
            DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((Int16)Game.GetCurrentUserClubID()));

            // Search tabs
            var searchPlayer = sideBar.transform.Find("SearchTabs/SearchPlayer").GetComponent<Button>();
            searchPlayer.onClick.RemoveAllListeners();
            searchPlayer.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.ClubLeagueProfile);
                ClubSearchScreen.resetSearch();
            });
            var searchWorld = sideBar.transform.Find("SearchTabs/SearchWorld").GetComponent<Button>();
            searchWorld.onClick.RemoveAllListeners();
            searchWorld.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.WorldSearch);
            });
            var searchClub = sideBar.transform.Find("SearchTabs/SearchClub").GetComponent<Button>();
            // The SearchClub label is built by joining the translations of club and search with a
            // single space.
            sideBar.transform.Find("SearchTabs/SearchClub/Text").GetComponent<Text>().text = Translation.GetText("club") + " " + Translation.GetText("search");
            searchClub.onClick.RemoveAllListeners();
            searchClub.onClick.AddListener(delegate
            {
                // Club search goes to a separate screen and resets SearchClubScreen, not
                // ClubSearchScreen as the player search does.
                ChangeScreen(Screen.ClubSearch);
                SearchClubScreen.resetSearch();
            });

            // Transfers tabs
            var allTransfers = sideBar.transform.Find("TransfersTabs/AllTransfers").GetComponent<Button>();
            allTransfers.onClick.RemoveAllListeners();
            allTransfers.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Transfers, TransferScreen.ScreenTypes.AllTransfers);
            });
            var transferList = sideBar.transform.Find("TransfersTabs/TransferList").GetComponent<Button>();
            transferList.onClick.RemoveAllListeners();
            transferList.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Transfers, TransferScreen.ScreenTypes.TransferList);
            });
            var loan = sideBar.transform.Find("TransfersTabs/LoanList").GetComponent<Button>();
            loan.onClick.RemoveAllListeners();
            loan.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Transfers, TransferScreen.ScreenTypes.LoanList);
            });
            var shortList = sideBar.transform.Find("TransfersTabs/ShortList").GetComponent<Button>();
            shortList.onClick.RemoveAllListeners();
            shortList.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Transfers, TransferScreen.ScreenTypes.ShortList);
            });
            var freeTransfer = sideBar.transform.Find("TransfersTabs/FreeTransfer").GetComponent<Button>();
            freeTransfer.onClick.RemoveAllListeners();
            freeTransfer.onClick.AddListener(delegate
            {
                ChangeScreen(Screen.Transfers, TransferScreen.ScreenTypes.FreeTransferList);
            });
            // The FreeTransfer tab's label is replaced with the free-agent translation, while its
            // handler opens FreeTransferList.
            freeTransfer.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("free-agent");
        }
        else
        {
            // Desktop builds skip all of the mobile wiring above; SetupNavBarDesktop sets up their
            // navigation.
            SetupNavBarDesktop();
        }
	}
}
