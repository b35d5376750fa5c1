/*
 * Runs the race scene from Scenes.BuildRace and checks the computer riders, the showcase bike, the
 * player's motor and sound, and the odometer. Walls are extra sphere colliders placed with Ahead
 * relative to a bike, on the layers each case needs. Upgrade levels go into PlayerPrefs before the
 * build, and the constructor clears that static store first.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests {
	public RaceTests() {
		PlayerPrefs.DeleteAll();
	}

	static void RunUntil(Func<bool> done) {
		// Stops after at most 2500 steps, which is 50 s. It never fails by itself, so the
		// assertion after it checks that the condition was reached.
		for (int i = 0; i < 2500 && !done(); i++) EngineLoop.Step();
	}

	/// <summary>
	/// With heading 90, a side offset of (2.5, 0, 0) turns into (0, 0, -2.5). The extra 1 m up puts
	/// the centre at the top of the 1 m body that Blocks checks.
	/// </summary>
	static Vector3 Ahead(Transform t, float metres, Vector3 side) => t.position + t.TransformDirection(Vector3.forward) * metres + t.TransformDirection(side) + Vector3.up;

	[Fact]
	public void ComputerRiderWaitsSixSecondsThenRidesAtTopSpeed() {
		AIController ai = Scenes.BuildRace().Riders[0];
		// 5.9 s is just short of six.
		EngineLoop.Run(5.9f);
		Assert.False(ai.canMove);
		Assert.Equal(0, ai.Motor.Speed);
		Assert.Equal("idle", Scenes.Clip(ai.Anim.MyA));
		EngineLoop.Run(15);
		Assert.True(ai.Stat.Data.curWaypoint > 4);
		Assert.InRange(ai.Motor.Speed, ai.Motor.MaxSpeed - 3, ai.Motor.MaxSpeed + 3);
		Assert.Contains(Scenes.Clip(ai.Anim.MyA), new[] { "accelera", "piegasx", "piegadx" });
		// At 18 km/h, 0.1 + speed / 36 is 0.6, the pitch the sound test below finds.
		Assert.Equal(0.1f + ai.Motor.Speed / 36, ai.Sound.MotorGo.pitch, 0.1f);
	}

	[Fact]
	public void LapIsCountedOnTheStartWaypoint() {
		MotoStat stat = Scenes.BuildRace().Riders[0].Stat;
		EngineLoop.Run(6.1f);
		Assert.Equal(1, stat.laps);
		// The count stays at 1 when curWaypoint reaches 12 and rises only at 13.
		RunUntil(() => stat.Data.curWaypoint == 12);
		Assert.Equal(1, stat.laps);
		RunUntil(() => stat.Data.curWaypoint == 13);
		Assert.Equal(2, stat.laps);
		Assert.Equal(2, stat.Data.Giri);
	}

	[Fact]
	public void TopSpeedFollowsBaseSpeedAndUpgrades() {
		PlayerPrefs.SetInt("UpgLV1", 3);
		Scenes.Race r = Scenes.BuildRace();
		// Changed after the build but before the first step, so only code that reads it at Start
		// or later sees 50.
		GameController.Instance.BaseSpeed = 50;
		EngineLoop.Step();
		foreach (AIController ai in r.Riders) Assert.InRange(ai.Motor.MaxSpeed, 50 + 30 - 10, 50 + 30 + 6);
		// 115 with UpgLV1 at 3, against 110 with every level at 2 in the motor test below.
		Assert.Equal(115, r.Player.MaxSpeed);
	}

	[Fact]
	public void ObstacleBesideSteersComputerRiderAwayAndOneAheadBrakesIt() {
		Scenes.Race r = Scenes.BuildRace();
		AIController ai = r.Riders[0];
		EngineLoop.Run(8);
		SphereCollider side = Scenes.Sphere("Muro", 14, Ahead(ai.transform, 0, new Vector3(2.5f, 0, 0)), 1, false);
		SphereCollider ahead = Scenes.Sphere("Muro", 16, Ahead(ai.transform, 6, Vector3.zero), 1.5f, false);
		float speed = ai.Motor.Speed;
		EngineLoop.Step();
		// Both walls are in place for this one step: the side one 2.5 m to the right, the one
		// ahead 6 m away with radius 1.5.
		Assert.Equal(-0.25f * ai.Motor.rotAngle, ai.Motor.RuotaAvanti.steerAngle);
		Assert.True(ai.Motor.frena);
		EngineLoop.Run(0.1f);
		Assert.Equal("frena", Scenes.Clip(ai.Anim.MyA));
		Assert.True(ai.Motor.Speed < speed - 3);
		// Moving both walls 1000 m up puts them out of reach of rays and collisions without
		// removing them.
		side.transform.position = ahead.transform.position = Vector3.up * 1000;
		// A sphere on layer 0, 4 m ahead, is expected not to make it brake.
		Scenes.Sphere("Cartello", 0, Ahead(ai.transform, 4, Vector3.zero), 1, false);
		EngineLoop.Step();
		Assert.False(ai.Motor.frena);
	}

	[Fact]
	public void StuckComputerRiderRespawnsAtTheLastCheckpoint() {
		Scenes.Race r = Scenes.BuildRace();
		AIController ai = r.Riders[0];
		EngineLoop.Run(8);
		// A wall 8 m ahead with radius 2 on layer 15 stands in the rider's path, so it runs into
		// it and stops.
		Scenes.Sphere("Muro", 15, Ahead(ai.transform, 8, Vector3.zero), 2, false);
		RunUntil(() => ai.Motor.Speed == 0);
		Assert.True(Vector3.Distance(ai.transform.position, r.Checkpoint.transform.position) > 10);
		RunUntil(() => Vector3.Distance(ai.transform.position, r.Checkpoint.transform.position) < 0.1f);
		Assert.True(Vector3.Distance(ai.transform.position, r.Checkpoint.transform.position) < 0.1f);
		// 90 is the heading BuildRace gives the checkpoint.
		Assert.Equal(90, ai.transform.eulerAngles.y);
	}

	[Fact]
	public void ShowcaseRiderRidesAtOnceLeaningIntoItsTurns() {
		Scenes.Race r = Scenes.BuildRace();
		float lean = 0;
		for (int i = 0; i < 1000; i++) {
			EngineLoop.Step();
			// LerpAngle(0, z, 1) is DeltaAngle(0, z), which maps 0..360 onto -180..180. A z of 355
			// reads -5, so only lean to the positive side counts towards the 5 degrees.
			lean = Math.Max(lean, Mathf.LerpAngle(0, r.Demo.MyG.localEulerAngles.z, 1));
		}
		Assert.True(r.Demo.Stat.Data.curWaypoint >= 12);
		Assert.True(lean > 5);
	}

	[Fact]
	public void PlayerMotorScalesWithUpgradesAndAcceleratesSteersAndBrakes() {
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("UpgLV" + i, 2);
		Scenes.Race r = Scenes.BuildRace();
		MotoMotor m = r.Player;
		Assert.Equal(5.3f, m.Accelerazione, 3);
		Assert.Equal(110, m.MaxSpeed);
		Assert.Equal(50, m.Brk);
		// 200 steps is 4 s at half steering.
		for (int i = 0; i < 200; i++) r.Ride(0.5f, true, false);
		Assert.True(m.Speed > 60);
		Assert.Equal(15.2f, m.RuotaAvanti.steerAngle, 3);
		float speed = m.Speed;
		// Ten braking steps is 0.2 s.
		for (int i = 0; i < 10; i++) r.Ride(0, false, true);
		Assert.True(m.Speed < speed - 25);
	}

	[Fact]
	public void ObstacleOnLayer15StopsPlayerMotorControl() {
		Scenes.Race r = Scenes.BuildRace();
		// Blocks puts this wall 1.2 m from the body, outside its 1 m radius, so physics alone
		// would not stop the bike; the motor itself is expected to.
		Scenes.Sphere("Muro", 15, Ahead(r.Player.MyT, 0, new Vector3(1.2f, 0, 0)), 1, false);
		for (int i = 0; i < 100; i++) r.Ride(0, true, false);
		Assert.True(r.Player.Occluso);
		Assert.Equal(0, r.Player.Speed);
	}

	[Fact]
	public void PlayerSlowNextToAnObstacleFor4SecondsIsStuck() {
		Scenes.Race r = Scenes.BuildRace();
		Scenes.Sphere("Muro", 14, Ahead(r.Player.MyT, 0, new Vector3(1.2f, 0, 0)), 1, false);
		for (int i = 0; i < 50; i++) r.Ride(0, false, false);
		Assert.False(r.Player.stuck);
		// 50 steps is 1 s, so 250 steps in all make 5 s.
		for (int i = 0; i < 200; i++) r.Ride(0, false, false);
		Assert.True(r.Player.stuck);
	}

	[Fact]
	public void PlayerSoundFollowsSpeedAndSkidPlaysOnce() {
		MotoSound s = Scenes.BuildRace().PlayerSound;
		// 18 gives volumes of 0.5 and a pitch of 0.1 + 18 / 36 = 0.6.
		s.Updata(18);
		Assert.Equal(0.5f, s.MotorIdle.volume, 3);
		Assert.Equal(0.5f, s.MotorGo.volume, 3);
		Assert.Equal(0.6f, s.MotorGo.pitch, 3);
		s.Sgommata();
		Assert.Equal(1, s.Sgomma.oneShotsPlayed);
	}

	[Fact]
	public void OdometerAddsTheDistanceTheBodyTravels() {
		Scenes.Race r = Scenes.BuildRace();
		Transform t = r.Odometer.transform;
		EngineLoop.Run(7);
		Vector3 from = t.position;
		float metres = r.Odometer.MetriParziali;
		EngineLoop.Run(0.5f);
		// The odometer's gain over the same 0.5 s must match the straight-line distance within 0.5
		// m; by 7 s Rossi is already moving.
		Assert.InRange(r.Odometer.MetriParziali - metres, Vector3.Distance(from, t.position) - 0.5f, Vector3.Distance(from, t.position) + 0.5f);
	}
}
