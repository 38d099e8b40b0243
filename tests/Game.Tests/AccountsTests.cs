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
		TestHost.StartAtMainMenu();

		string screen = GameHost.Screen();
		Assert.Contains("<OnClickQuickMatch>", screen);
		Assert.True(Singleton<UserManager>.Instance.IsLoggedin);
		Assert.Equal(11, Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None).Count);
		Assert.Contains("m_Inventory_Label: 11 /", screen);
		Assert.Equal(CGameState.StateEvents.MAINMENU_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);
	}

	[Fact]
	public void CreateAccountRefusesAnAbusiveTeamNameThenRegistersTheTeam()
	{
		string folder = TestHost.NewDataFolder();
		GameHost host = TestHost.Create(folder);
		host.Start(GameHost.BaseScene);
		host.Click("OnRegisterButtonClicked");
		host.TypeText("m_InputTeamName", "Stupid");
		host.TypeText("m_InputEmail", "ann@mail.example");
		host.TypeText("m_InputPassword", "secret1");
		host.TypeText("m_InputReenteredPassword", "secret2");
		Assert.Contains("m_ErrorPasswordsDoNotMatch: Passwords Do Not Match", host.Click("OnOkButtonClicked"));

		host.TypeText("m_InputReenteredPassword", "secret1");
		Assert.Contains("m_ErrorAbusiveTeamName: This team name is not allowed", host.Click("OnOkButtonClicked"));
		Assert.Empty(Users(folder).EnumerateObject());

		host.TypeText("m_InputTeamName", "Lions");
		Assert.Contains("[page FTUE_STARTER_PACK_TAP]", host.Click("OnOkButtonClicked"));
		JsonElement user = Users(folder).GetProperty("Lions");
		Assert.Equal("ann@mail.example", user.GetProperty("Email").GetString());
		Assert.Equal("Lions", PlayerPrefs.GetString("loginId"));
		Assert.Equal("Lions", PlayerPrefs.GetString("teamname"));

		host.Click("OnTapped");
		host.Click("OnTapped");
		Assert.Contains("m_Team_Label: Lions", host.Click("OnTapped"));
	}

	[Fact]
	public void LoginOnANewDeviceRefusesAWrongPasswordAndRestoresTheAccount()
	{
		string folder = TestHost.NewDataFolder();
		CreateAccount(folder, "Lions", "secret1");
		Directory.Delete(Path.Combine(folder, "persistent"), true);

		GameHost host = TestHost.Create(folder);
		Assert.Contains("[page CROSS_PROMOTION_LOGIN_PAGE]", host.Start(GameHost.BaseScene));
		host.Click("OnLoginButtonClicked");
		host.TypeText("EmailInputContainer", "Lions");
		host.TypeText("PasswordInputLabel", "wrong");
		Assert.Contains("The username or password you entered is incorrect", host.Click("OnOkClicked"));
		Assert.False(Singleton<UserManager>.Instance.IsLoggedin);

		host.TypeText("PasswordInputLabel", "secret1");
		string screen = host.Click("OnOkClicked");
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
		Assert.Contains("m_PopupErrorEnterEmail: Please Enter User Name", host.Click("PopupForgotPasswordOkClicked"));
		host.TypeText("m_PopupEmailField", "Lions");
		host.Click("PopupForgotPasswordOkClicked");

		string mail = App42Backend.Records.Last(x => x.Contains("new password for Lions"));
		string password = mail.Substring(mail.LastIndexOf(' ') + 1);
		host.TypeText("EmailInputContainer", "Lions");
		host.TypeText("PasswordInputLabel", "secret1");
		Assert.Contains("The username or password you entered is incorrect", host.Click("OnOkClicked"));
		host.TypeText("PasswordInputLabel", password);
		Assert.Contains("m_Team_Label: Lions", host.Click("OnOkClicked"));
	}

	/// <summary>A first start that registers a team and opens its starter pack.</summary>
	static void CreateAccount(string a_Folder, string a_Team, string a_Password)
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
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), GameHost.Screen());
	}

	static JsonElement Users(string a_Folder)
	{
		string file = Path.Combine(a_Folder, "backend", "App42Backend.json");
		return File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("Users").Clone() : JsonDocument.Parse("{}").RootElement.Clone();
	}
}
