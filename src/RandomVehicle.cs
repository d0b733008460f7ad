/*
 * Fills three slots each time the object is enabled. Each slot rolls independently between a coin
 * line, a car and a truck. DisableAll clears all nine objects on enable and on disable, so every
 * enabling starts fresh.
 */
using UnityEngine;

public class RandomVehicle : MonoBehaviour
{
	[SerializeField]
	GameObject[] _truck;

	[SerializeField]
	GameObject[] _car;

	[SerializeField]
	GameObject[] _coinStraight;

	void OnEnable()
	{
		var rand1 = UnityEngine.Random.Range (0, 3);
		var rand2 = UnityEngine.Random.Range (0, 3);
		var rand3 = UnityEngine.Random.Range (0, 3);

		DisableAll ();

		// Each array needs at least three elements, and the random Z offset in -2..2 is applied
		// even to objects that stay hidden.
		for(int i = 0; i <3; i++)
		{
			_car [i].transform.SetLocalZ (UnityEngine.Random.Range (-2f, 2f));
			_truck [i].transform.SetLocalZ (UnityEngine.Random.Range (-2f, 2f));
		}

		// If all three rolls are 2 (three trucks), the segment is left completely empty.
		if(rand1 == 2 && rand2 == 2 && rand3 == 2)
		{
			return;
		}

		if(rand1 == 0)
		{
			_coinStraight [0].SetActive (true);
		}

		if(rand2 == 0)
		{
			_coinStraight [1].SetActive (true);
		}

		if(rand3 == 0)
		{
			_coinStraight [2].SetActive (true);
		}

		if(rand1 == 1)
		{
			_car [0].SetActive (true);
		}

		if(rand2 == 1)
		{
			_car [1].SetActive (true);
		}

		if(rand3 == 1)
		{
			_car [2].SetActive (true);
		}

		if(rand1 == 2)
		{
			_truck [0].SetActive (true);
		}

		if(rand2 == 2)
		{
			_truck [1].SetActive (true);
		}

		if(rand3 == 2)
		{
			_truck [2].SetActive (true);
		}
	}

	void OnDisable()
	{
		DisableAll ();
	}

	void DisableAll()
	{
		for(int i = 0; i <3; i++)
		{
			_car [i].SetActive (false);
			_truck [i].SetActive (false);
			_coinStraight [i].SetActive (false);
		}
	}
}
