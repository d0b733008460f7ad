/*
 * Runs a five-slot character carousel: OnEnable jumps _content to the saved character's slot,
 * Update slides it toward the slot in _focus whenever no touch or mouse button is held, and
 * SetFocus or CharacterSelector change _focus. Select methods check unlock rules or coin prices,
 * save the choice to CachedData, then call UpdateButtons to redraw locks and labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour {

	
	[SerializeField]
	private RectTransform _content;

	
	[SerializeField]
	private Transform[] _pos;

	
	[SerializeField]
	private Button _next;

	
	[SerializeField]
	private Button _previous;

	
	[SerializeField]
	private Text[] _buttonText;

	
	[SerializeField]
	private SelectionAnimation[] _anim;

	
	[SerializeField]
	private Text _coin;

	
	[SerializeField]
	private Text _screw;

	
	[SerializeField]
	private Color _color;

	
	[SerializeField]
	private GameObject _store;


	/// <summary>
	/// One-based slot, 1 to 5, one above the zero-based CHARACTER; CharacterSelector writes it
	/// directly.
	/// </summary>
	public int _focus;

	/// <summary>
	/// Kept across frames; if _focus is outside 1 to 5, Update reapplies the previous value.
	/// </summary>
	private float targetPos;

	#region NEW UI
	[SerializeField]
	private GameObject[] _storeEnable;
	[SerializeField]
	private GameObject[] _storeDisable;

	[SerializeField]
	private GameObject _redBoyLock;
	[SerializeField]
	private GameObject _yellowGirlLock;
	[SerializeField]
	private GameObject _blueBoyLock;
	[SerializeField]
	private GameObject _pinkGirlLock;

	[SerializeField]
	private Text _redLockText;
	[SerializeField]
	private Text _yellowLockText;
	#endregion


    [SerializeField]
    private Image[] _buttonImage;
    [SerializeField]
    private Color _selectColor;
    [SerializeField]
    private Color _unSelectColor;

	#region MonoBehaviours

	void OnEnable ()
	{
		CachedData _cached = CachedData.instance;

		// CHARACTER n in 0 to 4 uses _pos[n] and _focus n + 1, e.g. 2 gives _pos[2] and _focus 3;
		// other values change neither.
		int focusNumber = _cached.CHARACTER;
		if (focusNumber == 0)
		{
			_content.SetX (_pos [0].GetX ());
			_focus = 1;
		}
		if (focusNumber == 1)
		{
			_content.SetX (_pos [1].GetX ());
			_focus = 2;
		}
		if (focusNumber == 2)
		{
			_content.SetX (_pos [2].GetX ());
			_focus = 3;
		}
		if (focusNumber == 3)
		{
			_content.SetX (_pos [3].GetX ());
			_focus = 4;
		}
		if (focusNumber == 4)
		{
			_content.SetX (_pos [4].GetX ());
			_focus = 5;
		}       
		UpdateButtons ();
	}


	void Update ()
	{
		float speed = 50f;

		// Counters refresh before the input checks, so they stay current during a drag.
		_coin.text = CachedData.instance.COINS.ToString ();
		_screw.text = CachedData.instance.SCREW.ToString ();
		// While a finger or the left mouse button is down the snap is skipped so it does not fight
		// the drag.
		if (Input.touchCount > 0)
		{
			return;
		}

		if (Input.GetMouseButton(0))
		{
			return;
		}

		if (_focus == 1)
		{
			
			// Moves at most 50 * deltaTime per frame, e.g. 1 unit at 0.02 s, stopping exactly on
			// the anchor; Previous is disabled on slot 1 and Next on slot 5.
			targetPos = Mathf.MoveTowards (_content.GetX (), _pos [0].GetX (), Time.deltaTime * speed);
			_next.interactable = true;
			_previous.interactable = false;
		}
		if (_focus == 2)
		{
			targetPos = Mathf.MoveTowards (_content.GetX (), _pos [1].GetX (), Time.deltaTime * speed);
			_next.interactable = true;
			_previous.interactable = true;
		}
		if (_focus == 3)
		{
			targetPos = Mathf.MoveTowards (_content.GetX (), _pos [2].GetX (), Time.deltaTime * speed);
			_next.interactable = true;
			_previous.interactable = true;
		}
		if (_focus == 4)
		{
			targetPos = Mathf.MoveTowards (_content.GetX (), _pos [3].GetX (), Time.deltaTime * speed);
			_next.interactable = true;
			_previous.interactable = true;
		}
		if (_focus == 5)
		{
			targetPos = Mathf.MoveTowards (_content.GetX (), _pos [4].GetX (), Time.deltaTime * speed);
			_next.interactable = false;
			_previous.interactable = true;
		}

		_content.SetX (targetPos);


	}

	#endregion


	#region Public Methods

	/// <summary>
	/// Adds value then clamps to 1..5, so Next on slot 5 gives 6, clamped back to 5.
	/// </summary>
	public void SetFocus (int value)
	{
		_focus += value;
		if (_focus < 1)
		{
			_focus = 1;
		}
		if (_focus > 5)
		{
			_focus = 5;
		}
		UpdateButtons ();
	}


	public void UpdateButtons ()
	{
		CachedData _cached = CachedData.instance;
		int character = _cached.CHARACTER;

		for (int i = 0; i < _buttonText.Length; i++)
		{
			_buttonText [i].text = "SELECT";
			_buttonText [i].color = Color.white;
			_buttonImage [i].color = _unSelectColor;
		}

		// Reaching 200 BRITISH or GERMANIST unlocks the yellow girl or red boy, before the lock
		// checks below read YELLOWGIRL and REDBOY.
		if (_cached.BRITISH >= 200)
		{
			_cached.SetYellowGirl (1);
		}
		if (_cached.GERMANIST >= 200)
		{
			_cached.SetRedBoy (1);
		}

		// Index 4 is the yellow girl, 1 the red boy, 3 the pink girl, 2 the blue boy; a locked one
		// hides its label and shows its overlay.
		if(_cached.YELLOWGIRL == 0) 
		{
			_yellowGirlLock.SetActive(true);
			_yellowLockText.text = _cached.BRITISH + "/200";
			_buttonText[4].gameObject.SetActive(false);
		}
		else {
			_yellowGirlLock.SetActive(false);
			_buttonText[4].gameObject.SetActive(true);
		}

		if(_cached.REDBOY == 0) 
		{
			_redBoyLock.SetActive(true);
			_redLockText.text = _cached.GERMANIST + "/200";
			_buttonText[1].gameObject.SetActive(false);
		}
		else {
			_redBoyLock.SetActive(false);
			_buttonText[1].gameObject.SetActive(true);
		}

		if(_cached.PINKGIRL == 0) 
		{
			_buttonText[3].gameObject.SetActive(false);
			_pinkGirlLock.SetActive(true);
		}
		else {
			_buttonText[3].gameObject.SetActive(true);
			_pinkGirlLock.SetActive(false);
		}

		if(_cached.BLUEBOY == 0) 
		{
			_buttonText[2].gameObject.SetActive(false);
			_blueBoyLock.SetActive(true);
		}
		else 
		{
			_buttonText[2].gameObject.SetActive(true);
			_blueBoyLock.SetActive(false);
		}

		// The saved character, not the focused slot, is marked SELECTED.
		if (character == 0)
		{
			_buttonText [0].text = "SELECTED";
			_buttonText [0].color = _color;
            _buttonImage[0].color = _selectColor;
        }
		if (character == 1)
		{
			_buttonText [1].text = "SELECTED";
			_buttonText [1].color = _color;
            _buttonImage[1].color = _selectColor;
        }
		if (character == 2)
		{
			_buttonText [2].text = "SELECTED";
			_buttonText [2].color = _color;
            _buttonImage[2].color = _selectColor;
        }
		if (character == 3)
		{
			_buttonText [3].text = "SELECTED";
			_buttonText [3].color = _color;
            _buttonImage[3].color = _selectColor;
        }
		if (character == 4)
		{
			_buttonText [4].text = "SELECTED";
			_buttonText [4].color = _color;
            _buttonImage[4].color = _selectColor;
        }
	}

    public void RandomAnim(int index)
    {
        _anim[index].SetAnim();
    }

    public void SelectGreenBoy()
	{
		CachedData _cached = CachedData.instance;
		_cached.SetCharacter (0);
		AudioManager.instance.Play ("tick");
		UpdateButtons();
	}

	public void SelectRedBoy ()
	{
		CachedData _cached = CachedData.instance;
		// Refused only while locked and under 200 GERMANIST; otherwise selected, and UpdateButtons
		// then calls SetRedBoy(1).
		if (_cached.REDBOY == 0 && _cached.GERMANIST < 200)
		{
			return;
		}

		_cached.SetCharacter (1);
		AudioManager.instance.Play ("tick");
        UpdateButtons();
    }

	public void SelectBlueBoy ()
	{
		CachedData _cached = CachedData.instance;
		// Charged only while BLUEBOY is 0; once bought, later calls just select.
		if (_cached.BLUEBOY == 0)
		{
			// Too few coins opens the store and returns with the selection unchanged; SetCoins
			// takes a negative amount.
			if (_cached.COINS < 150000)
			{
				StoreOpen ();
				AudioManager.instance.Play ("error");
				return;
			}
			_cached.SetCoins (-150000);
			_cached.SetBlueBoy (1);
			AudioManager.instance.Play ("buy");
		}

		_cached.SetCharacter (2);
		AudioManager.instance.Play ("tick");
		UpdateButtons();
	}

	public void SelectPinkGirl ()
	{
		CachedData _cached = CachedData.instance;
		if (_cached.PINKGIRL == 0)
		{
			// Same purchase flow as the blue boy at 40000 coins.
			if (_cached.COINS < 40000)
			{
				StoreOpen ();
				AudioManager.instance.Play ("error");
				return;
			}
			_cached.SetCoins (-40000);
			_cached.SetPinkGirl (1);
			AudioManager.instance.Play ("buy");
		}

		_cached.SetCharacter (3);
		AudioManager.instance.Play ("tick");
		UpdateButtons();
	}

	private void StoreOpen ()
	{
		// Shows the store by activating _storeEnable objects and hiding _storeDisable ones.
		for (int i = 0; i < _storeEnable.Length; i++)
		{
			_storeEnable [i].SetActive (true);
		}
		for (int i = 0; i < _storeDisable.Length; i++)
		{
			_storeDisable [i].SetActive (false);
		}
	}

	public void SelectYellowGirl ()
	{
		CachedData _cached = CachedData.instance;
		// Same threshold rule as the red boy, using BRITISH.
		if (_cached.YELLOWGIRL == 0 && _cached.BRITISH < 200)
		{
			return;
		}
		
		_cached.SetCharacter (4);
		AudioManager.instance.Play ("tick");
		UpdateButtons();
	}

	#endregion
}
