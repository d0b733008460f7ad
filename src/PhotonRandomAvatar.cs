/*
 * Picks one sprite at random from _avatar on Start and shows it in _pic.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PhotonRandomAvatar : MonoBehaviour
{
    [SerializeField] private Sprite[] _avatar;
    [SerializeField] private Image _pic;

	void Start ()
	{
        int randomSpot = UnityEngine.Random.Range(0, _avatar.Length);
        _pic.sprite = _avatar[randomSpot];
    }
}
