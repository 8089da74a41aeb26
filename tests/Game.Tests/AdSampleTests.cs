/*
 * Runs the sample scene through the Play helper, taps its buttons by label and checks the text
 * each answer shows, including the null message when nothing was fetched first.
 */
using Xunit;

public class AdSampleTests
{
	[Fact]
	public void OffersCountAnswersThroughTheMessageLabel ()
	{
		using (Play game = new Play ().Start ("RenmerioSample")) {
			game.Do ("tap Initialise");
			Assert.True (game.Shows ("OnInitialized"));
			game.Do ("tap Offers Count");
			Assert.True (game.Shows ("Got 1 Offers"));
		}
	}

	[Fact]
	public void ShowingASponsoredByObjectBeforeOneWasFetchedSaysItIsNull ()
	{
		using (Play game = new Play ().Start ("RenmerioSample")) {
			game.Do ("tap Show SponsoredBy Object");
			Assert.True (game.Shows ("SponsoredBy Object is null"));
			game.Do ("tap Get SponsoredBy Object", "tap Show SponsoredBy Object");
			Assert.True (game.Shows ("OnClosePopup"));
		}
	}
}
