/*
 * Holds a list of three bought item ids that persists across scenes, and shows coin, screw and
 * stone counts read from CachedData.instance. Start replaces any earlier instance and adds three
 * empty slots. AddItem takes coins only once a free slot has received the item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhotonUseableItem : MonoBehaviour
{
    [SerializeField] private int _readyPlayers;
    [SerializeField] private GameObject _gettingReadyWindow;
    [SerializeField] private Text _coin;
    [SerializeField] private Text _screw;
    [SerializeField] private Text _stoneCount;
    public static PhotonUseableItem instance;
    public List<int> _item = new List<int>();

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        // Awake keeps every copy across scene loads, so the older one is destroyed here.
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        _item.Add(0);
        _item.Add(0);
        _item.Add(0);
        instance = this;
        UpdateUI();
    }
    
    public void UpdateUI()
    {
        var cachedData = CachedData.instance;
        _coin.text = "" + cachedData.COINS;
        _screw.text = "" + cachedData.SCREW;
        _stoneCount.text = "" + cachedData.WARPSTONE + "/" + cachedData.MAXSTONE;
    }

    public void DestroyWindow()
    {
        Destroy(gameObject);
    }

    public void AddItem(int item)
    {
        var price = 0;
        CachedData cachedData = CachedData.instance;
        var boo = true;
        // Ids 1, 2 and 3 cost 3000, 5000 and 1000; any other id costs 0.
        if (item == 1)
        {
            price = 3000;
        }

        if (item == 2)
        {
            price = 5000;
        }

        if (item == 3)
        {
            price = 1000;
        }

        if (cachedData.COINS < price)
        {
            return;
        }
        
        AudioManager.instance.Play("buy");
        for (var i = 0; i < _item.Count; i++)
        {
            if (_item[i] == 0)
            {
                _item[i] = item;
                // Jumping i to 100 ends the loop, so only the first empty slot is filled.
                i = 100;
                boo = false;
            }
        }

        // boo is still true when no slot was empty.
        if (boo.Equals(true))
        {
            return;
        }

        // Item 2 passes -5000.
        cachedData.SetCoins(-price);
        UpdateUI();
    }

    public void ClearItem()
    {
        // Frees the three slots; 0 marks a slot as empty.
        for (var i = 0; i < _item.Count; i++)
        {
            _item[i] = 0;
        }
        UpdateUI();
    }
}
