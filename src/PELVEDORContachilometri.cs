using UnityEngine;

public class PELVEDORContachilometri : MonoBehaviour {
	public int MetriTotali;
	public float MetriParziali;
	public Rigidbody Body;

	// Use this for initialization
	void Start () {
		MetriParziali = 0;
		Body = gameObject.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Distance travelled grows by speed times frame time, so a body at 10 m/s adds 0.2 m in a
		// 0.02 s step.
		MetriParziali += Body.velocity.magnitude * Time.deltaTime;
		
	}
}
