/*
 * Checks the profile, leaderboard, main menu and game-over screens. Each is reached from home
 * through taps, keys or a direct scene load, with data seeded through the server and PlayerPrefs
 * beforehand.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void ProfileShowsTheStatsAndShareLogsInFirst ()
	{
		using (Play game = new Play ().Home ()) {
			int me = PlayerPrefs.GetInt ("Id");
			string rival = game.Get ("/register?ult=51.6&ulo=-0.1");
			game.Get ("/score?uid=" + me + "&score=300");
			// The rival posts a 100 against my 300, so the profile counts one challenge played and
			// won.
			game.Get ("/score?uid=" + rival + "&score=100&op_id=" + me + "&loot=25&op_score=300");
			GameObject.FindGameObjectWithTag ("loadingObj").GetComponent<loadingScript> ().getProfileInfo ();
			game.Tap ("aboutIcon");
			game.Until (() => game.Shows ("Played: 1"));
			Assert.True (game.Shows ("Top Score\t: 300"));
			Assert.True (game.Shows ("Win %: 100%"));
			game.Tap ("Share");
			Assert.True (loadingScript.isLoggedInFB);
			// Share logs in to Facebook first and records POSTONWALL.
			Assert.Equal (1, PlayerPrefs.GetInt ("POSTONWALL"));
			game.Tap ("backIcon");
			game.Until (() => game.Scene == "homeScene");
		}
	}

	[Fact]
	public void LeaderboardListsTheRowsAndTheRank ()
	{
		using (Play game = new Play ()) {
			string best = game.Get ("/register?ult=51.6&ulo=-0.1");
			game.Get ("/score?uid=" + best + "&score=900");
			game.Home ();
			game.Do ("load leaderBoardScene");
			// With best at 900 and the own player below it, the own rank is 2. Rows are drawn with
			// leading spaces and are matched exactly.
			game.Until (() => game.Shows ("You are Ranked : # 2"));
			Assert.True (game.Shows ("   Racer" + best));
			Assert.True (game.Shows ("  900"));
			game.Tap ("googlePlayTex");
			Assert.Contains ("Play Games: leaderboards", EngineHost.log);
			game.Tap ("backIcon");
			game.Until (() => game.Scene == "homeScene");
		}
	}

	[Fact]
	public void AfterAnOnlineStartAnOfflineLaunchSaysTheLeaderboardCannotBeFetched ()
	{
		using (Play game = new Play ().Home ()) {
			// A second launch on the same PlayerPrefs, now with no server listening.
			game.Launch (online: false).Home ();
			game.Do ("load leaderBoardScene", "frames 2");
			Assert.True (game.Shows ("Unable to fetch Leaderboard Data"));
			game.Do ("key Escape");
			game.Until (() => game.Scene == "homeScene");
		}
	}

	[Theory]
	[InlineData ("ARCADE", 0)]
	[InlineData ("CHALLENGE", 1)]
	public void MainMenuOpensTheGarageInEachModeAndShowsTheErrorMessage (string mode, int state)
	{
		using (Play game = new Play ().Home ()) {
			// Set before the scene loads so that the menu shows it.
			loadingScript.errorMsg = "No connection";
			game.Do ("load mainMenuScene");
			game.Until (() => game.Shows (mode));
			Assert.True (game.Shows ("No connection"));
			game.Tap (mode);
			game.Until (() => game.Scene == "upgradesScene");
			Assert.Equal (state, PlayerPrefs.GetInt ("State"));
		}
	}

	[Theory]
	[InlineData ("tap Home")]
	[InlineData ("key Escape")]
	public void GameOverHomeOrEscapeClearsTheRun (string command)
	{
		using (Play game = new Play ().Home ()) {
			PlayerPrefs.SetInt ("Score", 500);
			PlayerPrefs.SetInt ("Retries", 2);
			// The scene is loaded directly with Score and Retries set. Either command must reset
			// both to 0 on the way home, and only the tap plays one ad.
			game.Do ("load gameOverScene", "frames 2", command);
			game.Until (() => game.Scene == "homeScene");
			Assert.Equal (0, PlayerPrefs.GetInt ("Score"));
			Assert.Equal (0, PlayerPrefs.GetInt ("Retries"));
			if (command == "tap Home") Assert.Single (EngineHost.log, "Vungle: ad played");
		}
	}
}
