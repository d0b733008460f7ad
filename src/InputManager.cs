/*
 * Reads device tilt and touch (or mouse) input each frame while a game is running, and turns it
 * into PlayerControl actions. Tilt steers sideways. A short touch counts as a tap, and two taps
 * close together call Helmet. Longer touches become four-way swipes, and a sampled path that loops
 * back on itself counts as a circle swipe. Update runs tilt, then touch swipes, then circle
 * detection; FixedUpdate only counts down the double-tap window that TouchEvaluate opens. Touch
 * and circle detection read the same touches on their own, so one gesture can feed both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InputManager : MonoBehaviour {

	private float touchMove = 0;
	/// <summary>
	/// Seconds left in the double-tap window; zero means no window is open.
	/// </summary>
	private float _tapInterval = 0;
	private float _currenSwitchTime = 0;

	[SerializeField]
	private float jumpForce = 500;


	private bool _canMove = true;
	private float gestureLength;
	private int gestureCount;

	public Vector2 size = new Vector2(32, 32);
	
	private Vector2 mousePosition;

	private Vector2 fingerStart = Vector2.zero;
	private Vector2 fingerEnd = Vector2.zero;
	private Vector2 swipeDifference = Vector2.zero;
	/// <summary>
	/// Circles that must be completed before CircularGesture reports one; the tally resets whenever
	/// tracking is lost.
	/// </summary>
	public int numOfCircleToShow = 1;
	
	/// <summary>
	/// Screen-space samples of the current drag, each more than 10 pixels from the previous one.
	/// </summary>
	List<Vector2> gestureDetector = new List<Vector2>();
	Vector2 gestureSum = Vector2.zero;

	/// <summary>
	/// The timer is clamped to exactly zero because TouchEvaluate tests for equality with zero to
	/// start a new window.
	/// </summary>
	void FixedUpdate(){
		if(_tapInterval > 0){
			_tapInterval -= Time.unscaledDeltaTime;
		}

		if(_tapInterval < 0){
			_tapInterval = 0;
		}
	}

	void Update () {
		// if not playing, skip the control
		if (GameManager.instance._mainMenu ){
			return;
		}
		if (PlayerControl.instance._flagDead){
			return;
		}
		if(Time.timeScale == 0){
			return;
		}
		// Call the functions that holds the logics behind the controls
		TiltControl();
		TouchGestures();

		// make a circle swipe
		if(CircularGesture()){
			PlayerControl.instance.SwipeCircle();
		}

	}

	/* for testing only */
	void KeyboardControl(){
		var speed = 5f;
		PlayerControl playerControl = PlayerControl.instance;

		if (Input.GetKey(KeyCode.LeftArrow)) {
			transform.Translate(-Time.deltaTime * speed, 0f, 0f);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			transform.Translate (Time.deltaTime * speed, 0f, 0f);
		}else if (Input.GetKeyDown(KeyCode.UpArrow)){
			playerControl.Jump(jumpForce);
		} else if (Input.GetKeyDown(KeyCode.DownArrow)){
			playerControl.Crouch();
		}

		if(Input.GetKeyDown(KeyCode.Z)){
			playerControl.SwipeLeft();
		}
		if (Input.GetKeyDown(KeyCode.X)){
			playerControl.SwipeRight();
		}else if(Input.GetKeyDown(KeyCode.Q)){
			playerControl.Helmet();
		}
		playerControl.PlayerPosition();
		if(IsInGroundAction()){
			playerControl._moveX = 0;
		}else{
			playerControl._moveX = Input.GetAxis("Horizontal");
		}
	}

	/// <summary>
	/// Returns true while a swipe, jump, crouch or death flag is set, and in that case also zeroes
	/// _moveX as a side effect.
	/// </summary>
	private bool IsInGroundAction(){
		bool _flag;
		PlayerControl playerControl = PlayerControl.instance;
		if (playerControl._flagLeftSwipe || playerControl._flagRightSwipe || 
		    playerControl._flagJumping || playerControl._flagOnCrouch || playerControl._flagDead){
			_flag = true;
			playerControl._moveX = 0;
		} else {
			_flag = false;
		}
		return _flag;
	}

	private void TiltControl(){
		if(GameManager.instance._paused){
			return;
		}

		var baseAngle = GameManager.instance._baseAngle;
		// get accelerometer
		float x = Input.acceleration.normalized.x * 1.5f;
		// Track Input Accelero
		PlayerControl pc = PlayerControl.instance;

		// Dead zone: since the normalized x is scaled by 1.5, x ranges over -1.5 to 1.5; with
		// baseAngle 0.3, a reading of 0.1 gives 0.15 and only refreshes the position, while 0.4
		// gives 0.6 and moves the player.
		if ((x > -baseAngle) && (x < baseAngle)){
				pc.PlayerPosition();
		}else{
			// fix position overflow
			var currentXPos = base.transform.GetX();
			if(currentXPos < -1){
				base.transform.SetX(-1);
			}
			if(currentXPos > 1){
				base.transform.SetX(1);
			}
			// translate player
			transform.Translate(x * GameManager.instance._switchSpeed, 0, 0);
		}

		if(IsInGroundAction()){
			pc._moveX = 0;
		} else {
			PlayerControl.instance._moveX = x;
		}
	}

	private void TouchGestures(){
		foreach (Touch touch in Input.touches){
			//for gesture
			if(touch.phase == TouchPhase.Began){
				fingerStart = touch.position;
				fingerEnd = touch.position;
				touchMove = 0f;
			}
			if(touch.phase == TouchPhase.Moved){
				touchMove += Time.deltaTime;
			}
			if(touch.phase == TouchPhase.Ended){
				fingerEnd = touch.position;
				swipeDifference = fingerEnd - fingerStart;
				TouchEvaluate(swipeDifference.x, swipeDifference.y);
			}
		}
	}

	private void TouchEvaluate(float x, float y){
		var _absx = Mathf.Abs(x);
		var _absy = Mathf.Abs(y);

		// Movement under 80 pixels on both axes is a tap. The first tap opens a 0.5 second window,
		// and another tap before FixedUpdate runs it down to zero calls Helmet. The window is not
		// reset, so any further tap inside it calls Helmet again.
		if(_absx < 80f && _absy < 80f){
			// if tapped
			Debug.Log ("Tapped");
			if(_tapInterval == 0f){
				// for single-tap operation
				_tapInterval = 0.5f;
			}else if(_tapInterval > 0f){
				// for double tap operation
				PlayerControl.instance.Helmet();
			}
		}else if (_absx > _absy){
			// The larger axis picks the action: x -120 and y 30 swipes left. When both magnitudes
			// are equal and at least 80, nothing happens.
			if(x < 0)
				PlayerControl.instance.SwipeLeft();
			if(x > 0)
				PlayerControl.instance.SwipeRight();
		} else if (_absx < _absy){
			if(y > 0)
				PlayerControl.instance.Jump(jumpForce);
			if(y < 0)
				PlayerControl.instance.Crouch();
		}
	}

	private bool CircularGesture(){
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.Android){
			// Anything other than exactly one touch drops the samples and the circle tally.
			if (Input.touches.Length != 1){
				gestureDetector.Clear();
				gestureCount = 0;
			}
			else if (Input.touches[0].phase == TouchPhase.Canceled || 
			         Input.touches[0].phase == TouchPhase.Ended){
				gestureDetector.Clear();
			}
			else if (Input.touches[0].phase == TouchPhase.Moved){
				Vector2 point = Input.touches[0].position;
				if (gestureDetector.Count == 0 ||
				    (point - gestureDetector[gestureDetector.Count - 1]).magnitude > 10){
						gestureDetector.Add(point);
				}
			}
		}
		else{
			if (Input.GetMouseButtonUp(0)){
				gestureDetector.Clear();
				gestureCount = 0;
			}
			else if (Input.GetMouseButton(0)){
				Vector2 point = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				if (gestureDetector.Count == 0 ||
				    (point - gestureDetector[gestureDetector.Count - 1]).magnitude > 10){
						gestureDetector.Add(point);
				}
			}
		}
		// At least ten samples are needed before the path is judged.
		if (gestureDetector.Count < 10){
			return false;
		}

		gestureSum = Vector2.zero;
		gestureLength = 0;
		Vector2 prevDelta = Vector2.zero;
		for (int i = 0; i < gestureDetector.Count - 1; i++){
			Vector2 delta = gestureDetector[i + 1] - gestureDetector[i];
			float deltaLength = delta.magnitude;

			gestureSum += delta;
			gestureLength += deltaLength;

			// A negative dot product means the path turned by more than 90 degrees between
			// samples, so it is not a smooth circle and tracking restarts.
			float dot = Vector2.Dot(delta, prevDelta);
			if (dot < 0f){
				gestureDetector.Clear();
				gestureCount = 0;
				return false;
			}
			prevDelta = delta;
		}

		// On a 1920x1080 screen gestureWidth is 750, so the path must be longer than 750 pixels
		// while its start and end lie less than 375 pixels apart (integer division).
		int gestureWidth = (Screen.width + Screen.height) / 4;
		if (gestureLength > gestureWidth && gestureSum.magnitude < gestureWidth / 2){
			// Samples are cleared on each completed loop, so the next circle starts fresh while
			// gestureCount keeps the tally.
			gestureDetector.Clear();
			gestureCount++;
			if (gestureCount >= numOfCircleToShow){
				return true;
			}
		}
	
		return false;
	}
}
