/*
 * Serializable physics helper that drives one AI bike through two WheelColliders. Starta derives
 * top speed and acceleration from GameController values, two stored upgrade levels and a random
 * bonus. Each Updata then measures speed in km/h, applies rear motor or brake torque to hold
 * MaxSpeed, and casts five rays that can override the steering set by Piega or brake hard. Body
 * and MyT must be assigned before Starta, and Piega must run before Updata so the dodge steering
 * wins.
 */
using UnityEngine;

[System.Serializable]
public class AIMotor {
	public Transform MyT;
	public Transform Ruota;
	public WheelCollider RuotaAvanti;
	public WheelCollider RuotaDietro;
	public Rigidbody Body;
	
	
	private float Accelerazione = 5;
	public float Massa;
	private float BaseSpeed;
	public float MaxSpeed;
	public float Speed;
	public bool isMoving = false;
	public float Spinta;
	public bool grounded;
	public bool hitBordo;
	
	public bool Occluso;
	
	private Vector3 offset = new Vector3(0,1f,0);
	private Vector3 CenterMass = new Vector3(0,-1f,0);
	private Vector3 FWD, DWN, DX, SX;
	private RaycastHit FWDhit, DWNhit, DXhit,SXhit;

	public int Dir;
	public bool destra;
	public bool sinistra;
	
	public float angle;
	public Vector3 Delta;
	public Vector3 targetDir;
	public Vector3 forward;
	public float rotAngle = 30;
	
	public bool stuck;
	public float stucktime;
	public bool frena;
	
	
	public void Starta () {
		// The integer Range excludes its upper bound, so the bonus runs from -10 to 6 and shifts
		// both top speed and acceleration.
		int bonus = Random.Range(-10,7);
		int UpgVelocita = PlayerPrefs.GetInt("UpgLV1");
		int UpgRipresa = PlayerPrefs.GetInt("UpgLV0");
		
		Body.centerOfMass = CenterMass;
		
		// With base 60, speed upgrade 2 and bonus -3, this gives 60 + 20 - 3 = 77 km/h.
		BaseSpeed = GameController.Instance.BaseSpeed + (10 * UpgVelocita) + bonus;
		
		Body.mass = 100;
		
		Body.drag = 0.1f;
		Body.angularDrag = 0.5f;
		
		Accelerazione = 250 + (20 * UpgRipresa) + bonus;
			
		MaxSpeed = BaseSpeed;
		
		rotAngle = GameController.Instance.AirotAngle;
	}
	
	public void Updata() {
		frena = false;
		// Converts metres per second into km/h.
		Speed = Body.velocity.magnitude * 3.6f;
		
		Movimento();
		CheckHits();
	}
	
	void Movimento () {
		
		Sfrena();
		
		if(Speed>.5f) {
			isMoving = true;
		} else {
			isMoving = false;
		}
		
		checkRotazione();
		
		
		// Accelerazione
			if (Speed < MaxSpeed){
				RuotaDietro.brakeTorque = 0;
				// Spinta below 0.5 means no throttle, so a light brake of 1 per unit of mass is
				// applied instead.
				if (Spinta >=.5f){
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
		frena = true;
		RuotaDietro.motorTorque = 0;
		RuotaAvanti.brakeTorque = T;
		RuotaDietro.brakeTorque = T;
	}

	public void Piega(Transform I) {
		// Steering is proportional to the target's sideways offset in local space. A normalised
		// Delta.x of 0.5 with rotAngle 30 gives 15 degrees. The angle is stored but not used for
		// steering here.
		Delta = MyT.InverseTransformPoint(I.position);
    	Delta.Normalize();
		angle = Mathf.Atan2(Delta.x, Delta.z) * Mathf.Rad2Deg;
		
		RuotaAvanti.steerAngle = rotAngle * Delta.x;
	}
	
	void Schiva(float I) {
		
		RuotaAvanti.steerAngle = rotAngle * I;
		
	}
	
	void checkRotazione() {
		
		if(Body.angularVelocity.y > .5f) {
			destra = true;
			sinistra = false;
		}else if(Body.angularVelocity.y < -.5f) {
			destra = false;
			sinistra = true;
		}else {
			sinistra = false;
			destra = false;
		}
		
	
	}
	
	void CheckHits () {
		FWD = MyT.TransformDirection(Vector3.forward);
		DWN = MyT.TransformDirection(Vector3.down);
		DX = MyT.TransformDirection(Vector3.right);
		SX = MyT.TransformDirection(Vector3.left);
		
		Debug.DrawRay(MyT.position + offset, DX * 2, Color.red);
		Debug.DrawRay(MyT.position + offset, SX * 2, Color.blue);
		Debug.DrawRay(MyT.position + offset, FWD * 5, Color.blue);
		Debug.DrawRay(MyT.position + offset, DWN * 1, Color.magenta);
		Debug.DrawRay(MyT.position + offset, (FWD * 5) + (DX * 3), Color.green);
		Debug.DrawRay(MyT.position + offset, (FWD * 5) + (SX * 3), Color.green);
		
				
		// Side and forward-diagonal rays steer away at a quarter of rotAngle, overriding Piega. A
		// hit on the right steers left with -0.25.
		if(Physics.Raycast (MyT.position + offset, DX, out DXhit, 2)){
			CheckOcclusion(DXhit);
			CheckStuck(DXhit);
			if(Occluso) {
				Schiva(-.25f);
			}
			
		}
		
		if(Physics.Raycast (MyT.position + offset, (FWD * 5) + (DX * 3), out DXhit, 3)){
			CheckOcclusion(DXhit);
			CheckStuck(DXhit);
			if(Occluso) {
				Schiva(-.25f);
			}
			
		}
		
		if (Physics.Raycast (MyT.position + offset, SX, out SXhit,2)) {
			CheckOcclusion(SXhit);
			CheckStuck(SXhit);
				if(Occluso) {
					Schiva(.25f);
				}
				
		}
		
		if (Physics.Raycast (MyT.position + offset, (FWD * 5) + (SX * 3), out SXhit,3)) {
			CheckOcclusion(SXhit);
			CheckStuck(SXhit);
				if(Occluso) {
					Schiva(.25f);
				}
				
		}
		
		// The forward ray runs last, so an obstacle on layers 14 to 16 within 5 units brakes both
		// wheels with 500 after any steering.
		if (Physics.Raycast (MyT.position + offset, FWD, out FWDhit,5)) {
			CheckOcclusion(FWDhit);
			CheckStuck(FWDhit);
			if(Occluso) {
					Frena(500);
				}
				
		}
		
	}
	
	/// <summary>
	/// Occluso says whether the latest ray hit is an obstacle on layers 14 to 16.
	/// </summary>
	void CheckOcclusion (RaycastHit H) {
		if(H.collider.gameObject.layer == 14 || H.collider.gameObject.layer == 15|| H.collider.gameObject.layer == 16) {
			Occluso = true;
		} else {
			Occluso = false;
		}
	}
	
	void CheckStuck (RaycastHit H) {
		// Each ray hitting layers 14 to 16 below 2 m/s adds deltaTime, so several rays fill the
		// timer faster. Over 4 seconds sets stuck. Such a hit while moving faster resets the
		// timer, and hits on other layers leave it unchanged.
		if(H.collider.gameObject.layer == 14 || H.collider.gameObject.layer == 15|| H.collider.gameObject.layer == 16) {
			if(Body.velocity.magnitude < 2) {
				stucktime += 1 * Time.deltaTime;
				if(stucktime > 4) stuck = true;
			}else {
				stucktime = 0;
			}
		}
		
	}
	
	
}
