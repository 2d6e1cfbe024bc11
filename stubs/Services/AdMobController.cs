// Stand-in for the ad service: shows no ads and reaches no server. Loading makes one interstitial
// ready; displaying it uses it up and counts it. Written for this project from the game's callers.
public class AdMobController
{
	static AdMobController instance;
	bool ready;
	public int displayed;

	public static AdMobController Instance { get { return instance ?? (instance = new AdMobController()); } }

	public void LoadInterstitial() { ready = true; }
	public bool IsInterstitialReady() { return ready; }

	public void DisplayInterstitial()
	{
		if (!ready) return;
		ready = false;
		displayed++;
	}
}
