/*
 * On Start, initializes the mobile ads SDK with GlobleValue's application id and then requests a
 * rewarded video from the shared RewardBasedVideoAd singleton, which showrevedio later displays.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class revideoads : MonoBehaviour {

    public  GameObject gameloose;

    private RewardBasedVideoAd rewardBasedVideo;
    private InterstitialAd interstitial;
    public static revideoads instance;
	public void Awake()
	{
		instance = this;		
	}
    public void Start () {
        string applicationID =GlobleValue.applicationId;
      
        GoogleMobileAds.Api.MobileAds.Initialize(applicationID);
        // rewardBasedVideo is assigned only here, so showrevedio needs Start to have run first.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();
    }

    private void RequestRewardBasedVideo()
    {
        string adUnitId = "ca-app-pub-0000000000000000/2222222222";
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }
    public void showrevedio()
    {
              rewardBasedVideo.Show();
    }
}
