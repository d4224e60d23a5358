/*
 * Loads race scenes built by the example host and plays them through commands and the Session
 * helpers. It checks the lap and position texts, the timed images, the checkpoint order, the start
 * blocker, the race end by place and level, the pause and leave dialogs, respawn and the camera
 * swap. The layout is two laps of four checkpoints, three opponents, and spawn points beside
 * checkpoints 1 to 3.
 */
using UnityEngine;
using Xunit;

public class RaceTests : Session {

	[Fact]
	public void RaceStartsWithLapTextsAndShowsTheFinishImageOnTime () {
		Do ("load Level1");
		Assert.Equal ("1", Text ("currentLapText"));
		Assert.Equal ("/2", Text ("totalLapText"));
		// Three opponents and the player make four cars, hence 4/4 before anyone moves.
		Assert.Equal ("4/4", Text ("positionText"));
		// 29.9 s is 1495 frames and the next 0.1 s is five more. The finish image is expected at
		// 30 s on Level1 and 150 s on Level5, and the lap image within 15 s in Practice.
		Do ("wait 29.9");
		Assert.False (Shown ("finishimg") || Shown ("lapeimage"));
		Do ("wait 0.1");
		Assert.True (Shown ("finishimg"));
		Do ("load Level5", "wait 149.9");
		Assert.False (Shown ("finishimg"));
		Do ("wait 0.1");
		Assert.True (Shown ("finishimg"));
		Do ("load Practice", "wait 15");
		Assert.True (Shown ("lapeimage"));
	}

	[Fact]
	public void ObjectiveOkClosesThePanelAndReleasesTheOpponents () {
		Do ("load Level1");
		Assert.Equal (RigidbodyConstraints.FreezeAll, GameObject.Find ("Opponent1").GetComponent<Rigidbody> ().constraints);
		Do ("click okbtn");
		Assert.False (Shown ("objectvePnl"));
		foreach (var car in new[] { "Opponent1", "Opponent2", "Opponent3" }) {
			Assert.Equal (RigidbodyConstraints.None, GameObject.Find (car).GetComponent<Rigidbody> ().constraints);
		}
	}

	[Fact]
	public void PlayerLapsCountUpToTheTotalAndTheLastPassEndsTheRace () {
		Do ("load Level1");
		Lap ("Player");
		Assert.Equal ("2", Text ("currentLapText"));
		Assert.False (Shown ("finalcube"));
		// After the first lap, finalcube is expected within 2 s and finishimg only between 2 and 5
		// s later, both in game seconds.
		Do ("wait 2");
		Assert.True (Shown ("finalcube"));
		Assert.False (Shown ("finishimg"));
		Do ("wait 3");
		Assert.True (Shown ("finishimg"));
		Assert.False (Shown ("levelclearpanel"));
		Lap ("Player");
		Assert.Equal ("2", Text ("currentLapText"));
		Assert.True (Shown ("levelclearpanel"));
	}

	[Fact]
	public void WrongWayImageShowsOnALowerCheckpointUntilTheNextInOrder () {
		// Checkpoint 1 after 2 is a step back and shows the image; entering 2 again, the next one
		// in order, hides it.
		Do ("load Level1", "enter Player 1", "enter Player 2", "enter Player 1");
		Assert.True (Shown ("WrongDirectionImage"));
		Do ("enter Player 2");
		Assert.False (Shown ("WrongDirectionImage"));
	}

	[Fact]
	public void StartBlockerTurnsSolidIsReArmedAtTheStartAndRemovedAtTheEnd () {
		Do ("load Level1");
		// The blocker starts as an active trigger, so the player passes. It then stops opponents
		// until the player reaches checkpoint 1, and it is gone after checkpoint 4.
		Assert.DoesNotContain ("blocked", Do ("enter Player startcollider"));
		Assert.Contains ("Opponent1 is blocked at startcollider", Do ("enter Opponent1 startcollider"));
		Do ("enter Player 1");
		Assert.DoesNotContain ("blocked", Do ("enter Opponent1 startcollider"));
		Do ("enter Player 2", "enter Player 3", "enter Player 4");
		Assert.False (Shown ("startcollider"));
	}

	[Fact]
	public void OpponentStopsAfterItsLastLap () {
		Do ("load Level1");
		Assert.DoesNotContain ("brakes", Lap ("Opponent1"));
		Assert.Contains ("Opponent1 brakes", Lap ("Opponent1"));
		var controller = GameObject.Find ("Opponent1").GetComponent<RCCCarControllerV2> ();
		Assert.Equal (0, controller.maxspeed);
		Assert.Equal (1, controller.brakeInput);
		Assert.False (controller.engineRunning);
	}

