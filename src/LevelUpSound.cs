/*
 * On enable, mutes the background music and plays the level-up clip unlooped, waits until the
 * AudioManager's source stops playing, then deactivates itself; disabling restores the bgmusic
 * track.
 */
using UnityEngine;
using System.Collections;

public class LevelUpSound : MonoBehaviour {

	private float _time = 0;
	private AudioSource _audioS;
	private AudioManager _audio;

	void Awake(){
		_audio = AudioManager.instance;
		_audioS = _audio.GetComponent<AudioSource>();
	}

	void OnEnable () {
		_time = 0f;
		_audio.MuteBG();
		_audio.SetBGUnlooped("levelUp");
		StartCoroutine(ReturnMusicAndBegone());
	}

	IEnumerator ReturnMusicAndBegone(){
		while(_audioS.isPlaying){
			yield return null;
		}
		gameObject.SetActive(false);
	}

	void OnDisable(){
		_audio.SetBG("bgmusic");
	}
}
