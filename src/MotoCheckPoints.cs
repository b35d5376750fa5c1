/*
 * Remembers the last checkpoint Transform touched and, on Respawna, moves the rider back to its
 * position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class MotoCheckPoints {
	public Transform MyT;
	public Transform CheckPoint;
	
	
	public void SetCheckpoint(Transform T) {
		CheckPoint = T;
	}
	
	public void Respawna() {
		MyT.position = CheckPoint.position;
		MyT.rotation = CheckPoint.rotation;
	}
}
