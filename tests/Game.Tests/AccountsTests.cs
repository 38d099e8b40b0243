/*
 * Drives the game through GameHost, one fresh data folder per test, to check the account flows: a
 * first start that reaches the main menu, registration and its validation, login on a new device,
 * a mailed password reset, the automatic login on a second start, uploading progress with the sync
 * popup, and logging out from the console. Each click returns the screen as text, with clickable
 * handlers in angle brackets and labels as "name: text", and the tests match substrings of it.
 * They also check singletons, PlayerPrefs and the backend's JSON file in the folder's "backend"
 * directory. The CreateAccount helper registers a team and taps through its starter pack. Deleting
 * the folder's "persistent" directory afterwards drops the local state while the backend file
 * keeps the account, so the next host starts as a new device.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class AccountsTests
{
	[Fact]
	public void FirstStartBootsThroughMasterDataAndGuestLoginToTheMainMenu()
	{
		// The default first start, with no account registered, shown at the main menu, where the
		// quick match handler is clickable.
		TestHost.StartAtMainMenu();

		string screen = GameHost.Screen();
		Assert.Contains("<OnClickQuickMatch>", screen);
		Assert.True(Singleton<UserManager>.Instance.IsLoggedin);
		// A new user begins with 11 cards, and the inventory label shows the same count before its
		// slot total.
		Assert.Equal(11, Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None).Count);
		Assert.Contains("m_Inventory_Label: 11 /", screen);
		Assert.Equal(CGameState.StateEvents.MAINMENU_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);

		// a page whose prefab holds no page opens nothing
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.TROPHY_UNLOCK_POPUP);
		Assert.False(CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary.ContainsKey(CUIPage.EUIPageId.TROPHY_UNLOCK_POPUP));
	}

	[Fact]
	public void CreateAccountRefusesAnAbusiveTeamNameThenRegistersTheTeam()
	{
		// A new folder has no backend file yet, so Users reads an empty object until a team is
		// registered.
		string folder = TestHost.NewDataFolder();
		GameHost host = TestHost.Create(folder);
		host.Start(GameHost.BaseScene);
		host.Click("OnRegisterButtonClicked");
		host.TypeText("m_InputTeamName", "Stupid");
		host.TypeText("m_InputEmail", "ann@mail.example");
		host.TypeText("m_InputPassword", "secret1");
		host.TypeText("m_InputReenteredPassword", "secret2");
		// Both the team name and the passwords are wrong here, and only the passwords error is
		// reported.
		Assert.Contains("m_ErrorPasswordsDoNotMatch: Passwords Do Not Match", host.Click("OnOkButtonClicked"));

		host.TypeText("m_InputReenteredPassword", "secret1");
		Assert.Contains("m_ErrorAbusiveTeamName: This team name is not allowed", host.Click("OnOkButtonClicked"));
		// Neither refused attempt reaches the backend: no user has been stored.
		Assert.Empty(Users(folder).EnumerateObject());

		host.TypeText("m_InputTeamName", "Lions");
		// The user is stored under the team name, and the team name is also saved locally as the
		// login id.
		Assert.Contains("[page FTUE_STARTER_PACK_TAP]", host.Click("OnOkButtonClicked"));
		JsonElement user = Users(folder).GetProperty("Lions");
		Assert.Equal("ann@mail.example", user.GetProperty("Email").GetString());
		Assert.Equal("Lions", PlayerPrefs.GetString("loginId"));
		Assert.Equal("Lions", PlayerPrefs.GetString("teamname"));

		// Three taps go through the starter pack, and the third lands on a screen that shows the
		// team.
		host.Click("OnTapped");
		host.Click("OnTapped");
		Assert.Contains("m_Team_Label: Lions", host.Click("OnTapped"));
	}

	[Fact]
	public void LoginOnANewDeviceRefusesAWrongPasswordAndRestoresTheAccount()
	{
		string folder = TestHost.NewDataFolder();
		CreateAccount(folder, "Lions", "secret1");
		// Only local state goes, while the account stays in the backend file, so the next start
		// opens the login page.
		Directory.Delete(Path.Combine(folder, "persistent"), true);

		GameHost host = TestHost.Create(folder);
		Assert.Contains("[page CROSS_PROMOTION_LOGIN_PAGE]", host.Start(GameHost.BaseScene));
		host.Click("OnLoginButtonClicked");
		// The login field takes the team name, the key the account is stored under.
		host.TypeText("EmailInputContainer", "Lions");
		host.TypeText("PasswordInputLabel", "wrong");
		Assert.Contains("The username or password you entered is incorrect", host.Click("OnOkClicked"));
		Assert.False(Singleton<UserManager>.Instance.IsLoggedin);
		// a cleared password asks for one; the earlier attempt's is not sent again
		host.TypeText("PasswordInputLabel", "");
		Assert.Contains("m_ErrorEnterPassword: Please Enter Password", host.Click("OnOkClicked"));

		host.TypeText("PasswordInputLabel", "secret1");
		string screen = host.Click("OnOkClicked");
		// The screen text is the failure message, so a failed assertion shows where the flow
		// stopped.
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), screen);
		Assert.Contains("m_Team_Label: Lions", screen);
		Assert.Contains("m_Inventory_Label: 11 /", screen);
	}

	[Fact]
	public void ForgotPasswordMailsANewPasswordThatLogsIn()
	{
		string folder = TestHost.NewDataFolder();
		CreateAccount(folder, "Lions", "secret1");
		Directory.Delete(Path.Combine(folder, "persistent"), true);

		GameHost host = TestHost.Create(folder);
		host.Start(GameHost.BaseScene);
		host.Click("OnLoginButtonClicked");
		host.Click("OnForgotPasswordClicked");
		// An empty name is refused before any mail is sent.
		Assert.Contains("m_PopupErrorEnterEmail: Please Enter User Name", host.Click("PopupForgotPasswordOkClicked"));
		host.TypeText("m_PopupEmailField", "Lions");
		host.Click("PopupForgotPasswordOkClicked");

		// Records logs the backend's traffic. The reset mail ends with the new password, which is
		// taken from after its last space.
		string mail = App42Backend.Records.Last(x => x.Contains("new password for Lions"));
		string password = mail.Substring(mail.LastIndexOf(' ') + 1);
		host.TypeText("EmailInputContainer", "Lions");
		host.TypeText("PasswordInputLabel", "secret1");
		// After the reset the old password no longer logs in.
		Assert.Contains("The username or password you entered is incorrect", host.Click("OnOkClicked"));
		host.TypeText("PasswordInputLabel", password);
		Assert.Contains("m_Team_Label: Lions", host.Click("OnOkClicked"));
	}

	[Fact]
	public void SecondStartLogsInByItselfAndRestoresTheSavedProgress()
	{
		string folder = TestHost.NewDataFolder();
		CreateAccount(folder, "Lions", "secret1");
		// Adds 100 gold and saves it. The next start shows 150, so the account began with 50.
		EarnGold(100);

		// Same folder with its persistent state kept, so the new host logs in without the login
		// page.
		GameHost host = TestHost.Create(folder);
		string screen = host.Start(GameHost.BaseScene);
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), screen);
		Assert.True(Singleton<UserManager>.Instance.IsLoggedin);
		Assert.Contains("m_Team_Label: Lions", screen);
		Assert.Contains("m_Gold_Label: 150", screen);
		Assert.Contains("m_Inventory_Label: 11 /", screen);
	}

	[Fact]
	public void DataSyncPopupUploadsTheProgressThatANewDeviceRestores()
	{
		string folder = TestHost.NewDataFolder();
		GameHost host = CreateAccount(folder, "Lions", "secret1");
		// The progress is saved a second after the account's first upload, as the sync popup compares the times in seconds.
		System.Threading.Thread.Sleep(1000);
		EarnGold(100);
		// The local save leaves the backend copy alone: pro1's second field still holds the first
		// upload's 50 gold.
		Assert.Contains("\"pro1\": \"2075,50,", Backend(folder));

		// The local save is newer than the upload, so the popup offers to upload.
		Assert.Contains("m_DataUploadObj: Upload data to server", host.Click("SyncButtonClicked"));
		Assert.Contains("m_SyncSuccessMenu: Sync successful", host.Click("OnSyncDataButtonClicked"));
		Assert.Contains("m_Gold_Label: 150", TestHost.ClickOnPage(host, CUIPage.EUIPageId.DataSync, "OnCloseButtonClicked"));
		Assert.False(TestHost.IsPageActive(CUIPage.EUIPageId.DataSync));
		string backend = Backend(folder);
		// The sync moves pro1's second field from 50 to 150 and also uploads the season and World
		// Cup data.
		Assert.Contains("\"pro1\": \"2075,150,", backend);
		Assert.Contains("\"season\":", backend);
		Assert.Contains("\"WorldCup_UserInfo\":", backend);

		Directory.Delete(Path.Combine(folder, "persistent"), true);
		host = TestHost.Create(folder);
		host.Start(GameHost.BaseScene);
		host.Click("OnLoginButtonClicked");
		host.TypeText("EmailInputContainer", "Lions");
		host.TypeText("PasswordInputLabel", "secret1");
		// The new device's login restores the uploaded 150 gold.
		Assert.Contains("m_Gold_Label: 150", host.Click("OnOkClicked"));
	}

	[Fact]
	public void LogoutFromTheConsoleEndsTheSession()
	{
		string folder = TestHost.NewDataFolder();
		GameHost host = CreateAccount(folder, "Lions", "secret1");
		// Registration leaves a session id on the stored user.
		Assert.False(string.IsNullOrEmpty(Users(folder).GetProperty("Lions").GetProperty("SessionId").GetString()));

		// Runs the console's Logout command directly, and the 30 frames let its network call
		// finish.
		GUIConsole.ConsoleContext.Instance.Commands.First(x => x.Label == "Logout").Method();
		host.Frames(30);

		Assert.False(Singleton<UserManager>.Instance.IsLoggedin);
		// The server's copy of the session id is cleared to null.
		Assert.Null(Users(folder).GetProperty("Lions").GetProperty("SessionId").GetString());
		Assert.Contains(GUIConsole.ConsoleContext.Instance.Items, x => x.Text == "Player Logged Out");

		// a second logout finds the session already ended on the server: it fails and leaves the network free
		GUIConsole.ConsoleContext.Instance.Commands.First(x => x.Label == "Logout").Method();
		host.Frames(30);
		Assert.Equal(NetworkCall.None, Singleton<NetworkManager>.Instance.NetwokCallToken);
	}

	/// <summary>A reward as the game books it: onto the profile, then saved with the inventory.</summary>
	static void EarnGold(int a_Gold)
	{
		// The 0 leaves dust unchanged, and the save then stores the inventory together with the
		// profile.
		CGameFSM.Instance.AddGoldAndDust(a_Gold, 0);
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateInventoryAndUserProfile);
	}

	/// <summary>A first start that registers a team and opens its starter pack.</summary>
	internal static GameHost CreateAccount(string a_Folder, string a_Team, string a_Password)
	{
		GameHost host = TestHost.Create(a_Folder);
		host.Start(GameHost.BaseScene);
		host.Click("OnRegisterButtonClicked");
		host.TypeText("m_InputTeamName", a_Team);
		host.TypeText("m_InputEmail", a_Team.ToLower() + "@mail.example");
		host.TypeText("m_InputPassword", a_Password);
		host.TypeText("m_InputReenteredPassword", a_Password);
		host.Click("OnOkButtonClicked");
		host.Click("OnTapped");
		host.Click("OnTapped");
		host.Click("OnTapped");
		// Fails with the current screen if the three taps did not end at the main menu.
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), GameHost.Screen());
		return host;
	}

	static string Backend(string a_Folder)
	{
		// Raw text, so tests can match the file's own formatting, such as "\"pro1\": \"2075,150,".
		return File.ReadAllText(Path.Combine(a_Folder, "backend", "App42Backend.json"));
	}

	static JsonElement Users(string a_Folder)
	{
		string file = Path.Combine(a_Folder, "backend", "App42Backend.json");
		// Clone keeps the element usable apart from its parsed document, and a missing file gives
		// an empty object.
		return File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("Users").Clone() : JsonDocument.Parse("{}").RootElement.Clone();
	}
}
