/*
 * Moves one falling enemy and settles its fate. It takes its start position, HP and ammo drop from
 * enemy_generator and loses HP through enemyHP_sub. Each frame it either dies, scoring and
 * refilling ammo, or after passing y -600 it damages the player. Both outcomes call subEnemyCount
 * once and destroy the object, which lets the generator tell when the wave is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemy : MonoBehaviour {
    private GameObject score;
    private GameObject bp;
    private float speed;
    private float rotaValue;
    private double enemyHP;
    private int dropBP;
    private double dropPower;
    private GameObject EnemyManager;
    public GameObject effect_obj_break;
    public GameObject effect_obj_breaking;
    private audioControl seAudioControl;

    // Use this for initialization
    void Start () {
        EnemyManager = GameObject.Find("EventSystem");

        score = GameObject.Find("score");
        bp = GameObject.Find("BPManager");

        transform.position = EnemyManager.GetComponent<enemy_generator>().setPos(transform.position);
        enemyHP = EnemyManager.GetComponent<enemy_generator>().setHP();
        dropBP = EnemyManager.GetComponent<enemy_generator>().setBP();
        // Damage the player takes if this enemy gets through, e.g. a drop of 2 ammo means 2000.
        dropPower = dropBP * 1000;

        speed = 1;
        // Spin of 1 to 3 degrees per frame, chosen once for each enemy.
        rotaValue = 1.0f + (2.0f * Random.value);

        seAudioControl = GameObject.Find("audioManager").GetComponent<audioControl>();
    }

    //ダメージ処理（武器からの持ってくる）
    public void enemyHP_sub(double power)
    {
        this.enemyHP -= power;
    }
	// Update is called once per frame
	void Update () {
        transform.Translate(0, -speed, 0, Space.World);
        transform.Rotate(0, 0, rotaValue);

        // Death is checked before the bottom line, so an enemy killed on the frame it crosses
        // counts only as a kill.
        if (enemyHP <= 0) //エネミーが倒された時
        {
            score.GetComponent<calc_score>().kill++;
			score.GetComponent<calc_score>().addScore();    //スコア増加
			score.GetComponent<calc_score>().addBTime();    //ボーナスタイムを増やす
			bp.GetComponent<bp_Manager>().addBP(dropBP);  //残弾を増やす
            Instantiate(effect_obj_break, transform.position, Quaternion.identity); //エフェクトを出す
            seAudioControl.sePlay(7);//勝利音生成
            EnemyManager.GetComponent<enemy_generator>().subEnemyCount();     //エネミーカウント減らす
            Destroy(gameObject);        //エネミー消える
        }

		//相手が到達した時
		else if (transform.position.y < -600){    //一定座標を超えるまで、このオブジェクトは動き続ける
            Instantiate(effect_obj_breaking, transform.position, Quaternion.identity); //エフェクトを出す
            // Plays clip 8 or 9, since integer Random.Range excludes its upper bound.
            seAudioControl.sePlay(Random.Range(8,10));//敗北音生成
            GameObject.Find("player").GetComponent<player_control>().subHP(dropPower);//HP削る
            EnemyManager.GetComponent<enemy_generator>().subEnemyCount();     //エネミーカウント減らす
            Destroy(gameObject);    //一定座標にきたらこのオブジェクトを消す（カメラの範囲外でやっても効果なし）
        }
    }
}
