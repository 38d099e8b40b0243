using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AccountsScratch
{
	[Fact]
	public void Scratch()
	{
		string dir = TestHost.NewDataFolder();
		GameHost host = TestHost.Create(dir);
		host.Start(GameHost.BaseScene);
		host.Click("OnRegisterButtonClicked");
		host.TypeText("m_InputTeamName", "Lions");
		host.TypeText("m_InputEmail", "ann@mail.example");
		host.TypeText("m_InputPassword", "secret1");
		host.TypeText("m_InputReenteredPassword", "secret1");
		host.Click("OnOkButtonClicked");
		host.Click("OnTapped"); host.Click("OnTapped"); host.Click("OnTapped");
		var log = new System.IO.StreamWriter("/tmp/acc-log.txt") { AutoFlush = true };
		UnityEngine.EngineHost.Log = log;
		string screen = "";
		Action<string, string> step = (what, s) => { log.WriteLine("=== " + what); screen += "\n=== " + what + "\n" + s; };
		System.Threading.Thread.Sleep(1100);
		CGameFSM.Instance.AddGoldAndDust(100, 0);
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateInventoryAndUserProfile);
		host.Frames(60);
		screen += "\nLOCAL " + PlayerPrefs.GetString("LocalLastSavedTimeUserData_lions") + " SERVER " + CGameFSM.Instance.ServerUpdatedOnTimeUserData;
		step("sync", host.Click("SyncButtonClicked"));
		step("sync ok", host.Click("OnSyncDataButtonClicked"));
		step("close", host.Click("OnCloseButtonClicked"));
		screen += "\nFILES " + string.Join(" | ", Directory.GetFiles(Path.Combine(dir, "persistent")).Where(f => f.Contains("lions")).Select(f => Path.GetFileName(f) + "=" + File.ReadAllText(f).Substring(0, Math.Min(300, File.ReadAllText(f).Length))));
		string b = File.ReadAllText(Path.Combine(dir, "backend", "App42Backend.json"));
		screen += "\nBACKEND " + b.Substring(b.IndexOf("MAIN/UserData"), 800);
		System.IO.File.WriteAllText("/tmp/acc-screen.txt", screen);
	}
}
