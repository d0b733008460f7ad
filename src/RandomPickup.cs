/*
 * Spins a pickup every frame and hides it when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class RandomPickup : MonoBehaviour
{
	[SerializeField]
	Transform _body = null;

	void Update()
	{
		_body.Rotate (0, -5, 0);
	}

	protected void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			gameObject.SetActive (false);
		}
	}
}
