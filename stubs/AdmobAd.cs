// A plain stand-in for the AdmobAd plug-in: no network.
public class AdmobAd {
	static AdmobAd instance = new ();
	bool loaded;
	public static AdmobAd Instance () => instance;
	public void LoadInterstitialAd (bool value) => loaded = true;
	public void ShowInterstitialAd () {
		if (loaded)
			System.Console.WriteLine ("Interstitial ad shown");
		loaded = false;
	}
}
