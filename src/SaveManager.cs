using UnityEngine;

public class SaveManager : MonoBehaviour {
	public static SaveManager Instance;
	
	void Awake () {
		Instance = this;
	}
	
	/// <summary>
	/// Lap times are stored in hundredths of a second and shown as mm:ss.cc, so 36000 is 06:00.00.
	/// </summary>
	public string FormattaTempo (int T) {
		return string.Format("{0:00}:{1:00}.{2:00}", T / 6000, T / 100 % 60, T % 100);
	}
}
