using UnityEngine;

/// <summary>
/// Game-wide settings the riders read, and the player's coins and name.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController Instance;
	public float BaseSpeed = 100;
	public float AirotAngle = 30;
	public float BaseAcc = 5;
	// Full steering input turns the wheel twice BaseSteer, so 30 degrees.
	public float BaseSteer = 15;
	public float BaseBreak = 10;
	public int Monete;
	public bool TimeTrial;
	public string PlayerName = "Pilota";
	
	void Awake () {
		Instance = this;
		Monete = PlayerPrefs.GetInt("Monete");
	}
}
