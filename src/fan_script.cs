using UnityEngine;

// A fan's wind direction and its cell.
public class fan_script : MonoBehaviour {
	public string arahFan;
	public int koorFanX, koorFanY;
}
