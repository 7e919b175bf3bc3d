// A replacement for the PlayerPrefsX helper: a bool is kept as a PlayerPrefs int, 1 for true.
using UnityEngine;

public class PlayerPrefsX {
	public static bool GetBool (string name, bool defaultValue) { return PlayerPrefs.GetInt (name, defaultValue ? 1 : 0) == 1; }
	public static void SetBool (string name, bool value) { PlayerPrefs.SetInt (name, value ? 1 : 0); }
}
