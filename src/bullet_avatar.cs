using UnityEngine;

/// <summary>
/// Avatar: a helper standing at the point clicked that fires the normal bullet every
/// set_bullet_avatar_interval frames; after set_bullet_avatar_lifespan seconds it gives its shot
/// back and is gone.
/// </summary>
public class bullet_avatar : MonoBehaviour {

	public GameObject bullet_normal_obj;	//撃つ弾
	private GameObject bullet_state;
	private int outTime = 10;		//消えるまでの秒数
	private float interval = 60f;	//発射間隔
	private int intervalCount;

	void Start () {
		transform.position = bullet_flight.clickedPoint ();

		bullet_state = GameObject.Find ("bullet_status");
		bullet_state.GetComponent<bullet_status_Manager> ().set_bullet_avatar_lifespan (ref outTime);
		bullet_state.GetComponent<bullet_status_Manager> ().set_bullet_avatar_interval (ref interval);
		// Seconds become frames at 60 per second.
		outTime *= 60;
	}

	void Update () {
		intervalCount++;
		if (intervalCount >= interval) {
			intervalCount = 0;
			Instantiate (bullet_normal_obj, transform.position, Quaternion.identity);
		}

		outTime--;
		if (outTime <= 0) {
			GameObject.Find ("player").GetComponent<player_control> ().shootingBulletsCountUp (4);
			Destroy (this.gameObject);
		}
	}
}
