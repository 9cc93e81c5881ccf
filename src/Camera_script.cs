using UnityEngine;

public class Camera_script : MonoBehaviour {
	public bool permission, once;

	/// <summary>
	/// While permitted, keeps the camera on the pig: once jumps straight to it, otherwise it eases
	/// over. The view stays inside board 2 (1536 x 1152), so zoomed out it rests at the centre.
	/// </summary>
	public void checkToMove() {
		if (permission) {
			Camera cam = GetComponent<Camera>();
			Vector3 pos = GameObject.Find("swine").transform.position;
			float w = 768 - cam.orthographicSize * Screen.width / Screen.height;
			float h = 576 - cam.orthographicSize;
			float x = Mathf.Clamp(pos.x, -w, w), y = Mathf.Clamp(pos.y, -h, h);
			if (!once) {
				x = transform.position.x + (x - transform.position.x) / 5;
				y = transform.position.y + (y - transform.position.y) / 5;
			}
			transform.position = new Vector3(x, y, 0);
		}
	}
}
