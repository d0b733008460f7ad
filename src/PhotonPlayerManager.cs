using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the local rider in a race: swipes, taps and tilt as InputManager reads them, with the
/// forward speed, jumps, crouches, hits and items of PhotonAIManager. Only the owner's copy acts.
/// </summary>
public class PhotonPlayerManager : Photon.MonoBehaviour {

	[SerializeField] GameObject _fireball;
	[SerializeField] GameObject _speedEffect;
	[SerializeField] Transform _body;
	[SerializeField] Rigidbody _rBody;
	[SerializeField] Transform _backSpawn;
	[SerializeField] Animator _anim;
	[SerializeField] float _jumpForce, _fallSpeed, _jumpDecrease = 1;
	[SerializeField] float _baseAngle = 0.3f;
	public float _xMove, _sodaTime;
	public bool _jumping, _crouching, _dead;
	public bool _flagInvincible, _flagHelmet;
	public bool _trickUp, _trickDown, _trickLeft, _trickRight;

	float _tapInterval, _health = 3;
	float _speed = 15, _defaultSpeed = 15, _imortalTime = 10;
	bool _imortal, _finished;
	float _bonusSpeed, _slowdown, _forwardSpeed, _recover;
	Vector2 fingerStart = Vector2.zero;

	void Update () {
		if (!photonView.isMine) {
			return;
		}
		// No input until the race starts, as the computer riders hold their items until then.
		if (!_dead && PhotonGameManager.Instance._started) {
			TiltControl ();
			TouchGestures ();
		}
		// Keeps the rider inside the three lanes, x from -1 to 1.
		transform.SetX (Mathf.Clamp (transform.GetX (), -1, 1));

		if (PhotonGameManager.Instance._started) {
			_rBody.velocity = new Vector3 (0, _rBody.velocity.y, _speed + _bonusSpeed - _slowdown);
		}

		if (_imortalTime < 3) {
			_imortalTime += Time.deltaTime;
			_imortal = true;
		} else {
			_imortal = false;
		}

		PowerUps ();

		// Health regains one point per second up to three.
		if (_health < 3) {
			_health += Time.deltaTime;
		}

		transform.Translate (_xMove * Time.deltaTime * 10, 0, 0);
		// Sideways motion decays to zero; once it stops, the rider eases back to the nearest lane.
		if (_xMove != 0) {
			_xMove = Mathf.MoveTowards (_xMove, 0, Time.deltaTime * 5);
		} else {
			NormalizePos ();
		}

		_anim.SetFloat ("Xmove", _xMove);
		_anim.SetBool ("Jumping", _jumping);
		_anim.SetBool ("TrickUp", _trickUp);
		_anim.SetBool ("Crouching", _crouching);
		_anim.SetBool ("Dead", _dead);
		_anim.SetBool ("TrickDown", _trickDown);
		_anim.SetBool ("TrickLeft", _trickLeft);
		_anim.SetBool ("TrickRight", _trickRight);
	}

	/// <summary>
	/// The tap window runs on unscaled time; the jump force falls toward -_fallSpeed for the arc.
	/// </summary>
	void FixedUpdate () {
		if (!photonView.isMine) {
			return;
		}
		if (_tapInterval > 0) {
			_tapInterval -= Time.unscaledDeltaTime;
		}
		if (_tapInterval < 0) {
			_tapInterval = 0;
		}
		if (_jumpForce > -_fallSpeed) {
			_jumpForce -= _jumpDecrease * Time.deltaTime;
			_rBody.velocity = new Vector3 (0, _jumpForce, _rBody.velocity.z);
		}
	}

	/// <summary>
	/// A tilt past the dead zone steers, except during a jump, crouch, trick or crash, and while a
	/// bump still pushes the other way.
	/// </summary>
	void TiltControl () {
		float x = Input.acceleration.x * 1.5f;
		if (Mathf.Abs (x) > _baseAngle && _xMove * x >= 0 && !IsInGroundAction ()) {
			_xMove = x;
		}
	}

