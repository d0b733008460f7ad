using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook login and score posting; the logged-in user's id and name are saved in CachedData.
/// </summary>
public class FBScripts : MonoBehaviour
{
    private void Awake()
    {
        if (!FB.IsInitialized)
            FB.Init(FB.ActivateApp);
        else
            FB.ActivateApp();
    }

    public bool IsLogged()
    {
        return FB.IsLoggedIn;
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, OnLogin);
    }

    private void OnLogin(ILoginResult result)
    {
        if (result.Error != null || result.Cancelled)
        {
            Debug.Log("Facebook login failed " + result.Error);
            return;
        }
        CachedData.instance.SetFbID(result.AccessToken.UserId);
        FB.API("/me", HttpMethod.GET, OnMe);
    }

    private void OnMe(IGraphResult result)
    {
        if (result.Error != null) return;
        CachedData.instance.SetFbID((string)result.ResultDictionary["id"]);
        CachedData.instance.SetFbName((string)result.ResultDictionary["name"]);
    }

    public void PostScore(int score)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        form["score"] = string.Empty + score;
        FB.API("/me/scores", HttpMethod.POST, OnPosted, form);
    }

    private void OnPosted(IGraphResult result)
    {
        Debug.Log("Score posted " + (result.Error ?? result.RawResult));
    }
}
