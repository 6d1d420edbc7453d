// Plain stand-in for the ConsoliAds ad service: no ad is shown. It remembers whether the banner
// shows and prints one line for each call.
public class ConsoliAds {
	public static ConsoliAds Instance = new ConsoliAds();
	public bool bannerShown;

	public void ShowBanner (int placeIndex) {
		bannerShown = true;
		System.Console.WriteLine("Ad: banner " + placeIndex + " shown");
	}

	public void HideBanner () {
		bannerShown = false;
		System.Console.WriteLine("Ad: banner hidden");
	}

	public void ShowInterstitial (int placeIndex) {
		System.Console.WriteLine("Ad: interstitial " + placeIndex + " shown");
	}
}
