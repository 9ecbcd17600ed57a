using UnityEngine;

public class effect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Turns the effect so its upward axis faces forward.
		transform.Rotate(new Vector3(-90, 0, 0));		//エフェクトの上向きを前にする
		GetComponent<ParticleSystem>().Play();			//エフェクトを再生する

        //エフェクトのdurationが終わったら消す
		Destroy(gameObject, GetComponent<ParticleSystem>().main.duration + 1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
