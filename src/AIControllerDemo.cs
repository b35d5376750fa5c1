/*
 * Runs a demo rider with no countdown, sound, animation clips or respawn. Awake wires Stat and
 * Motor to this object, and each physics step follows Stat's waypoints and tilts the model by the
 * yaw rate times -25 degrees.
 */
using UnityEngine;

public class AIControllerDemo : MonoBehaviour {
	public Transform MyG;
	public AIMotor Motor;
	public MotoStat Stat;

	// Use this for initialization
	void Awake () {
		Stat.MyT = gameObject.GetComponent<Transform>();
		Stat.Starta();
		Motor.Body = gameObject.GetComponent<Rigidbody>();
		Motor.MyT = gameObject.GetComponent<Transform>();
		Motor.Starta();
	}
	
	void FixedUpdate () {
		
		CheckAnim();
		
		Stat.CheckDistance();
			
			Motor.Piega(Stat.activeWayPoint.transform);
			
			Motor.Updata();		

	}
	
	void CheckAnim() {
		float curAngle = Mathf.LerpAngle (MyG.localEulerAngles.z, Motor.Body.angularVelocity.y * -25, Time.deltaTime * 3);
			if(Mathf.Abs(Mathf.DeltaAngle(0, curAngle)) < 45) MyG.localEulerAngles = new Vector3(0,0,curAngle);
}

}
