/*
 * Fires a bullet from its spawn point toward the mouse position at spawn time, moving it along its
 * up axis each frame. Pressing the right mouse button while "bullet_remain" is held switches it to
 * the remain state. It then spawns an explosion and remain_play_obj at its position, plays sound 7
 * and destroys itself. Hitting "enemy(Clone)" deals power damage, leaving the box x ±1000 / y ±700
 * ends it, and both of these give the player 3 shots back; the remain state does not.
 */
using UnityEngine;

using UnityEngine.UI; // UIに関する処理を書くときに必要!

public class bullet_remain : MonoBehaviour {

	private Vector3 mousePos_Screen;
	private Vector3 mousePos_World;
	private Vector3 diff;

	private double power = 10.0;
	private float speed = 10f; //  スピード
	private int remainCount = 1; //残すカウント

	private bool abilityFlag;

	public GameObject remain_play_obj; //弾停滞のゲームオブジェクト
	public GameObject effect_obj_explosion; // 爆弾の爆発のエフェクト

	private audioControl seAudioControl;
	
	void Start () {

		power = 10;
		speed = 10f;
		remainCount = 1;


		//  矢を|クリック座標へ向けて飛ばすため、計算をしておく
		mousePos_Screen = Input.mousePosition; // 現在のクリック座標にある矢をとって
		mousePos_Screen.z = 0f;
		// Both z values are zeroed, so diff is a direction in the XY plane only.
		mousePos_World = Camera.main.ScreenToWorldPoint (mousePos_Screen); //画面座標をワールド座標へ変更(set angle)
		mousePos_World.z = 0f;
		diff = (mousePos_World - this.transform.position).normalized; // ベクトルを[current position]へ向ける
		this.transform.rotation = Quaternion.FromToRotation (Vector3.up, diff); // バレットの角度を回転設定



		seAudioControl   = GameObject.Find("audioManager").GetComponent<audioControl>();		

	}



	void Update () {


		// Every live instance polls this input on its own, so one press switches all bullets in
		// flight at once.
		if (Input.GetMouseButtonDown(1) && Input.GetButton("bullet_remain")) { // 右クリック     
			abilityFlag = true;
		}


		//残留状態の場合
		if (abilityFlag) {
			// With remainCount starting at 1: the effect and remain object spawn once, the count
			// drops to 0, and the check below destroys the bullet in the same frame.
			if (remainCount > 0) {

				Instantiate (effect_obj_explosion, this.transform.position, Quaternion.identity);
				Instantiate (remain_play_obj, this.transform.position, Quaternion.identity);

				remainCount--;
			}

			if (remainCount == 0) {
				seAudioControl.sePlay(7);	// 残留爆発時のSE再生
				Destroy (this.gameObject);
			}


		//通常爆弾状態
		}else{


			//  プレイヤーの方向へ移動
			transform.Translate (0, speed, 0);


			//  弾がフレームの外へでたら自滅
	        if (transform.position.y < -700 || transform.position.y > 700 || transform.position.x < -1000 || transform.position.x > 1000) {
	        	// Leaving the play area gives back the same 3 shots as an enemy hit.
	        	GameObject.Find("player").GetComponent<player_control>().shootingBulletsCountUp(3);
				Destroy (this.gameObject);
			}
        }


    }



	void OnTriggerEnter2D(Collider2D other){
		
		//  弾が当たった時の処理
		if(other.name == "enemy(Clone)"){
				
			seAudioControl.sePlay(6);	// 敵被弾時のSE再生


			other.gameObject.GetComponent<enemy>().enemyHP_sub(power); // "攻撃力値"バレット爆発弾の攻撃力から、敵のENEMY HPから引く
			
			// 弾が敵に当たった時にエフェクト表示
			Instantiate (effect_obj_explosion, this.transform.position, Quaternion.identity);



			//代わりに発射できるプレイヤーの弾数増やす
			GameObject.Find("player").GetComponent<player_control>().shootingBulletsCountUp(3);


			// バレット弾をデストロイ
			Destroy (this.gameObject);

				
		}
	}	

}
