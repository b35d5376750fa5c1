/*
 * Holds two renderer references, pilota and moto, for assignment in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class MotoMaterial {
	
	public Renderer pilota;
	public Renderer moto;
	
	void Starta () {
		
	}
}
