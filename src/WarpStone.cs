using System;
using UnityEngine;

/// <summary>
/// Warp stones pay for online races (two a match). Below MAXSTONE one stone comes back every
/// _secondsPerStone seconds counted from the saved time, also across app restarts.
/// </summary>
public class WarpStone : MonoBehaviour
{
    public static WarpStone instance;

    [SerializeField] private int _secondsPerStone = 600;

    private const string _timeKey = "warpStoneTime";

    private void Awake()
    {
        instance = this;
    }

    public void SetTime()
    {
        CachedData.instance.SetWarpStone(-2);
        SaveTime(DateTime.UtcNow);
    }

    private void SaveTime(DateTime time)
    {
        PlayerPrefs.SetString(_timeKey, string.Empty + time.Ticks);
    }

    private void Update()
    {
        CachedData cache = CachedData.instance;
        if (cache.WARPSTONE >= cache.MAXSTONE) return;
        if (!PlayerPrefs.HasKey(_timeKey))
        {
            // Below the maximum without a match yet (a first launch): the count starts now.
            SaveTime(DateTime.UtcNow);
            return;
        }

        DateTime from = new DateTime(long.Parse(PlayerPrefs.GetString(_timeKey)), DateTimeKind.Utc);
        int earned = (int)((DateTime.UtcNow - from).TotalSeconds / _secondsPerStone);
        if (earned <= 0) return;

        cache.SetWarpStone(Math.Min(earned, cache.MAXSTONE - cache.WARPSTONE));
        SaveTime(from.AddSeconds(earned * _secondsPerStone));
        if (MainMenu.instance != null) MainMenu.instance.UpdateUI();
    }
}
