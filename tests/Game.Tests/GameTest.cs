// What the job tests share: a fresh engine with the example's GameMain scene and prefabs,
// PlayerPrefs empty in memory, and ways to tap, run and read the screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : System.IDisposable
{
	protected GameTest ()
	{
		Engine.Reset ();
		AppCCloud.pendingRewards.Clear ();
		GameMain.Register ();
	}

	// No script may have thrown during a test.
	public void Dispose () => Assert.False (Printed ("Exception in"), string.Join ("\n", Debug.lines));

	// Loads GameMain as a returning player, past the opening.
	protected static void Play (int seed = 1)
	{
		PlayerPrefs.SetInt ("OpeningShowFlg", 1);
		Random.seed = seed;
		Engine.LoadLevel ("GameMain");
	}

	protected static IEnumerable<GameObject> All ()
	{
		Stack<GameObject> open = new Stack<GameObject> (Engine.Roots ());
		while (open.Count > 0) {
			GameObject go = open.Pop ();
			yield return go;
			foreach (Transform child in go.transform) {
				open.Push (child.gameObject);
			}
		}
	}

	protected static GameObject Find (string name) => GameObject.Find (name);

	protected static GameObject[] Foods () => All ().Where (go => go.CompareTag ("Food") && go.activeInHierarchy).ToArray ();

	protected static GameObject[] Coins () => All ().Where (go => go.CompareTag ("Coin") && go.activeInHierarchy).ToArray ();

	protected static string Sprite (string name) => Find (name).GetComponent<UISprite> ().spriteName;

	protected static string Sprite (GameObject go) => go.GetComponent<UISprite> ().spriteName;

	protected static string Label (string name) => Find (name).GetComponent<UILabel> ().text;

	protected static void Tap (string name) => Engine.Tap (Find (name));

	protected static void Run (float seconds) => Engine.Run (seconds);

	protected static bool Printed (string text) => Debug.lines.Any (line => line.Contains (text));

	protected static int Count (string text) => Debug.lines.Count (line => line.Contains (text));

	protected static int Pref (string key) => PlayerPrefs.GetInt (key, 0);
}
