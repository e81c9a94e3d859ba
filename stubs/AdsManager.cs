// A plain stand-in for the ads SDK's manager, which can't be had here: each call the scripts make
// prints one line that names the ad asked for. No network, no real ad.
using System;

public class AdsManager {

	public static AdsManager Instance = new AdsManager();

	void Show(string ad){
		Console.WriteLine("ad: " + ad);
	}

	public void Nativealargedestroy(){ Show("large native ad closed"); }
	public void ShowBannerAtTopLeft(){ Show("banner at top left"); }
	public void ShowBannerAtTop(){ Show("banner at top"); }
	public void ShowSmartBannerAtTop(){ Show("smart banner at top"); }
	public void HideBanner(){ Show("banner hidden"); }
	public void nativeaddLarge(){ Show("large native ad"); }
	public void ShowAppLovin(){ Show("AppLovin ad"); }
	public void ShowInterstitial(){ Show("interstitial"); }
	public void PauseAd_Unity_Heyzapp_admob_applovin_Startapp(){ Show("pause ad"); }
	public void CompleteAd_Unity_Admob_Applovin_StartAppIntertitial(){ Show("level complete interstitial"); }
	public void FailAd_Heyzapp_Admob_Unity_Applovin_Startapp(){ Show("level failed ad"); }
}
