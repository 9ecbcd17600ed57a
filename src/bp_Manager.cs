using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the BP balance, earned by kills and spent on upgrades and repairs. The balance label is
/// this object's own Text.
/// </summary>
public class bp_Manager : MonoBehaviour {
	private int bp;		//所持BP

	// Update is called once per frame
	void Update () {
		//ラベルの更新
		gameObject.GetComponent<Text> ().text = bp.ToString ();
	}

	public void addBP(int value){
		this.bp += value;
	}

	public void subBP(float cost){
		this.bp -= (int)cost;
	}

	public int getBP(){
		return this.bp;
	}

	//セーブ処理
	public void save_bp_Manager(){
		PlayerPrefs.SetInt ("bp", this.bp);
	}
	//ロード処理
	public void load_bp_Manager(){
		// The current value is the fallback when the key has never been saved.
		this.bp = PlayerPrefs.GetInt ("bp", this.bp);
	}
}
