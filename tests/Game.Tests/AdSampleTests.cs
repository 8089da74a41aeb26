using Xunit;

public class AdSampleTests
{
	[Fact]
	public void OffersCountAnswersThroughTheMessageLabel ()
	{
		using (Play game = new Play ("RenmerioSample")) {
			game.Do ("tap Initialise", "frames 1");
			Assert.True (game.Shows ("OnInitialized"));
			game.Do ("tap Offers Count");
			Assert.True (game.Shows ("Waiting for offers count.."));
			game.Do ("frames 1");
			Assert.True (game.Shows ("Got 1 Offers"));
		}
	}
}
