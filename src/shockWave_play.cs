/*
 * An expanding, fading shock-wave sprite that reads its damage from bullet_status and strikes each
 * enemy it enters once, with a sound and a small effect.
 */
using UnityEngine;

public class shockWave_play : MonoBehaviour {
	public GameObject effect_obj_break_little;
	GameObject bullet_state;
	audioControl seAudioControl;
	private double power=10f;
	private Vector3 scale_spd = new Vector3(0.15f,0.15f,0.15f);
	private Vector3 scale = new Vector3(0,0,0);
	private float fadeRate;
	
	// Use this for initialization
	void Start () {
		bullet_state = GameObject.Find("bullet_status");
		bullet_state.GetComponent<bullet_status_Manager>().set_bullet_explosion_power(ref power);
		transform.localScale=scale;
		fadeRate=1.0f;
		seAudioControl = GameObject.Find ("audioManager").GetComponent<audioControl>();
	}
	
	// Update is called once per frame
	void Update () {
		scale+=scale_spd;
		transform.localScale=scale;
		fadeRate-=0.05f;
		gameObject.GetComponent<SpriteRenderer>().color = new Color(41.0f/255.0f,0,0,fadeRate);
		// At 0.15 per frame the scale passes 2 on the 14th frame, when the alpha is down to 0.3.
		if(scale.x>2){
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Enter fires once per contact, so each enemy is hit once, unlike the per-step damage of the
	/// remaining area.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){	//誘爆できる
		if(other.name=="enemy(Clone)"){
			seAudioControl.sePlay(6);
			Instantiate (effect_obj_break_little,other.transform.position,Quaternion.identity);
			other.gameObject.GetComponent<enemy>().enemyHP_sub(power);
		}
	}
}
