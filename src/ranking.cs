using UnityEngine;

/// <summary>
/// Asks the cloud manager to show the ranking as soon as the ranking scene starts.
/// </summary>
public class ranking : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find ("KiiInitialize").GetComponent<KiiManager_main> ().DispHighScoreRanking ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
