/*
 * Drives the main menu through typed commands and checks what it shows and stores. The health
 * notice hides after two seconds, also on return from a paused race. Play clicks and asks for an
 * ad unless sound is off. Quit and settings swap panels. The sound and music toggles flip the
 * stored status, the button sprites and the music source, which keep their stored state after a
 * reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session {

	[Fact]
	public void HealthAdvisoryHidesAfterTwoSecondsAlsoAfterAPausedScene () {
		// 1.9 s is 95 frames of 0.02 s and the extra 0.1 s is five more, so the notice is expected
		// to hide at exactly 2 s of game time.
		Do ("wait 1.9");
		Assert.True (Shown ("healthadvisory"));
		Do ("wait 0.1");
		Assert.False (Shown ("healthadvisory"));
		// The pause sets time scale to 0 before the menu is reached; the notice still hiding after
		// 2 s means game time is expected to run again in the menu.
		Do ("load Level1", "click pause", "click home", "click mainsure");
		Assert.True (Shown ("healthadvisory"));
		Do ("wait 2");
		Assert.False (Shown ("healthadvisory"));
	}

	[Fact]
	public void MenuOpensWithPanelsHiddenVolumeOnAndTheRaceFlagCleared () {
		Assert.False (Shown ("Qpanal") || Shown ("Settingcanvas"));
		Do ("load Level1", "click pause", "click next");
		Assert.True (RaceManager.fromGamePlay);
		Do ("load Mainmenu");
		Assert.Equal (1, AudioListener.volume);
		Assert.False (RaceManager.fromGamePlay);
	}

	[Fact]
	public void PlayAsksForAnAdClicksUnlessSoundIsOffAndOpensLevelSelection () {
		var said = Do ("click Play");
		Assert.Contains ("CallStatic showAdInGame(noshow)", said);
		Assert.Contains ("sound: btnsound", said);
		Assert.Equal ("levelselection", Application.loadedLevelName);
		Do ("load Mainmenu", "click SoundChange");
		Assert.DoesNotContain ("sound:", Do ("click Play"));
		Do ("load Mainmenu");
		// With no stored sound status the click sound is expected to play, as when the status is
		// ON.
		PlayerPrefs.stored.Remove ("SoundStatus");
		Assert.Contains ("sound: btnsound", Do ("click Play"));
	}

	[Fact]
	public void QuitAsksQuitNoReturnsAndQuitYesQuits () {
		Do ("click Quit");
		Assert.True (Shown ("Qpanal"));
		Assert.False (Shown ("title") || Shown ("menu"));
		Do ("click QuitNo");
		Assert.False (Shown ("Qpanal"));
		Assert.True (Shown ("title") && Shown ("menu"));
		Do ("click QuitYes");
		Assert.True (Host.quit);
	}

	[Fact]
	public void SettingsOpenAndReturn () {
		Do ("click setting");
		Assert.True (Shown ("Settingcanvas"));
		Assert.False (Shown ("menu"));
		Do ("click back_setting");
		Assert.False (Shown ("Settingcanvas"));
		Assert.True (Shown ("menu"));
	}

	[Fact]
	public void SoundAndMusicToggleTheStoredStatusButtonsAndMusic () {
		Assert.Equal ("ON", PlayerPrefs.GetString ("MusicStatus"));
		Assert.Equal ("ON", PlayerPrefs.GetString ("SoundStatus"));
		Do ("click MusicChange", "click SoundChange");
		Assert.Equal ("OFF", PlayerPrefs.GetString ("MusicStatus"));
		Assert.Equal ("OFF", PlayerPrefs.GetString ("SoundStatus"));
		Assert.Equal ("MusicOff", Sprite ("musicButton"));
		Assert.Equal ("SoundOff", Sprite ("soundButton"));
		Assert.False (Music ().enabled);
		Do ("load Mainmenu");
		Assert.False (Music ().enabled);
		Do ("click MusicChange", "click SoundChange");
		Assert.Equal ("MusicOn", Sprite ("musicButton"));
		Assert.Equal ("SoundOn", Sprite ("soundButton"));
		Assert.True (Music ().enabled);
	}

	static string Sprite (string button) {
		return GameObject.Find (button).GetComponent<Image> ().sprite.name;
	}

	static AudioSource Music () {
		return GameObject.Find ("music").GetComponent<AudioSource> ();
	}
}
