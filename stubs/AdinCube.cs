// A stand-in for the AdinCube ad SDK: no ad is fetched, and Show prints where an interstitial would show.
public static class AdinCube {
	public static void SetAndroidAppKey (string key) { }
	public static void SetIOSAppKey (string key) { }

	public static class Interstitial {
		public static void Init () { }
		public static void Show () { UnityEngine.Debug.Log ("AdinCube: interstitial ad shown"); }
	}
}