	[Fact]
	public void PositionFollowsThePlayersPlace () {
		Do ("load Level3", "enter Player 1");
		Assert.Equal ("1/4", Text ("positionText"));
		Do ("enter Opponent1 1", "enter Opponent1 2");
		Assert.Equal ("2/4", Text ("positionText"));
		// Both cars end at checkpoint 4, the player reaching it first, so the player is expected
		// to be first again.
		Do ("enter Player 2", "enter Player 3", "enter Opponent1 3", "enter Player 4", "enter Opponent1 4");
		Assert.Equal ("1/4", Text ("positionText"));
	}

	[Fact]
	public void RaceEndClearsOrFailsByPlaceAndLevel () {
		Do ("load Level3");
		Lap ("Player");
		Lap ("Player");
		Assert.True (Shown ("levelclearpanel"));
		Assert.False (Shown ("GameplayCanvas"));
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (0, Time.timeScale);
		// Winning Level3 stores 3 as LevelCleared and 4 as completed; a later Level1 win sets
		// LevelCleared to 1 and leaves completed at 4.
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelCleared"));
		Assert.Equal (4, PlayerPrefs.GetInt ("completed"));
		Do ("load Level1");
		Lap ("Player");
		Lap ("Player");
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCleared"));
		Assert.Equal (4, PlayerPrefs.GetInt ("completed"));
		Do ("load Level3");
		// All three opponents finish their second lap before the player's second, so the player
		// ends fourth.
		foreach (var car in new[] { "Opponent1", "Opponent2", "Opponent3", "Player", "Opponent1", "Opponent2", "Opponent3", "Player" }) {
			Lap (car);
		}
		Assert.True (Shown ("levelfailedpanel"));
		Assert.False (Shown ("levelclearpanel"));
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesAndResumeRuns () {
		Do ("load Level1", "click pause");
		Assert.True (Shown ("levelpaused"));
		Assert.False (Shown ("GameplayCanvas"));
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (0, Time.timeScale);
		Do ("click resume");
		Assert.False (Shown ("levelpaused"));
		Assert.True (Shown ("GameplayCanvas"));
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LeavingAsksThenLoadsTheChosenScene () {
		Do ("load Level2", "click home");
		Assert.True (Shown ("mainsurepanel"));
		Do ("click mainno", "click restart");
		Assert.False (Shown ("mainsurepanel"));
		Assert.True (Shown ("restartsurepanel"));
		Do ("click restartno");
		Assert.False (Shown ("restartsurepanel"));
		Do ("enter Player 1", "click restart", "click restartsure");
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.Equal ("4/4", Text ("positionText"));
		Do ("click pause", "click home", "click mainsure");
		Assert.Equal ("Mainmenu", Application.loadedLevelName);
		Assert.Equal (1, AudioListener.volume);
		Do ("load Level2", "click next");
		Assert.Equal ("levelselection", Application.loadedLevelName);
		Assert.True (RaceManager.fromGamePlay);
		Do ("load Level2", "click home1");
		Assert.Equal ("levelselection", Application.loadedLevelName);
		Do ("load Level1");
		Lap ("Player");
		Lap ("Player");
		Do ("click NextBtn");
		Assert.Equal ("Mainmenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RespawnPutsTheCarAboveTheNearestSpawnPoint () {
		Do ("load Level1", "click Respawn");
		Assert.True (Shown ("possurepanel"));
		Do ("click closepanel");
		Assert.False (Shown ("possurepanel"));
		Do ("enter Player 3", "click Respawn", "click sure");
		Assert.False (Shown ("possurepanel"));
		// Checkpoint 3 is at (200, 0, 0) and its nearest spawn point, spawnpoint3, is at (200, 0,
		// 5) facing 180; the car is expected one unit above it. From checkpoint 1 the nearest is
		// spawnpoint1, facing 0.
		Assert.Contains ("player car at (200.00, 1.00, 5.00), rotation (0.00, 180.00, 0.00)", Do ("show"));
		Do ("enter Player 1", "click sure");
		Assert.Contains ("player car at (0.00, 1.00, 5.00), rotation (0.00, 0.00, 0.00)", Do ("show"));
		// With spawnpoint2 as the only choice, the car is expected there even though it is 100
		// units away.
		GameObject.Find ("respawn").GetComponent<Playerrespawn> ().spawnPoints = new[] { GameObject.Find ("spawnpoint2").transform };
		Assert.Contains ("player car at (100.00, 1.00, 5.00), rotation (0.00, 90.00, 0.00)", Do ("click sure", "show"));
	}

	[Fact]
	public void CameraButtonSwapsTheTwoCameras () {
		Do ("load Level1");
		Assert.True (Shown ("cam1") && !Shown ("cam2"));
		Do ("click camra_tabdeel");
		Assert.True (Shown ("cam2") && !Shown ("cam1"));
		Do ("click camra_tabdeel");
		Assert.True (Shown ("cam1") && !Shown ("cam2"));
	}
}
