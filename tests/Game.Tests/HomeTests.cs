/*
 * Covers launch and the home screen. Home goes through loading and the title tap, while Start
 * alone stops before the title so tests can tap or wait themselves. Assertions read the scene, the
 * drawn texts, PlayerPrefs and loadingScript's statics.
 */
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
			// A positive id shows that the first launch registered the player with the server.
			Assert.True (id > 0);
			Assert.False (loadingScript.isOffline);
		}
	}

	// level 19 on has a limit of level squared times 10: 3610 at 19, 4000 at 20
	[Theory]
	[InlineData (0, 120, "20/120", 1, 20)]
	[InlineData (19, 3700, "90/4000", 20, 90)]
	public void AProfileWithALevelsWorthOfXPLevelsUpAtHomeAndPostsIt (int level, int xp, string bar, int newLevel, int newXp)
	{
		using (Play game = new Play ()) {
			// A separate player is registered and its id written to PlayerPrefs before Home, so
			// the game loads that player's profile with the given level and xp.
			string id = game.Get ("/register?ult=51.5&ulo=-0.12");
			game.Get ("/updateProfile?uid=" + id + "&level=" + level + "&xp=" + xp);
			PlayerPrefs.SetInt ("Id", int.Parse (id));
			game.Home ();
			Assert.True (game.Shows (bar));
			// Worked for the second row: 3700 - 3610 = 90 is carried into level 20, whose limit is
			// 4000. The server's JSON keeps level and xp as quoted strings, and the polling waits
			// for the game's post to arrive.
			game.Until (() => game.Get ("/profile?uid=" + id).Contains ("\"level\":\"" + newLevel + "\",\"xp\":\"" + newXp + "\""));
		}
	}

	[Fact]
	public void ATapAnywhereOnTheTitleClosesItAndTheNextTapOnPlayGoesOn ()
	{
		using (Play game = new Play ().Start ()) {
			// The tap lands at 540 1000 rather than on a named button.
			game.Do ("frames 200", "tap 540 1000", "frames 30");
			Assert.False (game.Shows ("Tap to continue"));
			Assert.Equal ("homeScene", game.Scene);
			game.Tap ("PLAY");
			game.Until (() => game.Scene == "challengeScene");
		}
	}

	[Fact]
	public void TheTapThatPutsTheTopBarTutorialAwayPressesNothingUnderIt ()
	{
		using (Play game = new Play ().Start ()) {
			// it comes up on the first launch while the loading overlay is still shown
			game.Do ("frames 150");
			Assert.True (game.Shows ("tutorial_topbar"));
			// After this tap the overlay is gone and the scene is still homeScene, so nothing
			// under it was pressed.
			game.Do ("tap 540 1033", "frames 100");
			Assert.False (game.Shows ("tutorial_topbar"));
			Assert.Equal ("homeScene", game.Scene);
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
			// Escape alternates the prompt; the third press opens it again so Yes can be tapped.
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
			// Cleared before Start so that the missing location is seen at launch.
			EngineHost.location = null;
			game.Start ().Do ("frames 200");
			Assert.True (game.Shows ("Location is off. Turn it on to race players near you."));
			game.Tap ("OK");
			Assert.True (game.Shows ("Tap to continue"));
		}
	}
}
