/*
 * Exercises the challenge screens end to end. Other devices register and post scores through HTTP
 * calls to the test server, the game is stepped frame by frame to the opponent cards, and
 * assertions read PlayerPrefs, EngineHost.log and the last drawn frame. ToCards enters the cards
 * from a fresh launch, while BackToCards re-enters them from the cards screen itself. Each Play is
 * disposed by its using block, so the next test starts from reset engine state.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
	/// <summary>
	/// Waits for the Race! button rather than the scene name, so the cards are on screen before the
	/// test reads them.
	/// </summary>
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
			// Players are ordered by distance from the game's location of 51.5, -0.12. Near is
			// about 0.1 degree off and far is over a degree off, so near becomes PlayerName1 even
			// though far registered first.
			Assert.Equal ("Racer" + near, PlayerPrefs.GetString ("PlayerName1"));
			Assert.Equal ("Racer" + far, PlayerPrefs.GetString ("PlayerName2"));
			// no one scores below the new player's 0: the card opens on the last
			Assert.True (game.Shows ("Racer" + far));
			// With two cards, the arrow and arrow_flip buttons step between them; each wait checks
			// both the shown name and which of the two buttons is drawn.
			game.Tap ("arrow");
			game.Until (() => game.Shows ("Racer" + near) && game.Shows ("arrow_flip"));
			game.Tap ("arrow_flip");
			game.Until (() => game.Shows ("Racer" + far) && game.Shows ("arrow"));
			game.Tap ("arrow");
			game.Until (() => game.Shows ("Racer" + near) && game.Shows ("Race!"));
			game.Tap ("Race!");
			game.Until (() => game.Scene == "upgradesScene");
			// Choosing near's card saves its id and its score of 700 for the race that follows.
			Assert.Equal (int.Parse (near), PlayerPrefs.GetInt ("Op_id"));
			Assert.Equal (700, PlayerPrefs.GetInt ("Op_Score"));
		}
	}

	static void BackToCards (Play game)
	{
		game.Tap ("backIcon");
		game.Until (() => game.Scene == "homeScene");
		game.Do ("frames 60");
		game.Tap ("PLAY");
		game.Until (() => game.Scene == "challengeScene" && game.Shows ("Race!"));
	}

	[Fact]
	public void AloneOnTheServerTheCardSaysNoPlayersFoundWithoutRetryingAndARivalWhoJoinsIsShownNextTime ()
	{
		using (Play game = new Play ().Home ()) {
			game.Tap ("PLAY");
			game.Until (() => game.Shows ("No Players Found. Try Again Later."));
			// Exactly one successful getPlayers line means the empty answer was not fetched again.
			Assert.Single (EngineHost.log, l => l.Contains ("getPlayers--------> SUCCESS"));
			string rival = game.Get ("/register?ult=51.6&ulo=-0.1");
			// The rival joined after the first fetch, so seeing them on return shows that an empty
			// list is not kept.
			BackToCards (game);
			Assert.True (game.Shows ("Racer" + rival));
		}
	}

	[Fact]
	public void TheCardsOpenOnTheFirstPlayerBelowTheTopScoreOfTheLatestList ()
	{
		using (Play game = new Play ()) {
			string near = game.Get ("/register?ult=51.6&ulo=-0.1");
			string far = game.Get ("/register?ult=52.5&ulo=-1.9");
			game.Get ("/score?uid=" + near + "&score=700");
			game.Get ("/score?uid=" + far + "&score=100");
			game.Home ();
			// Own score of 500 is posted from outside, then getProfileInfo reloads the profile.
			// With near at 700 and far at 100, the cards open on far.
			game.Get ("/score?uid=" + PlayerPrefs.GetInt ("Id") + "&score=500");
			GameObject.FindGameObjectWithTag ("loadingObj").GetComponent<loadingScript> ().getProfileInfo ();
			game.Tap ("PLAY");
			game.Until (() => game.Shows ("Racer" + far));
			// Registered at the game's own location, nearest sorts first in a new list, and its
			// 100 is below 500. Seeing it therefore shows the list was fetched again.
			string nearest = game.Get ("/register?ult=51.5&ulo=-0.12");
			game.Get ("/score?uid=" + nearest + "&score=100");
			BackToCards (game);
			Assert.True (game.Shows ("Racer" + nearest));
		}
	}

	[Fact]
	public void AListOfMoreThanTenIsKeptForTenMinutesThenFetchedAgain ()
	{
		using (Play game = new Play ()) {
			for (int i = 0; i < 11; i++) game.Get ("/register?ult=51.6&ulo=-0.1");
			ToCards (game);
			BackToCards (game);
			Assert.Single (EngineHost.log, l => l.Contains ("getPlayers--------> SUCCESS"));
			// Backdating the stamp by 11 minutes, stored as DateTime.ToBinary text, puts it past
			// the ten-minute window. The next visit then fetches again and the count becomes two.
			PlayerPrefs.SetString ("lastNeighbourTime", DateTime.Now.AddMinutes (-11).ToBinary ().ToString ());
			BackToCards (game);
			Assert.Equal (2, EngineHost.log.FindAll (l => l.Contains ("getPlayers--------> SUCCESS")).Count);
		}
	}

	[Fact]
	public void NearbyPlayersReadTheSameUnderACommaLocale ()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// fr-FR writes decimals with a comma, so this checks that coordinate parsing and the
		// distance do not change with the current culture.
		CultureInfo.CurrentCulture = new CultureInfo ("fr-FR");
		try {
			using (Play game = new Play ()) {
				string rival = game.Get ("/register?ult=51.6&ulo=-0.1");
				ToCards (game);
				Assert.True (game.Shows ("Racer" + rival));
				Assert.Equal (51.6f, PlayerPrefs.GetFloat ("PlayerLatt1"));
				// 51.5, -0.12 is sent as such: the rival is about 11 km away
				Assert.InRange (PlayerPrefs.GetFloat ("PlayerDist1"), 10f, 12f);
			}
		} finally {
			// Restored in finally so that a failed assertion does not leave later tests running
			// under fr-FR.
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ThreeNetworkFailuresGoOfflineToTheGarage ()
	{
		using (Play game = new Play ()) {
			game.Home ();
			// With the server disposed, every request from the game fails; the test expects the
			// garage scene and isOffline set.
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
			// The rival posts a win of 900 against my 100 with 40 loot at stake, as a finished
			// challenge would.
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
			// Revenge carries the loss over as negative loot, -40, and keeps the rival's 900 as
			// the score to beat.
			Assert.Equal (-40, PlayerPrefs.GetInt ("Loot"));
			Assert.Equal (900, PlayerPrefs.GetInt ("Op_Score"));
		}
	}
}
