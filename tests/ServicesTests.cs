/*
 * Drives the game's outward services from scripted runs and checks what reached the platform, the
 * server request log or the prefs file. Most tests start a GameRun in a new data folder and read
 * server-requests.log and the tab-separated PlayerPrefs.txt afterwards. The Facebook login test
 * instead sets the data path and a test user directly and runs the frame loop on an empty script.
 * Requests and Prefs read whole files, so the assertions are substring checks over everything a
 * run wrote.
 */
using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// Share, Facebook connect, the shop, the username change, bug reports and feedback, and rating the app.
public class ServicesTests
{
	/// <summary>
	/// Opens settings from the main menu, before any game exists.
	/// </summary>
	const string StartSettings = "click GameCanvas/MainMenu/BackPanel/SettingsBtn\n";
	const string Panel = "OverlayCanvas/ModalPanel(Clone)";
	const string Modals = Panel + "/";
	/// <summary>
	/// The settings list inside the settings modal; each row's Button opens that row's own modal.
	/// </summary>
	const string Rows = Modals + "SettingsModal/BottomPanel/SettingsContents/";
	// Free play with a pot 4 side, never a restricted one, then the settings.
	const string NewGameSettings = "click GameCanvas/MainMenu/InternationalMode/IntGameBtn\n"
		+ "click GameCanvas/TeamSelectScreen/GroupList/GroupListView/ScrollView/GroupListContent/Group0/Team3\n"
		+ "click GameCanvas/TeamSelectScreen/TeamInfo/FreePlayBtn\n"
		+ "click OverlayCanvas/SideBar/Menu/Panel/Settings\n";

	static string Requests(string data)
	{
		return File.ReadAllText(Path.Combine(data, "server-requests.log"));
	}

	static string Prefs(string data)
	{
		return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
	}

	[Fact]
	public void ShareHandsTheInviteLinkToThePlatform()
	{
		GameRun run = GameRun.Play("click GameCanvas/MainMenu/BackPanel/ShareBtn\n");

		// The share text and invite link are handed to an Android intent, which is logged as the
		// calls made.
		Assert.Contains("android.content.Intent.putExtra(, I'm managing my country in World Tournament Manager. Join me! https://link.game.example/invite/?lang=English)", run.Log);
		Assert.Contains("currentActivity.startActivity(", run.Log);
	}

	[Fact]
	public void FacebookConnectWithoutALoginAsksForNoReward()
	{
		string data = GameRun.NewDataFolder();
		GameRun run = GameRun.Play("click GameCanvas/MainMenu/FacebookConnect/FBButton\nclick GameCanvas/MainMenu/FacebookConnect/FBButton\n", data);

		Assert.Contains("Facebook login asked: public_profile, email", run.Log);
		// Two taps without a completed login send no request and store no id.
		Assert.DoesNotContain("facebooklogin", Requests(data));
		Assert.DoesNotContain("preffacebookid", Prefs(data));
		Assert.DoesNotContain("Exception", run.Log);
	}

