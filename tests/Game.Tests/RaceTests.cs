/*
 * Drives races frame by frame. Started launches a game, sets the platform, reaches home, runs any
 * extra home commands, enters the race and waits for the start. Tests then steer with keys, taps
 * and tilt, or place ramps and traffic directly. Tagged and Traffic look scene objects up by tag
 * on every use, and assertions read playerCarScript getters, PlayerPrefs, EngineHost.log and
 * profiles fetched from the server. godMode is switched on where a test needs the run to outlast
 * hits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Looks the object up anew on every call, so it returns the one in whichever scene is loaded
	/// now.
	/// </summary>
	static GameObject Tagged (string tag) { return GameObject.FindGameObjectWithTag (tag); }
	static obstacleCarsModScript Traffic { get { return Tagged ("obstaclecarMod").GetComponent<obstacleCarsModScript> (); } }

	/// <summary>
	/// The platform is set after the constructor because Launch sets Android itself, and before
	/// Home so the game starts on the chosen platform.
	/// </summary>
	static Play Started (bool online = true, RuntimePlatform platform = RuntimePlatform.Android, params string[] atHome)
	{
		Play game = new Play (online);
		EngineHost.platform = platform;
		game.Home ();
		game.Do (atHome);
		game.Race ();
		game.Racing (() => Play.Car.getStartGameStatus ());
		return game;
	}

	/// <summary>
	/// Game over comes first; the second wait covers the frames until the panel draws its NEXT
	/// button.
	/// </summary>
	static void ToGameOverPanel (Play game)
	{
		game.Racing (() => Play.Car.getGameOverStatus ());
		game.Racing (() => game.Shows ("NEXT"));
	}

	[Fact]
	public void TheRaceChargesFuelAndKeysSteerAndHoldingBoostsOnTheDesktop ()
	{
		using (Play game = Started (platform: RuntimePlatform.WindowsEditor)) {
			// Starting the race has left Fuel at 4.
			Assert.Equal (4, PlayerPrefs.GetInt ("Fuel"));
			float x = Play.Car.getPlayerCarPos ().x;
			// Holding D for 20 frames must move the car more than 0.5 to the right. A held press
			// low on the screen must then raise total speed, and it is released at the end.
			game.Do ("key down D", "frames 20", "key up D");
			Assert.True (Play.Car.getPlayerCarPos ().x > x + 0.5f);
			float speed = Play.Car.getPlayerCarTotalSpeed ();
			game.Do ("press 540 1200", "frames 40");
			Assert.True (Play.Car.getPlayerCarTotalSpeed () > speed);
			game.Do ("release");
		}
	}

	[Fact]
	public void TiltSteersOnTheDevice ()
	{
		using (Play game = Started ()) {
			float x = Play.Car.getPlayerCarPos ().x;
			game.Do ("tilt -0.5 0 -1", "frames 20");
			Assert.True (Play.Car.getPlayerCarPos ().x < x - 0.5f);
		}
	}

	[Fact]
	public void CrashesEndInTheGameOverPanelAndNextPostsTheScore ()
	{
		using (Play game = Started ()) {
			// Waits until a traffic car sits in lane x 0 thirty units ahead, then races on until
			// game over.
			game.Racing (() => Traffic.checkIfCarIsPresentAtPos (new Vector3 (0, 0, Play.Car.getPlayerCarPos ().z + 30)));
			ToGameOverPanel (game);
			int score = PlayerPrefs.GetInt ("Score");
			Assert.True (score > 0);
			game.Tap ("NEXT");
			game.Until (() => game.Scene == "gameOverScene");
			// The score saved in PlayerPrefs must match top_score in the profile the server
			// returns, which shows that NEXT posted it.
			Assert.Contains ("\"top_score\":\"" + score + "\"", game.Get ("/profile?uid=" + PlayerPrefs.GetInt ("Id")));
		}
	}

	[Fact]
	public void OfflineNextGoesHome ()
	{
		using (Play game = Started (online: false)) {
			ToGameOverPanel (game);
			game.Tap ("NEXT");
			// Offline, NEXT goes home instead of to gameOverScene.
			game.Until (() => game.Scene == "homeScene");
		}
	}

	[Fact]
	public void RepairForGoldPutsTheCarBackInTheRace ()
	{
		using (Play game = Started ()) {
			game.Racing (() => game.Shows ("Repair for 100"));
			// Gold is set once the offer shows; a repair at 100 leaves 500 - 100 = 400.
			PlayerPrefs.SetInt ("TotalGold", 500);
			game.Tap ("Repair for 100");
			Assert.Equal (400, loadingScript.getTotalGoldCoins ());
			game.Racing (() => !Play.Car.getGameOverStatus ());
		}
	}

	[Fact]
	public void WithoutGoldTheRepairSaysNotEnoughFundsAndTheInAppRespawnIsUnpaid ()
	{
		using (Play game = Started ()) {
			game.Racing (() => game.Shows ("Repair for 100"));
			PlayerPrefs.SetInt ("TotalGold", 0);
			game.Tap ("Repair for 100");
			Assert.True (game.Shows ("Not enough funds to purchase this item."));
			game.Tap ("OK");
			game.Tap ("Respawn now");
			// Respawn now goes unpaid, so the run stays over.
			Assert.True (Play.Car.getGameOverStatus ());
			// the panel has slid in: its goal buttons are in place
			game.Do ("frames 120");
			game.Tap ("Watch ad to respawn");
			game.Racing (() => !Play.Car.getGameOverStatus ());
			// The ad respawn counts as one retry.
			Assert.Equal (1, PlayerPrefs.GetInt ("Retries"));
		}
	}

	[Fact]
	public void SkippingTheLastGoalsForGoldCompletesTheLevelOnceWithItsRewardAndTheGoldStaysSpent ()
	{
		using (Play game = new Play (online: false).Home ()) {
			// At 500 per skip, 1100 pays for two. The loop tries at most three taps and stops as
			// soon as Mission Completed shows.
			PlayerPrefs.SetInt ("TotalGold", 1100);
			game.Race ();
			ToGameOverPanel (game);
			for (int i = 0; i < 3 && !game.Shows ("Mission Completed!"); i++) game.Tap ("500");
			game.Until (() => game.Shows ("Mission Completed!"), 600);
			game.Until (() => EngineHost.log.Contains ("Reward XP: 25  -->  userxp was 0"), 600);
			// 600 more frames let the completion finish. The level must then be 2, one gem must be
			// given, and the XP reward must be logged only once.
			game.Do ("frames 600");
			Assert.Equal (2, PlayerPrefs.GetInt ("PlayerLevelNum"));
			Assert.Equal (1, loadingScript.getTotalGems ());
			Assert.Single (EngineHost.log, l => l.StartsWith ("Reward XP"));
			int gold = loadingScript.getTotalGoldCoins ();
			game.Racing (() => game.Shows ("NEXT"));
			game.Tap ("NEXT");
			game.Until (() => game.Scene == "homeScene");
			// Passing NEXT must neither refund nor charge the gold spent on skips.
			Assert.Equal (gold, loadingScript.getTotalGoldCoins ());
		}
	}

	[Fact]
	public void CompletingTheLastLevelKeepsItAsTheLevel ()
	{
		using (Play game = new Play (online: false).Home ()) {
			// a returning player's save on the last level, with two of its three goals done
			PlayerPrefs.SetInt ("achvFirstTime", 1);
			PlayerPrefs.SetInt ("PlayerLevelNum", 12);
			PlayerPrefs.SetInt ("achv33", 1);
			PlayerPrefs.SetInt ("achv34", 1);
			PlayerPrefs.SetInt ("TotalGold", 5000);
			game.Race ();
			ToGameOverPanel (game);
			// With two goals already done and 5000 gold, one 500 skip completes the level.
			game.Tap ("500");
			game.Until (() => game.Shows ("Mission Completed!"), 600);
			Assert.Equal (12, PlayerPrefs.GetInt ("PlayerLevelNum"));
			game.Do ("frames 600");
			// Checked again after 600 frames so that a late step of the completion cannot raise
			// the level to 13.
			Assert.Equal (12, PlayerPrefs.GetInt ("PlayerLevelNum"));
		}
	}

	[Fact]
	public void TheThirdHitEndsTheRun ()
	{
		using (Play game = Started ()) {
			Play.Car.triggerHealthBarDecrease ();
			Play.Car.triggerHealthBarDecrease ();
			Assert.False (Play.Car.getGameOverStatus ());
			Play.Car.triggerHealthBarDecrease ();
			// Two hits leave the run going; the third sets game over.
			Assert.True (Play.Car.getGameOverStatus ());
		}
	}

	[Fact]
	public void WinningAChallengeRaceTakesTheOpponentsLoot ()
	{
		using (Play game = new Play ()) {
			string rival = game.Get ("/register?ult=51.6&ulo=-0.1");
			game.Get ("/updateProfile?uid=" + rival + "&level=1&xp=60");
			game.Home ();
			PlayerPrefs.SetInt ("Op_id", int.Parse (rival));
			PlayerPrefs.SetInt ("Loot", 40);
			// Op_Score 1 is below any positive score, so this run wins, and Loot 40 is the stake.
			PlayerPrefs.SetInt ("Op_Score", 1);
			game.Race ();
			ToGameOverPanel (game);
			game.Tap ("NEXT");
			game.Until (() => game.Scene == "gameOverScene");
			// Worked: my xp rises to 40, the rival's falls to 60 - 40 = 20, and Op_id resets to -1
			// after the result.
			game.Until (() => loadingScript.profile_challenges_won == 1 && loadingScript.profile_user_xp == 40);
			Assert.Contains ("\"xp\":\"20\"", game.Get ("/profile?uid=" + rival));
			Assert.Equal (-1, PlayerPrefs.GetInt ("Op_id"));
		}
	}

	[Fact]
	public void CollectingCoinsUnlocksTheFirstGoalDuringTheRace ()
	{
		// achIcon is tapped on the home screen before the race starts.
		using (Play game = Started (atHome: "tap achIcon")) {
			game.Racing (() => game.Shows ("Achievement Unlocked!"));
			Assert.True (game.Shows ("Collect 10 gold coins in a race"));
			Assert.Equal (1, PlayerPrefs.GetInt ("achv0"));
			Assert.Contains (EngineHost.log, l => l.StartsWith ("Play Games: achievement unlocked"));
		}
	}

	[Fact]
	public void ABossRoundIsFoughtToItsFirstHit ()
	{
		using (Play game = Started ()) {
			bosscarScript boss = game.BossRound ();
			Assert.True (Traffic.getBossCarInProgress ());
			Assert.Equal ("bossAudio", Tagged ("gamemusic").GetComponent<AudioSource> ().clip.name);
			// Steers at the boss until its health drops below 100; 60 frames later the boss round
			// must still be on.
			game.Chase (boss, () => boss.getBossHealth () < 100);
			game.Do ("frames 60");
			Assert.True (Traffic.getBossCarInProgress ());
		}
	}

	[Fact]
	public void LeavingTheAppPausesAndResumeAndHomeWithTheConfirm ()
	{
		using (Play game = Started ()) {
			ingameHud hud = Tagged ("ingamehud").GetComponent<ingameHud> ();
			// The host's pause then resume, as when leaving and returning to the app, must leave
			// the race paused, so the car's z holds still for 30 frames.
			game.Do ("pause", "resume");
			Assert.True (hud.getPauseGameStatus ());
			float z = Play.Car.getPlayerCarPos ().z;
			game.Do ("frames 30");
			Assert.Equal (z, Play.Car.getPlayerCarPos ().z);
			game.Tap ("playButtonStyle");
			Assert.False (hud.getPauseGameStatus ());
			game.Tap ("pauseButtonStyle");
			game.Tap ("Home");
			// Home asks first: No keeps the race paused, and Yes goes home.
			Assert.True (game.Shows ("Quit the race?"));
			game.Tap ("No");
			Assert.True (hud.getPauseGameStatus ());
			game.Tap ("Home");
			game.Tap ("Yes");
			game.Until (() => game.Scene == "homeScene");
		}
	}

	[Fact]
	public void ACarTheBossDropsIsFoundInItsLaneAndChangesLane ()
	{
		using (Play game = Started ()) {
			float z = Play.Car.getPlayerCarPos ().z + 60;
			Traffic.setCarAtPos (new Vector3 (2f, 0f, z), 0, 0f, 0.5f, 0.5f, 200f);
			// The car is found from a point 7 up and 3 ahead of where it was placed, but not in
			// lane x -2.
			Assert.True (Traffic.checkIfCarIsPresentAtPos (new Vector3 (2f, 7f, z + 3)));
			Assert.False (Traffic.checkIfCarIsPresentAtPos (new Vector3 (-2f, 0f, z)));
			// within 25 units of the player it moves to lane 0 (x = 0)
			game.Racing (() => Traffic.checkIfCarIsPresentAtPos (new Vector3 (0f, 0f, Play.Car.getPlayerCarPos ().z + 5)) || Play.Car.getGameOverStatus (), 1200);
			// Racing is capped at 1200 frames and ends early on game over, which must not have
			// happened.
			Assert.False (Play.Car.getGameOverStatus ());
		}
	}

	static void CarAhead (GameObject ai, float x)
	{
		// Places a traffic car in lane x, 12 units ahead of the AI car's current z.
		Traffic.setCarAtPos (new Vector3 (x, 0f, ai.transform.position.z + 12), -10, 0f, 1f, 1f, 0f);
	}

	[Fact]
	public void TheAiCarKeepsItsLaneUntilTheStartThenSwervesFromTrafficWithoutLeavingTheRoad ()
	{
		using (Play game = new Play ().Home ()) {
			game.Race ();
			GameObject ai = GameObject.Find ("carModel");
			game.Do ("frames 60");
			CarAhead (ai, -2f);
			game.Do ("frames 20");
			// Before the start, the AI car holds its lane at x -2 even with traffic ahead.
			Assert.Equal (-2f, ai.transform.position.x);
			game.Racing (() => Play.Car.getStartGameStatus ());
			CarAhead (ai, -2f);
			// After the start, it must leave lane -2 within 60 frames.
			game.Racing (() => ai.transform.position.x > -1.5f, 60);
			// the centre lane blocked too: it goes on to the right lane and stops there
			for (int i = 0; i < 20; i++) {
				CarAhead (ai, -2f);
				CarAhead (ai, 0f);
				game.Do ("frames 10");
				// Every 10 frames both the left and centre lanes are blocked again; the AI car
				// must never pass x 2.5 and must end beyond 2.
				Assert.True (ai.transform.position.x < 2.5f);
			}
			Assert.True (ai.transform.position.x > 2f);
		}
	}

	[Fact]
	public void RampHitsReportTheirEdgeAndSideWithALaterRampOutAndASideHitHurtsAgainAfterItsPause ()
	{
		using (Play game = Started ()) {
			// godMode keeps the run alive through the ramp hits.
			Play.Car.godMode = true;
			tracklayoutScript track = Tagged ("tracklayout").GetComponent<tracklayoutScript> ();
			Vector3 car = Play.Car.getPlayerCarPos ();
			track.triggerRampAtPos (new Vector3 (car.x + 0.5f, 0, car.z + 30));
			track.triggerRampAtPos (new Vector3 (0, 0, car.z + 1000));
			// The first ramp, 0.5 right of the car and 30 ahead, must report edge 0; the ramp
			// placed 1000 ahead is the later ramp out.
			game.Racing (() => track.getRampHitStatus (), 300);
			Assert.Equal (0, track.getRampHitEdge ());
			for (int i = 0; i < 2; i++) {
				game.Do ("frames 400");
				// the car comes up beside a ramp, past its jump
				car = Play.Car.getPlayerCarPos ();
				track.triggerRampAtPos (new Vector3 (car.x + 0.5f, 0, car.z + 7));
				track.triggerRampAtPos (new Vector3 (0, 0, car.z + 1000));
				int hits = EngineHost.log.Count (l => l.StartsWith ("Health: side ramp hit"));
				// Each round must add exactly one side ramp line to the log. The second round, 400
				// frames later, shows that a side hit hurts again after its pause.
				game.Racing (() => track.getSideRampHitStatus () == 1, 300);
				Assert.Equal (hits + 1, EngineHost.log.Count (l => l.StartsWith ("Health: side ramp hit")));
			}
		}
	}

	[Fact]
	public void ACarGrazedAndThenHitScoresNoNearMissWhenItComesBackInTraffic ()
	{
		using (Play game = Started ()) {
			Play.Car.godMode = true;
			float z = Play.Car.getPlayerCarPos ().z + 20;
			// A car is placed at x 1.2, 20 units ahead, and the player drives up to it before the
			// tilts.
			Traffic.setCarAtPos (new Vector3 (1.2f, 0f, z), -10, 0f, 0f, 0f, 0f);
			game.Racing (() => Play.Car.getPlayerCarPos ().z > z - 1, 600);
			// grazed, then hit
			game.Do ("tilt 0.5 0 -1", "frames 6", "tilt -0.5 0 -1", "frames 6", "tilt 0 0 -1");
			// the hit car is freed and placed again by a later pattern, in another lane
			game.Racing (() => Play.Car.getPlayerCarPos ().z > z + 200);
			// Near misses must stay at 0 even after the grazed car comes back.
			Assert.Equal (0, Play.Car.getNearMissCount ());
		}
	}

	[Fact]
	public void TheFifthCoinPatternCrossesTheRoadAheadOfTheCar ()
	{
		using (Play game = Started ()) {
			Play.Car.godMode = true;
			game.Racing (() => Traffic.getGoldCoinPattern () == 5);
			// its twenty coins start 65 units ahead, past the pattern's cars
			float z = Play.Car.getPlayerCarPos ().z + 60;
			GameObject[] coins = EngineHost.AllObjects ().Where (o => o.name == "goldCoin" && o.activeInHierarchy && o.transform.position.z > z).ToArray ();
			// Exactly twenty active coins lie beyond 60 ahead, each with x between -2.5 and 2.5.
			Assert.Equal (20, coins.Length);
			Assert.All (coins, c => Assert.InRange (c.transform.position.x, -2.5f, 2.5f));
		}
	}

	[Fact]
	public void TheFrenzyLightBlinksNearTheEndThenSitsAtTheCar ()
	{
		using (Play game = Started ()) {
			Play.Car.godMode = true;
			Light light = Tagged ("gameparticlefx").GetComponent<gameFXScript> ().blueLightFX;
			// it blinks from 90 percent of the frenzy
			game.Racing (() => Play.Car.getFrenzyModeStatus () && Play.Car.getFrenzyPercentile () > 90 && light.transform.position == Vector3.zero);
			// From 97 percent, for up to 15 frames while frenzy lasts, the light's z must equal
			// the car's z - 1.5 to one decimal.
			game.Racing (() => Play.Car.getFrenzyPercentile () >= 97);
			for (int i = 0; i < 15 && Play.Car.getFrenzyModeStatus (); i++) {
				game.Do ("frames 1");
				Assert.Equal (Play.Car.getPlayerCarPos ().z - 1.5f, light.transform.position.z, 1);
			}
		}
	}

	[Fact]
	public void QuittingAChallengeRaceTakesTheLootAtStakeFromTheXP ()
	{
		using (Play game = new Play ()) {
			string rival = game.Get ("/register?ult=51.6&ulo=-0.1");
			game.Home ();
			game.Get ("/updateProfile?uid=" + PlayerPrefs.GetInt ("Id") + "&level=1&xp=60");
			GameObject.FindGameObjectWithTag ("loadingObj").GetComponent<loadingScript> ().getProfileInfo ();
			// Own xp is set to 60 from outside and reloaded; waiting for it makes the later 40 a
			// clear 60 - 20.
			game.Until (() => loadingScript.profile_user_xp == 60);
			PlayerPrefs.SetInt ("Op_id", int.Parse (rival));
			PlayerPrefs.SetInt ("Loot", 20);
			// Loot 20 is the stake, and Op_Score 100000 is a score this run does not reach before
			// it quits.
			PlayerPrefs.SetInt ("Op_Score", 100000);
			game.Race ();
			game.Racing (() => Play.Car.getStartGameStatus ());
			game.Do ("tap pauseButtonStyle", "tap Home", "tap Yes");
			game.Until (() => game.Scene == "homeScene");
			// Quitting through pause, Home and Yes costs the 20 loot: 60 - 20 = 40.
			Assert.Equal (40, loadingScript.profile_user_xp);
		}
	}

	[Fact]
	public void ASaveBeyondTheLastLevelShowsTheLastLevelsGoals ()
	{
		using (Play game = new Play (online: false).Home ()) {
			// a save from before the level cap
			PlayerPrefs.SetInt ("achvFirstTime", 1);
			// With a save at level 13, the panel must show the goal text asserted below.
			PlayerPrefs.SetInt ("PlayerLevelNum", 13);
			game.Race ();
			ToGameOverPanel (game);
			Assert.True (game.Shows ("Go frenzy 4 times in a race"));
		}
	}
}
