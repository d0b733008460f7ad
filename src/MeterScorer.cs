/*
 * Each time the player enters this trigger, adds one meter and one score point, advances missions
 * 1 and 2, and moves the trigger to _point.
 */
using UnityEngine;

public class MeterScorer : MonoBehaviour {

	[SerializeField]
	private Transform _point;

	void OnTriggerEnter(Collider other){
		if(other.tag.Equals("Player")){
			GameManager.instance._meter +=1;
			GameManager.instance.AddScore(1);
			MissionManager.instance.SetMission(1 , 1, 1);
			MissionManager.instance.SetMission(2 , 1, 1);
			transform.position = _point.position;
		}
	}
}
