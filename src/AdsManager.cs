using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows interstitial and rewarded video ads; _finishedRewarded turns true once a rewarded ad was
/// watched to the end (RandomGift clears it and reads it).
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    public bool _finishedRewarded;

    private const string _interstitial = "video";
    private const string _rewarded = "rewardedVideo";

    private void Awake()
    {
        instance = this;
    }

    public void ShowInterstitial()
    {
        if (Advertisement.IsReady(_interstitial))
        {
            Advertisement.Show(_interstitial, new ShowOptions());
        }
    }

    public bool HasRewarded()
    {
        return Advertisement.IsReady(_rewarded);
    }

    public void ShowRewarded()
    {
        if (HasRewarded())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = OnRewardedResult;
            Advertisement.Show(_rewarded, options);
        }
    }

    private void OnRewardedResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            _finishedRewarded = true;
        }
    }
}
