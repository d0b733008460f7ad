/*
 * Holds one username paired with its integer score, copied by value.
 */
using UnityEngine;
using UnityEngine.UI;

public struct Friendscore
{
    public string username;
    public int score;
    public Friendscore(string _username, int _score)
    {
        username = _username;
        score = _score;
    }
}
