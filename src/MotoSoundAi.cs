/*
 * Engine crossfade for AI riders; at 18 km/h both loops sit at half volume and the running pitch
 * is 0.6.
 */
using UnityEngine;

[System.Serializable]
public class MotoSoundAi {
	public AudioSource MotorIdle;
	public AudioSource MotorGo;
	private float Speed;
	
	public void Updata (float S) {
		Speed = S/36;
		
		MotorGo.pitch = 0.1f + (1f * Speed);
		MotorGo.volume = 1f * Speed;
		
		MotorIdle.volume = 1f - Speed;
		
		
		
	}
}
