/*
 * Flies a damaging bullet toward the first object named "enemy(Clone)" found when it spawns,
 * moving it along its own up axis by speed units every frame. It destroys itself once outside the
 * x ±1000 / y ±700 box. On touching a trigger with that same name, it plays sound 6, subtracts
 * power from that enemy's HP, spawns the hit effect and destroys itself.
 */
using UnityEngine;

using UnityEngine.UI; // UIに関する処理を書くときに必要!

public class bullet_normal_child : MonoBehaviour {

	private GameObject target;
	private Vector3 diff;
	private double power = 10.0;

	private float speed = 10f; //  スピード
	private GameObject bullet_state;
	public GameObject effect_obj_explosion; // 爆弾の爆発のエフェクト

	private audioControl seAudioControl;
	
	void Start () {
		target = GameObject.Find ("enemy(Clone)");
		
		speed = 10f;


		//弾丸ステータス取得
		bullet_state = GameObject.Find("bullet_status");
	    // power is passed by reference so the status manager can overwrite the default 10.0 before
	    // any hit uses it.
	    bullet_state.GetComponent<bullet_status_Manager>().set_bullet_normal(ref power);


		// バレットの角度を回転設定
		if (target != null) {
			// If no enemy exists at spawn, the rotation is left as spawned and the bullet flies
			// along its initial up direction.
			diff = (target.transform.position - this.transform.position).normalized;
			this.transform.rotation = Quaternion.FromToRotation (Vector3.up, diff);
		}

		seAudioControl   = GameObject.Find("audioManager").GetComponent<audioControl>();		

	}



	void Update () {

		//  プレイヤーの方向へ移動
		transform.Translate (0, speed, 0);


		//  弾がフレームの外へでたら自滅
        if (transform.position.y < -700 || transform.position.y > 700 || transform.position.x < -1000 || transform.position.x > 1000) {
			Destroy (this.gameObject);
        }
    }



	void OnTriggerEnter2D(Collider2D other){
		
		//  弾が当たった時の処理
		if(other.name == "enemy(Clone)"){				
			seAudioControl.sePlay(6);	// 敵被弾時のSE再生
								

			other.gameObject.GetComponent<enemy>().enemyHP_sub(power); // "攻撃力値"バレット弾の攻撃力から、敵のENEMY HPから引く
			
			// 弾が敵に当たった時にエフェクト表示
			Instantiate (effect_obj_explosion, this.transform.position, Quaternion.identity);


			// バレット弾をデストロイ
			Destroy (this.gameObject); 
				
		}
	}	




}
