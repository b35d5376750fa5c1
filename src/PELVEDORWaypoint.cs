using UnityEngine;

/// <summary>
/// One point of the track's waypoint loop; the one marked isStart is where laps are counted.
/// </summary>
public class PELVEDORWaypoint : MonoBehaviour {
	public static PELVEDORWaypoint Start;
	public PELVEDORWaypoint Next;
	public bool isStart;
	
	void Awake () {
		if(isStart) Start = this;
	}
}
