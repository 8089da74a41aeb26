using UnityEngine;
using Xunit;

public class MusicTests
{
	// The inspector's god mode: no hit ends the run while the music's turn runs its course.
	static AudioSource RaceInGodMode (Play game)
	{
		game.Race ();
		game.Racing (() => Play.Car.getStartGameStatus ());
		Play.Car.godMode = true;
		return GameObject.FindGameObjectWithTag ("gamemusic").GetComponent<AudioSource> ();
	}

	// Left alone, the car drives up the yellow lane into frenzy; steered off it, the build-up fails.
	[Theory]
	[InlineData (0f)]
	[InlineData (-0.5f)]
	public void TheRaceTrackPlaysAgainOnceTheFrenzyBuildUpIsOver (float tilt)
	{
		using (Play game = new Play ().Home ()) {
			AudioSource music = RaceInGodMode (game);
			string race = music.clip.name;
			game.Racing (() => Play.Car.buildUpFrenzyStatus);
			Assert.Equal ("frenzyBuildUpaudio", music.clip.name);
			EngineHost.Tilt (tilt, 0, -1);
			game.Racing (() => Play.Car.normalPhaseStatus);
			Assert.Equal (race, music.clip.name);
			Assert.True (music.isPlaying);
		}
	}

	[Fact]
	public void TheRaceTrackPlaysAgainOnceTheBossIsBeaten ()
	{
		using (Play game = new Play ().Home ()) {
			AudioSource music = RaceInGodMode (game);
			string race = music.clip.name;
			bosscarScript boss = game.BossRound ();
			Assert.Equal ("bossAudio", music.clip.name);
			game.Chase (boss, () => boss.getBossHealth () <= 0);
			Assert.Equal (race, music.clip.name);
			Assert.True (music.isPlaying);
		}
	}
}
