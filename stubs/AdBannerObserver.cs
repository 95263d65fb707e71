// Stand-in for the AdMob banner plug-in: no ads are shown, Initialize only logs what it was given.
using UnityEngine;

public class AdBannerObserver : MonoBehaviour
{
	public static void Initialize (string publisherId, string testDeviceId, float refresh)
	{
		Debug.Log (string.Format ("AdBannerObserver.Initialize({0}, {1}, {2})", publisherId, testDeviceId, refresh));
	}
}
