/*
 * Copies an AI racer's movement and trick state into Animator parameters every frame, and shows
 * the selected character's helmet while the racer wears one. The End methods clear finished action
 * flags on the racer and raise its speed through SpeedUpTrick.
 */
using UnityEngine;

public class PhotonAIAnimation : MonoBehaviour {
	[SerializeField] PhotonAIManager _player;
	[SerializeField] Animator _anim;
	[SerializeField] GameObject _helmet;
	[SerializeField] GameObject [] _helmets;

	void Update () {
		_anim.SetFloat ("Xmove", _player._xMove);
		_anim.SetBool ("Jumping", _player._jumping);
		_anim.SetBool ("TrickUp", _player._trickUp);
		_anim.SetBool ("Crouching", _player._crouching);
		_anim.SetBool ("Dead", _player._dead);
		_anim.SetBool ("TrickDown", _player._trickDown);
		_anim.SetBool ("TrickLeft", _player._trickLeft);
		_anim.SetBool ("TrickRight", _player._trickRight);
		if (_player._flagHelmet) {
			// _selectedPlayer runs from 0 to 4, so _helmets needs five entries.
			_helmets [_player._selectedPlayer].SetActive (true);
		}else{
			_helmets [_player._selectedPlayer].SetActive (false);
		}
	}

	public void EndJump () {
		_player._jumping = false;
		_player.SpeedUpTrick ();
	}

	public void EndTricks () {
		_player._trickUp = false;
		_player._trickDown = false;
		_player._trickLeft = false;
		_player._trickRight = false;
		_player.SpeedUpTrick ();
		// If the racer is still jumping, EndJump also calls SpeedUpTrick, so ending a trick
		// mid-air adds 0.2 to speed instead of 0.1.
		if (_player._jumping) {
			EndJump ();
		}
	}

	public void EndCrouch () {
		_player._crouching = false;
		_player.SpeedUpTrick ();
	}
}
