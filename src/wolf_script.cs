using UnityEngine;
using System.Collections.Generic;

// A wolf's facing and the points of its patrol.
public class wolf_script : MonoBehaviour {
	public string tempArahWolf;
	public List<GameObject> patroli = new List<GameObject>();
}
