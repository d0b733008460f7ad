using System.Collections;
using UnityEngine;

/// <summary>
/// World tab of the leaderboard, kept on a score server at _url: names travel as
/// "escaped+name=facebookID", which PVPLeaderboardElement splits again.
/// </summary>
public class WorldScores : MonoBehaviour
{
    [SerializeField] private string _url;
    [SerializeField] private PVPLeaderboardElement[] _rows;

    /// <summary>
    /// Sent without a coroutine: the tab is usually hidden when a run ends.
    /// </summary>
    public void PostCurrentScore()
    {
        CachedData cache = CachedData.instance;
        new WWW(_url + "/add/" + WWW.EscapeURL(cache.FBNAME) + "=" + cache.FBID + "/" + GameManager.instance._score);
    }

    private void OnEnable()
    {
        StartCoroutine(Load());
    }

    private IEnumerator Load()
    {
        WWW www = new WWW(_url + "/pipe");
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) yield break;

        string[] lines = www.text.Split('\n');
        int row = 0;
        for (int i = 0; i < lines.Length && row < _rows.Length; i++)
        {
            string[] parts = lines[i].Trim().Split('|');
            if (parts.Length < 2) continue;
            _rows[row].SetupUI(parts[0], parts[1]);
            row++;
        }
    }
}
