/*
 * When a collider tagged Player enters, sets the player's soda timer to the cached CAN duration,
 * reports several mission progress calls, and plays pickup sounds. One more mission is reported
 * when the helmet flag is set. The base handler runs first for every collider.
 */
using UnityEngine;

public class Can : PowerUpPickUp {

	void OnTriggerEnter(Collider other)
	{
		base.OnTriggerEnter (other);

		if (other.tag.Equals ("Player"))
		{
			PlayerControl.instance._sodaTime = CachedData.instance.CAN;

			MissionManager.instance.SetMission (4, 1, 1);
			MissionManager.instance.SetMission (10, 2, 1);
			MissionManager.instance.SetMission (12, 1, 1);
			MissionManager.instance.SetMission (15, 2, 1);
			MissionManager.instance.SetMission (18, 1, 1);
			MissionManager.instance.SetMission (20, 3, 1);
			MissionManager.instance.SetMission (23, 3, 1);
			MissionManager.instance.SetMission (30, 2, 1);

			AudioManager.instance.Play ("soda");
			AudioManager.instance.Play ("soda");
			AudioManager.instance.Play ("speedup");
			AudioManager.instance.Play ("speedup");

			if (PlayerControl.instance._flagHelmet)
				MissionManager.instance.SetMission (9, 1, 1);
		}
	}
}
