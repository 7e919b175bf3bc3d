using UnityEngine;

/// <summary>
/// The Game scene's script: holds the car chosen in the menu and ends the round.
/// </summary>
public class Game : MonoBehaviour {

	public const string HighScoreKey = "HighScore";

	public static int CurrentCar;
	public static Game Instance;

	void Awake () {
		Game.Instance = this;
	}

	public void StopGame () {
		Application.LoadLevel ("Level_Select");
	}
}
