using UnityEngine;

/// <summary>
/// The rider: lanes, jumps, leaning back, tricks, power-up timers and what it runs into. Sits on the
/// object with InputManager and PlayerAnimation.
/// </summary>
public class PlayerControl : MonoBehaviour {

	public bool _flagDead, _flagInvincible, _flagHelmet, _flagJumping, _flagOnCrouch;
	public bool _flagLeftSwipe, _flagRightSwipe, _flagUpSwipe, _flagDownSwipe, _flagReverse;
	public float _sodaTime, _magnetTime, _moveX;
	public int _xPos;

	[SerializeField]
	private float _laneSpeed = 2f;
	[SerializeField]
	private float _magnetRange = 5f;
	[SerializeField]
	private float _magnetSpeed = 40f;

	float _helmetTime;
	// Set by riding a ramp, cleared when the moves end; tricks meanwhile count as ramp tricks.
	bool _afterRamp;
	Rigidbody _rBody;
	PlayerAnimation _animation;

	public static PlayerControl instance;

	void Awake(){
		instance = this;
		_rBody = GetComponent<Rigidbody>();
		_animation = GetComponent<PlayerAnimation>();
	}

	public void Reset(){
		_flagDead = _flagInvincible = _flagHelmet = false;
		EndTrick();
		_sodaTime = _magnetTime = _helmetTime = _moveX = 0;
		transform.SetX(0);
		_xPos = 0;
	}

	/// <summary>
	/// Timers run in real time while the game runs and the rider is alive.
	/// </summary>
	void Update(){
		if(_flagDead || Time.timeScale == 0){
			return;
		}
		float dt = Time.unscaledDeltaTime;
		if(_sodaTime > 0) _sodaTime -= dt;
		_flagInvincible = _sodaTime > 0;
		if(_helmetTime > 0) _helmetTime -= dt;
		_flagHelmet = _helmetTime > 0;
		if(_magnetTime > 0){
			_magnetTime -= dt;
			// Coins within range fly to the rider, faster than the road moves; one that arrives is collected.
			foreach(GameObject coin in GameObject.FindGameObjectsWithTag("Coin")){
				Vector3 pos = coin.transform.position;
				if(Vector3.Distance(pos, transform.position) > _magnetRange) continue;
				coin.transform.position = Vector3.MoveTowards(pos, transform.position, Time.deltaTime * _magnetSpeed);
				if(coin.transform.position == transform.position) Coin(coin);
			}
		}
	}

	/// <summary>
	/// Eases toward the nearest lane, x = -1, 0 or 1.
	/// </summary>
	public void PlayerPosition(){
		float lane = Mathf.Clamp(Mathf.Round(transform.GetX()), -1, 1);
		transform.SetX(Mathf.MoveTowards(transform.GetX(), lane, Time.deltaTime * _laneSpeed));
		_xPos = (int)lane;
	}

	/// <summary>
	/// A jump, or an up trick when already in the air.
	/// </summary>
	public void Jump(float force){
		if(_flagJumping){
			if(InTrick()) return;
			_flagUpSwipe = true;
			Trick();
			return;
		}
		_flagJumping = true;
		_rBody.AddForce(Vector3.up * force);
		Mission(5, 2, 9, 3, 20, 2, 26, 1, 28, 1);
	}

	/// <summary>
	/// Leaning back on the road, or a down trick in the air.
	/// </summary>
	public void Crouch(){
		if(_flagJumping){
			if(InTrick()) return;
			_flagDownSwipe = true;
			Trick();
			return;
		}
		if(_flagOnCrouch) return;
		_flagOnCrouch = true;
		Mission(3, 2, 14, 2);
		if(_xPos == 0) Mission(24, 2);
	}

	public void SwipeLeft(){
		if(InTrick()) return;
		_flagLeftSwipe = true;
		Trick();
	}

	public void SwipeRight(){
		if(InTrick()) return;
		_flagRightSwipe = true;
		Trick();
	}

	/// <summary>
	/// A roll; in the air it scores as a trick.
	/// </summary>
	public void SwipeCircle(){
		if(InTrick()) return;
		_flagReverse = true;
		if(_flagJumping){
			Trick();
			Mission(29, 2);
		}
	}

