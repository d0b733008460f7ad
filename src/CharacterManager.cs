/*
 * Forwards a character choice to CachedData, which stores and saves it.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

	public void SetCharacter(int value)
	{
		CachedData.instance.SetCharacter(value);
	}
}
