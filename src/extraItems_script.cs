using UnityEngine;

// A spring's or escalator's direction, or a portal's target cell.
public class extraItems_script : MonoBehaviour {
	public string arahExtraItem;
	public int koorPortalX, koorPortalY;
}