	/// <summary>
	/// Animation event at the end of a jump, lean or trick: every move ends.
	/// </summary>
	public void EndTrick(){
		_flagJumping = _flagOnCrouch = _afterRamp = false;
		_flagLeftSwipe = _flagRightSwipe = _flagUpSwipe = _flagDownSwipe = _flagReverse = false;
	}

	public void Helmet(){
		CachedData cache = CachedData.instance;
		if(cache.HELMET > 0 && !_flagHelmet){
			cache.SetHelmet(-1);
			_helmetTime = cache.HELMETDURATION;
			_flagHelmet = true;
			Mission(3, 3, 5, 3, 6, 1, 19, 1, 21, 2, 23, 1, 27, 2, 28, 2);
		}
	}

	bool InTrick(){
		return _flagLeftSwipe || _flagRightSwipe || _flagUpSwipe || _flagDownSwipe || _flagReverse;
	}

	/// <summary>
	/// A trick in the air scores 300, a side trick on the road 200.
	/// </summary>
	void Trick(){
		if(_flagJumping){
			GameManager.instance.AddScore(300);
			_animation.Score300();
			Mission(2, 3, 10, 1);
			if(_afterRamp) Mission(6, 3, 8, 1, 13, 1, 15, 3, 18, 2);
		}else{
			GameManager.instance.AddScore(200);
			_animation.Score200();
			Mission(1, 3, 2, 2);
			if(_xPos == 0) Mission(11, 2);
		}
	}

	/// <summary>
	/// Reports one point to each level and goal, given as pairs.
	/// </summary>
	void Mission(params int[] levelGoal){
		for(int i = 0; i < levelGoal.Length; i += 2)
			MissionManager.instance.SetMission(levelGoal[i], levelGoal[i + 1], 1);
	}

	void Coin(GameObject coin){
		coin.SetActive(false);
		GameManager.instance._coins += 1;
		CachedData.instance.SetCoins(1);
		Mission(5, 1, 11, 3, 14, 3, 25, 1, 29, 1);
		if(_magnetTime > 0) Mission(8, 2, 13, 2, 21, 3, 30, 3);
		if(InTrick()) Mission(26, 3, 28, 3);
	}

	/// <summary>
	/// An obstacle breaks; it ends the run unless soda or a helmet protects the rider.
	/// </summary>
	void Hit(GameObject obj){
		GameManager.instance.BreakIt(obj, obj.transform.position);
		if(_flagHelmet){
			Mission(18, 3);
		}else if(!_flagInvincible){
			_flagDead = true;
			if(GameManager.instance._time < 15) Mission(8, 3);
		}
	}

	void OnTriggerEnter(Collider other){
		Contact(other.gameObject, Vector3.zero);
	}

	void OnCollisionEnter(Collision other){
		Contact(other.gameObject, other.contacts[0].normal);
	}

	/// <summary>
	/// normal is the contact normal; pointing up means the rider came down on top of the object.
	/// </summary>
	void Contact(GameObject obj, Vector3 normal){
		if(_flagDead) return;
		bool onTop = normal.y > 0.5f;
		if(obj.name == "CroachableBoard"){
			if(_flagOnCrouch) Mission(1, 2, 4, 2, 12, 2, 22, 1);
			else Hit(obj);
			return;
		}
		switch(obj.tag){
		case "Coin":
			Coin(obj);
			break;
		case "Harmful":
			Hit(obj);
			break;
		case "Ramp":
			if(!onTop){
				Hit(obj);
				break;
			}
			_flagJumping = _afterRamp = true;
			Mission(21, 1, 24, 3);
			break;
		case "Car":
		case "Truck":
			if(!onTop || !_flagJumping){
				Hit(obj);
				break;
			}
			Mission(16, 3);
			if(obj.tag == "Car") Mission(10, 3);
			else Mission(23, 2, 25, 3, 30, 1);
			break;
		case "Chest":
			GameManager.instance._gotChest = true;
			Mission(3, 1, 14, 1, 24, 1);
			break;
		case "Screw":
			CachedData.instance.SetScrew(1);
			Mission(9, 2);
			break;
		case "PocketStar":
			GameManager.instance._doubleScoreTime = CachedData.instance.POCKETSTAR;
			Mission(7, 1, 16, 2);
			if(_flagLeftSwipe) Mission(29, 3);
			break;
		}
	}
}
