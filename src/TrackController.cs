using UnityEngine;

/// <summary>
/// Holds the unlock flags of the eight tracks read from PlayerPrefs.
/// </summary>
public class TrackController : MonoBehaviour {
	public static TrackController Instance;
	public int currentTrack;
	public bool locked;
	public int[] Pista = new int[8];
	
	// Use this for initialization
	void Start () {
		Instance = this;
		currentTrack = 0;
	}
	
	/// <summary>
	/// CC must be 0 to 7 or Pista[CC] throws; locked is set for a locked track, cleared for an unlocked one.
	/// </summary>
	public void TrackCheck(int CC) {
		
		currentTrack = CC;
		
		for(int i=0;i<Pista.Length;i++) {
			Pista[i] = PlayerPrefs.GetInt("track" + i);
		}
		
		if(Pista[CC] == 1) {
			locked = false;
		} else {
			locked = true;
		}
		
	}
	
}
