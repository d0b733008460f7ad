/*
 * Fills the main menu's currency, item and level texts from CachedData whenever the menu starts or
 * is re-enabled, and starts a run from the Play button. UpdateUI first sets the warp stone cap
 * from the mission level, then writes every text, then refreshes the store once a MissionManager
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	[SerializeField]
	private Text _level, _plaster, _miniPlaster, _helmet, _miniHelmet, _warpStone, _miniWarpStone ;
	[SerializeField]
	private Text[] _coinText, _screwText, _helmetText;

	[SerializeField]
	private StoreManager _store;

	[SerializeField]
	private GameObject[] _playToClose , _playToOpen;

	[SerializeField]
	private Animator _anim;

	public static MainMenu instance;
	void Start () {
		instance = this;
		UpdateUI();
	}

	void OnEnable(){
		UpdateUI();
	}

	public void UpdateUI(){
		var cache = CachedData.instance;      
		// The cap is 10 up to mission level 10 and equals the level above that, so level 15 allows
		// 15 stones; it is set before _warpStone displays it.
		if(cache.MISSIONLEVEL <= 10){
			//MISSIONLEVEL = 1-10 max stone
			cache.SetMaxStone(10);
		}else if (cache.MISSIONLEVEL > 10){
			//will expand through mission level
			cache.SetMaxStone(cache.MISSIONLEVEL);
		}
		// Set here all the values on the store base 
		// on the cachedata
		for(int i = 0; i<_coinText.Length; i++){
			// Concatenating with string.Empty turns the number into display text.
			_coinText[i].text = string.Empty + cache.COINS;
		}
		for(int i = 0; i<_screwText.Length;i++){
			_screwText[i].text = string.Empty + cache.SCREW;
		}
		for(int i = 0; i<_helmetText.Length; i++){
			_helmetText[i].text = string.Empty + cache.HELMET;
		}

		//Set here all texts on the pre-game UI
		_level.text = string.Empty + cache.MISSIONLEVEL;
		_plaster.text = string.Empty + cache.REVIVE;
		_miniPlaster.text = string.Empty + cache.REVIVE;
		_warpStone.text =string.Empty + cache.WARPSTONE + "/" + cache.MAXSTONE;
		_miniWarpStone.text = string.Empty + cache.WARPSTONE;

		if(MissionManager.instance != null){
			_store.Refresh();
		}
	}
	
	/// <summary>
	/// Hides the menu objects, opens each play-time window through WindowManager, restarts the game
	/// and only then enables the animator.
	/// </summary>
	public void Play(){
		for (var i = 0; i < _playToClose.Length; i++){
			_playToClose[i].SetActive(false);
		}
		for (var i = 0; i < _playToOpen.Length; i++){
			WindowManager.instance.OpenWindow(_playToOpen[i]);
		}
		GameManager.instance.RestartGame();
		_anim.enabled = true;
	}
		

	public void MoreApp(){			
		Application.OpenURL("http://studio.example/more-app/");
	}
}
