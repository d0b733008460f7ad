/*
 * Sets a flag while a tall board or truck, matched by name including clones, is inside this side
 * trigger; the front sensor reads that flag to choose a lane.
 */
using UnityEngine;

public class PhotonAISideSensor : MonoBehaviour {

	public bool _detected;

	void OnTriggerEnter (Collider other) {
		string _name = other.transform.name;
		if(_name == "TallBoard" || _name == "Truck" ||
			_name == "TallBoard(Clone)" || _name == "Truck(Clone)"){
			_detected = true;
		}
	}

	void OnTriggerExit (Collider other) {
		string _name = other.transform.name;
		if(_name == "TallBoard" || _name == "Truck"||
			_name == "TallBoard(Clone)" || _name == "Truck(Clone)"){
			_detected = false;
		}
	}
}
