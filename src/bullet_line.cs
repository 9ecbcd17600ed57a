using UnityEngine;

/// <summary>
/// Line shell: flies to the point clicked and stops. Shells pair in firing order, 1 with 2, 3 with
/// 4; once both of a pair have stopped, the even one sets the laser between their points and both
/// are removed. The laser gives both shots back when it has faded.
/// </summary>
public class bullet_line : MonoBehaviour {

	public int number;		//発射順の番号 (player_controlが設定)
	public GameObject laser_obj;	//レーザーのゲームオブジェクト

	private Vector3 target;		//停止点
	private float speed = 10f;	//  スピード
	private bool stopFlag;

	void Start () {
		target = bullet_flight.clickedPoint ();
	}

	void Update () {
		//停止点へ飛ぶ
		if (!stopFlag) {
			stopFlag = bullet_flight.flyTo (transform, target, speed);
			return;
		}

		//偶数番が相方(1つ前の番号)と揃ったらレーザーを張る
		if (number % 2 == 0) {
			GameObject pair = GameObject.Find ("bullet_line" + (number - 1).ToString ());
			if (pair != null && pair.GetComponent<bullet_line> ().stopFlag) {
				GameObject laser = Instantiate (laser_obj);
				laser.GetComponent<laser_play> ().laser_setPoint (pair.transform.position, transform.position);
				Destroy (pair);
				Destroy (this.gameObject);
			}
		}
	}
}
