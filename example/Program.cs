/*
 * Builds the menu and game scenes, then runs a text loop: each line of standard input calls a
 * LevelMenu method by name, or waits a number of seconds. The screen's state is printed after each
 * line. Main registers the scene builders before the first Application.LoadLevel, and Status reads
 * the objects and statics those builders and LevelMenu set.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part: builds the scenes, presses the buttons read from standard input and prints what the screen shows.
/// </summary>
public static class Program {

	public static void Main () {
		RegisterScenes ();
		Application.LoadLevel ("Level_Select");
		Time.Run (0);
		Console.WriteLine (Status ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// A count of 2 keeps any spaces after the first word in the argument: "SetCarColor
			// #FF8000" gives the method name and one argument, and "StartGame" gives one word and
			// an empty argument array.
			string[] words = line.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
			try {
				// As Unity's Button calls the method that the scene names.
				if (words [0] != "wait") typeof (LevelMenu).GetMethod (words [0]).Invoke (LevelMenu.Instance, words [1..]);
				// A button is followed by Time.Run (0), as after loading. "wait 1.5" parses the
				// seconds with the current culture's number format.
				Time.Run (words [0] == "wait" ? float.Parse (words [1]) : 0);
			} catch (Exception thrown) {
				// MethodInfo.Invoke wraps what the called method throws in a
				// TargetInvocationException, so the inner exception is printed. Errors thrown
				// directly, such as an empty line indexing words [0] or an unknown name giving a
				// null method, have no inner exception and are printed as they are.
				Exception e = thrown.InnerException ?? thrown;
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
			Console.WriteLine (Status ());
		}
	}

	public static void RegisterScenes () {
		SceneManager.builders ["Level_Select"] = BuildLevelSelect;
		SceneManager.builders ["Game"] = BuildGame;
	}

	public static void BuildLevelSelect () {
		LevelMenu menu = new GameObject ("Menu").AddComponent<LevelMenu> ();
		menu.gameObject.AddComponent<IAPStoreManager> ();
		// The cars are placed 4 units apart, at x = 0, 4 and 8, and only RedCar starts with its
		// rotation enabled.
		menu.Cars = new [] { "RedCar", "BlueCar", "JetCar" }.Select ((name, i) => {
			GameObject car = new GameObject (name);
			car.transform.localPosition = new Vector3 { x = 4 * i };
			car.AddComponent<RotateGameObject> ().enabled = i == 0;
			car.AddComponent<ParticleSystem> ();
			return car;
		}).ToArray ();
		menu.CarMaterials = new [] { new Material () };
		menu.JetMaterials = new [] { new Material () };
		menu.UnlockCarButton = new GameObject ("UnlockCarButton");
		menu.UnlockCarButton.AddComponent<Outline> ();
		menu.UnlockCarButton.AddComponent<OutlineFadeInOut> ();
		menu.LoadingText = new GameObject ("LoadingText");
		menu.LoadingText.SetActive (false);
		menu.StartButton = new GameObject ("StartButton");
		menu.DoubleGunsImage = new GameObject ("DoubleGunsImage");
		menu.HighScoreText = new GameObject ("HighScoreText").AddComponent<Text> ();
	}

	public static void BuildGame () {
		GameObject game = new GameObject ("Game");
		game.AddComponent<Game> ();
		Text label = new GameObject ("TimerLabel").AddComponent<Text> ();
		label.text = "3:00";
		game.AddComponent<Timer> ().timerLabel = label;
	}

	static string Status () {
		LevelMenu menu = LevelMenu.Instance;
		switch (Application.loadedLevelName) {
		case "Level_Select":
			// "0.##" prints at most two decimals, so the 128 of an orange colour prints as 0.5.
			// First throws if no car has its rotation enabled.
			return string.Format ("{0} turns; unlock {1}, start {2}, double guns {3}; colour {4:0.##} {5:0.##} {6:0.##}; outline {7:0.##}; {8}",
				menu.Cars.First (car => car.GetComponent<RotateGameObject> ().enabled).name, Shown (menu.UnlockCarButton), Shown (menu.StartButton),
				Shown (menu.DoubleGunsImage), LevelMenu.CarColor.r, LevelMenu.CarColor.g, LevelMenu.CarColor.b, menu.UnlockCarButton.GetComponent<Outline> ().effectColor.a, menu.HighScoreText.text);
		case "Game":
			return "Game: timer " + Game.Instance.GetComponent<Timer> ().timerLabel.text;
		default:
			// Other scenes, such as CarMiniGame, print only their name.
			return Application.loadedLevelName;
		}
	}

	static string Shown (GameObject image) {
		return image.activeSelf ? "shown" : "hidden";
	}
}
