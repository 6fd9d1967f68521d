/*
 * Loads one interstitial ad on Start and shows it through ShowInterstitial. Awake places the
 * latest instance in the static instace field.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class InterAds : MonoBehaviour {

    public  GameObject lossGame;
    private InterstitialAd interstitial;
    public static InterAds instace;

	public void Awake()
	{
		instace = this;		
	}
	// Use this for initialization
	public void Start () {
        string adUnitId = "ca-app-pub-0000000000000000/1111111111";
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
	
     public void  ShowInterstitial()
    {
            interstitial.Show();
    }

}
