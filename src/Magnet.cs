using UnityEngine;

public class Magnet : PowerUpPickUp {


	void OnTriggerEnter (Collider other) {
		// The base pickup handling runs first. Player contact sets the magnet duration from
		// CachedData and adds 1 to each power-up mission.
		base.OnTriggerEnter (other);
		if(other.tag.Equals("Player")){
			PlayerControl.instance._magnetTime = CachedData.instance.MAGNET;
			MissionManager.instance.SetMission(6 , 2 , 1);//POWER UPS
			MissionManager.instance.SetMission(10 , 2 , 1);//POWER UPS
			MissionManager.instance.SetMission(12 , 3, 1);//POWER UPS
			MissionManager.instance.SetMission(13 , 3 , 1);//POWER UPS
			MissionManager.instance.SetMission(17 , 3 , 1);//POWER UPS
			MissionManager.instance.SetMission(19 , 2 , 1);//POWER UPS
			MissionManager.instance.SetMission(20 , 3 , 1);//POWER UPS
			MissionManager.instance.SetMission(22 , 3, 1);//POWER UPS
			AudioManager.instance.Play("soda");
			AudioManager.instance.Play("soda");
		}

	}
}
