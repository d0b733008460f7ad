/*
 * Fills a leaderboard row from a raw name in which '+' stands for a space and the text after the
 * first '=' is a user ID. The shown name is the part before '=', and a non-empty ID starts a
 * coroutine that downloads that user's Graph API picture into the row's image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PVPLeaderboardElement : MonoBehaviour
{
    [SerializeField]
    Image _pic;
    [SerializeField]
    Text _name;
    [SerializeField]
    Text _score;
    [SerializeField]
    string _ID;

    public void SetupUI(string name, string score)
    {
        _name.text = TrimName(name);
        _score.text = score;
        // Must run after TrimName, which resets _ID to empty.
        _ID = GetID(name);
        FetchImage();
    }

    string TrimName(string name)
    {
        int equalsIndex = 0;
        string newName = "";
        name = name.Replace("+", " ");
        _ID = "";

        for (int i = 0; i < name.Length; i++)
        {
            if (name[i].ToString().Equals("="))
            {
                equalsIndex = i;
                // Moving i past the end stops the loop at the first '='.
                i = name.Length;
            }
        }

        newName = name.Remove(equalsIndex);

        return newName;
    }

    /// <summary>
    /// Example: "Jo+Doe=123" gives the trimmed name "Jo Doe" (length 6), so characters from index 6
    /// on give "=123" and then "123".
    /// </summary>
    string GetID(string name)
    {
        string id = "";

        // Replacing '+' with ' ' keeps the length, so this length is the index of the first '=' in
        // the raw name.
        int length = TrimName(name).Length;

        for (int i = length; i < name.Length; i++)
            id += name[i];

        id = id.Replace("=", "");

        return id;
    }

    public void FetchImage()
    {
        if (_ID.Length > 0) StartCoroutine(GetPicture(_ID));
    }

    IEnumerator GetPicture(string userID)
    {
        WWW request = new WWW("https://graph.facebook.com/" + userID + "/picture?type=large");

        // LoadImageIntoTexture replaces this texture's size with that of the downloaded image.
        Texture2D _fbTexture = new Texture2D(128, 128, TextureFormat.DXT1, false);

        yield return request;
        request.LoadImageIntoTexture(_fbTexture);


        // The pivot is the bottom-left corner, at 128 pixels per unit.
        _pic.sprite = Sprite.Create(_fbTexture, new Rect(0.0f, 0.0f, _fbTexture.width, _fbTexture.height), Vector2.zero, 128);
        _pic.enabled = true;

        // Clearing the ID makes later FetchImage calls do nothing until SetupUI runs again.
        _ID = "";
    }
}
