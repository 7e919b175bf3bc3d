/*
 * Drives LevelMenu and the Game scene the way Program does: it loads scenes, calls button methods,
 * advances Time.Run and raises store events. It then checks component state, saved PlayerPrefs and
 * the text captured from the console. The constructor resets the output, the prefs and the scene
 * builders before each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each job through the scenes that example/ builds; one class, so one test at a time.
/// </summary>
public class MenuTests {

	/// <summary>
	/// Collects everything written through Console after the constructor redirects it, including
	/// the log lines that the asserts search for.
	/// </summary>
	StringWriter output = new StringWriter ();

	public MenuTests () {
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Program.RegisterScenes ();
	}

	// Opens the menu: loads it and runs its first frame.
	static LevelMenu Load () {
		Application.LoadLevel ("Level_Select");
		Time.Run (0);
		return LevelMenu.Instance;
	}

	int Lines (string line) {
		// Counts only whole lines equal to the text, so "GoogleIAB.init" is not counted when it
		// appears inside a longer line.
		return output.ToString ().Split (Environment.NewLine).Count (l => l == line);
	}

	[Fact]
	public void MenuOpensWithSavedUnlocks () {
		PlayerPrefsX.SetBool ("RedCar", false);
		PlayerPrefsX.SetBool ("JetCar", true);
		PlayerPrefs.SetInt (Game.HighScoreKey, 42);
		LevelMenu menu = Load ();
		Assert.Equal (new [] { true, false, false }, menu.Cars.Select (car => car.GetComponent<ParticleSystem> ().isPlaying));
		Assert.Equal ("High Score: 42", menu.HighScoreText.text);
		foreach (bool unlocked in new [] { false, true, true }) {
			menu.SwitchCars ();
			Assert.Equal (unlocked, menu.StartButton.activeSelf);
		}
	}

	[Fact]
	public void SwitchCarsPutsCurrentCarInFront () {
		LevelMenu menu = Load ();
		Vector3[] slots = menu.Cars.Select (car => car.transform.localPosition).ToArray ();
		for (int current = 1; current <= 3; current++) {
			menu.SwitchCars ();
			for (int i = 0; i < 3; i++) {
				GameObject car = menu.Cars [i];
				// The +3 keeps the dividend non-negative, because C#'s % keeps its sign. With
				// current 1, car 1 moves into car 0's slot at x = 0, and car 0 moves to the last
				// slot.
				Assert.Equal (slots [(i - current + 3) % 3], car.transform.localPosition);
				Assert.Equal (i == current % 3, car.GetComponent<RotateGameObject> ().enabled);
				Assert.Equal (i == current % 3, car.GetComponent<ParticleSystem> ().isPlaying);
			}
			// After three switches the first car is current again, and both the unlock button and
			// the double-guns image are hidden.
			Assert.Equal (current < 3, menu.UnlockCarButton.activeSelf);
			Assert.Equal (current < 3, menu.DoubleGunsImage.activeSelf);
		}
	}

	[Fact]
	public void SetCarColorWithOrWithoutHash () {
		LevelMenu menu = Load ();
		menu.SetCarColor ("00FF00");
		menu.SetCarColor ("#FF8000");
		Color orange = new Color32 (255, 128, 0, 255);
		Assert.Equal (orange, LevelMenu.CarColor);
		Assert.Equal (orange, menu.CarMaterials [0].color);
		Assert.Equal (orange, menu.CarMaterials [0].GetColor ("_ReflectColor"));
		Assert.Equal (orange, menu.JetMaterials [0].color);
		// Four hex digits are rejected with ArgumentOutOfRangeException rather than being read as
		// a shorter colour.
		Assert.Throws<ArgumentOutOfRangeException> (() => menu.SetCarColor ("#FF80"));
	}

	[Fact]
	public void UnlockCarIsSaved () {
		LevelMenu menu = Load ();
		menu.SwitchCars ();
		menu.UnlockCar ();
		Assert.True (PlayerPrefsX.GetBool (menu.Cars [1].name, false));
		Assert.True (menu.Cars [1].GetComponent<RotateGameObject> ().enabled);
		Assert.Contains ("interstitial ad shown", output.ToString ());
		Assert.True (menu.StartButton.activeSelf);
		// Loading again rebuilds the scene from PlayerPrefs, so the unlock must come from saved
		// data.
		menu = Load ();
		menu.SwitchCars ();
		Assert.True (menu.StartButton.activeSelf);
	}

	[Fact]
	public void UnlockAllCarsOncePaid () {
		LevelMenu menu = Load ();
		menu.UnlockAllCars ();
		Assert.Contains ("purchaseFailedEvent", output.ToString ());
		Assert.Contains ("HandlePurchaseComplete", output.ToString ());
		PlayerPrefs.DeleteAll ();
		menu = Load ();
		// After the prefs are cleared, only the success event unlocks every car. The purchase is
		// consumed, and the menu is loaded anew, so Instance differs.
		GoogleIABManager.purchaseSucceededEvent (new GooglePurchase { productId = "flying_car_unlock_all" });
		Assert.Contains ("consumed flying_car_unlock_all", output.ToString ());
		Assert.All (menu.Cars, car => Assert.True (PlayerPrefsX.GetBool (car.name, false)));
		Assert.NotSame (menu, LevelMenu.Instance);
	}

	[Fact]
	public void StoreIsSetUpAndHeardOnce () {
		// Clears the private static flag so this test sees the first setup, whatever earlier tests
		// left.
		typeof (IAPStoreManager).GetField ("initiated", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		Load ();
		Load ();
		// Two loads produce one init line, and one success event reaches the handler once, not
		// once per load.
		Assert.Equal (1, Lines ("GoogleIAB.init"));
		GoogleIABManager.purchaseSucceededEvent (new GooglePurchase { productId = "flying_car_unlock_all" });
		Assert.Equal (1, Lines ("HandlePurchaseComplete"));
	}

	[Fact]
	public void StartGameWithCurrentCar () {
		LevelMenu menu = Load ();
		menu.SwitchCars ();
		menu.StartGame ();
		Assert.Equal (1, Game.CurrentCar);
		Assert.True (menu.LoadingText.activeSelf);
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.Contains ("interstitial ad shown", output.ToString ());
	}

	[Fact]
	public void ShareTellsHighScore () {
		PlayerPrefs.SetInt (Game.HighScoreKey, 7);
		Load ().Share ();
		Assert.Contains ("high score 7?", output.ToString ());
	}

	[Fact]
	public void PlayMiniGame () {
		Load ().PlayMiniGame ();
		Assert.Equal ("CarMiniGame", Application.loadedLevelName);
	}

	[Fact]
	public void TimerStopsGameAtZero () {
		Application.LoadLevel ("Game");
		// Time.Run calls add up: 1, 55, 179 and then 180 seconds in all. The game is still running
		// at 179 seconds and has returned to the menu at 180, with the label last set to "0:01".
		Text label = Game.Instance.GetComponent<Timer> ().timerLabel;
		Time.Run (1);
		Assert.Equal ("2:59", label.text);
		Time.Run (54);
		Assert.Equal ("2:05", label.text);
		Time.Run (124);
		Assert.Equal ("Game", Application.loadedLevelName);
		Time.Run (1);
		Assert.Equal ("0:01", label.text);
		Assert.Equal ("Level_Select", Application.loadedLevelName);
	}

	[Fact]
	public void OutlineFadesInAndOut () {
		Application.LoadLevel ("Level_Select");
		OutlineFadeInOut fade = LevelMenu.Instance.UnlockCarButton.GetComponent<OutlineFadeInOut> ();
		// The alpha rises to 1 over the first second, then falls to 0 and rises again, repeating
		// every two seconds.
		Time.Run (0.5f);
		Assert.Same (fade.GetComponent<Outline> (), fade.FadeOutline);
		Assert.Equal (0.5f, fade.FadeOutline.effectColor.a);
		Time.Run (0.5f);
		Assert.Equal (1, fade.FadeOutline.effectColor.a);
		Time.Run (1);
		Assert.Equal (0, fade.FadeOutline.effectColor.a);
		Time.Run (1);
		Assert.Equal (1, fade.FadeOutline.effectColor.a);
	}
}
