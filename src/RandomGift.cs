/*
 * Runs a treasure-chest reward panel. OnEnable resets it to a closed chest and hides the main
 * canvas. FreeGift or GenerateGift then rolls one of five rewards, shows its icon and text, grants
 * it through CachedData and stores the roll in _choosen. If the AdsManager rewarded flag is true
 * when the panel closes, OnClose grants the same reward again, then restores the chest and the
 * main canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RandomGift : MonoBehaviour
{
	[SerializeField]
	Text _text;
	[SerializeField]
	GameObject _openButton;
	[SerializeField]
	GameObject _closeButton;
	[SerializeField]
	GameObject _watchButton;
	[SerializeField]
	GameObject _doubled;

	[SerializeField]
	GameObject _mainCanvas;
	[SerializeField]
	GameObject _screw;
	[SerializeField]
	GameObject _plaster;
	[SerializeField]
	GameObject _coin;
	[SerializeField]
	GameObject _britishFlag;
	[SerializeField]
	GameObject _germanistFlag;
	[SerializeField]
	GameObject _chest;
	[SerializeField]
	GameObject _popper;
	/// <summary>
	/// Holds the last granted roll (0–4, matching the GenerateGift switch), so OnClose can grant
	/// that item a second time.
	/// </summary>
	int _choosen = 0;

	void OnEnable()
	{
		_text.text = "You found a Treasure Chest";
		_openButton.SetActive(true);
		_closeButton.SetActive(false);

		_screw.SetActive(false);
		_plaster.SetActive(false);
		_coin.SetActive(false);
		_popper.SetActive(false);
		_chest.SetActive(true);

		_britishFlag.SetActive(false);
		_germanistFlag.SetActive(false);
		_doubled.SetActive(false);
		_choosen = 0;
		_mainCanvas.SetActive(false);
		_watchButton.SetActive(false);

		// Clearing the flag here keeps an ad finished during an earlier opening from doubling this
		// reward.
		AdsManager.instance._finishedRewarded = false;
	}

	public void OnClose()
	{
		// The cases mirror GenerateGift's rolls; for example, _choosen 0 adds another 1000 coins.
		if(AdsManager.instance._finishedRewarded)
		{
			switch(_choosen)
			{
			case 0:
				CachedData.instance.SetCoins(1000);
				break;
			case 1:
				CachedData.instance.SetRevive(1);
				break;
			case 2:
				CachedData.instance.SetScrew(1);
				break;
			case 3:
				CachedData.instance.SetBritish(1);
				break;
			case 4:
				CachedData.instance.SetGermanist(1);
				break;
			}
		}
		_openButton.SetActive(true);
		_closeButton.SetActive(false);

		_screw.SetActive(false);
		_plaster.SetActive(false);
		_coin.SetActive(false);
		_popper.SetActive(false);
		_chest.SetActive(true);

		_britishFlag.SetActive(false);
		_germanistFlag.SetActive(false);
		_doubled.SetActive(false);
		_mainCanvas.SetActive(true);
	}

	void Update()
	{
		// Polled every frame, so the doubled marker appears as soon as the ad flag turns true.
		_doubled.SetActive(AdsManager.instance._finishedRewarded);
	}

	public void FreeGift()
	{
		// Activating an inactive panel runs OnEnable's reset, so GenerateGift must come after it
		// or the reward icon would be hidden again.
		GameManager.instance.ChestMenu();
		gameObject.SetActive(true);
		GenerateGift ();

		_openButton.SetActive(false);
		_closeButton.SetActive(true);
	}

	public void GenerateGift()
	{
		// The integer overload excludes the upper bound, so roll is 0–4, one value per case.
		var roll = Random.Range (0, 5);
		_chest.SetActive (false);
		_popper.SetActive (true);
        _watchButton.SetActive(AdsManager.instance.HasRewarded());

        MissionManager.instance.SetMission(19, 3, 1);

		switch(roll)
		{
		case 0:
			_text.text = "you got 1000 Coins";
			_coin.SetActive (true);
			CachedData.instance.SetCoins(1000);
			break;
		case 1:
			_text.text = "you got 1 Plaster";
			_plaster.SetActive (true);
			CachedData.instance.SetRevive(1);
			break;
		case 2:
			_text.text = "you got 1 Screw";
			_screw.SetActive (true);
			CachedData.instance.SetScrew(1);

            MissionManager.instance.SetMission(27, 1, 1);
            break;
		case 3:
			// At 200 or more British flags, SetYellowGirl(1) is granted instead and the gift is
			// rolled again. The recursive call shows the final item, starts the sound and sets
			// _choosen, so this call returns early. Each reroll also repeats the mission update
			// above.
			if(CachedData.instance.BRITISH >= 200)
			{
				CachedData.instance.SetYellowGirl(1);
				GenerateGift();
				return;
			}
			_text.text = "you got 1 British Flag";
			_britishFlag.SetActive (true);
			CachedData.instance.SetBritish(1);
			break;
		case 4:
			if(CachedData.instance.GERMANIST >= 200)
			{
				CachedData.instance.SetRedBoy(1);
				GenerateGift();
				return;
			}
			_text.text = "you got 1 Germanist Flag";
			_germanistFlag.SetActive (true);
			CachedData.instance.SetGermanist(1);
			break;
		}
		// Tada waits 0.7 seconds before playing the sound.
		StartCoroutine (Tada ());
		_choosen = roll;
	}

	IEnumerator Tada()
	{
		yield return new WaitForSeconds (0.7f);
		AudioManager.instance.Play ("tada");
	}
}
