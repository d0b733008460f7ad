/*
 * Empty MonoBehaviour; its Start and Update callbacks contain no code.
 */
using UnityEngine;

public class LeaderboardData : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
