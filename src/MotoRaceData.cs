/*
 * Per-rider race record that MotoStat fills with distance, lap and waypoint counts; Start clears
 * the lap, waypoint and total time counters.
 */
using UnityEngine;

public class MotoRaceData : MonoBehaviour {
	public bool isPlayer;
	public string Nome;
	public string curTempo;
	public string BestTempo;
	public int Giri;
	public int Posizione;
	public int curWaypoint;
	public float curDist;
	public bool Starta;
	public bool StartLine;
	public bool busy;
	public int CurTime;
	
	public int lastTime, BestTime;
	public int TotalTime;
	public float MetriParziali;
	
	void Start () {
		Giri = 0;
		curWaypoint = 0;
		TotalTime = 0;
	}
}
