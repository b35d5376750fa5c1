/*
 * Drives the pre-race screen. Start fills the title, best lap and player name labels, and the
 * buttons pick free-ride or race mode before loading the scene that matches Livello.
 */
using UnityEngine;

public class StartRaceManager : MonoBehaviour {
	public int Livello;
	public UILabel Titolo;
	public UILabel Tempo;
	public UILabel Nome;
	public string PistaName = "PistaNome";

	// Use this for initialization
	void Start () {

		Settatitolo ();
	
	}
	
	private void Settatitolo () {
		// A Livello outside 1 to 8 leaves the title label unchanged.
		if(Livello == 1) {
			Titolo.text = "Parco Verde - Race 01";
		}else if(Livello == 2) {
			Titolo.text = "Parco Verde - Race 02";
		}else if(Livello == 3) {
			Titolo.text = "La Fabbrica - Race 01";
		}else if(Livello == 4) {
			Titolo.text = "La Fabbrica - Race 02";
		}else if(Livello == 5) {
			Titolo.text = "Bagno Adriano - Race 01";
		}else if(Livello == 6) {
			Titolo.text = "Bagno Adriano - Race 02";
		}else if(Livello == 7) {
			Titolo.text = "Parcheggio n.22 - Race 01";
		}else if(Livello == 8) {
			Titolo.text = "Parcheggio n.22 - Race 02";
		}
		// The best lap is stored per track name; a stored 0 means no record and is shown as 36000
		// through SaveManager's formatter.
		int bestTime = PlayerPrefs.GetInt("MigliorGiro" + PistaName);
		if(bestTime == 0 ) {
			bestTime = 36000;
		}
		Tempo.text = SaveManager.Instance.FormattaTempo(bestTime);
		Nome.text = GameController.Instance.PlayerName;
	}
	
public void Menu() {
	Application.LoadLevel("MainMenu");
}
	
	public void FreeRide() {
		// FreeRide and StartRace differ only in this TimeTrial flag before the same scene load.
		GameController.Instance.TimeTrial = true;
		StartGara();
	}
	
	//play button
	public void StartRace() {
		GameController.Instance.TimeTrial = false;
		StartGara();
	}
	
public void StartGara() {
	// Levels 1 to 8 load the scenes pista01 to pista08, and any other value loads nothing.
	if(Livello == 1) {
		Application.LoadLevel("pista01");
	}else if(Livello == 2) {
		Application.LoadLevel("pista02");
	}else if(Livello == 3) {
		Application.LoadLevel("pista03");
	}else if(Livello == 4) {
		Application.LoadLevel("pista04");
	}else if(Livello == 5) {
		Application.LoadLevel("pista05");
	}else if(Livello == 6) {
		Application.LoadLevel("pista06");
	}else if(Livello == 7) {
		Application.LoadLevel("pista07");
	}else if(Livello == 8) {
		Application.LoadLevel("pista08");
	}
}

}
