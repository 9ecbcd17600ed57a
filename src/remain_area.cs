/*
 * A lingering particle area that reads its damage and lifespan from the bullet_status object,
 * damages enemies overlapping it on every physics step, and removes itself once the lifespan has
 * run out and no particles remain, returning three shots to the player.
 */
using UnityEngine;

public class remain_area : MonoBehaviour {
	public GameObject effect_obj_break_little;
	GameObject bullet_state;
	private float outTime;
	private double power=0.1;
	private Vector3 remain_Scale = new Vector3(2.0f,2.0f,2.0f);
	
	// Use this for initialization
	void Start () {
		bullet_state = GameObject.Find("bullet_status");
		bullet_state.GetComponent<bullet_status_Manager>().set_bullet_remain_power(ref power);
		bullet_state.GetComponent<bullet_status_Manager>().set_bullet_remain_lifespan(ref outTime);
		// Turns the lifespan into a count of Update calls, so a lifespan of 2 gives 120 frames.
		outTime*=60;
		transform.Rotate(new Vector3(-90,0,0));
		transform.localScale = remain_Scale;
		GetComponent<ParticleSystem>().Play();
	}
	
	// Update is called once per frame
	void Update () {
		outTime--;
		
		if(outTime==0){
			GetComponent<ParticleSystem>().Stop();
		}
		// Emission has stopped by now, so the object stays until the last particles fade out.
		if(GetComponent<ParticleSystem>().particleCount <= 0f && outTime <=0){
			GameObject.Find("player").GetComponent<player_control>().shootingBulletsCountUp(3);
			Destroy(gameObject);
		}
	}
	void OnTriggerStay2D(Collider2D other){	//誘爆できる
		if(other.name=="enemy(Clone)"){
			Instantiate (effect_obj_break_little,other.transform.position,Quaternion.identity);
			other.gameObject.GetComponent<enemy>().enemyHP_sub(power);
		}
	}
}
