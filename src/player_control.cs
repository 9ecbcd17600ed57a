/*
 * Runs the player turret. It tracks durability and repair, counts owned, fired and remaining shots
 * for each bullet type, and reads input every frame to choose a type and fire. It also slides the
 * upgrade and game-over panels. Owned counts come from bullet_status_Manager through ref setters
 * called every frame. Fired counts rise here on each shot and fall when other objects call
 * shootingBulletsCountUp. Once subHP drains durability to zero, Update only slides panels and
 * spins the side parts. Save and load keep the durability values in PlayerPrefs and reset the
 * fired counts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class player_control : MonoBehaviour {

	public bool gameOverFlag;
	private double durability = 1000;
	private double repair = 100;
	private double autoRepair = 110;
	private double durability_now = 1000;
	public GameObject bullet_normal_obj;
	public GameObject bullet_explosion_obj;
	public GameObject bullet_line_obj;
	public GameObject bullet_remain_obj;
	public GameObject bullet_avatar_obj;
	private GameObject bulletTypeLabel_obj;
	private GameObject bulletTypeLabel_topCount_obj;
	private GameObject player_left;
	private GameObject player_right;
	private GameObject durabilityLabel_obj;
	private string bulletTypeLabelText = "Normal";
	private string bulletTypeLabelText_topCount = "0";
	private Color32[] bulletTypeLabelColor = new Color32[5]; 
	private int bulletType;
	private int waitTime;
	private int waitTimeValue;
	/// <summary>
	/// These arrays are indexed by bullet type: 0 normal, 1 explosion, 2 line, 3 remain, 4 avatar.
	/// Index 0 is not counted, because normal shots are unlimited.
	/// </summary>
	private int[] bulletsCount  = new int[5];
	private int[] remainingBullets  = new int[5];
	private int[] shootingBullets  = new int[5];
	/// <summary>
	/// All flags start false. A special type can fire only after canShotFlagChange sets its slot.
	/// </summary>
	private bool[] canShotFlag  = new bool[5];
	private int bulletTypeNumber;
	private bullet_status_Manager bullet_state;
	private bool addExplosionBulletFlag;
	private int addExplosionBullet;
	/// <summary>
	/// Frame counter for the timed explosion refund, which starts at 1.
	/// </summary>
	private int addaddExplosionBulletCount = 1;
	public bool upgradeFlag;
	public bool upgradeMoveFlag;
	private Vector3 upgradePos;
	private Vector3 gameOverPos;
	private bool reStartFlag;
	private audioControl seAudioControl;
	private int bullet_line_count = 1;

	// Use this for initialization
	void Start () {

		durability = 1000;
		repair = 100;
		// autoRepair is a tenth of max durability, so 1000 gives 100.
		autoRepair = durability / 10;
		durability_now = durability;
		waitTimeValue= 10;
		waitTime = waitTimeValue;

		gameOverFlag = false;
		upgradeFlag = false;
		upgradeMoveFlag = true;
		// Resting positions for the panels: the upgrade panel waits off screen at y 1200 and
		// slides to 60, and the game-over panel waits at -1000 and slides to 0.
		upgradePos = new Vector3(0, 1200, 0);
		reStartFlag = false;
		gameOverPos =  new Vector3 (0, -1000, 0);

		bulletTypeLabel_obj = GameObject.Find ("bulletType");
		bulletTypeLabel_topCount_obj = GameObject.Find ("bulletCount");
		player_left = GameObject.Find ("player_left");
		player_right = GameObject.Find ("player_right");
		durabilityLabel_obj = GameObject.Find ("durabilityLabel");
		this.bulletTypeLabelColor[0] = new Color32 (255, 243, 40, 255);
		this.bulletTypeLabelColor[1] = new Color32 (255, 68, 37, 255);
		this.bulletTypeLabelColor[2] = new Color32 (78, 255, 37, 255);
		this.bulletTypeLabelColor[3] = new Color32 (180, 37, 255, 255);
		this.bulletTypeLabelColor[4] = new Color32 (37, 53, 255, 255);
		bulletTypeNumber = 0;

		this.bullet_state = GameObject.Find ("bullet_status").GetComponent<bullet_status_Manager> ();

		// The slots are passed by ref so bullet_status_Manager can write the owned count straight
		// into each slot.
		this.bullet_state.set_bullet_explosion_bullet (ref this.bulletsCount[1]);//1:explosion
		this.bullet_state.set_bullet_line_bullet (ref this.bulletsCount[2]);//2:line
		this.bullet_state.set_bullet_remain_bullet (ref this.bulletsCount[3]);//3:remain
		this.bullet_state.set_bullet_avatar_bullet (ref this.bulletsCount[4]);//4:avatar

		this.addExplosionBulletFlag = false;
		this.addExplosionBullet = 0;
		this.addaddExplosionBulletCount = 1;

		this.seAudioControl = GameObject.Find ("audioManager").GetComponent<audioControl> ();
	}




	public void set_Player_state_dur(double dur){
		this.durability = dur;
		// Rounded down to whole points; for example, 1255 gives 125.
		this.autoRepair = Mathf.Floor ((float)durability / 10);
	}
	
	public void set_Player_state_rep(double rep){
		this.repair = rep;
	}
	
	
	
	public void subHP(double power){
		if (!gameOverFlag) {
			// Durability is clamped at 0 on defeat. The score preview runs once because later hits
			// are ignored by the gameOverFlag check.
			this.durability_now -= power;
			if (this.durability_now <= 0) {
				GameObject.Find ("score").GetComponent<calc_score> ().SvorePreview ();
				durability_now = 0;
				this.gameOverFlag = true;
				upgradeMoveFlag = true;
			}
			this.durabilityLabel_obj.GetComponent<Text> ().text = this.durability_now.ToString ();
		}
	}
	
	public void addAutoHP(){
		if (!gameOverFlag) {
			
			seAudioControl.sePlay (12);
			
			// Adds autoRepair plus repair, capped at max. With max 1000 and both bonuses at 100,
			// 850 becomes 1000 rather than 1050.
			this.durability_now += autoRepair + repair;
			if( this.durability_now > durability){
				this.durability_now = this.durability;
			}
			this.durabilityLabel_obj.GetComponent<Text> ().text = this.durability_now.ToString ();
		}
	}
	
	
	public void addHP(){
		// Manual repair spends 10 BP and is skipped at full durability or after game over, so no
		// BP is charged for nothing.
		if (!gameOverFlag && this.durability_now < this.durability) {
			
			seAudioControl.sePlay (12);
			
			this.durability_now += this.repair;
			if( this.durability_now > this.durability){
				this.durability_now = this.durability;
			}
			this.durabilityLabel_obj.GetComponent<Text> ().text = this.durability_now.ToString ();
			GameObject.Find ("BPManager").GetComponent<bp_Manager> ().subBP (10);
		}
	}
	
	
	//shootingBulletsカウントアップ
	public void shootingBulletsCountUp(int type){
		if (type == 5) {//laser
			type = 2;
			this.shootingBullets [type] -= 1;
		}
		// Type 6 refunds nothing yet. It queues one explosion refund, which Update applies when
		// the timer fires.
		if (type == 6) {//recur
			type = 1;
			this.addExplosionBulletFlag = true;
			this.addExplosionBullet++;
		} else {
			this.shootingBullets [type] -= 1;
		}
		// Fired counts are kept from going negative here.
		if (this.shootingBullets [type] < 0) {
			this.shootingBullets [type] = 0;
		}
	}
	
	//canShotFlagの切り替え
	public void canShotFlagChange(int type){
		this.canShotFlag [type] = true;
	}


	/////////////////////////////////////
	//リザルトボード
	/////////////////////////////////////

	//リトライボタンがクリックされた際に呼ばれるメソッド
	//リザルトボードをスライドして退場させるために必要
	public void resultBoard_setReStartFlag(){
		this.reStartFlag = true;
	}

	///////////////////////////////////
	//data 処理
	///////////////////////////////////
	//セーブメソッド
	public void save_player_control(){
		// Stored as ints, so any fractional durability is cut off on save.
		PlayerPrefs.SetInt ("durability", (int)this.durability);
		PlayerPrefs.SetInt ("repair", (int)this.repair);
		PlayerPrefs.SetInt ("autoRepair", (int)this.autoRepair);
		PlayerPrefs.SetInt ("durability_now", (int)this.durability_now);
	}

	//ロードメソッド
	public void load_player_control(){
		// When a key is missing, the current in-memory value is kept as the default.
		this.durability = PlayerPrefs.GetInt ("durability", (int)this.durability);
		this.repair     = PlayerPrefs.GetInt ("repair", (int)this.repair);
		this.autoRepair = PlayerPrefs.GetInt ("autoRepair", (int)this.autoRepair);
		this.durability_now = PlayerPrefs.GetInt ("durability_now", (int)this.durability_now);

		//シューティングバレットカウントのリセット
		for (int i = 0; i < 5; i++) {
			// Clearing the fired counts makes the remaining counts equal the restored owned counts
			// on the next frame.
			this.shootingBullets [i] = 0;
		}
		//爆撃弾に関するカウントのリセット
		this.addExplosionBulletFlag = false;
		this.addExplosionBullet = 0;
		this.addaddExplosionBulletCount = 1;

		//レストアメソッド
		this.durabilityLabel_obj.GetComponent<Text> ().text = this.durability_now.ToString ();
	}


	// Update is called once per frame
	void Update () {

		if (!gameOverFlag) {

			/////////////////////////////////////
			//upgrade モードへの移行処理
			/////////////////////////////////////

			//アップグレードモードへの移行に必要な処理
			if ( this.upgradeMoveFlag ) {
				//アップグレードか否か
				if (this.upgradeFlag) {

					//CHOICE UPGRADE!!が縦に降りてくる処理
					if (upgradePos.y > 60) {
						// Moves 100 units a frame: from 1200, y reaches 0 after 12 frames, and the
						// next frame snaps it to 60 and stops the motion.
						upgradePos.y -= 100;
					} else {
						upgradePos.y = 60;
						this.upgradeMoveFlag = false;
					}

				} else {

					//CHOICE UPGRADE!!が画面外に行く処理

					if (upgradePos.y < 1200) {
						upgradePos.y += 100;
					} else {
						upgradePos.y = 1200;
						this.upgradeMoveFlag = false;
					}
				}
				GameObject.Find ("bsPanel").GetComponent<RectTransform> ().localPosition = upgradePos;
			}

			//UpgradeモードをOffにする処理
			if( Input.GetButton ("keyEscape") && this.upgradeFlag ) {
				// Escape leaves upgrade mode through the button's own handler, so the button
				// colors stay in step.
				GameObject.Find ("playing").GetComponent<my_button> ().OnClick_upGrade ();
			}

			//暇つぶし爆撃カウント
			if (this.addExplosionBulletFlag) {

				// Every 18000 frames, one queued explosion refund is applied by lowering the fired
				// count. Resetting the counter to 1 makes the next refund wait about another 18000
				// frames.
				if (this.addaddExplosionBulletCount % 18000 == 0) {

					seAudioControl.sePlay (13);
					this.addaddExplosionBulletCount = 1;
					this.shootingBullets [1]--;
					this.addExplosionBullet--;
					if (this.addExplosionBullet <= 0) {
						this.addExplosionBulletFlag = false;
					}
				}

				this.addaddExplosionBulletCount++;
			}

			//bullet_statusで編集されたバレットの値を参照するオブジェクトを更新する
			this.bullet_state.set_bullet_explosion_bullet (ref this.bulletsCount[1]);
			this.bullet_state.set_bullet_line_bullet (ref this.bulletsCount[2]);
			this.bullet_state.set_bullet_remain_bullet (ref this.bulletsCount[3]);
			this.bullet_state.set_bullet_avatar_bullet (ref this.bulletsCount[4]);

			//残りのバレットの数 = 持っているバレットの数 - 発射したバレットの数
			bulletTypeNumber = 1;
			// Remaining shots for types 1 to 4 are recomputed every frame from the freshly set
			// owned counts.
			while (bulletTypeNumber < 5) {
				remainingBullets [bulletTypeNumber] = bulletsCount [bulletTypeNumber] - shootingBullets [bulletTypeNumber];
				bulletTypeNumber++;
			}

			transform.Rotate (new Vector3 (0, 0, 0));
			player_left.transform.Rotate (new Vector3 (0, 0, -2));
			player_right.transform.Rotate (new Vector3 (0, 0, 2));



			/** ボタン ＋ 弾丸 **/
			if (Input.GetButton ("bullet_explosion")) {
				this.bulletTypeLabelText = "Explosion";
				this.bulletType = 1;

				//残りのバレットのカウントを表示に反映
				//爆撃弾の暇つぶしがあるならば カウント表示
				if (!this.addExplosionBulletFlag) {
					this.bulletTypeLabelText_topCount = remainingBullets [bulletType].ToString ();//1:explosion
				} else {//18000 == 5min
					// With a refund pending, the label shows remaining shots, then frames left
					// divided by 60, then a digit cycling from 9 down to 1. At counter 100 the
					// last two parts read 298.8.
					this.bulletTypeLabelText_topCount 
					= remainingBullets [bulletType].ToString () + ":" 
						+ ((18000 - this.addaddExplosionBulletCount) / 60).ToString()
						+ "." + (9 - (this.addaddExplosionBulletCount % 9)).ToString();
				}

			} else if (Input.GetButton ("bullet_line")) {
				this.bulletTypeLabelText = "Line";
				this.bulletType = 2;
				this.bulletTypeLabelText_topCount = remainingBullets [bulletType].ToString ();//2:line
			} else if (Input.GetButton ("bullet_remain")) {
				this.bulletTypeLabelText = "Remain";
				this.bulletType = 3;
				this.bulletTypeLabelText_topCount = remainingBullets [bulletType].ToString ();//3:remain
			} else if (Input.GetButton ("bullet_avatar")) {
				this.bulletTypeLabelText = "Avatar";
				this.bulletType = 4;
				this.bulletTypeLabelText_topCount = remainingBullets [bulletType].ToString ();//4:avatar
			} else {
				this.bulletTypeLabelText = "Normal";
				this.bulletType = 0;
				this.bulletTypeLabelText_topCount = "∞";
			}

			bulletTypeLabel_obj.GetComponent<Text> ().text = bulletTypeLabelText;
			// The label color comes from the table filled in Start, indexed by the selected type.
			this.bulletTypeLabel_obj.GetComponent<Text> ().color = this.bulletTypeLabelColor [this.bulletType];

			bulletTypeLabel_topCount_obj.GetComponent<Text> ().text = this.bulletTypeLabelText_topCount;
			this.bulletTypeLabel_topCount_obj.GetComponent<Text> ().color = this.bulletTypeLabelColor [this.bulletType];

			// waitTime counts frames between shots; with waitTimeValue 10, holding the mouse fires
			// at most once every 10 frames.
			if (this.waitTime > 0) {
				this.waitTime--;
			}

			// No shots are fired while upgrade mode is on.
			if ((Input.GetMouseButton (0)) && !this.upgradeFlag && this.waitTime <= 0) {

				//弾丸発射インターバル
				this.waitTime = this.waitTimeValue;

				//これはこのメソッドが発射しているのだ
				switch (bulletType) {
				case 0:

					seAudioControl.sePlay (5);

					Instantiate (	//弾を生成
						this.bullet_normal_obj, 
						transform.position, 
						Quaternion.identity);
					break;
				case 1:
					//弾があるかかをチェック -> (is there line?) && can you shot?(スコアによる解放)
					if (remainingBullets [bulletType] > 0 && this.canShotFlag [bulletType]) { 

						seAudioControl.sePlay (5);

						Instantiate (	//弾を生成
							this.bullet_explosion_obj, 
							transform.position, 
							Quaternion.identity
						);

						this.shootingBullets [bulletType] += 1;
					}
					break;
				case 2:

					if (remainingBullets [bulletType] > 0 && this.canShotFlag [bulletType]) {

						seAudioControl.sePlay (5);

						GameObject bullet = Instantiate (	//弾を生成
							this.bullet_line_obj);
						bullet.transform.position = transform.position;
						// Each line bullet gets the next sequential number, which goes into both
						// its name and its bullet_line component. The counter is never reset by
						// this class.
						bullet.name = "bullet_line" + bullet_line_count.ToString ();
						bullet.GetComponent<bullet_line> ().number = this.bullet_line_count;
						this.bullet_line_count++;
						this.shootingBullets [bulletType] += 1;
					}
					break;
				case 3:
					if (remainingBullets [bulletType] > 0 && this.canShotFlag [bulletType]) {

						seAudioControl.sePlay (5);

						Instantiate (	//弾を生成
							this.bullet_remain_obj, 
							transform.position, 
							Quaternion.identity);
						this.shootingBullets [bulletType] += 1;
					}
					break;
				case 4:
					if (remainingBullets [bulletType] > 0 && this.canShotFlag [bulletType]) {

						seAudioControl.sePlay (5);

						Instantiate (	//弾を生成
							this.bullet_avatar_obj, 
							transform.position, 
							Quaternion.identity);
						this.shootingBullets [bulletType] += 1;
					}
					break;
				default:

					seAudioControl.sePlay (5);

					Instantiate (	//弾を生成
						this.bullet_normal_obj, 
						transform.position, 
						Quaternion.identity);
					break;
				}

			}

		} else {

			//////////
			//score
			/////////

			//リザルトボードがトライボタンをクリックによって退場
			if (this.reStartFlag) {
				//ゲームオーバー表示が画面外に行くのに必要な処理
				if (gameOverPos.y > -1000) {
					// The panel slides down 100 units a frame and is clamped at -1000, after which
					// it is no longer moved.
					gameOverPos.y -= 100;
					if (gameOverPos.y < -1000) {
						gameOverPos.y = -1000;
					}
					GameObject.Find ("gameOverPanel").GetComponent<RectTransform> ().localPosition = gameOverPos;
				} 
			} else {
				//リザルトボードがスライドして登場
				if (gameOverPos.y < 0) {
					// From -1000, the panel reaches 0 in 10 frames.
					gameOverPos.y += 100;
					if (gameOverPos.y > 0) {
						gameOverPos.y = 0;
					}
					GameObject.Find ("gameOverPanel").GetComponent<RectTransform> ().localPosition = gameOverPos;
				} 
			}


			//////////
			//upgrade
			/////////

			//アップグレードボードの退場処理
			if ( this.upgradeMoveFlag ) {
				//CHOICE UPGRADE!!が画面外に行く処理
				if (upgradePos.y < 1200) {
					// After game over, the upgrade panel slides back to 1200 whatever upgradeFlag
					// says, because subHP set upgradeMoveFlag on defeat.
					upgradePos.y += 100;
				} else {
					upgradePos.y = 1200;
					this.upgradeMoveFlag = false;
				}
				GameObject.Find ("bsPanel").GetComponent<RectTransform> ().localPosition = upgradePos;
			}


			transform.Rotate (new Vector3 (0, 0, 0));
			player_left.transform.Rotate (new Vector3 (0, 0, -2));
			player_right.transform.Rotate (new Vector3 (0, 0, 2));
		}
	}


}
