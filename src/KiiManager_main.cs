/*
 * Stores a player's score record in a Kii Cloud bucket and builds the online ranking from it. Each
 * record is a KiiObject in the "my_app_data" bucket with CHARACTER_NAME, HIGH_SCORE and WAVE_LV.
 * The save and load calls find a player's records by matching CHARACTER_NAME against userId, so
 * setUserID must run first or they act on "guest". Server calls are asynchronous and answer
 * through callbacks. A failure ends the callback with nothing changed and nothing reported back to
 * the caller.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;
using UnityEngine.UI;

public class KiiManager_main : MonoBehaviour {
    /// <summary>
    /// Only the query callbacks fill this, so it holds a server value only after a callback has
    /// run. SaveHighScoreData overwrites it with the stored best before comparing.
    /// </summary>
    private int myHighScore;
	private string userId = "guest";
	private Text nameLabel;
	private Text scoreLabel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    //ユーザー名セッタ
    public void setUserID(string name)
    {
        this.userId = name;
    }

    //ハイスコアデータの初期化（新規登録の時以外呼ばれない）
    public void InitHighScoreData()
    {
        //データベースのインスタンス取得
        KiiBucket hightScoreDB = Kii.Bucket("my_app_data");

        //Kiiオブジェクトの初期化
        KiiObject obj = hightScoreDB.NewKiiObject();
        // Writes a fresh record at score 0 and wave 0 without looking for an existing one, so
        // calling this twice for one name leaves two records.
        obj["CHARACTER_NAME"] = this.userId;
        obj["HIGH_SCORE"] = 0;
		obj["WAVE_LV"] = 0;

        //サーバに保存
        obj.Save((KiiObject updatedObj, System.Exception e) =>
        {
            if (e != null)
            {
                //失敗
                return;
            }
            //保存成功
            return;
        });
    }

    //ハイスコアの保存
    public void SaveHighScoreData(int score, int waveLv) {

		KiiBucket appBucket = Kii.Bucket ("my_app_data");
		// The same query object is run again for the second lookup, so both lookups match records
		// by the current userId.
		KiiQuery query = new KiiQuery (KiiClause.Equals ("CHARACTER_NAME", userId));

		//まず、データを取得して
		appBucket.Query (query, (KiiQueryResult<KiiObject> result, System.Exception e) => {
			if (e != null) {
				//ネットワークエラー、オフライン状態、データがありませんでした
				return;
			}
			//データがありました
			//記録されたScourと比較
			// With no record yet, any score is higher than the one held.
			myHighScore = 0;
			// If several records share the name, the one enumerated last decides myHighScore; with
			// none, it stays 0.
			foreach (KiiObject obj in result) {
				myHighScore = obj.GetInt ("HIGH_SCORE");
			}

			//自分のスコアと比較して、自スコアが高いならば
			if (myHighScore < score) {
				//更新する
				appBucket.Query (query, (KiiQueryResult<KiiObject> result2, System.Exception e1) => {
					if (e1 != null) {
						//ネットワークエラー、オフライン状態、データがありませんでした
						return;
					}
					// A name whose first record was never saved (say, offline at sign-up) gets one here.
					if (result2.Count == 0) {
						KiiObject newObj = appBucket.NewKiiObject ();
						newObj ["CHARACTER_NAME"] = userId;
						result2.Add (newObj);
					}
					//データを更新します（ハイスコア、wave数）
					foreach (KiiObject obj in result2) {
						// Runs only when the new score is strictly higher: stored 400 with a new
						// 400 writes nothing, while 401 rewrites the record. Every matching record
						// gets the new score and wave, each in its own save, and a failed save
						// leaves that record as it was on the server.
						obj ["HIGH_SCORE"] = score;
						obj ["WAVE_LV"] = waveLv;
						obj.Save ((KiiObject updatedObj, System.Exception e2) => {
							if (e2 != null) {
								return;
							}
							return;
						}
						);
					}
					return;
				});
			}
			return;
		}
		);
}

    //ハイスコアの取得
    public void LoadHighScoreData()
    {
        // データベースの取得
        KiiBucket appBucket = Kii.Bucket("my_app_data");

        // クエリを作成
        KiiQuery query = new KiiQuery(KiiClause.Equals("CHARACTER_NAME", userId));     

        // 作成したクエリを実行
        appBucket.Query(query, (KiiQueryResult<KiiObject> result, System.Exception e) =>
        {
            if (e != null)
            {
                //ネットワークエラー、オフライン状態、データがありませんでした
                return;
            }
            //データがありました
            foreach (KiiObject obj in result)
            {
                // ハイスコアを格納
                myHighScore = obj.GetInt("HIGH_SCORE");
            }
            return;
        }
        );
    }
		

	//ハイスコアランキング表示
	public void DispHighScoreRanking()
	{
		//データベースインスタンスの生成
		KiiBucket Bucket = Kii.Bucket("my_app_data");

		//クエリ全体の取得
		KiiQuery query = new KiiQuery();                                    

		//オブジェクトの取得
		nameLabel = GameObject.Find("Label_username").GetComponent<Text>();
		// Both labels are looked up before the query starts, so the scene must hold objects named
		// Label_username and Label_score.
		scoreLabel = GameObject.Find("Label_score").GetComponent<Text>();

		//ランキングに載せる用の空のスペース生成
		string tempName = "\n";
		string tempScore = "\n";
		// Row count of the ranking board; rows the query leaves empty become "-----", e.g. 37
		// records leave 63 dash rows.
		int dummyNum = 100;


		//ハイスコアの取得の設定
		query.SortByDesc("HIGH_SCORE");                                   
		//取得数の設定
		query.Limit = 100;                                                  

		// クエリを実行
		Bucket.Query(query, (KiiQueryResult<KiiObject> result, System.Exception e) => {
			//通信エラーの処理
			if (e != null)
			{
				//ネットワークエラー、オフライン状態エラー、データがありませんでした
				return;
			}
			//ランキングの表示
			foreach(KiiObject obj in result)
			{
				//ユーザー名
				tempName = tempName + obj["CHARACTER_NAME"].ToString()+"\n";
				//ハイスコア
				tempScore = tempScore + obj["HIGH_SCORE"].ToString () + "\n";
			}
			dummyNum -= result.Count;
			for (int i=0; i<dummyNum; i++) {
				tempName += "-----\n";
				tempScore += "-----\n";			
			}
				// Both columns get the same blank first and last lines, so names and scores stay
				// on matching lines.
				tempName += "\n";
				tempScore += "\n";
			nameLabel.text = tempName;
			scoreLabel.text = tempScore;
            return;

		}
    );
	}
}
