/*
 * Checks the menu scene from Scenes.BuildMenu, stepping EngineLoop by hand. It covers the labels
 * filled in at Start, the scenes the buttons load, track locks, the video offer and the turning
 * sky. The constructor clears PlayerPrefs because that store is static and EngineLoop.Reset leaves
 * it alone, and xUnit builds a new instance for each test.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine loop is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
	public MenuTests() {
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void TrackMenuShowsTheTrackAndItsButtonsLoadScenes() {
		// 4523 hundredths give 4523 / 6000 = 0 minutes, 4523 / 100 % 60 = 45 seconds and 4523 %
		// 100 = 23, so 00:45.23. The key matches the PistaName "Pista03" that BuildMenu sets.
		PlayerPrefs.SetInt("MigliorGiro" + "Pista03", 4523);
		Scenes.Menu m = Scenes.BuildMenu(3);
		// One step runs each behaviour's Start; Awake already ran during the build.
		EngineLoop.Step();
		Assert.Equal("La Fabbrica - Race 01", m.Manager.Titolo.text);
		Assert.Equal("00:45.23", m.Manager.Tempo.text);
		Assert.Equal(GameController.Instance.PlayerName, m.Manager.Nome.text);
		m.Manager.FreeRide();
		Assert.True(GameController.Instance.TimeTrial);
		m.Manager.StartRace();
		Assert.False(GameController.Instance.TimeTrial);
		Assert.Equal("pista03", Application.loadedLevelName);
		m.Manager.Menu();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LivelloOutsideOneToEightSetsNoTitleAndNoBestLapShowsSixMinutes() {
		Scenes.Menu m = Scenes.BuildMenu(9);
		EngineLoop.Step();
		Assert.Null(m.Manager.Titolo.text);
		// FormattaTempo gives 06:00.00 for 36000, not for the 0 that a missing key reads.
		Assert.Equal("06:00.00", m.Manager.Tempo.text);
		m.Manager.StartRace();
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void TrackCheckSaysLockedAfterAnUnlockedTrack() {
		PlayerPrefs.SetInt("track0", 1);
		Scenes.Menu m = Scenes.BuildMenu(1);
		EngineLoop.Step();
		m.Tracks.TrackCheck(0);
		Assert.False(m.Tracks.locked);
		m.Tracks.TrackCheck(1);
		Assert.True(m.Tracks.locked);
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0 }, m.Tracks.Pista);
	}

	[Fact]
	public void OfferShownWhenAdReadyAndWatchedVideoPaysCoins() {
		// Set before BuildMenu because GameController reads Monete in Awake.
		PlayerPrefs.SetInt("Monete", 100);
		Scenes.Menu m = Scenes.BuildMenu(1);
		Assert.False(m.Ads.TastoOfferta.activeSelf);
		// 0.1 s is five steps of 0.02 s.
		EngineLoop.Run(0.1f);
		Assert.True(m.Ads.TastoOfferta.activeSelf);
		m.Ads.TestVideoAd();
		int coins = GameController.Instance.Monete - 100;
		Assert.InRange(coins, 20, 199);
		Assert.Equal(GameController.Instance.Monete, PlayerPrefs.GetInt("Monete"));
		Assert.Equal("Win : " + coins + " Coins", EtceteraAndroid.lastToast);
		Assert.False(m.Ads.TastoOfferta.activeSelf);
	}

	[Fact]
	public void VideoNotWatchedToTheEndPaysNothing() {
		Scenes.Menu m = Scenes.BuildMenu(1);
		EngineLoop.Run(0.1f);
		// The next BuildMenu's Reset restores Finished.
		Advertisement.result = ShowResult.Skipped;
		m.Ads.TestVideoAd();
		Assert.Equal(0, GameController.Instance.Monete);
		Assert.Equal(0, PlayerPrefs.GetInt("Monete"));
	}

	[Fact]
	public void SkyTurnsSpeedDegreesASecondAboutY() {
		Scenes.Menu m = Scenes.BuildMenu(1);
		EngineLoop.Run(3);
		// 2 degrees a second over 150 steps of 0.02 s gives 6, compared to two decimals.
		Assert.Equal(6, m.Sky.eulerAngles.y, 2);
	}
}
