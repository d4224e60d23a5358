// Does the Unity player's part, which is not here: keeps the build list, builds each scene's
// objects with the game's scripts as the scene file would hold them (blank placeholders for art
// and sounds), runs the frames and takes typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class UnityPlayer {

	const string Usage = "usage: load SCENE | click BUTTON | enter CAR TRIGGER | wait SECONDS | show";
	/// <summary>
	/// Click name to handler for the loaded scene; Build clears it on every load, so a button name
	/// from another scene falls through to the usage.
	/// </summary>
	static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action> ();

	/// <summary>
	/// Reads until input ends or a quit sets Host.quit; the flag is checked before each read.
	/// </summary>
	static void Main () {
		Boot ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	/// <summary>
	/// Reset comes first, so a second Boot in the same process starts with no objects or prefs,
	/// time 0 and full volume. LoadLevel(0) only marks Mainmenu as pending; Frame(0) then builds it
	/// and runs Awake and Start without moving game time.
	/// </summary>
	public static void Boot () {
		Host.Reset ();
		// Array position is the build index, so index 0 is Mainmenu.
		Host.scenes = "Mainmenu levelselection Level1 Level2 Level3 Level4 Level5 Level6 Level7 Level8 Practice".Split (' ');
		Host.build = Build;
		Application.LoadLevel (0);
		Host.Frame (0);
	}

	/// <summary>
	/// An accepted command is followed by a zero-length frame, so a load happens and new scripts
	/// get Awake and Start before the next line. A bad command prints the usage with the current
	/// button names and runs no frame.
	/// </summary>
	public static void Do (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		float seconds;
		if (verb == "load" && words.Length == 2) {
			Application.LoadLevel (words[1]);
		} else if (verb == "click" && words.Length == 2 && buttons.ContainsKey (words[1])) {
			buttons[words[1]] ();
		} else if (verb == "enter" && words.Length == 3 && Enter (GameObject.Find (words[1]), Trigger (words[2]))) {
		} else if (verb == "wait" && words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			// Run splits the time into 0.02 s frames, so wait 2 runs 100 of them.
			Host.Run (seconds);
		} else if (verb == "show" && words.Length == 1) {
			Show ();
		} else {
			Console.WriteLine (Usage + " (buttons here: " + string.Join (" ", buttons.Keys) + ")");
			return;
		}
		Host.Frame (0);
	}

	/// <summary>
	/// Unlike GameObject.Find this also sees inactive objects, so Enter can report a car as blocked
	/// at an inactive trigger.
	/// </summary>
	static Collider Trigger (string name) {
		return Host.objects.FirstOrDefault (o => o.name == name)?.GetComponent<Collider> ();
	}

	// As physics would: only an active trigger is entered; the car then stands at it.
	static bool Enter (GameObject car, Collider trigger) {
		if (car == null || trigger == null) {
			return false;
		}
		// A solid collider blocks too; true is still returned, because the command was understood.
		if (!trigger.gameObject.activeSelf || !trigger.isTrigger) {
			Console.WriteLine (car.name + " is blocked at " + trigger.name);
		} else {
			car.transform.position = trigger.transform.position;
			car.SendMessage ("OnTriggerEnter", trigger);
		}
		return true;
	}

	static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume);
		foreach (var o in Host.objects.Where (o => o.activeSelf)) {
			var text = o.GetComponent<Text> ();
			var image = o.GetComponent<Image> ();
			Console.WriteLine ("  " + o.name + (text != null ? ": " + text.text : image != null ? ": " + image.sprite.name : ""));
		}
		var car = GameObject.FindWithTag ("Player");
		if (car != null) {
			Console.WriteLine ("player car at " + car.transform.position + ", rotation " + car.transform.eulerAngles);
		}
		Console.WriteLine ("prefs: " + string.Join (", ", PlayerPrefs.stored.Select (p => p.Key + "=" + p.Value)));
	}

	/// <summary>
	/// Host calls this on each load after the old objects are destroyed. levelselection gets no
	/// objects, and every other name, Level1 to Level8 and Practice alike, gets the same race.
	/// </summary>
	static void Build (string scene) {
		buttons.Clear ();
		if (scene == "Mainmenu") {
			Menu ();
		} else if (scene != "levelselection") {
			Race ();
		}
	}

	static GameObject Make (string name, bool active = true, string tag = "Untagged") {
		var o = new GameObject (name) { tag = tag };
		// Setting the flag after construction leaves an inactive object in Host.objects, where
		// Find and the frame loop skip it.
		o.SetActive (active);
		return o;
	}

	static Button MakeButton (string name) {
		var o = Make (name);
		o.AddComponent<Image> ();
		return o.AddComponent<Button> ();
	}

	static Text MakeText (string name) {
		return Make (name).AddComponent<Text> ();
	}

	/// <summary>
	/// Each name is both the click command and a parameterless void method of target;
	/// CreateDelegate throws if there is no such method.
	/// </summary>
	static void Bind (object target, params string[] names) {
		foreach (var name in names) {
			buttons[name] = (Action)Delegate.CreateDelegate (typeof (Action), target, name);
		}
	}

	/// <summary>
	/// Fields are filled right after AddComponent, before the next frame's Awake and Start, as a
	/// scene file would have them.
	/// </summary>
	static void Menu () {
		Make ("UIData").AddComponent<UIData> ();
		Make ("healthadvisory").AddComponent<zhonggao> ();
		var menu = Make ("menucontroller").AddComponent<MenuController> ();
		menu.gameObject.AddComponent<AudioSource> ();
		menu.btnsound = new AudioClip { name = "btnsound" };
		menu.Qpanal = Make ("Qpanal");
		menu.Settingcanvas = Make ("Settingcanvas");
		menu.menu = Make ("menu");
		menu.title = Make ("title");
		menu.buyBtn = Make ("buyBtn");
		var settings = menu.Settingcanvas.AddComponent<audio> ();
		settings.soundButton = MakeButton ("soundButton");
		settings.musicButton = MakeButton ("musicButton");
		settings.SoundOn = new Sprite { name = "SoundOn" };
		settings.SoundOff = new Sprite { name = "SoundOff" };
		settings.MusicOn = new Sprite { name = "MusicOn" };
		settings.MusicOff = new Sprite { name = "MusicOff" };
		settings.MusicAudio = Make ("music").AddComponent<AudioSource> ();
		settings.MusicAudio.gameObject.AddComponent<MusicController> ();
		Bind (menu, "Play", "Quit", "QuitYes", "QuitNo", "setting", "back_setting", "buy");
		Bind (settings, "MusicChange", "SoundChange");
	}

	static void Race () {
		var race = Make ("RaceManager").AddComponent<RaceManager> ();
		race.positionText = MakeText ("positionText");
		race.currentLapText = MakeText ("currentLapText");
		race.totalLapText = MakeText ("totalLapText");
		race.GameplayCanvas = Make ("GameplayCanvas");
		race.objectvePnl = Make ("objectvePnl");
		race.levelclearpanel = Make ("levelclearpanel", false);
		race.levelfailedpanel = Make ("levelfailedpanel", false);
		race.levelpaused = Make ("levelpaused", false);
		race.finishimg = Make ("finishimg", false);
		race.mainsurepanel = Make ("mainsurepanel", false);
		race.restartsurepanel = Make ("restartsurepanel", false);
		race.boostPickups = new GameObject[0];
		race.totalLaps = 2;
		race.totalCheckPoints = 4;

		var player = Make ("Player", true, "Player").AddComponent<PlayerScript> ();
		player.transform.position = new Vector3 (0, 0, -20);
		player.WrongDirectionImage = Make ("WrongDirectionImage", false);
		player.finalcube = Make ("finalcube");
		player.lapeimage = Make ("lapeimage", false);

		race.opponentVehicles = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			var car = race.opponentVehicles[i] = Make ("Opponent" + (i + 1));
			car.AddComponent<OpponentScript> ();
			car.AddComponent<RCCCarControllerV2> ();
			// Opponents start frozen; RaceTests expect okbtn to set this back to None.
			car.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		}

		// Checkpoints "1" to "4" along the track, the start blocker just before "1".
		string[] tags = { "startingpoint", "CheckPoint", "CheckPoint", "endingpoint", "CheckPoint" };
		// i 0 to 3 give names 1 to 4 at x 0, 100, 200 and 300, tagged startingpoint, CheckPoint,
		// CheckPoint and endingpoint; i 4 gives startcollider at x -10, tagged CheckPoint.
		for (int i = 0; i < 5; i++) {
			var trigger = Make (i < 4 ? (i + 1).ToString () : "startcollider", true, tags[i]);
			trigger.transform.position = new Vector3 (i < 4 ? 100 * i : -10, 0, 0);
			trigger.AddComponent<BoxCollider> ().isTrigger = true;
		}

		var respawn = Make ("respawn").AddComponent<Playerrespawn> ();
		respawn.possurepanel = Make ("possurepanel", false);
		respawn.spawnPoints = new Transform[3];
		// Spawn point i + 1 stands at x 100·i, z 5, facing 90·i degrees about y, which puts it 5
		// units from checkpoint i + 1.
		for (int i = 0; i < 3; i++) {
			respawn.spawnPoints[i] = Make ("spawnpoint" + (i + 1)).transform;
			respawn.spawnPoints[i].position = new Vector3 (100 * i, 0, 5);
			respawn.spawnPoints[i].eulerAngles = new Vector3 (0, 90 * i, 0);
		}

		var cameras = Make ("cameras").AddComponent<camhandler> ();
		cameras.cam1 = Make ("cam1");
		cameras.cam2 = Make ("cam2");

		Bind (race, "okbtn", "pause", "resume", "home", "mainsure", "restart", "restartsure", "next", "NextBtn", "home1");
		// These handlers need a panel argument, so they are lambdas rather than bound by name.
		buttons["mainno"] = () => race.closepanel (race.mainsurepanel);
		buttons["restartno"] = () => race.closepanel (race.restartsurepanel);
		Bind (respawn, "Respawn", "sure", "closepanel");
		Bind (cameras, "camra_tabdeel");
	}
}
