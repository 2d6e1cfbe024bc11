/*
 * If the static showAd is set at Start, requests an interstitial ad. Each frame it checks
 * readiness, shows the ad once it is ready, and then removes itself.
 */
using UnityEngine;

public class ShowIntersitial:MonoBehaviour 
{
	private AdMobController controller;
	[System.NonSerialized]
	static public bool showAd;

	public void Start ()
	{
		if(showAd)
		{
			controller = AdMobController.Instance;
			controller.LoadInterstitial();
		}
	}
	
	public void Update () 
	{
		if((controller != null) && controller.IsInterstitialReady())
		{
			controller.DisplayInterstitial();
			Destroy(this);
		}
	}
}
