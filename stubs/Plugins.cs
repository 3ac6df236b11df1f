// Stand-ins for the phone plugins: AdMob (banners: none is shown), Tapjoy (offer wall: none is
// shown, nothing earned) and Google in-app billing. Billing answers every purchase unpaid ("fail");
// only a test's own call to AnswerPaidForTest makes the next answer the product id. The engine's
// reset clears what they count and the paid answer.
using System.Collections.Generic;
using UnityEngine;

public enum AdMobAndroidAd { phone320x50, tablet300x250, tablet468x60, tablet728x90, smartBanner, FullBanner }
public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class AdMobAndroid
{
	public static bool bannerShown;
	public static void init(string publisherId) { }
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { bannerShown = true; }
	public static void destroyBanner() { bannerShown = false; }
}

public static class TapjoyPlugin
{
	public static int offersShown;
	public static int GetTapPoints() { return 0; }
	public static void ShowOffers() { offersShown++; }
}

public static class GoogleIABEventListener
{
	/// The object that gets "IAPListener" with each purchase's answer.
	public static GameObject receiveGameObject;
}

public static class GoogleIAB
{
	/// Every product asked for.
	public static readonly List<string> purchases = new List<string>();
	static bool paidForTest;

	public static void init(string publicKey) { }
	public static void queryInventory(string[] skus) { }

	/// For a test's own use: the next purchase answers paid.
	public static void AnswerPaidForTest() { paidForTest = true; }
	internal static void Reset() { purchases.Clear(); paidForTest = false; }

	/// The purchase dialog takes the focus, then the answer goes to the receiver.
	public static void purchaseProduct(string sku)
	{
		purchases.Add(sku);
		Engine.SendToAll("OnApplicationPause", true);
		Engine.SendToAll("OnApplicationFocus", false);
		string answer = paidForTest ? sku : "fail";
		paidForTest = false;
		if (GoogleIABEventListener.receiveGameObject) GoogleIABEventListener.receiveGameObject.SendMessage("IAPListener", answer);
	}
}
