/*
 * Crossfades the idle and running engine loops by speed, so 36 km/h gives full running volume at
 * pitch 1.1. It also plays a skid clip on request.
 */
using UnityEngine;

[System.Serializable]
public class MotoSound {
	public AudioSource MotorIdle;
	public AudioSource MotorGo;
	public AudioSource Sgomma;
	public AudioClip SgommataClip;
	private float Speed;
	
	public void Updata (float S) {
		Speed = S/36;
		
		MotorGo.pitch = 0.1f + (1f * Speed);
		MotorGo.volume = 1f * Speed;
		
		MotorIdle.volume = 1f - Speed;
		
		
		
	}
	
	public void Sgommata() {
		Sgomma.PlayOneShot(SgommataClip);
	}
}
