using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Store screen that spends coins or screws and keeps the shown balances, levels and skip prices up
/// to date.
/// </summary>
public class StoreManager : MonoBehaviour
{
	[SerializeField]
	GameObject[] _sodaCan, _magnet, _pocketStar;

	[SerializeField]
	MainMenu _mainMenu;

	[SerializeField]
	Text _coins, _helmetCount, _cap, skip1, skip2, skip3;

	[SerializeField]
	Button skipButton1, skipButton2, skipButton3;

	[SerializeField]
	GameObject _storeMenu, _coinAndScrewShop, _plasterScrewShop, _helmetCoinShop;

	bool _buyChest;
	/// <summary>
	/// Redraws balances and levels each time the store opens.
	/// </summary>
	void OnEnable()
	{
		Refresh();
	}

	/// <summary>
	/// Price selects the can level (3000 gives 6, 5000 gives 7, up to 75000 gives 11). A button's
	/// price must be one of these six for a level to be set.
	/// </summary>
	public void BuyCan(int price)
	{
		CachedData cache = CachedData.instance;

		if (cache.COINS < price)
			return;

		else
		{
			if (cache.COINS >= price)
			{
				cache.SetCoins(-price);
				MissionManager.instance.SetMission(17, 2, price);
				MissionManager.instance.SetMission(22, 2, price);
				_mainMenu.UpdateUI();

				if (price == 3000)
					cache.SetCan(6);
				if (price == 5000)
					cache.SetCan(7);
				if (price == 10000)
					cache.SetCan(8);
				if (price == 30000)
					cache.SetCan(9);
				if (price == 50000)
					cache.SetCan(10);
				if (price == 75000)
					cache.SetCan(11);
				AudioManager.instance.Play("buy");
				Refresh();
			}
		}
	}

	/// <summary>
	/// Opening the chest hides the store, and the flag lets CloseChest restore it.
	/// </summary>
	public void BuyChest()
	{
		CachedData cache = CachedData.instance;

		if (cache.COINS < 500)
			return;

		else
		{
			if (cache.COINS >= 500)
			{
				cache.SetCoins(-500);
				_storeMenu.SetActive(false);
				GameManager.instance.ChestMenu();
				_buyChest = true;
				AudioManager.instance.Play("buy");
			}

			_mainMenu.UpdateUI();
			Refresh();		
		}
	}

	/// <summary>
	/// Reopens the store only when the chest was bought here, not when it was opened from
	/// elsewhere.
	/// </summary>
	public void CloseChest()
	{
		if (_buyChest)
		{
			_storeMenu.SetActive(true);
			_buyChest = false;
		}

	}

