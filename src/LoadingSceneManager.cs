/*
 * Singleton set in Awake that starts an asynchronous scene load and shows a randomly chosen tip
 * from the serialized list during it; RemoveDisplay hides the tip again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingSceneManager : MonoBehaviour {


	private AsyncOperation async;

	[SerializeField]
	private string[] _tips;
	[SerializeField]
	private Text _tipsText;
	[SerializeField]
	private GameObject _tipsObj;

	public static LoadingSceneManager instance;
	void Awake(){
		instance = this;
	}

	public void Load (string levelName) {
		StartCoroutine(LoadALevel(levelName));
		StartCoroutine(Display());
		_tipsObj.SetActive(true);
		JustDisplay();
	}
	public void JustDisplay(){
		_tipsObj.SetActive(true);
		// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
		// Length-1; the call needs at least one tip.
		_tipsText.text = _tips[Random.Range(0,_tips.Length)];
	}
	public void RemoveDisplay(){
		_tipsObj.SetActive(false);
	}

	IEnumerator LoadALevel(string levelName){
		async = Application.LoadLevelAsync(levelName);
        yield return async;
	}

	IEnumerator Display(){
		while (async.progress < 1f){
			yield return null;
		}

	}

	void SyncLoadLevel(string levelName){
		async = Application.LoadLevelAsync(levelName);
		Load ();
		
	}

	IEnumerator Load(){

		yield return async;
	}
}
