/*
 * Drives a computer-controlled racer. Each frame it sets forward velocity from base speed plus
 * boost minus slowdown, slides sideways by _xMove toward the lanes at -1, 0 and 1, and runs the
 * soda, immortality and health-regeneration timers. Sensors, pads and obstacles call its public
 * methods to jump, crouch, boost or take hits, and coroutines end each timed effect. After a
 * random character is chosen, it waits for the race to start and then uses up to three random
 * items at random delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhotonAIManager : MonoBehaviour {

	[SerializeField] GameObject _fireball;
	[SerializeField] GameObject _speedEffect;
	[SerializeField] Transform _body;
	public float _xMove, _sodaTime;
	public bool _jumping, _crouching, _dead;

	public bool _flagInvincible, _flagHelmet;
	public bool _trickUp, _trickDown, _trickLeft, _trickRight;
	[SerializeField] Rigidbody _rBody;
	[SerializeField] int _canDuration;

	[SerializeField] Transform _backSpawn;

	float _tapInterval, _health = 3;
	int _weaponType;
	public int _selectedPlayer;
	[SerializeField] GameObject [] _character;
	[SerializeField] Texture2D [] _bikeSkin;
	[SerializeField] Material _bikeMaterial;

	Vector2 fingerStart = Vector2.zero;
	Vector2 fingerEnd = Vector2.zero;
	Vector2 swipeDifference = Vector2.zero;
	float _speed = 15, _defaultSpeed = 15, _imortalTime = 10;
	bool _imortal, _finished;

	PhotonView myPhotonView;

	float _bonusSpeed, _slowdown;
	[SerializeField] float _jumpForce, _fallSpeed, _jumpDecrease = 1;
	float _forwardSpeed;
	float _useItemTimer;
	int _itemNum;
	float touchMove;

	float _recover;

	/// <summary>
	/// Rolls the character and starts the item chain once per activation.
	/// </summary>
	void OnEnable () {
		_canDuration = 11;
		myPhotonView = GetComponent<PhotonView> ();
		SetCharacter ();
	}

	void SetCharacter () {
		_selectedPlayer = Random.Range (0, 5);
		Debug.Log ("Selected" + _selectedPlayer);
		for (int a = 0; a < _character.Length; a++) {
			_character [a].SetActive (false);
		}
		_character [_selectedPlayer].SetActive (true);
		_bikeMaterial.mainTexture = _bikeSkin [_selectedPlayer];
		StartCoroutine (ProcessWeapon ());
	}

	IEnumerator ProcessWeapon () {
		while (!PhotonGameManager.Instance._started) {
			yield return null;
		}
		StartCoroutine (UseItem (Random.Range (0, 50)));
	}
		
	void Update () {
		ProcessInputs ();

		if (PhotonGameManager.Instance._started) {
			// Only z is driven here. x is zeroed because lanes change through Translate, and y is
			// kept for gravity and the jump arc in FixedUpdate. Example: a base of 15 plus a 20
			// boost gives 35.
			_rBody.velocity = new Vector3 (0, _rBody.velocity.y, _speed + _bonusSpeed - _slowdown);
		}

		//Imortal
		if (_imortalTime < 3) {
			_imortalTime += Time.deltaTime;
			_imortal = true;
		} else {
			_imortal = false;
		}

		PowerUps ();

		if (_health < 3) {
			
			_health += Time.deltaTime;
		}
			

		// Moves 10 units per second per unit of _xMove while _xMove decays by 5 per second. A push
		// of 1 therefore lasts 0.2 seconds and covers exactly one lane width of 1.
		transform.Translate (_xMove * Time.deltaTime * 10, 0, 0);
		if(_xMove != 0){
			_xMove = Mathf.MoveTowards (_xMove, 0, Time.deltaTime * 5);
		}else{
			NormalizePos ();
		}
	}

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

	public void Slowdown () {
		_slowdown = 3;
		_speedEffect.SetActive (false);
		// Setting _forwardSpeed to 0 makes any running FastForwardCooldown end on its next step
		// and clear the boost.
		StartCoroutine (SlowdownCooldown ());
		_forwardSpeed = 0;
		_bonusSpeed = 0;
		_speedEffect.SetActive (false);
	}

	IEnumerator SlowdownCooldown () {
		// _slowdown is its own timer: it subtracts 3 from speed at first and shrinks to 0 over 3
		// seconds, so the penalty fades out linearly.
		while (_slowdown > 0) {
			_slowdown -= Time.deltaTime;
			yield return null;
		}
		_slowdown = 0;
	}

	/// <summary>
	/// Gains stack on both speeds and are reset only when OnHit puts _defaultSpeed back to 15.
	/// </summary>
	public void SpeedUpTrick () {
		_speed += 0.1f;
		_defaultSpeed += 0.1f;
	}

	void FixedUpdate () {
		if (_tapInterval > 0) {
			_tapInterval -= Time.unscaledDeltaTime;

		}
		if (_tapInterval < 0) {
			_tapInterval = 0;
		}

		// Lowers vertical speed each physics step until it reaches -_fallSpeed. Landing on Road
		// jumps _jumpForce straight to -10.
		if (_jumpForce > -_fallSpeed) {
			_jumpForce -= _jumpDecrease * Time.deltaTime;
			_rBody.velocity = new Vector3 (0, _jumpForce, _rBody.velocity.z);
		}
	}

	void PowerUps () {
		// Soda pins speed at 40 and grants invincibility. UseItem sets 11 seconds of it, and when
		// it expires speed returns to _defaultSpeed.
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

	public void Helmet () {
		if (CachedData.instance.HELMET > 0 && !_flagHelmet) {
			_flagHelmet = true;
			CachedData.instance.SetHelmet (-1);
		}
	}

	void ProcessInputs () {
		if (transform.GetX ()> 1f) {
			transform.SetX (1);
		}
		if (transform.GetX ()< -1f) {
			transform.SetX (-1);
		}

	}

	void NormalizePos () {
		float _target = Mathf.Round (transform.GetX ());
		float _interpolated = Mathf.MoveTowards (transform.GetX (), _target, Time.deltaTime * 2);
		transform.SetX (_interpolated);
	}

	bool IsInGroundAction () {
		if (_trickLeft || _trickRight || _jumping || _crouching || _dead) {
			return true;
		} else {
			return false;
		}
	}

	void LeftTrick () {
		if (_trickLeft) {
			_trickLeft = false;
		} else {
			_trickLeft = true;
		}
	}

	void RightTrick () {
		if (_trickRight) {
			_trickRight = false;
		} else {
			_trickRight = true;
		}
	}

	public void SetItem(int item){
		_weaponType = item;
	}

	IEnumerator UseItem(int useTime){
		while (_useItemTimer < useTime) {
			_useItemTimer += Time.deltaTime;
			yield return null;
		}
		int item = Random.Range (0, 4);
		if (item == 1) {
			_flagHelmet = true;
			Debug.Log ("use Helmet");
		}
		if (item == 2) {
			_sodaTime = _canDuration;
			Debug.Log ("use Soda");
		}
		if (item == 3) {
			PhotonNetwork.Instantiate(_fireball.name, _backSpawn.position, Quaternion.identity, 0);
			Debug.Log ("use Banana");
		}
		_useItemTimer = 0;
		_itemNum++;
		// _itemNum is never reset, so the chain ends after three rolls for this object's lifetime;
		// a roll of 0 uses nothing.
		if (_itemNum < 3) {
			StartCoroutine (UseItem (Random.Range (0, 50)));
		}
	}

	void TouchEvaluate (float x, float y) {
		float _absX = Mathf.Abs (x);
		float _absY = Mathf.Abs (y);

		// A swipe under 80 on both axes counts as a tap; otherwise the larger axis decides.
		// Example: (-120, 30) is a left trick, (20, 150) is a jump, and equal axes do nothing.
		if (_absX < 80 && _absY < 80) {
			if (_tapInterval == 0) {
				_tapInterval = 0.5f;
			} else if (_tapInterval > 0) {
			}

		} else if (_absX > _absY) {
			if (x < 0) {
				LeftTrick ();
			}
			if (x > 0) {
				RightTrick ();
			}
		} else if (_absX < _absY) {
			if (y > 0) {
				Jump (5f);
			}
			if (y < 0) {
				Crouch ();
			}
		}
	}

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
			if (!_crouching) {
				_crouching = true;
			}
		}
	}

	public void OnHit () {
		// Nothing happens while immortal. Otherwise invincibility or a helmet absorbs the hit, and
		// the helmet is used up. Without either, the racer stops and loses its boost, slowdown and
		// trick speed gains; Recover restores speed 2 seconds later, still inside the 3-second
		// immortality.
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

	public void ConeHit () {
		// Costs one health only when the racer is unprotected, and turns into OnHit at zero or
		// below. A worn helmet absorbs the cone and is removed.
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

	public void OnRamp () {
		// Example: a speed of 15 becomes 22.5 on the ramp. OnRampExit restores _defaultSpeed,
		// levels the body and jumps.
		_rBody.velocity = new Vector3(0, 10, _rBody.velocity.z);
		_speed = _speed * 1.5f;
		_body.Rotate (-45f, 0, 0);
	}

	public void OnRampExit () {
		_speed = _defaultSpeed;
		_body.rotation = transform.rotation;
		Jump (5);
		_rBody.velocity = new Vector3 (0, 2, _rBody.velocity.z);
	}

	void OnTriggerExit (Collider other) {
		if (other.transform.name == "FinishLine" && !_finished) {
			other.transform.parent.GetComponent<PhotonGameResult> ().OnFinishLineAI ();
			_finished = true;
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Harmful") {
			OnHit ();
		}
	}

	void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "Road") {
			_jumpForce = -10;
		}
	}
}
