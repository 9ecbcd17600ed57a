/*
 * Registers or logs in a Kii Cloud user through non-blocking callbacks. Start either registers a
 * fixed guest account or shows the user already logged in. The input-field events copy the typed
 * values into userId and passWord, which Signup and Login then send. On success, both callbacks
 * pass the user name to the KiiManager_main component on the KiiInitialize object and refresh the
 * user label. On failure, they report through the errorCanvas component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using KiiCorp.Cloud.Storage;


public class KiiManager_NonBlocking : MonoBehaviour {

	private string userId;
	private string passWord;
	private InputField inputFieldUserId;
	private InputField inputFieldPassWord;

	private errorLabelScript errorCanvas_obj;


	void Start () {

		this.errorCanvas_obj = GameObject.Find ("errorCanvas").GetComponent<errorLabelScript> ();

		// ログイン済みユーザがいるかどうかのチェック
		KiiUser currentUser = KiiUser.CurrentUser;

		// With no cached session, the fixed guest name is registered. If that name already exists,
		// the Signup callback falls back to Login with the same guest credentials.
		if (currentUser == null) {
			// ユーザ登録
			this.userId = "guest";
			this.passWord = "guest";
			this.Signup ();
		} else {
			// ユーザ名表示
			this.userId = currentUser.Username;
			this.transform.Find ("Label_user").GetComponent<Text> ().text = "user:" + this.userId;
		}

		this.inputFieldUserId = this.transform.Find ("InputFieldUserId").GetComponent<InputField> ();
		this.inputFieldPassWord = this.transform.Find ("InputFieldPassWord").GetComponent<InputField> ();

		// ユーザIDのフォーカスを取る
		this.inputFieldUserId.ActivateInputField ();
		this.transform.Find ("Label_user").GetComponent<Text> ().text = "user:" + this.userId;

	}

	// ユーザＩＤ 入力時のイベント
	public void SetInputValues_userID() {
		this.userId = this.inputFieldUserId.text;
	}
	// パスワード 入力時のイベント
	public void SetInputValues_passWord() {
		this.passWord = this.inputFieldPassWord.text;
	}

	// 新規登録
	public void Signup() {

		//ビルダーを作る
		KiiUser.Builder builder = KiiUser.BuilderWithName (this.userId);

		//ビルダーからユーザを作る
		KiiUser user = builder.Build ();

		//サーバに登録
		user.Register (
			passWord, 
			delegate(KiiUser registeredUser, Exception e) {

				//エラーの時の処理
				if (e != null) {
				
					// For the guest name, a registration error is handled by logging in instead.
					// For any other name, the error label reports the name as already registered.
					if (this.userId == "guest") {
						this.Login ();
					} else {
						this.errorCanvas_obj.changeFlag ("registered name");
					}
					return;

				}

				// Only a fresh registration initialises the high-score data; Login just sets the
				// user ID.
				GameObject.Find ("KiiInitialize").GetComponent<KiiManager_main> ().setUserID (this.userId);
				GameObject.Find ("KiiInitialize").GetComponent<KiiManager_main> ().InitHighScoreData ();
				this.transform.Find ("Label_user").GetComponent<Text> ().text = "user:" + this.userId;

			});
	}

	// ログイン
	public void Login() {

		// ログインを試みる			
		KiiUser.LogIn (this.userId, passWord, delegate(KiiUser user, Exception e) {
		
			//エラーの時は終了
			if (e != null) {

				// エラー
				this.errorCanvas_obj.changeFlag ("Password is incorrect");

				return;
			}

			GameObject.Find ("KiiInitialize").GetComponent<KiiManager_main> ().setUserID (this.userId);
			this.transform.Find ("Label_user").GetComponent<Text> ().text = "user:" + this.userId;

		});
	}



}
