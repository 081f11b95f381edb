// Starts the game as Unity would: PlayerPrefs in playerprefs.txt in the current folder, the
// GameMain scene loaded, then typed lines as the player's input:
//   show              the screen: active objects as a tree, with sprite names and label texts
//   click NAME        taps the active object of that name
//   wait SECONDS      runs the game
//   key Escape|Home|Menu   holds a key for a frame
//   quit              quits (so does the end of input)
using System;
using System.Globalization;
using UnityEngine;

PlayerPrefs.path = "playerprefs.txt";
GameMain.Register ();
Engine.LoadLevel ("GameMain");

string line;
while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	string[] words = line.Trim ().Split (' ', 2);
	string argument = words.Length > 1 ? words [1].Trim () : "";
	switch (words [0]) {
	case "show":
		foreach (GameObject go in Engine.Roots ()) {
			Show (go, "");
		}
		break;
	case "click":
		GameObject target = GameObject.Find (argument);
		if (target) {
			Engine.Tap (target);
		} else {
			Console.WriteLine ("no active object " + argument);
		}
		break;
	case "wait" when float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
		Engine.Run (seconds);
		break;
	case "key" when Enum.TryParse (argument, out KeyCode key) && Enum.IsDefined (key):
		Engine.HoldKey (key);
		break;
	case "":
		break;
	default:
		Console.WriteLine ("commands: show, click NAME, wait SECONDS, key Escape|Home|Menu, quit");
		break;
	}
}
Engine.Quit ();

static void Show (GameObject go, string indent)
{
	if (!go.activeSelf) {
		return;
	}
	Vector3 at = go.transform.localPosition;
	UISprite sprite = go.GetComponent<UISprite> ();
	UILabel label = go.GetComponent<UILabel> ();
	Console.WriteLine (indent + go.name + (sprite && sprite.enabled ? " [" + sprite.spriteName + "]" : "") + (label ? " \"" + label.text + "\"" : "")
		+ string.Format (CultureInfo.InvariantCulture, " ({0:0}, {1:0})", at.x, at.y));
	foreach (Transform child in go.transform) {
		Show (child.gameObject, indent + "  ");
	}
}
