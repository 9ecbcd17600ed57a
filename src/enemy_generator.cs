/*
 * Runs the waves. A button press through goToNextwave either starts a wave or cycles the spawn
 * speed. Update then spawns the wave's enemies at fixed intervals, and each enemy asks for its
 * position, HP and ammo drop as it starts. waveLv drives every per-wave value, while enemyCount
 * (still to spawn) and enemyCount_now (alive) decide when spawning ends and when waveClearFlag is
 * raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemy_generator : MonoBehaviour {
	private int gameCount;						//ゲームカウント
	private int baseSpeed = 120;				//敵の間隔
	/// <summary>
	/// Lane centres for one to four lanes. LineSelect picks a row and LineSelectOrder picks a lane
	/// in it.
	/// </summary>
	private float[][] linePattern = new float[][] {
		new float[] {0},
		new float[] {-320, 320},
		new float[] {-480, 0, 480},
		new float[] {-576, -192, 192, 576}
	};
	public bool waveClearFlag = true;
	public GameObject enemy_prefab;
	private bool playingFlag;
	private int waveLv;
	private int enemyCount;
	private int enemyCount_now;
	private bool enemyDoubleFlag;
	private GameObject score;
	private GameObject playing_obj;
	private ColorBlock newCBlock;
	private GameObject waveLabel_obj;
	private int LineSelect;
	private int LineSelectOrder;

	// Use this for initialization
	void Start () {
		gameCount = 0;
		waveLabel_obj=GameObject.Find ("waveLabel");
		
		score = GameObject.Find ("score");
		playing_obj = GameObject.Find ("playing");
		newCBlock = playing_obj.GetComponent<Button> ().colors;
	}

	public int getWaveLv(){
		return waveLv;
	}
	
	private void setEnemyCount() {
		enemyCount = this.waveLv * 5;
	}

	// 敵の位置取得
	public Vector3 setPos(Vector3 pos){
		Random.InitState (score.GetComponent<calc_score>().kill);
		// Seeding with the kill count ties the lane choice to how many enemies have died.
		// LineSelect is 0 to 3, so the index stays within the row's LineSelect+1 entries.
		LineSelectOrder = Mathf.RoundToInt (Random.Range (0, LineSelect+1));			//ダブル出現時はコレはもう１つ出現しないので
		Random.InitState (gameCount);			//同じcalc_scoreのタイミングでコレとぶつかるので、かぶらないように同時取得する変数を後ろにくっつけておく
		if (this.enemyDoubleFlag) {							//同時出現ならば
			// The lane centre plus an offset from -50 to +50, e.g. row 2, lane 0 gives x from -530
			// to -430. The first setPos after the double flag is set clears it and starts that
			// enemy higher up, at y 800.
			pos.x = linePattern [LineSelect] [LineSelectOrder] - 50 + Random.value * 100;	//出現させる軌道は同じ
			pos.y = 800;															//ただし、上空2体目
			this.enemyDoubleFlag = false;											//で、同時出現なので再度同時出現はオフに
		} else {
			pos.x = linePattern [LineSelect] [LineSelectOrder] - 50 + Random.value * 100;	//通常出現ならばランダムに軌道を決定
		}
		return pos;
	}

	//敵のHPを取得
	public int setHP(){
		return this.waveLv * 100;
	}
	public int setBP(){
		// Example: waves 1 to 9 drop 1, wave 10 drops 2, wave 25 drops 3. setHP gives wave 3
		// enemies 300 HP.
		return Mathf.FloorToInt(this.waveLv / 10f) + 1;
	}

	//エネミーカウントを増やす
	void addEnemyCount(){
		enemyCount_now++;
	}
	//エネミーカウントを減らす
	public void subEnemyCount(){
		enemyCount_now--;
	}

    //セーブ
    public void save_enemy_generator()
    {
        PlayerPrefs.SetInt("waveLv", this.waveLv);
    }
    //ロード
    public void load_enemy_generator()
    {
        this.waveLv= PlayerPrefs.GetInt("waveLv", this.waveLv);
		waveLabel_obj.GetComponent <Text>().text = "Lv." + waveLv.ToString();

    }

	public void goToNextwave() {
		if (!playingFlag) {
			playingFlag = true;
			baseSpeed = 120;
		} else {
			// Halves the interval through 120, 60, 30 and 15 and then wraps back to 120, so the
			// label reads ×1, ×2, ×4, ×8.
			if (baseSpeed != 120 / 8) {
				baseSpeed /= 2;
			} else {
				baseSpeed = 120;
			}
		}
		playing_obj.transform.Find ("Text").GetComponent<Text> ().text = "×" + (120 / baseSpeed).ToString ();
	}
	// Update is called once per frame
	void Update () {
		gameCount++;
		if (playingFlag) {
			// Nothing is left to spawn, so the press has started a new wave. Wave 3 gets 15
			// enemies and a lane row seeded by its number, so a given wave level gets the same row
			// each time.
			if (enemyCount == 0) {
				waveClearFlag = false;
				this.waveLv++;
				waveLabel_obj.GetComponent<Text> ().text = "Lv." + waveLv.ToString ();
				setEnemyCount ();
				Random.InitState(waveLv);
				LineSelect = Mathf.RoundToInt(Random.Range (0, 4));
				newCBlock.normalColor = new Color (39f / 256, 32f / 256, 240f / 256, 1);		//wave0で紫色開始
				newCBlock.highlightedColor = new Color (39f / 256, 32f / 256, 240f / 256, 1);
				playing_obj.GetComponent<Button> ().colors = newCBlock;
			} else {
				if (gameCount % baseSpeed == 0) {			//gameCountが敵の速度の120で割り切れるなら
					Instantiate (this.enemy_prefab);			//敵を発生させる（生成）
					enemyCount--;								//エネミーの出現数を減らす
					addEnemyCount ();							//エネミーを発生させてエネミーのカウントを増やす

					//7匹で1匹同時に出現
					if (enemyCount % 7 == 0 && enemyCount != 0) {				//エネミーが７で割り切れるなら同時出現
						this.enemyDoubleFlag = true;							//trueにしてsetEnemyFlagに伝える
						Instantiate (this.enemy_prefab);
						enemyCount--;
						addEnemyCount ();
					}
					//ここまで

					//エネミーの発生が終わったらフラグを下ろす
					if (enemyCount == 0) {						//エネミーの出現数が０になったら

						// Spawning is over: the button turns white, the speed resets to ×1, and
						// the next press starts a new wave.
						newCBlock.normalColor = new Color (1, 1, 1, 1);
						newCBlock.highlightedColor = new Color (1, 1, 1, 1);
						playing_obj.GetComponent<Button> ().colors = newCBlock;

						playingFlag = false;
						baseSpeed = 120;
						playing_obj.transform.Find ("Text").GetComponent<Text> ().text = "×" + (120 / baseSpeed).ToString ();

						//バーサーカーHP回復
						GameObject.Find ("player").GetComponent<player_control> ().addAutoHP ();
					}
				}
			}
		} else {
			// Set only once every spawned enemy has died or reached the bottom.
			if (enemyCount_now == 0) {	//waveが終了した（エネミーの生成が終わり2秒後に）
				waveClearFlag = true;	//プレイヤーの影などに通知
			}
		}
	}
}
