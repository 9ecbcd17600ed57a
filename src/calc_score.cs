/*
 * Tracks the current run's score and a frame-counted bonus timer, shows both on labels every
 * frame, and keeps a local top-three list in PlayerPrefs. Enemies call addScore and addBTime on
 * each kill. At game over, SvorePreview updates the top three, fills the game-over labels and
 * passes the score and wave level to the cloud save.
 */
using UnityEngine;
using UnityEngine.UI;

public class calc_score : MonoBehaviour {
	public int kill;
	private int scorePoint;		//スコア
	/// <summary>
	/// Frames of bonus left: each kill adds 120, up to 600, and Update takes one away per frame.
	/// BTPoint grows while this lasts and is added to every kill's score.
	/// </summary>
	private int BTime;			//ボーナスタイム
	private int BTPoint;		//ボーナスタイム処理用
	private  int gameCount;		//ゲーム全体のカウント
	private int HighScore1;		//スコアランキング
	private int HighScore2;
	private int HighScore3;
	private GameObject player_obj;
	private GameObject bonusTime_obj;
	private int wavelv;

	// Use this for initialization
	void Start () {
		scorePoint = 0;			//スコアはスタート時に0になり
		kill = 0;
		BTime = 0;				//ボーナスタイムは0
		BTPoint = 0;			//ボーナスタイムポイントは0
		gameCount = 0;			//ゲームカウント

		HighScore1 = PlayerPrefs.GetInt ("HighScore1",0);
		HighScore2 = PlayerPrefs.GetInt ("HighScore2",0);
		HighScore3 = PlayerPrefs.GetInt ("HighScore3",0);

		player_obj = GameObject.Find ("player");
		bonusTime_obj = GameObject.Find ("bonusTime");
	}
	
	// Update is called once per frame
	void Update () {
		gameCount++;
		if (BTime > 0) {						//ボーナスタイムが0秒以上である場合
			// gameCount counts all frames, not bonus frames, so the first point can arrive sooner
			// than 60 frames into a bonus.
			if (gameCount % 60 == 0) {
				BTPoint++;						//ボーナスタイム中の一時的なポイント（一時的に＋１）
			}
			BTime--;							//ＢＴは１減り続ける
			if (BTime == 0) {					//もしＢＴが０になったらBTポイントは消える
				BTPoint = 0;
			}
		}

		//ラベルの更新
		gameObject.GetComponent<Text> ().text = scorePoint.ToString ();
		bonusTime_obj.GetComponent<Text> ().text = BTPoint.ToString () + " bonus";
	}

    //スコアのゲッター
    public int getScore()
    {
        return this.scorePoint;
    }

    //スコア処理
    public void addScore(){
		if (!player_obj.GetComponent<player_control> ().gameOverFlag) {
			// Example: with BTPoint at 3 during a bonus, a kill adds 13. After game over a kill
			// adds nothing.
			this.scorePoint += 10;
			if (this.BTime > 0) {
				this.scorePoint += this.BTPoint;
			}
		}
	}

	public void addBTime() {				//ボーナスタイムの加算
        this.BTime += 120;
		if (this.BTime > 600) {
            this.BTime = 600;
		}
	}

	public void SvorePreview(){
		saveScore ();
		GameObject.Find ("gameOver_ScoreLabel").GetComponent<Text> ().text = "Score:" + scorePoint.ToString();
		GameObject.Find ("gameOver_Ranking").GetComponent<Text> ().text = "Ranking\n" +
		"1:" + HighScore1.ToString() + "\n" +
		"2:" + HighScore2.ToString() + "\n" +
		"3:" + HighScore3.ToString();

        wavelv = GameObject.Find("EventSystem").GetComponent<enemy_generator> ().getWaveLv ();
		GameObject.Find ("KiiInitialize").GetComponent<KiiManager_main> ().SaveHighScoreData (scorePoint, wavelv);
   	}

    //ハイスコア処理
    public void saveScore()
    {
		// Strict comparisons insert the score and push lower entries down, so a tie does not
		// enter. With 500, 300, 100, a score of 300 gives 500, 300, 300.
		if (scorePoint > HighScore1) {
			HighScore3 = HighScore2;
			HighScore2 = HighScore1;
			HighScore1 = scorePoint;
		} else if (scorePoint > HighScore2) {
			HighScore3 = HighScore2;
			HighScore2 = scorePoint;
		} else if (scorePoint > HighScore3) {
			HighScore3 = scorePoint;
		}
		PlayerPrefs.SetInt ("HighScore1", HighScore1);
		PlayerPrefs.SetInt ("HighScore2", HighScore2);
		PlayerPrefs.SetInt ("HighScore3", HighScore3);
		PlayerPrefs.Save ();
    }

    //セーブ処理
    public void save_calc_score()
    {
        PlayerPrefs.SetInt("kill", kill);
        PlayerPrefs.SetInt("scorePoint", scorePoint);
    }
    //ロード処理
    public void load_calc_score()
    {
        // The current values serve as defaults, so with nothing saved they stay as they are.
        kill = PlayerPrefs.GetInt("kill", kill);
        scorePoint = PlayerPrefs.GetInt("scorePoint", scorePoint);
    }
}
