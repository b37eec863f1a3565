// Stand-in for the ad mediation service: there is no ad network; a rewarded video loads in loadSec
// while online and closes videoSec after it shows.
using UnityEngine;

public class AdMediationController : MonoBehaviour
{
	public static System.Action OnIncentivizedAdLoadStarted;
	public static System.Action OnIncentivizedAdLoaded;
	public static System.Action OnIncentivizedAdShowed;
	public static System.Action OnIncentivizedAdClosed;

	public float loadSec = 1;
	public float videoSec = 3;

	private bool _loaded, _showing, _showWhenLoaded;

	private static AdMediationController _Instance;

	void Awake()
	{
		_Instance = this;
	}

	public static AdMediationController GetInstance()
	{
		return _Instance;
	}

	public bool canLoadAndShowIncentivizedAd() { return Application.internetReachability != NetworkReachability.NotReachable; }
	public bool isIncentivizedAdAvailable() { return _loaded; }
	public bool isFullScreenAdShowing() { return _showing; }
	public bool canSwitchAdNetwork() { return true; }

	public void loadIncentivizedAd(int placement, bool rewarded)
	{
		raise(OnIncentivizedAdLoadStarted);
		Invoke("loaded", loadSec);
	}

	public void loadAndShowIncentivizedAd(int placement, bool rewarded)
	{
		_showWhenLoaded = true;
		loadIncentivizedAd(placement, rewarded);
	}

	public void showIncentivizedAd()
	{
		_loaded = _showWhenLoaded = false;
		_showing = true;
		raise(OnIncentivizedAdShowed);
		Invoke("closed", videoSec);
	}

	private void loaded()
	{
		_loaded = true;
		raise(OnIncentivizedAdLoaded);
		if (_showWhenLoaded) showIncentivizedAd();
	}

	private void closed()
	{
		_showing = false;
		raise(OnIncentivizedAdClosed);
	}

	private static void raise(System.Action a)
	{
		if (a != null) a.Invoke();
	}
}
