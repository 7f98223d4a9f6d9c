using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The banner and the rewarded video. A watched video gives five lives, never past the maximum.
/// </summary>
public class GoogleAdsManager : MonoBehaviour
{
    public static GoogleAdsManager instance;

    private BannerView bannerView;
    private RewardedAd rewardedAd;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            bannerView = new BannerView();
            rewardedAd = new RewardedAd();
            rewardedAd.OnUserEarnedReward += HandleReward;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void ShowRewardBasedVideo()
    {
        rewardedAd.Show();
    }

    private void HandleReward()
    {
        LivesManager.instance.AddRewardLives();
        LivesManager.instance.SaveLivesData();
    }
}
