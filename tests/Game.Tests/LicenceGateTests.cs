/*
 * Registers a typed key at the licence gate and checks the refusal text, that the gate scene stays
 * loaded and that no Success result is stored.
 */
using UnityEngine;
using Xunit;

public class LicenceGateTests
{
	[Fact]
	public void EveryKeyIsRefusedAndTheGameStaysAtTheGate()
	{
		GameHost host = TestHost.Create();
		Assert.Contains("RegisterButton", host.Start(GameHost.LicenceGateScene));

		host.TypeText("UserKeyContainer", "ABCD-1234-EFGH");
		string screen = host.Click("RegisterButton");

		Assert.Contains("The Said Key Is Invalid", screen);
		Assert.Equal(GameHost.LicenceGateScene, EngineHost.LoadedSceneIndex);
		Assert.NotEqual("Success", PlayerPrefs.GetString("LoadDRMUIDData", "Failed"));
	}
}
