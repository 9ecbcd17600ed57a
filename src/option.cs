/*
 * Forwards the BGM and SE slider values to audioControl when the sliders change. Start caches both
 * sliders by name, so the handlers work only after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class option : MonoBehaviour {

	private Slider bgmSlider;
	private Slider seSlider;

	public void setBGM(){
		GameObject.Find ("audioManager").GetComponent<audioControl> ().setBGMVolume (this.bgmSlider.value);
	}

	public void setSE(){
		GameObject.Find ("audioManager").GetComponent<audioControl> ().setSeVolume (this.seSlider.value);
	}

	void Start () {
		this.bgmSlider = GameObject.Find ("bgmSlider").GetComponent <Slider> ();
		this.seSlider = GameObject.Find ("seSlider").GetComponent <Slider> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
