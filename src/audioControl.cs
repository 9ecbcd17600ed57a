using UnityEngine;

/// <summary>
/// Plays the looping BGM and the sound effects. Kept across scenes on "audioManager", whose first
/// AudioSource carries the BGM and the second the sound effects.
/// </summary>
public class audioControl : MonoBehaviour {

	public AudioClip[] seClips;		//効果音 (0〜13)
	private AudioSource bgmSource;
	private AudioSource seSource;

	// Use this for initialization
	void Start () {
		AudioSource[] sources = GetComponents<AudioSource> ();
		this.bgmSource = sources [0];
		this.seSource = sources [1];

		this.bgmSource.loop = true;
		this.bgmSource.Play ();
	}

	//効果音再生
	public void sePlay(int number){
		this.seSource.PlayOneShot (this.seClips [number]);
	}

	public void setBGMVolume(float volume){
		this.bgmSource.volume = volume;
	}

	public void setSeVolume(float volume){
		this.seSource.volume = volume;
	}
}
