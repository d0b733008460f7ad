/*
 * Front sensor for an AI racer. It jumps or crouches at low obstacles matched by name, including
 * clones. For tall ones it steers into a free lane by setting _xMove, using two side sensors to
 * see which neighbouring lanes are blocked.
 */
using UnityEngine;

public class PhotonAISensor : MonoBehaviour {
	[SerializeField] PhotonAIManager _ai;

	Transform _pos;

	[SerializeField] PhotonAISideSensor _left, _right;

	float _switchSpeed = 1;

	void Start () {
		_pos = _ai.transform;
	}

	void Update () {
		// Blocked on both sides holds the racer in the centre lane; from the centre, a blocked
		// side pushes it the other way.
		if (_left._detected && _right._detected) {
			_pos.SetX (0);
		} else {
			if(_pos.GetX () == 0){
				if (_left._detected) {
					_ai._xMove = _switchSpeed;
				} 
				if (_right._detected){
					_ai._xMove = -_switchSpeed;
				}
			}
		}	
	}

	void OnTriggerEnter (Collider other) {
		string _name = other.transform.name;
		if (_name == "SmallBoard" || _name == "Cone" ||
			_name == "SmallBoard(Clone)" || _name == "Cone(Clone)" ||
			_name == "Slowdowner" || _name == "Slowdowner(Clone)") {
			_ai.Jump (5);
		}else if (_name == "CroachableBoard" || _name == "CroachableBoard(Clone)"){
			_ai.Crouch ();
		}else if(_name == "TallBoard" || _name == "Truck" ||
			_name == "TallBoard(Clone)" || _name == "Truck(Clone)"){
			// In the centre with nothing beside it, the dodge direction is a coin flip; from an
			// outer lane it always heads back toward the centre.
			if (_pos.GetX () == 0) {
				_ai._xMove = -_switchSpeed;
				if (_left._detected) {
					_ai._xMove = _switchSpeed;
				} 
				if (_right._detected){
					_ai._xMove = -_switchSpeed;
				}
				if (!_left._detected && !_right._detected) {
					int rand = Random.Range (0,2);
					if(rand == 1){
						_ai._xMove = _switchSpeed;
					}
					if(rand == 0){
						_ai._xMove = -_switchSpeed;
					}
				}
			}
			if (_pos.GetX () == 1) {
				_ai._xMove = -_switchSpeed;
			}
			if (_pos.GetX () == -1) {
				_ai._xMove = _switchSpeed;
			}
		}else if(_name == "AI" || _name == "AI2"){
			// Another AI ahead gives a random lateral push of -1, 0 or 1.
			int rand = Random.Range (-1,2);
				_ai._xMove = rand;
		}
	}
}
