/*
 * Drives a car-selection menu: Start stores each car's slot position, plays only car 0's particles
 * and reads unlock flags from player prefs. SwitchCars then rotates the cars through those slots
 * and shows the unlock or start button for the front car. UnlockCar and HandlePurchaseComplete
 * save unlock flags, and StartGame passes the chosen index to Game through a static field before
 * loading the game scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelMenu : MonoBehaviour {

	public Material[] CarMaterials;
	public Material[] JetMaterials;
	public GameObject[] Cars;
	public GameObject UnlockCarButton;
	public GameObject LoadingText;
	public GameObject StartButton;
	public GameObject DoubleGunsImage;
	public Text HighScoreText;

	private bool[] unlockedCars;
	Vector3[] CarPositions;
	Vector3 initialCarRotation;
	/// <summary>
	/// currentCar only grows, and every lookup reduces it modulo Cars.Length, so with 3 cars a
	/// value of 4 selects car 1.
	/// </summary>
	int currentCar = 0;

	public static LevelMenu Instance;
	/// <summary>
	/// Static, so the chosen colour is kept when another scene loads.
	/// </summary>
	public static Color CarColor;

	void Awake() {
		LevelMenu.Instance = this;
	}

	void Start () {
		// Slot positions are captured once, in the cars' original order, so SwitchCars can hand
		// them out again; Cars must be non-empty because car 0 is read directly.
		CarPositions = new Vector3[Cars.Length];
		for (int i = 0; i < Cars.Length; i++) {
			CarPositions[i] = Cars[i].transform.localPosition;
		}
		initialCarRotation = Cars [0].transform.localEulerAngles;

		for (int i = 0; i < Cars.Length; i++) {
			if (i == 0) {
				Cars[i].GetComponentsInChildren<ParticleSystem>().ToList().ForEach(p => p.Play());
			} else {
				Cars[i].GetComponentsInChildren<ParticleSystem>().ToList().ForEach(p => p.Stop());
			}
		}

		unlockedCars = new bool[Cars.Length];
		for (int i = 0; i < Cars.Length; i++) {
			unlockedCars[i] = PlayerPrefsX.GetBool(Cars[i].name, false);
		}
		// Car 0 is always unlocked, whatever its stored flag says.
		unlockedCars [0] = true;

		UnlockCarButton.SetActive (false);
		HighScoreText.text = string.Format("High Score: {0}", PlayerPrefs.GetInt(Game.HighScoreKey, 0));
		DoubleGunsImage.SetActive (false);

		AdinCube.SetAndroidAppKey ("YOUR_ANDROID_APP_KEY");
		AdinCube.SetIOSAppKey ("YOUR_IOS_APP_KEY");
		AdinCube.Interstitial.Init ();
	}

	void ShowAd() {
		AdinCube.Interstitial.Show ();
	}

	public void SetCarColor(string color) {
		// The shared material assets are tinted, so every renderer using them changes at once; car
		// materials also get _ReflectColor, while jet materials get only their main colour.
		CarColor = HexToColor (color);
		foreach(Material mat in CarMaterials) {
			mat.color = CarColor;
			mat.SetColor ("_ReflectColor", CarColor);
		}

		foreach(Material mat in JetMaterials) {
			mat.color = CarColor;
		}
	}
	
	public void SwitchCars() {
		currentCar++;
		for (int i = 0; i < Cars.Length; i++) {
			// Car i moves to slot (i - currentCar) mod n, so the current car stands in slot 0. With 3
			// cars and currentCar 1, car 0 goes to slot 2, car 1 to slot 0 and car 2 to slot 1.
			int slot = ((i - currentCar) % Cars.Length + Cars.Length) % Cars.Length;
			Cars [i].transform.localPosition = CarPositions[slot];
			Cars[i].GetComponent<RotateGameObject>().enabled = slot == 0;
			// Rotation is reset so a car that spun at the front comes back at the same angle as
			// the rest.
			Cars[i].transform.localEulerAngles = initialCarRotation;

			if (slot == 0) {
				Cars[i].GetComponentsInChildren<ParticleSystem>().ToList().ForEach(p => p.Play());
			} else {
				Cars[i].GetComponentsInChildren<ParticleSystem>().ToList().ForEach(p => p.Stop());
			}
		}

		// The double-guns image shows for any car except car 0.
		DoubleGunsImage.SetActive ((currentCar % Cars.Length) > 0);
		UnlockCarButton.SetActive(!unlockedCars [currentCar % Cars.Length]);
		StartButton.SetActive (unlockedCars [currentCar % Cars.Length]);
	}

	public void UnlockCar() {
		unlockedCars [currentCar % Cars.Length] = true;
		// The flag is keyed by the car object's name, the same key Start reads.
		PlayerPrefsX.SetBool (Cars[currentCar % Cars.Length].name, true);
		PlayerPrefs.Save ();

		ShowAd();

		UnlockCarButton.SetActive (false);
		StartButton.SetActive (true);
	}

	public void UnlockAllCars() {
		Debug.Log ("UnlockAllCars");
		IAPStoreManager.HandlePurchase ("flying_car_unlock_all");
	}

	public void HandlePurchaseComplete() {
		Debug.Log ("HandlePurchaseComplete");
		// Only the stored flags change here; the in-memory unlockedCars array is left as it is.
		foreach (GameObject car in Cars) {
			PlayerPrefsX.SetBool (car.name, true);
		}
		PlayerPrefs.Save ();

		Application.LoadLevel("Level_Select");
	}

	public void StartGame() {
		// Game.CurrentCar is static, so the reduced index outlives this scene during the async
		// load.
		Game.CurrentCar = currentCar % Cars.Length;
		LoadingText.SetActive(true);
		SceneManager.LoadSceneAsync("Game");

		ShowAd ();
	}

	public void Share() {
		int highScore = PlayerPrefs.GetInt(Game.HighScoreKey, 0);
		string subject = "Flying Car Game";
		string body = "I'm the new Flying Car Game. Can you beat my high score " + highScore + "? Check it out:  Android: http://android.flyingcar.example http://ios.flyingcar.example";
		Prime31.EtceteraAndroid.shareWithNativeShareIntent (body, subject, subject, null);
	}

	public void PlayMiniGame() {
		Application.LoadLevel ("CarMiniGame");
	}

	// Color can be written "#FF0000" or without the hash "FF0000"
	private Color HexToColor(string hex) {
		// At least six hex digits must remain after trimming, or Substring throws, and non-hex
		// characters make byte.Parse throw. Each pair becomes one channel, so "#FF8000" gives red
		// 255, green 128, blue 0, with alpha fixed at 255.
		hex = hex.TrimStart('#');
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b, 255);
	}
}
