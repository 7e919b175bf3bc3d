// A stand-in for the Google Play billing and share plug-in: the store owns nothing and is never paid,
// so only a test raises purchaseSucceededEvent; a share prints what Android's share sheet would offer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public class GooglePurchase {
		public string productId;
	}

	public class GoogleSkuInfo {
	}

	public static class GoogleIABManager {
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
	}

	public static class GoogleIAB {
		public static void init (string publicKey) { }
		public static void queryInventory (string[] skus) {
			GoogleIABManager.queryInventorySucceededEvent?.Invoke (new List<GooglePurchase> (), new List<GoogleSkuInfo> ());
		}
		public static void purchaseProduct (string sku) { GoogleIABManager.purchaseFailedEvent?.Invoke ("not paid: " + sku, 1); }
		public static void consumeProduct (string sku) { Debug.Log ("GoogleIAB: consumed " + sku); }
	}

	public static class EtceteraAndroid {
		public static void shareWithNativeShareIntent (string text, string subject, string chooserTitle, string imagePath) {
			Debug.Log (subject + ": " + text);
		}
	}
}
