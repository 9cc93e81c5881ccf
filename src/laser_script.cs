using UnityEngine;

// A laser's direction and its cell.
public class laser_script : MonoBehaviour {
	public string arahLaser;
	public int laserX, laserY;
}
