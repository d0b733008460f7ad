using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Facebook tab of the leaderboard: the app's scores best first, and the friends' scores handed
/// to ScoreCompare for the in-run comparison.
/// </summary>
public class LB_Element : MonoBehaviour
{
    [SerializeField] private Text[] _names;
    [SerializeField] private Text[] _scores;

    private List<Friendscore> _rows = new List<Friendscore>();

    public void UpdateScore()
    {
        if (FB.IsLoggedIn)
        {
            FB.API("/app/scores", HttpMethod.GET, OnScores);
        }
    }

    private void OnScores(IGraphResult result)
    {
        if (result.Error != null) return;

        ScoreCompare compare = ScoreCompare.instance;
        if (compare != null) compare.ClearList();

        _rows.Clear();
        List<object> data = (List<object>)result.ResultDictionary["data"];
        for (int i = 0; i < data.Count; i++)
        {
            IDictionary<string, object> entry = (IDictionary<string, object>)data[i];
            IDictionary<string, object> user = (IDictionary<string, object>)entry["user"];
            string id = (string)user["id"];
            int score = System.Convert.ToInt32(entry["score"]);
            _rows.Add(new Friendscore((string)user["name"], score));
            if (compare != null && id != CachedData.instance.FBID)
            {
                compare.AddFriend(id, score);
            }
        }
        _rows.Sort((a, b) => b.score.CompareTo(a.score));

        for (int i = 0; i < _names.Length; i++)
        {
            bool used = i < _rows.Count;
            _names[i].text = used ? _rows[i].username : string.Empty;
            _scores[i].text = used ? string.Empty + _rows[i].score : string.Empty;
        }

        FB.API("/me/friends", HttpMethod.GET, OnFriends);
    }

    private void OnFriends(IGraphResult result)
    {
        if (result.Error != null || ScoreCompare.instance == null) return;

        List<string> ids = new List<string>();
        List<object> data = (List<object>)result.ResultDictionary["data"];
        for (int i = 0; i < data.Count; i++)
        {
            ids.Add((string)((IDictionary<string, object>)data[i])["id"]);
        }
        ScoreCompare.instance.RemoveNonFriends(ids);
    }
}
