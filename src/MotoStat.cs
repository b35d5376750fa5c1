/*
 * Tracks the waypoint a rider heads for and counts laps. CheckDistance moves activeWayPoint to
 * Next once within 20 units, and counts a lap whenever the reached waypoint is Start.
 */
using UnityEngine;

[System.Serializable]
public class MotoStat {
	public string Nome;
	public Transform MyT;
	public bool firstStart;
	public MotoRaceData Data;
	public int targetwaypoint;
	public int laps;
	public float Dist;
	float ChangeDist = 20;
	public PELVEDORWaypoint activeWayPoint;
	public PELVEDORWaypoint PreviusWaypoint;
	
	
	public void Starta () {
	firstStart = false;
	targetwaypoint = 0;
	
	// A waypoint set in the Inspector is kept; otherwise the rider heads to Start, so the first
	// arrival there counts as a lap.
	if(activeWayPoint == null) {
		activeWayPoint = PELVEDORWaypoint.Start;
	}
	

	
	Data.Nome = Nome;
}
	
	public void CheckDistance () {
	Dist = Vector3.Distance (MyT.position,activeWayPoint.transform.position);
	Data.curDist = Dist;
	
	// Data.Starta turns true once six or more waypoints have been passed, and nothing here clears
	// it.
	if(Data.curWaypoint > 5 && !Data.Starta) {
		Data.Starta = true;
	}
	
	
	
	if (Dist <= ChangeDist) {
			if(activeWayPoint == PELVEDORWaypoint.Start) {
				PreviusWaypoint = activeWayPoint;
				activeWayPoint = activeWayPoint.Next;
				targetwaypoint = 0;
				laps++;
				Data.Giri++;
				Data.curWaypoint++;
				Data.StartLine = true;
			}else {
				Data.StartLine = false;
				Data.busy = false;
				PreviusWaypoint = activeWayPoint;
				activeWayPoint = activeWayPoint.Next;
				targetwaypoint ++;
				Data.curWaypoint ++;
			}
	}
	
}

}
