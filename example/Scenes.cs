/*
 * Builds the menu and race scenes on EngineLoop's static scene, doing the editor's part. Each
 * Build method calls EngineLoop.Reset first, so it drops whatever scene came before. PlayerPrefs
 * survives the reset, so saved values must be set before the build that reads them. Scripts that
 * read inspector fields in Awake are put on inactive objects, filled in, then activated, because
 * Awake runs at AddComponent on an active object and only at SetActive(true) otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the editor's part: builds the menu and the race scene with their objects, components,
/// inspector values and blank placeholder clips. The start and the tests both use it.
/// </summary>
public static class Scenes {
	public class Menu {
		public StartRaceManager Manager;
		public TrackController Tracks;
		public PELVEDORUnityAds Ads;
		public Transform Sky;
	}

	public class Race {
		public List<AIController> Riders = new List<AIController>();
		public AIControllerDemo Demo;
		public MotoMotor Player;
		public MotoSound PlayerSound;
		public PELVEDORContachilometri Odometer;
		public SphereCollider Checkpoint;

		/// <summary>One physics step with the player's input, as the bike's caller gives it.</summary>
		public void Ride(float steer, bool throttle, bool brake) {
			// The inputs reach the motor and the sound before Step, so this step's physics already
			// uses the torques set here. MotoMotor is a plain object, not a component, so the loop
			// never calls it by itself.
			Player.Updata(new Vector2(steer, 0), throttle, brake);
			PlayerSound.Updata(Player.Speed);
			EngineLoop.Step();
		}
	}

	public static Menu BuildMenu(int livello) {
		EngineLoop.Reset();
		Menu m = new Menu();
		GameObject game = new GameObject("GameController");
		// GameController's Awake runs here and reads Monete from PlayerPrefs at this moment.
		game.AddComponent<GameController>();
		game.AddComponent<SaveManager>();
		m.Manager = new GameObject("StartRaceManager").AddComponent<StartRaceManager>();
		m.Manager.Livello = livello;
		m.Manager.PistaName = "Pista0" + livello;
		m.Manager.Titolo = new GameObject("Titolo").AddComponent<UILabel>();
		m.Manager.Tempo = new GameObject("Tempo").AddComponent<UILabel>();
		m.Manager.Nome = new GameObject("Nome").AddComponent<UILabel>();
		m.Tracks = new GameObject("TrackController").AddComponent<TrackController>();
		// Made inactive so that TastoOfferta is assigned before the component's Awake runs at
		// SetActive(true) below.
		GameObject go = Inactive("Ads", Vector3.zero);
		m.Ads = go.AddComponent<PELVEDORUnityAds>();
		m.Ads.TastoOfferta = new GameObject("TastoOfferta");
		go.SetActive(true);
		m.Sky = Sky();
		return m;
	}

	/// <summary>
	/// A loop of 12 waypoints on an ellipse 240 m by 100 m, ridden towards +x from the start line
	/// at (0, 0, -50), with a checkpoint trigger on the line and an obstacle beside it.
	/// </summary>
	public static Race BuildRace() {
		EngineLoop.Reset();
		Race r = new Race();
		new GameObject("GameController").AddComponent<GameController>();
		Sky();
		List<PELVEDORWaypoint> punti = new List<PELVEDORWaypoint>();
		for (int i = 0; i < 12; i++) {
			// For i 0 the angle is -90 degrees, giving (0, 0, -50), the start line. For i 3 it is
			// 0 degrees, giving (120, 0, 0). Rising i therefore leaves the start heading towards
			// +x.
			float a = (i * 30 - 90) * Mathf.Deg2Rad;
			GameObject go = Inactive("Waypoint" + i, new Vector3(120 * MathF.Cos(a), 0, 50 * MathF.Sin(a)));
			punti.Add(go.AddComponent<PELVEDORWaypoint>());
			// Set while the object is inactive, so Awake at SetActive sees it and makes waypoint 0
			// PELVEDORWaypoint.Start.
			punti[i].isStart = i == 0;
			go.SetActive(true);
		}
		// The modulo closes the loop: waypoint 11's Next is waypoint 0.
		for (int i = 0; i < 12; i++) punti[i].Next = punti[(i + 1) % 12];
		// Rossi starts 5.4 m from its centre, Biaggi 6.4 m and Vetrina 7.1 m, all inside the 8 m
		// radius, so the first step already reports OnTriggerEnter to their scripts. The player
		// starts 10.3 m away, outside it.
		r.Checkpoint = Sphere("Checkpoint", 13, new Vector3(0, 0, -50), 8, true);
		r.Checkpoint.transform.eulerAngles = new Vector3(0, 90, 0);
		// Blocks measures from the nearest point of a 1 m tall body. Biaggi's line at z -54 passes
		// 2.5 m from the centre, outside the 2 m radius, so a rider going straight gets by.
		Sphere("Ostacolo", 15, new Vector3(0, 1, -56.5f), 2, false);
		r.Riders.Add(Rider("Rossi", new Vector3(-5, 0, -48)));
		r.Riders.Add(Rider("Biaggi", new Vector3(-5, 0, -54)));
		// Rossi's object is already active, so the odometer's Awake runs at once.
		r.Odometer = r.Riders[0].gameObject.AddComponent<PELVEDORContachilometri>();

		GameObject d = Bike("Vetrina", new Vector3(-5, 0, -45), out AIMotor motor, out MotoStat stat);
		r.Demo = d.AddComponent<AIControllerDemo>();
		r.Demo.Motor = motor;
		r.Demo.Stat = stat;
		r.Demo.MyG = new GameObject("Vetrina grafica").transform;
		// Activated only after Motor, Stat and MyG are set, so its Awake sees them.
		d.SetActive(true);

		// The AIMotor here only supplies the two wheel colliders, and the MotoStat is dropped.
		GameObject p = Bike("Giocatore", new Vector3(-5, 0, -41), out AIMotor ruote, out _);
		Rigidbody body = p.GetComponent<Rigidbody>();
		// Simulate divides the summed motor and brake torque by mass, so this sets the player's
		// acceleration (still capped at one g) and braking.
		body.mass = 100;
		r.Player = new MotoMotor { MyT = p.transform, Body = body, RuotaAvanti = ruote.RuotaAvanti, RuotaDietro = ruote.RuotaDietro };
		r.PlayerSound = new MotoSound { MotorIdle = p.AddComponent<AudioSource>(), MotorGo = p.AddComponent<AudioSource>(), Sgomma = p.AddComponent<AudioSource>(), SgommataClip = new AudioClip() };
		p.SetActive(true);
		r.Player.Starta();
		return r;
	}

	public static SphereCollider Sphere(string name, int layer, Vector3 position, float radius, bool trigger) {
		GameObject go = new GameObject(name) { layer = layer };
		go.transform.position = position;
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>The clip playing, if any.</summary>
	public static string Clip(Animation a) => a.Cast<AnimationState>().FirstOrDefault(s => s.enabled)?.name;

	static AIController Rider(string name, Vector3 position) {
		GameObject go = Bike(name, position, out AIMotor motor, out MotoStat stat);
		AIController ai = go.AddComponent<AIController>();
		ai.Motor = motor;
		ai.Stat = stat;
		ai.MyG = new GameObject(name + " grafica").transform;
		ai.Checkpoint = new MotoCheckPoints();
		Animation anim = go.AddComponent<Animation>();
		// The Animation indexer gives null for a name never added, so every clip name is
		// registered, each with a blank clip.
		foreach (string clip in new[] { "idle", "accelera", "decelera", "frena", "piegasx", "piegadx", "botta", "hit", "penna" }) anim.AddClip(new AnimationClip(), clip);
		ai.Anim = new MotoAnimation { MyA = anim };
		ai.Sound = new MotoSoundAi { MotorIdle = go.AddComponent<AudioSource>(), MotorGo = go.AddComponent<AudioSource>() };
		go.SetActive(true);
		return ai;
	}

	/// <summary>An inactive bike on two wheel colliders, heading along +x; the prefab sets Spinta 1.</summary>
	static GameObject Bike(string name, Vector3 position, out AIMotor motor, out MotoStat stat) {
		GameObject go = Inactive(name, position);
		// Turning forward (0, 0, 1) 90 degrees about y gives (1, 0, 0), so the bike faces +x.
		go.transform.eulerAngles = new Vector3(0, 90, 0);
		go.AddComponent<Rigidbody>();
		// Simulate sums torque and steer over every wheel collider on the object, so both wheels
		// count.
		motor = new AIMotor { RuotaAvanti = go.AddComponent<WheelCollider>(), RuotaDietro = go.AddComponent<WheelCollider>(), Spinta = 1 };
		stat = new MotoStat { Nome = name, Data = go.AddComponent<MotoRaceData>() };
		return go;
	}

	static Transform Sky() {
		SkyRotate sky = new GameObject("Cielo").AddComponent<SkyRotate>();
		// At 2 degrees a second the menu test expects 6 degrees after 3 s.
		sky.speed = 2;
		return sky.transform;
	}

	static GameObject Inactive(string name, Vector3 position) {
		GameObject go = new GameObject(name);
		// The constructor has already put the object in EngineLoop.objects, but Active skips it,
		// so it gets no Start, Update or physics until SetActive(true).
		go.SetActive(false);
		go.transform.position = position;
		return go;
	}
}
