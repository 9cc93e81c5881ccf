using UnityEngine;

// A scout's facing and its cell.
public class scout_script : MonoBehaviour {
	public string arahScout;
	public int scoutX, scoutY;
}
