/*
 * Shows a portrait for one seat in the room: a downloaded profile picture when a player holds that
 * seat, otherwise a random bot sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook.Unity;
using Photon;
using System;

public class PhotonSidePics : Photon.MonoBehaviour
{

    [SerializeField] private Image _pic;
    [SerializeField] private Sprite[] _botPic;
    [SerializeField] private int _target;

    void OnEnable()
    {
        if (_target <= PhotonNetwork.room.PlayerCount)
        {
            PhotonPlayer[] playersInRoom = PhotonNetwork.playerList;
            // _target counts from 1, so seat 1 maps to playerList[0]; that player's name is used
            // as the user ID in the request.
            StartCoroutine(GetPicture(playersInRoom[_target - 1].name));
        }
        else
        {
            _pic.sprite = _botPic[UnityEngine.Random.Range(0, _botPic.Length)];
        }
    }

    IEnumerator GetPicture(string userID)
    {
        WWW request = new WWW("https://graph.facebook.com/" + userID + "/picture?type=large");
        Texture2D _fbTexture = new Texture2D(128, 128, TextureFormat.DXT1, false);
        yield return request;
        request.LoadImageIntoTexture(_fbTexture);
        // The sprite uses a corner pivot and 128 pixels per unit.
        _pic.sprite = Sprite.Create(_fbTexture, new Rect(0.0f, 0.0f, _fbTexture.width, _fbTexture.height), Vector2.zero, 128.0f);
        _pic.enabled = true;
    }
}
