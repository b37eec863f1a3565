/*
 * Runs fever mode and its slot counter. Each finished rewarded video adds one saved slot and
 * raises OnFeverModeUpdate. feverMode spawns a burst of creatures, switches generation to the
 * fever interval, flags the player, zeroes the saved slots and raises OnFeverModeStart. It then
 * schedules finishFeverMode after feverModeSec, which restores normal generation, clears the
 * flags, raises OnFeverModeEnd and switches the music back.
 */
using UnityEngine;

public class FeverModeSystemController : MonoBehaviour 
{
	/// <summary>
	/// Static events, so subscribers such as FeverModeViewController attach without holding an
	/// instance.
	/// </summary>
	public static System.Action OnFeverModeUpdate;
	public static System.Action OnFeverModeStart;
	public static System.Action OnFeverModeEnd;

	private bool _isFeverMode = false;

	private static FeverModeSystemController _Instance;

	void Awake()
	{
		if( FindObjectsOfType( typeof(FeverModeSystemController) ).Length > 1 )
		{
    		// Unlike ExpEffViewController, a duplicate destroys only this component and keeps its
    		// GameObject.
    		Destroy( this );
			return;
		}

		_Instance = this;

		addListener();
	}

	private void addListener()
	{
	}

	private void removeListener()
	{
	}

	private void OnDestroy()
	{
		removeListener();
	}

	// Use this for initialization
	void Start () {
	}
	
	public static FeverModeSystemController GetInstance()
	{
		return _Instance;
	}

	public void setFeverMode( bool b )
	{
		_isFeverMode = b;
	}

	public void showVideoAds()
	{
		// If an ad may be shown and one is ready, it is shown and the next is preloaded; if none
		// is ready, one is loaded and then shown. If ads can't be shown, a notice appears only
		// when there is no internet and canSwitchAdNetwork holds; otherwise nothing happens.
		if( AdMediationController.GetInstance().canLoadAndShowIncentivizedAd() )
		{
            if (AdMediationController.GetInstance().isIncentivizedAdAvailable())
            {
                AdMediationController.GetInstance().showIncentivizedAd();
                AdMediationController.GetInstance().loadIncentivizedAd(0, true);
            }
            else
            {
			    AdMediationController.GetInstance().loadAndShowIncentivizedAd(0, true);
            }
		}else{

			if( Application.internetReachability == NetworkReachability.NotReachable && AdMediationController.GetInstance().canSwitchAdNetwork() )
			{
                GameController.GetInstance().showInterstitialFailNotice();
			}
		}
	}

	/// <summary>
	/// Each completed video is worth exactly one slot.
	/// </summary>
	public void finishedVideo()
	{
		addFeverModeSlot( 1 );
	}

	public void feverMode()
	{
        Debug.Log("FeverMode: Start");

		// The burst of 5 runs as a coroutine on this component, so destroying it stops the burst.
		StartCoroutine( CreatureGenerator.GetInstance().genCreatures( 5 ) );
		CreatureGenerator.GetInstance().updateGenCreature( GameController.GetInstance().feverModeGenSec );

		GobleCreatureController.GetInstance().updatePlayerFeverMode( true );
		// Zeroing the slots here raises no OnFeverModeUpdate; the view drains its fill on its own
		// timer.
		resetFeverModeSlot();

		_isFeverMode = true;

		if( OnFeverModeStart != null )
		{
			OnFeverModeStart.Invoke();
		}

        AudioSet.PlayFeverBgm();

		// The timer is a string-based Invoke, so renaming finishFeverMode breaks it. Calling
		// feverMode again before it fires schedules a second finish.
		Invoke( "finishFeverMode", GameController.GetInstance().feverModeSec );
	}

	public void finishFeverMode()
	{
        Debug.Log("FeverMode: Finish");
		CreatureGenerator.GetInstance().updateGenCreature( GameController.GetInstance().normalModeGenSec );

		GobleCreatureController.GetInstance().updatePlayerFeverMode( false );

		_isFeverMode = false;

		if( OnFeverModeEnd != null )
		{
			OnFeverModeEnd.Invoke();
		}

        AudioSet.PlayBgm();
	}

	public bool isInFeverMode()
	{
		return _isFeverMode;
	}

	public void addFeverModeSlot( int i )
	{
		// Saved after every change, so the slot count persists between sessions.
		GameData.GetInstance().currentPlayerData.savedFeverModeSlot += i;
		GameData.GetInstance().savePlayerData();

		if( OnFeverModeUpdate != null )
		{
			OnFeverModeUpdate.Invoke();
		}
	}

	public void resetFeverModeSlot()
	{
		GameData.GetInstance().currentPlayerData.savedFeverModeSlot = 0;
		GameData.GetInstance().savePlayerData();
	}
}
