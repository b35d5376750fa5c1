/*
 * Drives one AI rider each physics step. Awake hands this object's Rigidbody and Transform to the
 * serializable Motor, Stat and Checkpoint helpers. Start configures them and unlocks movement
 * after StartTime seconds. Updata then steers the Motor toward Stat's active waypoint, drives it,
 * and respawns the rider at the last checkpoint once the Motor reports being stuck. Tilt, sound
 * and animation follow the body every step, even before movement is allowed.
 */
using UnityEngine;

public class AIController : MonoBehaviour {
	private int StartTime = 6;
	public bool canMove;
	public bool caduta;
	public Transform MyG;
	public MotoStat Stat;
	public MotoAnimation Anim;
	public AIMotor Motor;
	public MotoCheckPoints Checkpoint;
	public MotoSoundAi Sound;
	
	void Awake () {
		canMove = false;
		Motor.Body = gameObject.GetComponent<Rigidbody>();
		Motor.MyT = gameObject.GetComponent<Transform>();
		Stat.MyT = gameObject.GetComponent<Transform>();
		Checkpoint.MyT = gameObject.GetComponent<Transform>();
		Anim.SettaAnim();
		Anim.PlayAnim(0);
	}

	// Use this for initialization
	void Start () {
		Motor.Starta();
		Stat.Starta();
		// Riders stay still for StartTime seconds, 6 by default, to wait out the countdown.
		Invoke("Starta",StartTime);
	}
	
	void Starta() {
		canMove = true;
	}
	
	void FixedUpdate () {
		Updata();
	}
	
	/// <summary>
	/// Runs each physics step, called by FixedUpdate.
	/// </summary>
	public void Updata () {
		
		CheckAnim();
		
		Sound.Updata(Motor.Speed);
		
		if(canMove) {
		
			Stat.CheckDistance();
			
			Motor.Piega(Stat.activeWayPoint.transform);
			
			Motor.Updata();
			
			// The stuck flag and its timer are both cleared here, so the rider is not teleported
			// again on the next step.
			if(Motor.stuck) {
				Checkpoint.Respawna();
				Motor.stuck = false;
				Motor.stucktime = 0;
			}
		}

	}
	
	 void CheckAnim() {
		// The lean target is the yaw rate times -20 degrees, eased at 3 per second; a yaw rate of
		// 1 rad/s aims for -20 degrees.
		float curAngle = Mathf.LerpAngle (MyG.localEulerAngles.z, Motor.Body.angularVelocity.y * -20, Time.deltaTime * 3);
			if(Mathf.Abs(Mathf.DeltaAngle(0, curAngle)) < 45) MyG.localEulerAngles = new Vector3(0,0,curAngle);
			
			if(Motor.Speed > 5 ){
				if(Motor.destra == true) {
					Anim.PlayAnim(5);
				}else if(Motor.sinistra == true) {
					Anim.PlayAnim(4);
				} else {
					Anim.PlayAnim(1);
				}
			} else	{
				if(Motor.destra == true) {
					Anim.PlayAnim(5);
				}else if(Motor.sinistra == true) {
					Anim.PlayAnim(4);
				} else {
					Anim.PlayAnim(0);
				}
			}
			
			// Braking or a side hit overrides any lean or idle clip chosen above.
			if(Motor.hitBordo || Motor.frena) Anim.PlayAnim(3);
	}
	

	
void OnTriggerEnter (Collider Other) {
	
	if(Other.gameObject.layer == 13) {
		Checkpoint.SetCheckpoint(Other.transform);
	}
	
}

}
