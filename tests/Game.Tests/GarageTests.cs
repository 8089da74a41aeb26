/*
 * Checks the garage screen. Garage seeds the gold, opens upgradesScene and taps its centre once,
 * and NextCar swipes to the next car. Each test then taps buttons by their labels, which are
 * mostly prices, and reads PlayerPrefs and the coin and gem totals from loadingScript.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
	static Play Garage (int gold)
	{
		Play game = new Play ().Home ();
		PlayerPrefs.SetInt ("TotalGold", gold);
		game.Do ("load upgradesScene", "frames 2", "tap 540 960", "frames 2");
		return game;
	}

	/// <summary>
	/// A right-to-left drag of 600 pixels; after it, the tests address car 1.
	/// </summary>
	static void NextCar (Play game) { game.Do ("press 900 300", "drag 300 300", "release", "frames 1"); }

	[Fact]
	public void BuyingACarAndAPowerUpLevelTakesTheCoins ()
	{
		using (Play game = Garage (10550)) {
			// Worked coins: 10550 - 150 = 10400 after the first power-up level. Paying 10000 for
			// car 1 leaves 400, and 400 for its next level leaves 0.
			game.Tap ("150");
			Assert.Equal (1, PlayerPrefs.GetInt ("Car0Upgrade1"));
			Assert.Equal (10400, loadingScript.getTotalGoldCoins ());
			NextCar (game);
			game.Tap ("10000");
			Assert.Equal (1, PlayerPrefs.GetInt ("CarPurchased1"));
			// each car's durations come from its own row: car 1's magnet starts at 12 s
			Assert.True (game.Shows ("Duration 12 sec "));
			game.Tap ("400");
			Assert.Equal (0, loadingScript.getTotalGoldCoins ());
			Assert.True (game.Shows ("Duration 14 sec "));
			game.Tap ("Race  1");
			game.Until (() => game.Scene == "ingameScene");
			// The race log confirms that the bought 14 s is the duration the race uses.
			Assert.Contains ("UPGRADES: Ingame magnet powerup time: 14 seconds", EngineHost.log);
		}
	}

	[Fact]
	public void NotEnoughFundsAndNotPurchasedMessages ()
	{
		using (Play game = Garage (100)) {
			NextCar (game);
			game.Tap ("10000");
			Assert.True (game.Shows ("Not enough funds to purchase this item."));
			// The refused purchase leaves the 100 coins untouched.
			Assert.Equal (100, loadingScript.getTotalGoldCoins ());
			game.Tap ("OK");
			game.Tap ("Race  1");
			Assert.True (game.Shows ("Car selected is not purchased."));
		}
	}

	[Fact]
	public void TheStoreAnswersUnpaid ()
	{
		using (Play game = Garage (0)) {
			game.Tap ("gemIcon");
			game.Tap ("10 Gems");
			Assert.True (game.Shows ("Purchase not completed"));
			// An unpaid store answer adds no gems, and Close turns the purchase screen status off.
			Assert.Equal (0, loadingScript.getTotalGems ());
			game.Tap ("Close");
			Assert.False (loadingScript.getPurchaseScreenStatus ());
		}
	}

	[Fact]
	public void WithNoFuelRaceOpensTheFuelPanelAndAnAdFillsOne ()
	{
		using (Play game = Garage (0)) {
			PlayerPrefs.SetInt ("Fuel", 0);
			game.Tap ("Race  1");
			Assert.True (game.Shows ("Fuel: 0/5"));
			Assert.Equal ("upgradesScene", game.Scene);
			game.Tap ("Watch ad for fuel");
			Assert.Equal (1, PlayerPrefs.GetInt ("Fuel"));
		}
	}

	[Fact]
	public void ATapOnTheCarWithoutASwipeKeepsTheSelectedCar ()
	{
		using (Play game = new Play ().Home ()) {
			PlayerPrefs.SetInt ("CarPurchased1", 1);
			PlayerPrefs.SetInt ("CarNum", 1);
			// Car 1 is owned and selected, then tapped at 540 300 with no drag; CarNum must still
			// be 1 once the race loads.
			game.Do ("load upgradesScene", "frames 2", "tap 540 960", "frames 2", "tap 540 300", "frames 2");
			game.Tap ("Race  1");
			game.Until (() => game.Scene == "ingameScene");
			Assert.Equal (1, PlayerPrefs.GetInt ("CarNum"));
		}
	}
}
