using UnityEngine;

/// <summary>
/// Explosion shell: flies to the point clicked and bursts there into set_bullet_explosion_times
/// shock waves, one after another; then it starts its own 5-minute return and is gone.
/// </summary>
public class bullet_explosion : MonoBehaviour {

	private Vector3 target;			//着弾点
	private float speed = 10f;		//  スピード
	private double times = 1;		//残りの爆発回数
	private int waitCount;			//次の衝撃波までのカウント
	private bool burstFlag;

	public GameObject shockWave_obj;	//衝撃波のゲームオブジェクト

	void Start () {
		target = bullet_flight.clickedPoint ();
		GameObject.Find ("bullet_status").GetComponent<bullet_status_Manager> ().set_bullet_explosion_times (ref times);
	}

	void Update () {
		//着弾点へ飛ぶ
		if (!burstFlag) {
			burstFlag = bullet_flight.flyTo (transform, target, speed);
			return;
		}

		// A shock wave grows out in 14 frames, so the next follows 15 frames later.
		if (waitCount > 0) {
			waitCount--;
		} else if (times > 0) {
			Instantiate (shockWave_obj, transform.position, Quaternion.identity);
			times--;
			waitCount = 15;
		} else {
			//弾の回復待ちを始める
			GameObject.Find ("player").GetComponent<player_control> ().shootingBulletsCountUp (6);
			Destroy (this.gameObject);
		}
	}
}
