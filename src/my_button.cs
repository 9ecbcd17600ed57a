/*
 * Holds the click handlers for buttons on the title, option, game, game-over, ranking and credit
 * screens. Most handlers play a sound through audioControl. They then either ask that screen's
 * fade component to switch to a named scene, or call into game components found by object name.
 * Start caches the audio controller and the EventSystem object that carries enemy_generator, so
 * handlers using those fields must run after Start. Save and Load fan out to the player, score,
 * BP, bullet-status and enemy-generator components, and do so only while a wave is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class my_button : MonoBehaviour {

	private audioControl seAudioControl;
	private GameObject fade_obj;
	private ColorBlock upgradeColor;
	private GameObject enemy_generator_obj;
	
	///////////////////////
	//タイトルボタンメソッド
	///////////////////////
	public void OnClick_Start(){
		this.seAudioControl.sePlay (0);
		this.fade_obj = GameObject.Find ("background_fade");
		// Each screen has its own fade component type, so a handler only works in the scene it
		// belongs to; the title handlers use fadeInOut_sceneTitle.
		this.fade_obj.GetComponent <fadeInOut_sceneTitle> ().setScene ("scene_game");
	}

	public void OnClick_Option(){
		this.seAudioControl.sePlay (0);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneTitle> ().setScene ("scene_option");
	}

	public void OnClick_Credit(){
		this.seAudioControl.sePlay (0);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneTitle> ().setScene ("scene_credit");
	}
		
	public void OnClick_Ranking(){
		this.seAudioControl.sePlay (0);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneTitle> ().setScene ("scene_ranking");
	}

	////////////////////////
	//オプションボタンメソッド
	////////////////////////
	public void OnClick_BackToTitle(){
		this.seAudioControl.sePlay (1);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneOption> ().setScene ("scene_title");
	}

	public void OnClick_SaveDataClear(){
		this.seAudioControl.sePlay (0);

		// The three high scores are read before DeleteAll and written back afterwards. Clearing
		// save data therefore wipes every other key but keeps the ranking.
		int hiScore_1 = PlayerPrefs.GetInt ("HighScore1", 0);
		int hiScore_2 = PlayerPrefs.GetInt ("HighScore2", 0);
		int hiScore_3 = PlayerPrefs.GetInt ("HighScore3", 0);
		
		PlayerPrefs.DeleteAll ();
		
		PlayerPrefs.SetInt ("HighScore1", hiScore_1);
		PlayerPrefs.SetInt ("HighScore2", hiScore_2);
		PlayerPrefs.SetInt ("HighScore3", hiScore_3);
	}

	public void OnClick_RankingClear(){
		this.seAudioControl.sePlay (0);
		PlayerPrefs.SetInt ("HighScore1", 0);
		PlayerPrefs.SetInt ("HighScore2", 0);
		PlayerPrefs.SetInt ("HighScore3", 0);
	}

	/////////////////
	//プレイングメソッド
	/////////////////
	public void OnClick_Playing(){
		// Advancing to the next wave is ignored once the player is game over.
		if (!GameObject.Find ("player").GetComponent<player_control> ().gameOverFlag) { 
			this.seAudioControl.sePlay (3);
			this.enemy_generator_obj.GetComponent<enemy_generator> ().goToNextwave ();
		}
	}

	public void OnClick_upGrade(){
		this.seAudioControl.sePlay (0);
		this.upgradeColor = GameObject.Find ("upgrade").GetComponent<Button> ().colors;
		// Toggles upgrade mode and sets upgradeMoveFlag so player_control's Update slides the
		// upgrade panel in or out.
		GameObject.Find ("player").GetComponent<player_control> ().upgradeFlag = !GameObject.Find ("player").GetComponent<player_control> ().upgradeFlag;
		
		GameObject.Find ("player").GetComponent<player_control> ().upgradeMoveFlag = true;

		if (GameObject.Find ("player").GetComponent<player_control> ().upgradeFlag) {
			this.upgradeColor.normalColor = new Color (0.15294117647f, 0.1254902f, 0.94117647f, 1.0f);
			this.upgradeColor.highlightedColor = new Color (0.15294117647f, 0.1254902f, 0.94117647f, 1.0f);
			// ColorBlock is a struct, so the edited copy must be assigned back to the button for
			// the new colors to show.
			GameObject.Find ("upgrade").GetComponent<Button> ().colors =  this.upgradeColor;
		}else{
			this.upgradeColor.normalColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			this.upgradeColor.highlightedColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find ("upgrade").GetComponent<Button> ().colors =  this.upgradeColor;
		}
	}

	//ゲームオーバー画面メソッド
	public void OnClick_ReStart(){
		this.seAudioControl.sePlay (0);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneGame> ().setScene ("scene_game");
		// The restart flag makes player_control slide the game-over panel off screen while the
		// fade runs.
		GameObject.Find ("player").GetComponent<player_control> ().resultBoard_setReStartFlag ();
	}
	
	public void OnClick_GoToTitle(){
		this.seAudioControl.sePlay (1);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneGame> ().setScene ("scene_title");
		GameObject.Find ("player").GetComponent<player_control> ().resultBoard_setReStartFlag ();
	}

	
	public void Tweet(){

		this.seAudioControl.sePlay (0);

		int score = GameObject.Find ("score").GetComponent<calc_score> ().getScore ();
		string tweetText = "あなたのスコア\nScore:" +score.ToString ()+ "\nhttp://game-site.example/\n#防衛×シューティングゲーム「danger_zone」";
		
		// The score text contains line breaks and symbols, so it is URL-escaped before being
		// appended as the query value.
		this.Link ("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL (tweetText));
	}


	public void OnClick_Save(){
		// Each component writes its own PlayerPrefs keys, and PlayerPrefs.Save then flushes them
		// all to disk together.
		if (this.enemy_generator_obj.GetComponent<enemy_generator> ().waveClearFlag) {
			this.seAudioControl.sePlay (0);
			GameObject.Find ("player").GetComponent<player_control> ().save_player_control ();
			GameObject.Find ("score").GetComponent<calc_score> ().save_calc_score ();
			GameObject.Find ("BPManager").GetComponent<bp_Manager> ().save_bp_Manager ();
			GameObject.Find ("bullet_status").GetComponent<bullet_status_Manager> ().save_bullet_status_Manager ();
			this.enemy_generator_obj.GetComponent<enemy_generator> ().save_enemy_generator ();
			PlayerPrefs.Save ();
		}
	}
	
	public void OnClick_Load(){
		if (this.enemy_generator_obj.GetComponent<enemy_generator> ().waveClearFlag) {
			this.seAudioControl.sePlay (4);
			// Turns on noise and blur while every component restores its saved state. Tagged
			// avatar, laser and remain-area objects are then destroyed so none from before the
			// load stay in play.
			GameObject.Find ("Main Camera").GetComponent<NoiseAndScratches> ().enabled = true;
			GameObject.Find ("Main Camera").GetComponent<Blur> ().enabled = true;
			GameObject.Find ("player").GetComponent<player_control> ().load_player_control ();
			GameObject.Find ("score").GetComponent<calc_score> ().load_calc_score ();
			GameObject.Find ("BPManager").GetComponent<bp_Manager> ().load_bp_Manager ();
			GameObject.Find ("bullet_status").GetComponent<bullet_status_Manager> ().load_bullet_status_Manager ();
			this.enemy_generator_obj.GetComponent<enemy_generator> ().load_enemy_generator ();
			this.deleteObject_AddTag ("Tag_avatar");
			this.deleteObject_AddTag ("Tag_laser");
			this.deleteObject_AddTag ("Tag_remain_area");
			// Invoke finds the method by its name string, so renaming noiseEnd without updating
			// this string leaves the effects switched on.
			Invoke ("noiseEnd", 0.5f);
		}
	}

	public void noiseEnd(){
		GameObject.Find ("Main Camera").GetComponent<NoiseAndScratches> ().enabled = false;
		GameObject.Find ("Main Camera").GetComponent<Blur> ().enabled = false;
	}

	public void deleteObject_AddTag(string target){
		// An empty result just skips the loop; a tag not defined in the project makes
		// FindGameObjectsWithTag throw.
		GameObject[] targets = GameObject.FindGameObjectsWithTag (target);
		foreach (GameObject obj in targets) {
			Destroy (obj);
		}
	}

	public void OnClick_BackToTitle_Credit(){
		this.seAudioControl.sePlay (1);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneCredit> ().setScene ("scene_title");
	}

	public void OnClick_BackToTitle_Ranking(){
		this.seAudioControl.sePlay (1);
		this.fade_obj = GameObject.Find ("background_fade");
		this.fade_obj.GetComponent <fadeInOut_sceneRanking> ().setScene ("scene_title");
	}

	////////////////
	//クレジットメソッド
	////////////////
	public void Credit1(){
		this.Link ("http://sound-credit1.example/");
	}

	public void Credit2(){
		this.Link ("http://sound-credit2.example");
	}

	public void Credit3(){
		this.Link ("http://sound-credit3.example/");
	}

	public void Credit4(){
		this.Link ("http://sound-credit4.example/");
	}

	public void Credit5(){
		this.Link ("http://sound-credit5.example/");
	}

	public void Link(string url){
		Application.OpenURL (url);
	}


	// Use this for initialization
	void Start () {
		// enemy_generator sits on the EventSystem object, which OnClick_Playing, OnClick_Save and
		// OnClick_Load depend on.
		this.seAudioControl = GameObject.Find ("audioManager").GetComponent<audioControl> ();
		this.enemy_generator_obj = GameObject.Find ("EventSystem");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