	// In process: only a test completes a login. The reward is then asked of the server, which grants nothing.
	[Fact]
	public void ALoginSetByATestAsksTheServerForTheRewardWhichGrantsNothing()
	{
		string data = GameRun.NewDataFolder();
		// Pointing the persistent data path at the new folder makes this in-process run write its
		// prefs and request log there.
		Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, data);
		// Setting a test user id completes the login; it is cleared in finally so later tests
		// start with no user.
		FB.TestUserId = "fb-7";
		try
		{
			bool loggedIn = false;
			FacebookManager.FacebookLogin((success, result) => loggedIn = success);
			FacebookManager.AwardFacebookLoginReward(string.Empty, 0);
			// The assertions follow Host.Run, which runs the frame loop on an empty script after
			// the login and reward calls.
			Host.Run(new StringReader(string.Empty), new StringWriter());

			Assert.True(loggedIn);
			Assert.Equal("fb-7", PlayerPrefs.GetString("preffacebookid"));
			Assert.Contains("\"action\":\"facebooklogin\",\"facebookid\":\"fb-7\"", Requests(data));
			// The server's answer is logged as an escaped JSON string; success false and no Credit
			// pref mean no reward was given.
			Assert.Contains("\"answer\":\"{\\\"success\\\":false}\"", Requests(data));
			Assert.DoesNotContain("Credit", Prefs(data));
		}
		finally
		{
			// Clearing here ensures a failed assertion leaves neither a logged-in user nor a
			// redirected data path for other tests.
			FB.TestUserId = null;
			FB.LogOut();
			Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, null);
		}
	}

	[Fact]
	public void ShopListsItsItemsAndBuyingIsAnsweredUnpaid()
	{
		string data = GameRun.NewDataFolder();
		const string Bundles = Modals + "ShopModal_Int(Clone)/BottomPanel/Content/BundlesContainer/";
		// All three bundles are bought in turn, each expected to end in a failure toast with zero
		// tickets left.
		GameRun run = GameRun.Play("click GameCanvas/MainMenu/InternationalMode/IntGameBtn\nclick GameCanvas/TeamSelectScreen/TeamInfo/ShopCreditsPanel/Shop\nshow " + Panel + "\n"
			+ "click " + Bundles + "Left/Bundle1/BuyNowButton\nclick " + Bundles + "Centre/Bundle2/BuyNowButton\nclick " + Bundles + "Right/Bundle3/BuyNowButton\n"
			+ "show GameCanvas/Toast\nshow " + Panel + "\nshow GameCanvas/TeamSelectScreen/TeamInfo/ShopCreditsPanel\n", data);

		Assert.Contains("Bundle1/TitleBox/BundleTitle: International Ticket", run.Output);
		Assert.Contains("Bundle2/TitleBox/BundleTitle: 7 Day International Pass", run.Output);
		Assert.Contains("Bundle3/TitleBox/BundleTitle: 30 Day International Pass", run.Output);
		// Searching only after the last Bundle1 title checks the shop printed after the purchases,
		// which still offers Buy Now.
		Assert.Contains("Bundle3/BuyNowButton/Text: Buy Now", run.Output.Substring(run.Output.LastIndexOf("Bundle1/TitleBox")));
		Assert.Contains("ShopCreditsPanel/CreditsText: x0 International Tickets", run.Output);
		Assert.Contains("GameCanvas/Toast/Text: The purchase could not be completed.", run.Output);
		Assert.DoesNotContain("purchase", Requests(data));
		Assert.DoesNotContain("prefnumintertickets", Prefs(data));
		// The failed purchases leave the pass expiry pref at its zero value.
		Assert.Contains("prefinterpassexpire\t0000-00-00 00:00:00", Prefs(data));
	}

	[Fact]
	public void ANewNameGoesToTheServerAndShowsButOneTooShortIsRefused()
	{
		string data = GameRun.NewDataFolder();
		const string Confirm = Modals + "ChangeNameModal_Desktop(Clone)/BottomPanel/ScrollView/InfoPanel/InputField/ConfirmUsernameBtn";
		// The two-letter name leaves the confirm button not interactable, so only the longer name
		// is sent and shown.
		GameRun run = GameRun.Play(NewGameSettings + "click " + Rows + "ChangeName/Button\ntype UsernameInput Al\nclick " + Confirm + "\n"
			+ "type UsernameInput Alfie Ramsey\nclick " + Confirm + "\nshow OverlayCanvas\n", data);

		Assert.Contains("error: " + Confirm + " is not interactable", run.Output);
		Assert.Contains("OverlayCanvas/TopBar/Manager/managerName: Alfie Ramsey", run.Output);
		Assert.Contains(Rows + "ChangeName/Button/Text: Alfie Ramsey", run.Output);
		Assert.Contains("\"action\":\"savemanagername\",\"managername\":\"Alfie Ramsey\"", Requests(data));
		Assert.DoesNotContain("\"managername\":\"Al\"", Requests(data));

		// From the start screen, where there is no top bar, the settings row and the saved name show it.
		GameRun start = GameRun.Play(StartSettings + "click " + Rows + "ChangeName/Button\ntype UsernameInput Bobby Moore\nclick " + Confirm + "\nshow " + Rows + "ChangeName\n", data);
		Assert.Contains(Rows + "ChangeName/Button/Text: Bobby Moore", start.Output);
		Assert.Contains("playerusernamekey1234\tBobby Moore", Prefs(data));
		Assert.DoesNotContain("Exception", start.Log);
	}

	[Fact]
	public void ABugReportIsSentButAnEmptyOneIsNot()
	{
		string data = GameRun.NewDataFolder();
		const string Field = Modals + "SubmitBugModal(Clone)/BottomPanel/ScrollView/InfoPanel/InputField";
		GameRun run = GameRun.Play(StartSettings + "click " + Rows + "SubmitBug/Button\nshow " + Modals + "SubmitBugModal(Clone)\n"
			+ "click " + Field + "/SubmitBtn\ntype " + Field + " The kick-off time is wrong\nclick " + Field + "/SubmitBtn\n", data);

		Assert.Contains("SubmitBugModal(Clone)/BottomPanel/ScrollView/InfoPanel/Text: Describe the problem", run.Output);
		// The first submit, with an empty field, sends nothing, so exactly one sendBugReport line
		// is logged.
		Assert.Single(Requests(data).Split('\n'), line => line.Contains("sendBugReport"));
		Assert.Contains("\"message\":\"The kick-off time is wrong\"", Requests(data));
	}

	[Fact]
	public void BetaFeedbackIsSentWithItsTypeOnceLongEnough()
	{
		string data = GameRun.NewDataFolder();
		const string Modal = Modals + "SubmitBugModal_Int(Clone)/BottomPanel/";
		const string Field = Modal + "ScrollView/InfoPanel/InputField/";
		// The short text leaves submit not interactable; the longer text is sent with its feedback
		// type.
		GameRun run = GameRun.Play(NewGameSettings + "click " + Rows + "BETA/Button\nclick " + Modal + "BETAMenu/BETAPanel/BETAMenuView/BETAInfoPanel/FeedbackReportBtn\n"
			+ "show " + Modal + "ScrollView\ntype " + Field + "BugInput Good\nclick " + Field + "SubmitBtn\n"
			+ "type " + Field + "BugInput Good game, more stats please\nclick " + Field + "SubmitBtn\nshow " + Panel + "\n", data);

		Assert.Contains(Modal + "ScrollView/InfoPanel/Text: Leave Feedback", run.Output);
		Assert.Contains("error: " + Field + "SubmitBtn is not interactable", run.Output);
		Assert.Contains("\"action\":\"sendBetaBugReport\",\"type\":\"Feedback\",\"typeid\":\"2\"", Requests(data));
		Assert.Contains("\"message\":\"Good game, more stats please\"", Requests(data));
		Assert.DoesNotContain("\"message\":\"Good\"", Requests(data));
		// The final show of the panel after the successful submit no longer contains the feedback
		// modal.
		Assert.DoesNotContain("SubmitBugModal_Int", run.Output.Substring(run.Output.LastIndexOf("not interactable")));
	}

	[Fact]
	public void RatingSendsFourStarsOrMoreToTheStoreAndIsKept()
	{
		string data = GameRun.NewDataFolder();
		const string Rate = Modals + "RateAppModal(Clone)/";
		const string Open = "click GameCanvas/MainMenu/BottomPanel/OptionsPanel/SettingsBtn\nclick " + Rows + "RateAppBtn/Button\n";
		// Both runs force the Android platform and share one folder; prefs are read between them
		// to capture the first rating alone.
		GameRun few = GameRun.Play(Open + "click " + Rate + "Stars/WhiteStar2\nclick " + Rate + "BottomPanel/RateAppButton\n", data, "Android");
		string fewPrefs = Prefs(data);
		GameRun many = GameRun.Play(Open + "click " + Rate + "Stars/WhiteStar4\nclick " + Rate + "BottomPanel/RateAppButton\n", data, "Android");

		// Two stars stores the rating and the don't-show flag but opens no store page, while four
		// stars opens one.
		Assert.DoesNotContain("open url", few.Output);
		Assert.Contains("App-Rating\t2", fewPrefs);
		Assert.Contains("RATE_DONT_SHOW_STATUS\t1", fewPrefs);
		Assert.Contains("open url: market://details?id=com.standin.game", many.Output);
		Assert.Contains("App-Rating\t4", Prefs(data));
	}
}
