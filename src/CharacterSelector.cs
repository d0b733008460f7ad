/*
 * Maps trigger hits from colliders named Focuser1 to Focuser5 onto the carousel's focus, playing
 * that slot's animation and a tick.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour {

	[SerializeField]
	private CharacterSelection _char;
	
	void OnTriggerEnter(Collider other)
	{
		// Writes _focus directly, skipping SetFocus clamping and UpdateButtons; RandomAnim takes
		// the zero-based index, one below.
		if (other.transform.name == "Focuser1")
		{
			_char._focus = 1;
			_char.RandomAnim(0);
			AudioManager.instance.Play("tick");
		}
		if (other.transform.name == "Focuser2")
		{
			_char._focus = 2;
			_char.RandomAnim(1);
			AudioManager.instance.Play("tick");
		}
		if (other.transform.name == "Focuser3")
		{
			_char._focus = 3;
			_char.RandomAnim(2);
			AudioManager.instance.Play("tick");
		}
		if (other.transform.name == "Focuser4")
		{
			_char._focus = 4;
			_char.RandomAnim(3);
			AudioManager.instance.Play("tick");
		}
		if (other.transform.name == "Focuser5")
		{
			_char._focus = 5;
			_char.RandomAnim(4);
			AudioManager.instance.Play("tick");
		}
	}
}
