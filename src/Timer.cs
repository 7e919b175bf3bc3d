using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	// Reference to the Text component
	public Text timerLabel;
	
	// Seconds
	public int secondsLeft = 180;

	public void Start () {
		// First tick comes after one second, then one every second.
		InvokeRepeating ("UpdateTimer", 1, 1);
	}
	
	// This repeating method calculates the
	// time displayed on the Text component
	void UpdateTimer () {
		secondsLeft -= 1;
		// At zero the game ends before the label updates, so "0:00" is never shown.
		if (secondsLeft <= 0) {
			GameOver();
			return;
		}

		int seconds = secondsLeft % 60;
		
		// Whole minutes
		int minutes =  secondsLeft / 60;
		
		// 125 seconds shows as "2:05".
		string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
		
		// Finally, update the Text component
		timerLabel.text = niceTime;
	}

	private void GameOver() {
		this.CancelInvoke ("UpdateTimer");
		Game.Instance.StopGame ();
	}
}