	void TouchGestures () {
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				fingerStart = touch.position;
			}
			if (touch.phase == TouchPhase.Ended) {
				Vector2 swipe = touch.position - fingerStart;
				TouchEvaluate (swipe.x, swipe.y);
			}
		}
	}

	/// <summary>
	/// Under 80 px on both axes is a tap, and a second tap inside 0.5 s uses an item; otherwise the
	/// larger axis decides between a side trick and a jump or crouch.
	/// </summary>
	void TouchEvaluate (float x, float y) {
		float _absX = Mathf.Abs (x);
		float _absY = Mathf.Abs (y);

		if (_absX < 80 && _absY < 80) {
			if (_tapInterval == 0) {
				_tapInterval = 0.5f;
			} else {
				_tapInterval = 0;
				UseItem ();
			}
		} else if (_absX > _absY) {
			if (x < 0) {
				_trickLeft = true;
			} else {
				_trickRight = true;
			}
		} else if (_absX < _absY) {
			if (y > 0) {
				Jump (5f);
			} else {
				Crouch ();
			}
		}
	}

	bool IsInGroundAction () {
		return _trickLeft || _trickRight || _jumping || _crouching || _dead;
	}

	/// <summary>
	/// Rounds to the nearest lane and moves there at 2 units per second.
	/// </summary>
	void NormalizePos () {
		float _target = Mathf.Round (transform.GetX ());
		transform.SetX (Mathf.MoveTowards (transform.GetX (), _target, Time.deltaTime * 2));
	}

	/// <summary>
	/// A side bump reverses the sideways motion, back toward the lane the rider came from; with no
	/// sideways motion the rider stays in its lane.
	/// </summary>
	public void Shake () {
		_xMove = _xMove > 0 ? -1 : _xMove < 0 ? 1 : 0;
	}

	/// <summary>
	/// Uses the next bought item and empties its slot: 1 helmet, 2 soda, 3 the projectile behind.
	/// </summary>
	public void UseItem () {
		List<int> items = PhotonGameManager.Instance._item;
		int slot = items.FindIndex (i => i != 0);
		if (slot < 0) {
			return;
		}
		if (items [slot] == 1) {
			_flagHelmet = true;
		}
		if (items [slot] == 2) {
			_sodaTime = 11;
		}
		if (items [slot] == 3) {
			PhotonNetwork.Instantiate (_fireball.name, _backSpawn.position, Quaternion.identity, 0);
		}
		items [slot] = 0;
	}

	/// <summary>
	/// Soda sets speed to 40 and makes the rider invincible until _sodaTime runs out.
	/// </summary>
	void PowerUps () {
		if (_sodaTime > 0) {
			_flagInvincible = true;
			_speedEffect.SetActive (true);
			_speed = 40;
			if (Time.timeScale != 0) {
				_sodaTime -= Time.deltaTime;
			}
			if (_sodaTime <= 0) {
				_speedEffect.SetActive (false);
				_flagInvincible = false;
				_speed = _defaultSpeed;
			}
		}
	}

	/// <summary>
	/// Boost adds 20 to speed for three seconds and cancels any slowdown.
	/// </summary>
	public void FastForward () {
		_bonusSpeed = 20;
		_forwardSpeed = 3;
		_speedEffect.SetActive (true);
		StartCoroutine (FastForwardCooldown ());
		_slowdown = 0;
	}

	IEnumerator FastForwardCooldown () {
		while (_forwardSpeed > 0) {
			_forwardSpeed -= Time.deltaTime;
			yield return null;
		}
		_bonusSpeed = 0;
		_speedEffect.SetActive (false);
	}

	/// <summary>
	/// Slowdown subtracts 3 from speed for three seconds and cancels any boost.
	/// </summary>
	public void Slowdown () {
		_slowdown = 3;
		_forwardSpeed = 0;
		_bonusSpeed = 0;
		_speedEffect.SetActive (false);
		StartCoroutine (SlowdownCooldown ());
	}

	IEnumerator SlowdownCooldown () {
		while (_slowdown > 0) {
			_slowdown -= Time.deltaTime;
			yield return null;
		}
		_slowdown = 0;
	}

	public void SpeedUpTrick () {
		_speed += 0.1f;
		_defaultSpeed += 0.1f;
	}

	/// <summary>
	/// A second jump while airborne becomes an upward trick instead.
	/// </summary>
	public void Jump (float force) {
		if (_jumping) {
			_trickUp = true;
		} else {
			_jumpForce = force;
			_jumping = true;
			_rBody.AddForce (Vector3.up * 250);
		}
	}

	public void Crouch () {
		if (_jumping) {
			_trickDown = true;
		} else {
			_crouching = true;
		}
	}

	/// <summary>
	/// A helmet or soda absorbs the hit; a helmet is used up. A real hit stops the rider for two
	/// seconds and resets speed to 15.
	/// </summary>
	public void OnHit () {
		if (!_imortal) {
			if (!_flagInvincible && !_flagHelmet) {
				_speed = 0;
				_bonusSpeed = 0;
				_slowdown = 0;
				_recover = 0;
				_dead = true;
				_imortalTime = 0;
				_defaultSpeed = 15;
				StartCoroutine (Recover ());
			}
			if (_flagHelmet) {
				_flagHelmet = false;
			}
		}
	}

	/// <summary>
	/// A cone costs one health point; at zero it counts as a full hit.
	/// </summary>
	public void ConeHit () {
		if (!_flagInvincible && !_flagHelmet) {
			_health -= 1;
			if (_health <= 0) {
				OnHit ();
			}
		}
		if (_flagHelmet) {
			_flagHelmet = false;
		}
	}

	IEnumerator Recover () {
		while (_recover < 2) {
			_recover += Time.deltaTime;
			yield return null;
		}
		_speed = _defaultSpeed;
		_dead = false;
	}

	/// <summary>
	/// A ramp launches upward, raises speed by half and tilts the body 45 degrees.
	/// </summary>
	public void OnRamp () {
		_rBody.velocity = new Vector3 (0, 10, _rBody.velocity.z);
		_speed = _speed * 1.5f;
		_body.Rotate (-45f, 0, 0);
	}

	public void OnRampExit () {
		_speed = _defaultSpeed;
		_body.rotation = transform.rotation;
		Jump (5);
		_rBody.velocity = new Vector3 (0, 2, _rBody.velocity.z);
	}

	// Animation events.
	public void EndJump () {
		_jumping = false;
		SpeedUpTrick ();
	}

	public void EndTricks () {
		_trickUp = false;
		_trickDown = false;
		_trickLeft = false;
		_trickRight = false;
		SpeedUpTrick ();
		if (_jumping) {
			EndJump ();
		}
	}

	public void EndCrouch () {
		_crouching = false;
		SpeedUpTrick ();
	}

	void OnTriggerEnter (Collider other) {
		if (!photonView.isMine) {
			return;
		}
		if (other.tag == "Harmful") {
			OnHit ();
		}
	}

	/// <summary>
	/// Reports the finish only once.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if (!photonView.isMine) {
			return;
		}
		if (other.transform.name == "FinishLine" && !_finished) {
			_finished = true;
			other.transform.parent.GetComponent<PhotonGameResult> ().OnFinishLine ();
		}
	}

	/// <summary>
	/// Touching the road ends any remaining upward jump force.
	/// </summary>
	void OnCollisionEnter (Collision other) {
		if (photonView.isMine && other.gameObject.tag == "Road") {
			_jumpForce = -10;
		}
	}
}
