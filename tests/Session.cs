using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with its standard output captured.
/// </summary>
public abstract class Session {

	protected readonly StringWriter output = new StringWriter ();

	protected Session () {
		UIData.s_jo = null;
		Console.SetOut (output);
		UnityPlayer.Boot ();
	}

	/// <summary>Types the lines; returns what they printed.</summary>
	protected string Do (params string[] lines) {
		output.GetStringBuilder ().Clear ();
		foreach (var line in lines) {
			UnityPlayer.Do (line);
		}
		return output.ToString ();
	}

	protected string Lap (string car) {
		return Do ("enter " + car + " 1", "enter " + car + " 2", "enter " + car + " 3", "enter " + car + " 4");
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	protected static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}
}
