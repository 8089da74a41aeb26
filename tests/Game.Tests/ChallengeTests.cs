using UnityEngine;
using Xunit;

public class ChallengeTests
{
	static void ToCards (Play game)
	{
		game.Home ();
		game.Tap ("PLAY");
		game.Until (() => game.Shows ("Race!"));
	}

	[Fact]
	public void NearbyPlayersComeNearestFirstAndRaceStoresTheOpponent ()
	{
		using (Play game = new Play ()) {
			string far = game.Get ("/register?ult=52.5&ulo=-1.9");
			string near = game.Get ("/register?ult=51.6&ulo=-0.1");
			game.Get ("/score?uid=" + near + "&score=700");
			ToCards (game);
			Assert.Equal ("Racer" + near, PlayerPrefs.GetString ("PlayerName1"));
			Assert.Equal ("Racer" + far, PlayerPrefs.GetString ("PlayerName2"));
			Assert.True (game.Shows ("Racer" + near));
			game.Tap ("arrow_flip");
			game.Until (() => game.Shows ("Racer" + far) && game.Shows ("arrow"));
			game.Tap ("arrow");
			game.Until (() => game.Shows ("Racer" + near) && game.Shows ("Race!"));
			game.Tap ("Race!");
			game.Until (() => game.Scene == "upgradesScene");
			Assert.Equal (int.Parse (near), PlayerPrefs.GetInt ("Op_id"));
			Assert.Equal (700, PlayerPrefs.GetInt ("Op_Score"));
		}
	}

	[Fact]
	public void AloneOnTheServerTheCardSaysNoPlayersFoundWithoutRetrying ()
	{
		using (Play game = new Play ().Home ()) {
			game.Tap ("PLAY");
			game.Until (() => game.Shows ("No Players Found. Try Again Later."));
			Assert.Single (EngineHost.log, l => l.Contains ("getPlayers--------> SUCCESS"));
		}
	}

	[Fact]
	public void ThreeNetworkFailuresGoOfflineToTheGarage ()
	{
		using (Play game = new Play ()) {
			game.Home ();
			game.server.Dispose ();
			game.Tap ("PLAY");
			game.Until (() => game.Scene == "upgradesScene");
			Assert.True (loadingScript.isOffline);
		}
	}

	[Fact]
	public void AResultPostedByTheChallengerShowsInTheLogWithRevenge ()
	{
		using (Play game = new Play ().Home ()) {
			int me = PlayerPrefs.GetInt ("Id");
			string rival = game.Get ("/register?ult=51.6&ulo=-0.1");
			game.Get ("/score?uid=" + rival + "&score=900&op_id=" + me + "&loot=40&op_score=100");
			// the profile is fetched again as after a race
			GameObject.FindGameObjectWithTag ("loadingObj").GetComponent<loadingScript> ().getProfileInfo ();
			game.Do ("frames 2");
			Assert.Equal (1, loadingScript.notifications_alert);
			game.Tap ("logIcon");
			game.Until (() => game.Shows ("Racer" + rival + " won,"));
			Assert.True (game.Shows ("-40 XP."));
			game.Tap ("Revenge");
			game.Until (() => game.Scene == "upgradesScene");
			Assert.Equal (int.Parse (rival), PlayerPrefs.GetInt ("Op_id"));
			Assert.Equal (-40, PlayerPrefs.GetInt ("Loot"));
			Assert.Equal (900, PlayerPrefs.GetInt ("Op_Score"));
		}
	}
}
