// Stand-in for the ad SDKs the game names. No ad service is rebuilt: an interstitial shows nothing
// and only logs that an ad would show.
using UnityEngine;

public class CytarenSdk
{
	static CytarenSdk instance;

	public static CytarenSdk Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CytarenSdk();
			}
			return instance;
		}
	}

	public void ShowInterstitial()
	{
		Debug.Log("An interstitial ad would show here.");
	}
}

public class SochoSdk
{
}
