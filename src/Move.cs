/*
 * Moves this object along negative z at game speed, faster during soda time, unless dead or on the
 * main menu.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	void FixedUpdate () {
		if(!PlayerControl.instance._flagDead && !GameManager.instance._mainMenu){
			transform.Translate (0, 0, GameManager.instance._speed * -Time.deltaTime);
			if(PlayerControl.instance._sodaTime > 0){
				transform.Translate (0, 0, 5f * -Time.deltaTime);
			}
		}
	}
}
