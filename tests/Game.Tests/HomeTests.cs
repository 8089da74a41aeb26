using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void StartRegistersThePlayerAndReachesHome ()
	{
		using (Play game = new Play ().Home ()) {
			Assert.Equal ("homeScene", game.Scene);
			Assert.True (game.Shows ("PLAY"));
			int id = PlayerPrefs.GetInt ("Id");
			Assert.True (id > 0);
			Assert.Contains ("\"name\":\"Racer" + id + "\"", game.Get ("/profile?uid=" + id));
			Assert.False (loadingScript.isOffline);
		}
	}

	[Fact]
	public void WithoutTheServerPlayLeadsToTheGarage ()
	{
		using (Play game = new Play (online: false).Home ()) {
			Assert.True (loadingScript.isOffline);
			game.Tap ("logIcon");
			Assert.True (game.Shows ("You are offline. Connect to the internet to challenge other players."));
			game.Tap ("OK");
			game.Tap ("PLAY");
			game.Until (() => game.Scene == "upgradesScene");
		}
	}

	[Fact]
	public void EscapeTogglesTheExitPromptAndYesQuits ()
	{
		using (Play game = new Play ().Home ()) {
			game.Do ("key Escape");
			Assert.True (game.Shows ("Leave the game?"));
			game.Do ("key Escape");
			Assert.False (game.Shows ("Leave the game?"));
			game.Do ("key Escape");
			game.Tap ("Yes");
			Assert.True (EngineHost.quitRequested);
		}
	}

	[Fact]
	public void WithoutLocationTheNoticeComesBeforeTheTitle ()
	{
		using (Play game = new Play ()) {
			EngineHost.location = null;
			game.Start ().Do ("frames 200");
			Assert.True (game.Shows ("Location is off. Turn it on to race players near you."));
			game.Tap ("OK");
			Assert.True (game.Shows ("Tap to continue"));
		}
	}
}
