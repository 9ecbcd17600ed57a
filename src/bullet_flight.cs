using UnityEngine;

/// <summary>
/// Flight to the point clicked, shared by the explosion, line and avatar shells.
/// </summary>
public static class bullet_flight {

	//クリック座標をワールド座標で取る
	public static Vector3 clickedPoint () {
		Vector3 mousePos_Screen = Input.mousePosition;
		mousePos_Screen.z = 0f;
		Vector3 mousePos_World = Camera.main.ScreenToWorldPoint (mousePos_Screen);
		// World z reset to 0 so the shell stays in the 2D plane.
		mousePos_World.z = 0f;
		return mousePos_World;
	}

	// Moves one step towards the point, facing it; within a step it stops there and gives true.
	public static bool flyTo (Transform bullet, Vector3 point, float speed) {
		Vector3 diff = point - bullet.position;
		if (diff.magnitude <= speed) {
			bullet.position = point;
			return true;
		}
		bullet.rotation = Quaternion.FromToRotation (Vector3.up, diff.normalized);
		bullet.Translate (0, speed, 0);
		return false;
	}
}
