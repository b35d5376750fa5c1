/*
 * Maps integer codes to named clips on one legacy Animation component and sets up those clips
 * once.
 */
using UnityEngine;

[System.Serializable]
public class MotoAnimation {
	public Animation MyA; 
	
	public void Starta(Animation A) {
		MyA = A;
	}
	
	/// <summary>
	/// Codes 0 to 8 cross-fade over 0.25 s. Code 7 uses the default fade length, and any other code
	/// does nothing.
	/// </summary>
	public void PlayAnim (int I) {
		if(I==0) MyA.CrossFade("idle",.25f);
		if(I==1) MyA.CrossFade("accelera",.25f);
		if(I==2) MyA.CrossFade("decelera",.25f);
		if(I==3) MyA.CrossFade("frena",.25f);
		if(I==4) MyA.CrossFade("piegasx",.25f);
		if(I==5) MyA.CrossFade("piegadx",.25f);
		if(I==6) MyA.CrossFade("botta",.25f);
		if(I==7) MyA.CrossFade("hit");
		if(I==8) MyA.CrossFade("penna",.25f);
	}
	
	/// <summary>
	/// The hit clip sits on layer 1 and plays once, above the looping layer-0 clips. The final Stop
	/// leaves nothing playing until PlayAnim is called.
	/// </summary>
	public void SettaAnim () {
		MyA.wrapMode = WrapMode.Loop;
		
		foreach(AnimationState state in MyA) {
			state.speed = 1f;
		}
		
		MyA["piegadx"].layer = 0;
		MyA["piegadx"].speed = 1;
		
		MyA["piegasx"].layer = 0;
		MyA["piegasx"].speed = 1;
		
		MyA["idle"].layer = 0;
		
		MyA["accelera"].layer = 0;
		MyA["accelera"].speed = 1;
		
		MyA["decelera"].layer = 0;
		MyA["decelera"].speed = 1;
		
		MyA["frena"].layer = 0;
		MyA["frena"].speed = 1;
		
		MyA["hit"].layer = 1;
		MyA["hit"].speed = 1;
		MyA["hit"].wrapMode = WrapMode.Once;
		
		MyA["penna"].layer = 0;
		MyA["penna"].speed = 1;
		
		MyA.Stop();
	}
}
