/*
 * Serializable physics helper for a player-driven bike. Starta combines GameController base values
 * with four stored upgrade levels. Each Updata takes a steering vector plus throttle and brake
 * flags, applies rear torque to hold MaxSpeed, and steers the front WheelCollider. Six short rays
 * feed obstacle and stuck detection. Body and MyT must be set before Starta.
 */
using UnityEngine;

[System.Serializable]
public class MotoMotor {
	public Transform MyT;
	public Transform Ruota;
	public WheelCollider RuotaAvanti;
	public WheelCollider RuotaDietro;
	public Rigidbody Body;
	
	public float rotAngle = 30;
	public float Accelerazione = 5;
	
	public float Massa;
	
	public float BaseSpeed;
	public float MaxSpeed;
	public float Speed;
	public bool isMoving = false;
	public float BaseSteer;
	public float baseAcc; 
	public float baseBrk;
	public float Brk;
	public float Spinta;
	
	public bool grounded;
	public bool hitBordo;
	public bool Occluso;
	
	private Vector3 offset = new Vector3(0,1f,0);
	private Vector3 FWD, BWD, DX, SX;
	private RaycastHit FWDhit, BWDhit, DXhit,SXhit,hit;
	
	public bool destra;
	public bool sinistra;
	
	public bool stuck;
	public float stucktime;
	
	public void Starta () {
		
		// Each upgrade level adds a fixed step; for example, a braking base of 100 at level 3
		// gives 160.
		baseAcc = GameController.Instance.BaseAcc + 0.15f * PlayerPrefs.GetInt("UpgLV0");
		BaseSpeed = GameController.Instance.BaseSpeed + (5 * PlayerPrefs.GetInt("UpgLV1"));
		baseBrk = GameController.Instance.BaseBreak +(20 * PlayerPrefs.GetInt("UpgLV2"));
		BaseSteer = GameController.Instance.BaseSteer + 0.1f * PlayerPrefs.GetInt("UpgLV3");
		
		Brk = baseBrk;
		Accelerazione = baseAcc;
		MaxSpeed = BaseSpeed;
		rotAngle = BaseSteer;
	}
	
	public void Updata(Vector2 I, bool A, bool B) {
		
		Speed = Body.velocity.magnitude * 3.6f;
		
		// Movimento runs before the inputs are read, so this call's throttle takes effect only on
		// the next step. The brake flag overrides the rear brake torque set inside Movimento.
		Movimento();
		
		if(A) Spinta = 1; else Spinta = 0;
		
		if(B) RuotaDietro.brakeTorque = Brk * Body.mass;
		
		
		
		Piega(I.x);
		
	}
	
	void Movimento () {
		// Once Occluso is set, nothing in Movimento runs, including the ray checks, and this class
		// never clears it.
		if(Occluso) return;
		Sfrena();
		CheckHits();
		
		if(Speed>.5f) {
			isMoving = true;
		} else {
			isMoving = false;
		}
		
		checkRotazione();
		
		
		// Accelerazione
			if (Speed < MaxSpeed){
				RuotaDietro.brakeTorque = 0;
				if (Spinta >= .5f){
					RuotaDietro.motorTorque = Accelerazione * Body.mass;
				}else {
					RuotaDietro.brakeTorque = 1 * Body.mass;
					RuotaDietro.motorTorque = 0;
				}
			}else if (Speed > MaxSpeed) {
				RuotaDietro.motorTorque = 0;
				RuotaDietro.brakeTorque = 2 * Body.mass;
			}
				
	}
	
	public void Sfrena() {
		RuotaAvanti.brakeTorque = 0;
		RuotaDietro.brakeTorque = 0;
	}

	public void Frena(int T) {
		RuotaDietro.motorTorque = 0;
		RuotaAvanti.brakeTorque = T;
		RuotaDietro.brakeTorque = T;
	}
	
	void Piega(float I) {
		// Full stick deflection steers twice rotAngle, so x = 0.5 with rotAngle 20 gives 20
		// degrees.
		RuotaAvanti.steerAngle = I * rotAngle*2;
	}
	
	void checkRotazione() {
		
		// The yaw threshold here is ±1 rad/s, double the AI's.
		if(Body.angularVelocity.y > 1) {
			destra = true;
			sinistra = false;
		}else if(Body.angularVelocity.y < -1) {
			destra = false;
			sinistra = true;
		}else {
			sinistra = false;
			destra = false;
		}
		
	
	}
	
	void CheckHits () {
		FWD = MyT.TransformDirection(Vector3.forward);
		BWD = MyT.TransformDirection(Vector3.back);
		DX = MyT.TransformDirection(Vector3.right);
		SX = MyT.TransformDirection(Vector3.left);
		
		Debug.DrawRay(MyT.position + offset, DX * .5f, Color.red);
		Debug.DrawRay(MyT.position + offset, SX * .5f, Color.blue);
		Debug.DrawRay(MyT.position + offset, FWD * 1, Color.blue);
		Debug.DrawRay(MyT.position + offset, BWD * 1, Color.blue);
		Debug.DrawRay(MyT.position + offset, (FWD * .5f) + (DX * .5f), Color.green);
		Debug.DrawRay(MyT.position + offset, (FWD * .5f) + (SX * .5f), Color.green);
		
				
		if(Physics.Raycast (MyT.position + offset, DX, out DXhit, .5f)){
			CheckOcclusion(DXhit);
			CheckStuck(DXhit);
		}
		
		if(Physics.Raycast (MyT.position + offset, (FWD * .5f) + (DX * .5f), out DXhit, 1f)){
			CheckOcclusion(DXhit);
			CheckStuck(DXhit);
		}
		
		if (Physics.Raycast (MyT.position + offset, SX, out SXhit,0.5f)) {
			CheckOcclusion(SXhit);
			CheckStuck(SXhit);
				
		}
		
		if (Physics.Raycast (MyT.position + offset, (FWD * .5f) + (SX * .5f), out SXhit,1f)) {
			CheckOcclusion(SXhit);
			CheckStuck(SXhit);
		}
		
		if (Physics.Raycast (MyT.position + offset, FWD, out FWDhit,2f)) {
			CheckOcclusion(FWDhit);
			CheckStuck(FWDhit);
		}
		
		if (Physics.Raycast (MyT.position + offset, BWD, out BWDhit,2f)) {
			CheckOcclusion(BWDhit);
			CheckStuck(BWDhit);
		}
		
	}
	
	void CheckOcclusion (RaycastHit H) {
		// Only layer 15 counts as blocking here; other layers leave Occluso as it was.
		if(H.collider.gameObject.layer == 15) {
			Occluso = true;
		}
	}
	
	void CheckStuck (RaycastHit H) {
		if(H.collider.gameObject.layer == 14 || H.collider.gameObject.layer == 15|| H.collider.gameObject.layer == 16) {
			// Stuck needs over 4 seconds below 1 m/s against a layer 14 to 16 hit; the velocity is
			// then zeroed. A faster hit resets the timer.
			if(Body.velocity.magnitude < 1) {
				stucktime += 1 * Time.deltaTime;
				if(stucktime > 4) {
					stuck = true;
					Body.velocity = Vector3.zero;
				}
			}else {
				stucktime = 0;
			}
		}
		
	}
	
}
