/*
 * Tabbed leaderboard panel: opening a tab index shows only that leaderboard and highlights its
 * button text, and tab 0, opened on every enable, also calls UpdateScore on fb. _buttonText needs
 * at least as many entries as _leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardOrganizer : MonoBehaviour {

	[SerializeField]
	private GameObject[] _leaderboard;
	[SerializeField]
	private LB_Element fb;
	[SerializeField]
	private Color _lightBlue, _white;
	[SerializeField]
	private Text[] _buttonText;

	void OnEnable () {
		OpenWindow(0);
	}

	public void OpenWindow(int value){
		for(int i = 0; i<_leaderboard.Length; i++){
			_leaderboard[i].SetActive(false);
			_buttonText[i].color = _white;
		}
		_leaderboard[value].SetActive(true);
		_buttonText[value].color = _lightBlue;

		// if facebook clicked update the score
		if(value == 0){
			fb.UpdateScore();
		}
	}
}
