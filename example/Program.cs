// The start: does the engine's part for the menu of the track given (1-8), presses its buttons as a
// user would, then builds and runs the race scene the menu loads. Usage: Example <track> [freeride]
using System;
using System.Linq;
using UnityEngine;

int livello = args.Length > 0 ? int.Parse(args[0]) : 1;
bool freeRide = args.Contains("freeride");

// What earlier sessions of the game saved: four tracks unlocked, some coins, a best lap on track 1.
for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("track" + i, 1);
PlayerPrefs.SetInt("Monete", 150);
PlayerPrefs.SetInt("MigliorGiro" + "Pista01", 4523);

Scenes.Menu menu = Scenes.BuildMenu(livello);
EngineLoop.Run(2);
Console.WriteLine($"Titolo: {menu.Manager.Titolo.text}\nMiglior giro: {menu.Manager.Tempo.text}\nPilota: {menu.Manager.Nome.text}");
if (livello >= 1 && livello <= 8) {
	menu.Tracks.TrackCheck(livello - 1);
	Console.WriteLine("Bloccata: " + menu.Tracks.locked);
}
Console.WriteLine($"Offerta video visibile: {menu.Ads.TastoOfferta.activeSelf}, monete: {GameController.Instance.Monete}");
if (menu.Ads.TastoOfferta.activeSelf) menu.Ads.TestVideoAd();
Console.WriteLine($"Monete dopo il video: {GameController.Instance.Monete}");
Console.WriteLine($"Cielo: {menu.Sky.eulerAngles.y:F1} gradi");
if (freeRide) menu.Manager.FreeRide(); else menu.Manager.StartRace();
Console.WriteLine($"Livello caricato: {Application.loadedLevelName ?? "nessuno"}, TimeTrial: {GameController.Instance.TimeTrial}");
if (Application.loadedLevelName == null) return;

PlayerPrefs.SetInt("UpgLV0", 1);
PlayerPrefs.SetInt("UpgLV1", 2);
PlayerPrefs.SetInt("UpgLV2", 1);
Scenes.Race race = Scenes.BuildRace();
// The player's input: throttle, a little steering at 8 s, a skid and the brake at 40 s.
for (int step = 1; step <= 4500; step++) {
	float t = step * Time.deltaTime;
	if (step == 2000) race.PlayerSound.Sgommata();
	race.Ride(t > 8 && t < 10 ? 0.05f : 0, t < 40, t >= 40);
	if (step % 500 > 0) continue;
	Console.WriteLine($"t={Time.time:F0}s");
	foreach (AIController ai in race.Riders)
		Console.WriteLine($"  {ai.Stat.Nome}: {ai.Motor.Speed:F0} km/h, giri {ai.Stat.laps}, waypoint {ai.Stat.Data.curWaypoint}, clip {Scenes.Clip(ai.Anim.MyA)}");
	Console.WriteLine($"  Vetrina: {race.Demo.Motor.Speed:F0} km/h, waypoint {race.Demo.Stat.Data.curWaypoint}, piega {race.Demo.MyG.localEulerAngles.z:F0}");
	Console.WriteLine($"  Giocatore: {race.Player.Speed:F0} km/h, volume minimo {race.PlayerSound.MotorIdle.volume:F2}, motore {race.PlayerSound.MotorGo.volume:F2}");
	Console.WriteLine($"  Contachilometri: {race.Odometer.MetriParziali:F0} m");
}
Console.WriteLine("Giri finali: " + string.Join(", ", race.Riders.Select(ai => $"{ai.Stat.Nome} {ai.Stat.laps}")));
