// Stand-in for the UI toolkit's label (UILabel): it only holds its text; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}