	/// <summary>
	/// Same price-to-level table as BuyCan, from 6 at 3000 to 11 at 75000.
	/// </summary>
	public void BuyMagnet(int price)
	{
		CachedData cache = CachedData.instance;

		if (cache.COINS < price)
			return;

		else
		{
			if (cache.COINS >= price)
			{
				cache.SetCoins(-price);

				MissionManager.instance.SetMission(17, 2, price);
				MissionManager.instance.SetMission(22, 2, price);
				_mainMenu.UpdateUI();

				if (price == 3000)
					cache.SetMagnet(6);
				if (price == 5000)
					cache.SetMagnet(7);
				if (price == 10000)
					cache.SetMagnet(8);
				if (price == 30000)
					cache.SetMagnet(9);
				if (price == 50000)
					cache.SetMagnet(10);
				if (price == 75000)
					cache.SetMagnet(11);
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	/// <summary>
	/// Price selects the pocket star amount: 100 gives 10, 200 gives 20, 400 gives 40.
	/// </summary>
	public void BuyPocketStar(int price)
	{
		CachedData cache = CachedData.instance;

		if (cache.COINS < price)
			return;

		else
		{
			if (cache.COINS >= price)
			{
				cache.SetCoins(-price);
				MissionManager.instance.SetMission(17, 2, price);
				MissionManager.instance.SetMission(22, 2, price);
				_mainMenu.UpdateUI();

				if (price == 100)
					cache.SetPocketStar(10);
				if (price == 200)
					cache.SetPocketStar(20);
				if (price == 400)
					cache.SetPocketStar(40);
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	/// <summary>
	/// When coins are short, opens the coin and screw shop before returning.
	/// </summary>
	public void BuyHelmet()
	{
		CachedData cache = CachedData.instance;
		if (cache.COINS < 300)
			WindowManager.instance.OpenWindow(_coinAndScrewShop);

		if (cache.COINS < 300)
			return;

		else
		{
			if (cache.COINS >= 300)
			{
				cache.SetCoins(- 300);
				MissionManager.instance.SetMission(17, 2, 300);
				MissionManager.instance.SetMission(22, 2, 300);
				cache.SetHelmet(1);
				_mainMenu.UpdateUI();
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	/// <summary>
	/// Same as BuyHelmet, but when coins are short it opens the in-game helmet shop instead.
	/// </summary>
	public void BuyHelmetInGame()
	{
		CachedData cache = CachedData.instance;
		if (cache.COINS < 300)
			WindowManager.instance.OpenWindow(_helmetCoinShop);

		if (cache.COINS < 300)
			return;

		else
		{
			if (cache.COINS >= 300)
			{
				cache.SetCoins(-300);
				MissionManager.instance.SetMission(17, 2, 300);
				MissionManager.instance.SetMission(22, 2, 300);
				cache.SetHelmet(1);
				_mainMenu.UpdateUI();
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	public void BuyStarBoost()
	{
		CachedData cache = CachedData.instance;

		if (cache.COINS < 2500)
			return;

		else
		{
			if (cache.COINS >= 2500)
			{
				cache.SetCoins(- 2500);
				cache.SetStarBoost(1);
				_mainMenu.UpdateUI();
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	public void BuyPlaster()
	{
		CachedData cache = CachedData.instance;
		if (cache.SCREW < 1)
			WindowManager.instance.OpenWindow(_coinAndScrewShop);

		if (cache.SCREW < 1)
			return;

		else
		{
			if (cache.SCREW >= 1)
			{
				cache.SetScrew(-1);
				cache.SetRevive(1);
				_mainMenu.UpdateUI();
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	/// <summary>
	/// One screw buys one revive. When screws are short, the plaster screw shop is shown instead.
	/// </summary>
	public void BuyPlasterCount(int amount)
	{
		CachedData cache = CachedData.instance;
		if (cache.SCREW < amount)
			_plasterScrewShop.SetActive(true);

		if (cache.SCREW < amount)
			return;

		else
		{
			if (cache.SCREW >= amount)
			{
				cache.SetScrew(-amount);
				cache.SetRevive(amount);
				_mainMenu.UpdateUI();
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	public void BuyStone()
	{
		CachedData cache = CachedData.instance;

		if (cache.SCREW < 1)
			WindowManager.instance.OpenWindow(_coinAndScrewShop);

		if (cache.SCREW < 1)
			return;

		else
		{
			if (cache.SCREW >= 1)
			{
				// Adds MAXSTONE stones, then reads the stored value back so the cache matches
				// PlayerPrefs.
				PlayerPrefs.SetInt(cache._warpStone, cache.WARPSTONE + cache.MAXSTONE);
				cache.WARPSTONE = PlayerPrefs.GetInt(cache._warpStone);
				cache.SetScrew(-1);
				_mainMenu.UpdateUI();
				Refresh();
				AudioManager.instance.Play("buy");
			}
		}
	}

	public void SkipMission1()
	{
		CachedData cache = CachedData.instance;
		MissionManager mm = MissionManager.instance;
		// The price grows by 100 per mission level: level 1 costs 1500, level 3 costs 1700.
		int tempLevel = cache.MISSIONLEVEL * 100 - 100;
		int skipAmount = 1500 + tempLevel;

		if (cache.COINS < skipAmount)
			return;

		cache.SetCoins(-skipAmount);
		// Leaves the mission one short so the last unit is reported through SetMission below. Keep
		// this order.
		cache.SetMission1(mm._requirment1 - 1);
		MissionManager.instance._mission1Earned = mm._requirment1 - 1;
		mm.SetMission(cache.MISSIONLEVEL, 1, 1);
		AudioManager.instance.Play("buy");
		Refresh();
	}

	public void SkipMission2()
	{

		CachedData cache = CachedData.instance;
		MissionManager mm = MissionManager.instance;
		int tempLevel = cache.MISSIONLEVEL * 100 - 100;
		int skipAmount = 1500 + tempLevel;

		if (cache.COINS < skipAmount)
			return;

		cache.SetCoins(- skipAmount);
		cache.SetMission2(mm._requirment2 - 1);
		MissionManager.instance._mission2Earned = mm._requirment2 - 1;
		mm.SetMission(cache.MISSIONLEVEL, 2, 1);
		AudioManager.instance.Play("buy");
		Refresh();
	}

	public void SkipMission3()
	{

		CachedData cache = CachedData.instance;
		MissionManager mm = MissionManager.instance;
		int tempLevel = cache.MISSIONLEVEL * 100 - 100;
		int skipAmount = 1500 + tempLevel;

		if (cache.COINS < skipAmount)
			return;

		cache.SetCoins(-skipAmount);
		cache.SetMission3(mm._requirment3 - 1);
		MissionManager.instance._mission3Earned = mm._requirment3 - 1;
		mm.SetMission(cache.MISSIONLEVEL, 3, 1);
		AudioManager.instance.Play("buy");
		Refresh();
	}

	public void Refresh()
	{
		// Returns early for an instance with no magnet objects assigned.
		if (_magnet.Length == 0)
			return;

		// Assumes _magnet and _pocketStar each hold at least 4 entries. Only _magnet's length is
		// checked.
		for (int ctr =0;ctr < 4; ctr++)
		{
			_magnet[ctr].SetActive(false);
			_pocketStar[ctr].SetActive(false);
		}

		for (int ctr = 0; ctr < _sodaCan.Length; ctr++)
			_sodaCan[ctr].SetActive(false);

		for (int ctr = 0; ctr < _magnet.Length; ctr++)
			_magnet[ctr].SetActive(false);

		CachedData cache = CachedData.instance;
		MissionManager mm = MissionManager.instance;

		int tempLevel = cache.MISSIONLEVEL * 100 - 100;
		int skipAmount = 1500 + tempLevel;

		_coins.text = string.Empty + cache.COINS;
		_cap.text = string.Empty + cache.SCREW;
		_helmetCount.text = "You have " + cache.HELMET;

		// Levels 5 to 11 map to indices 0 to 6, so _sodaCan and _magnet each need 7 entries.
		if (cache.CAN == 5)
			_sodaCan[0].SetActive(true);
		if (cache.CAN == 6)
			_sodaCan[1].SetActive(true);
		if (cache.CAN == 7)
			_sodaCan[2].SetActive(true);
		if (cache.CAN == 8)
			_sodaCan[3].SetActive(true);
		if (cache.CAN == 9)
			_sodaCan[4].SetActive(true);
		if (cache.CAN == 10)
			_sodaCan[5].SetActive(true);
		if (cache.CAN == 11)
			_sodaCan[6].SetActive(true);

		if (cache.MAGNET == 5)
			_magnet[0].SetActive(true);
		if (cache.MAGNET == 6)
			_magnet[1].SetActive(true);
		if (cache.MAGNET == 7)
			_magnet[2].SetActive(true);
		if (cache.MAGNET == 8)
			_magnet[3].SetActive(true);
		if (cache.MAGNET == 9)
			_magnet[4].SetActive(true);
		if (cache.MAGNET == 10)
			_magnet[5].SetActive(true);
		if (cache.MAGNET == 11)
			_magnet[6].SetActive(true);

		skip1.text = string.Empty + skipAmount + string.Empty;
		skip2.text = string.Empty + skipAmount + string.Empty;
		skip3.text = string.Empty + skipAmount + string.Empty;

		// A skip button is disabled once its mission has reached its requirement.
		if (mm._mission1Earned >= mm._requirment1)
			skipButton1.interactable = false;
		else
			skipButton1.interactable = true;

		if (mm._mission2Earned >= mm._requirment2)
			skipButton2.interactable = false;
		else
			skipButton2.interactable = true;

		if (mm._mission3Earned >= mm._requirment3)
			skipButton3.interactable = false;
		else
			skipButton3.interactable = true;

		mm._canProgress = true;

	}
}
