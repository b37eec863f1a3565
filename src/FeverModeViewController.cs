/*
 * Drives the fever-mode button. Its fill shows saved slots divided by slotToFeverMode and is
 * animated by tweening the y of a dummy TweenPosition, which LateUpdate copies into fillAmount.
 * Clicks are blocked until the ShowVideoTutorial flag is set, which first happens when creature
 * generation runs empty. After that, a full bar starts fever mode and a partial bar requests a
 * rewarded video, whose close adds a slot. Ad events and the shake tween decide each frame whether
 * the front layer uses the enabled or disabled colour.
 */
using UnityEngine;

public class FeverModeViewController : MonoBehaviour 
{
	public UISprite uis_feverMode;
    public UISprite uis_feverModeFrontLayer;
    public TweenScale ts_feverModeBtn;
	public TweenPosition tp_dummy;
	/// <summary>
	/// Duration of the fill tween after the slot count changes.
	/// </summary>
	public float addSlotSec = 0.5f;

    public Color c_enable;
    public Color c_disable;
	
	public GameObject go_tutorial;
    public GameObject go_blockedTutorial;

    public TweenPosition tp_feverBtnShakeEff;

	public GameObject feverModeEff;
    public ParticleSystem[] ps_feverBtnEff;

	private bool _inited;
	/// <summary>
	/// True while the dummy tween drives the fill; clicks are ignored during that time.
	/// </summary>
	private bool _isInTransition = false;
    private float _targetValue = 0.0f;
    private float _currentValue = 0.0f;
    private float _valueBarMovingSpeed;
    /// <summary>
    /// Chooses the front layer's enabled colour. It is written only by
    /// updateFeverModeBtnFrontLayer.
    /// </summary>
    private bool _hasAd = false;

	private static FeverModeViewController _Instance;

	void Awake()
	{
		if( FindObjectsOfType( typeof(FeverModeViewController) ).Length > 1 )
		{
    		Destroy( this );
			return;
		}

		_Instance = this;

		addListener();

        // In debug builds with the debug setting on, the tutorial flag resets on each launch so
        // the blocked path can be tested again.
        if (PlatformSettings.GetInstance().isDebug && Debug.isDebugBuild)
        {
            PlayerPrefs.SetInt("ShowVideoTutorial", 0);
            PlayerPrefs.Save();
        }
	}

	// Use this for initialization
	void Start () {
		updateFeverModeBtn();
        // Passes true only while the bar is not full, so the front layer's colour follows video-ad
        // availability; a full bar forces it to the disabled colour.
        updateFeverModeBtnFrontLayer(GameData.GetInstance().currentPlayerData.savedFeverModeSlot < GameController.GetInstance().slotToFeverMode);
	}

	public static FeverModeViewController GetInstance()
	{
		return _Instance;
	}

	private void addListener()
	{
		FeverModeSystemController.OnFeverModeUpdate += onFeverModeUpdate;
		FeverModeSystemController.OnFeverModeStart += onFeverModeStart;
		FeverModeSystemController.OnFeverModeEnd += onFeverModeEnd;

        AdMediationController.OnIncentivizedAdLoadStarted += onIncentivizedAdLoadStarted;
        AdMediationController.OnIncentivizedAdLoaded += onIncentivizedAdLoaded;
        AdMediationController.OnIncentivizedAdShowed += onIncentivizedAdShowed;
        AdMediationController.OnIncentivizedAdClosed += onIncentivizedAdClosed;

        CreatureGenerator.OnEmptyGenedChar += onEmptyGenedChar;
	}

	private void removeListener()
	{
		FeverModeSystemController.OnFeverModeUpdate -= onFeverModeUpdate;
		FeverModeSystemController.OnFeverModeStart -= onFeverModeStart;
		FeverModeSystemController.OnFeverModeEnd -= onFeverModeEnd;

        AdMediationController.OnIncentivizedAdLoadStarted -= onIncentivizedAdLoadStarted;
        AdMediationController.OnIncentivizedAdLoaded -= onIncentivizedAdLoaded;
        AdMediationController.OnIncentivizedAdShowed -= onIncentivizedAdShowed;
        AdMediationController.OnIncentivizedAdClosed -= onIncentivizedAdClosed;

        CreatureGenerator.OnEmptyGenedChar -= onEmptyGenedChar;
    }

	private void OnDestroy()
	{
		removeListener();
	}
	
	private void LateUpdate()
	{
        if (_isInTransition)
        {
            // The dummy's local y carries a 0 to 1 fill value. The transition ends only on exact
            // float equality with the target; finishTweening also ends it.
            uis_feverMode.fillAmount = tp_dummy.transform.localPosition.y;
			if( uis_feverMode.fillAmount == _targetValue )
			{
				_isInTransition = false;
			}
        }
	}

    public void clickedFeverModeBtn()
	{
		Debug.Log( "FeverMode: clicked feverMode btn" );

        // A flag of 0 or a missing key means the tutorial hasn't happened. A click then only shows
        // the blocked hint for 2 seconds, and CancelInvoke restarts that timer on repeated clicks.
        if (PlayerPrefs.GetInt("ShowVideoTutorial", 0) == 0)
        {
            showBlockedTutorial();
            CancelInvoke("hideBlockedTutorial");
            Invoke("hideBlockedTutorial", 2);
			AnalyticsController.LogEvent ( "FeverMode", "Blocked" );
            Debug.Log("FeverMode: Tutorial not finished, ignore");
            return;
        }

		if( !_isInTransition )
		{
			showVideoTutorial( false );
			// A full bar starts fever mode only when no full-screen ad is showing; otherwise the
			// click does nothing.
			if( GameData.GetInstance().currentPlayerData.savedFeverModeSlot >= GameController.GetInstance().slotToFeverMode )
			{
					if( !AdMediationController.GetInstance().isFullScreenAdShowing() )
					{
						startFeverMode();
						AnalyticsController.LogEvent ( "FeverMode", "Start" );
					}
			}else{
				// In the editor the video is skipped and a slot is granted directly.
				if( Application.isEditor )
				{
					FeverModeSystemController.GetInstance().finishedVideo();
				}else{
					Debug.Log( "FeverMode: attempt to show video" );

                    updateFeverModeBtnFrontLayer(false);
					FeverModeSystemController.GetInstance().showVideoAds();
					AnalyticsController.LogEvent ( "FeverMode", "Video" );
				}
			}
		}
	}

	/// <summary>
	/// Snaps the fill to its target and stops the particles and shake. The button starts its scale
	/// pulse only when the fill is at least 1.
	/// </summary>
	public void finishTweening()
	{
		_isInTransition = false;
		uis_feverMode.fillAmount = _targetValue;
		endFeverModeBtnEff();
        if (uis_feverMode.fillAmount >= 1)
        {
            startFeverModeBtnScale();
        }
        else
        {
            endFeverModeBtnScale();
        }


	}

	private void onFeverModeUpdate()
	{
        // Waits 0.5 seconds before animating the fill. This is a string-based Invoke of
        // updateFeverModeBtn.
        Invoke("updateFeverModeBtn", 0.5f);
	}

	private void onFeverModeStart()
	{
		Debug.Log( "FeverMode: eff start" );
		startFeverModeEff();
	}

	private void onFeverModeEnd()
	{
		Debug.Log( "FeverMode: eff end" );
		finishFeverModeEff();
	}

    private void onIncentivizedAdLoadStarted()
    {
        updateFeverModeBtnFrontLayer(false);
    }

    private void onIncentivizedAdLoaded()
    {
        updateFeverModeBtnFrontLayer();
    }

    private void onIncentivizedAdShowed()
    {
        updateFeverModeBtnFrontLayer(false);
    }

    private void onIncentivizedAdClosed()
    {
        // Every close of a rewarded ad adds a slot, and the front layer is refreshed only once the
        // bar is full.
        FeverModeSystemController.GetInstance().finishedVideo();
        if (GameData.GetInstance().currentPlayerData.savedFeverModeSlot >= GameController.GetInstance().slotToFeverMode)
        {
            updateFeverModeBtnFrontLayer();
        }
    }

    private void onEmptyGenedChar()
    {
        // Runs once, the first time generation comes up empty. It shows the tutorial, sets the
        // flag and adds slotToFeverMode slots, which fills the bar at least once.
        if (PlayerPrefs.GetInt("ShowVideoTutorial", 0) == 0)
        {
            showVideoTutorial(true);
            PlayerPrefs.SetInt("ShowVideoTutorial", 1);
            PlayerPrefs.Save();
            updateFeverModeBtnFrontLayer();
            FeverModeSystemController.GetInstance().addFeverModeSlot(GameController.GetInstance().slotToFeverMode);
        }
    }

    private void updateFeverModeBtnFrontLayer(bool b = true)
    {
        // Before the tutorial, and whenever false is passed, the layer is disabled; otherwise it
        // follows whether a rewarded ad is available.
        if (PlayerPrefs.GetInt("ShowVideoTutorial", 0) == 0)
        {
            _hasAd = false;
        }
        else
        {
            if (b)
            {
                if (AdMediationController.GetInstance().isIncentivizedAdAvailable())
                {
                    _hasAd = true;
                }else{
                    _hasAd = false;
                }
            }else{
                _hasAd = false;
            }
        }
    }

	private void showVideoTutorial( bool b )
	{
		go_tutorial.SetActive( b );

		if( b )
		{
            // Showing the tutorial cancels any pending hide and hides the blocked hint at once.
            CancelInvoke("hideBlockedTutorial");
            hideBlockedTutorial();
		}
	}

    private void showBlockedTutorial()
    {
        if (go_blockedTutorial != null)
        {
            go_blockedTutorial.SetActive(true);
        }
    }

    private void hideBlockedTutorial()
    {
        if (go_blockedTutorial != null)
        {
            go_blockedTutorial.SetActive(false);
        }
    }

    private void updateFeverModeBtn()
    {
		if( uis_feverMode == null )
		{
			return;
		}

        // For example, 2 of 4 slots gives 0.5. The value isn't clamped here, so extra slots give
        // more than 1.
        _targetValue = (float)GameData.GetInstance().currentPlayerData.savedFeverModeSlot / GameController.GetInstance().slotToFeverMode;

        // Animates only when the value changes, and starts the particles and shake only when the
        // fill rises.
        if ( uis_feverMode.fillAmount != _targetValue )
        {
            Debug.Log( "FeverMode: Update btn with difference value" );
            tp_dummy.from.y = uis_feverMode.fillAmount;
            tp_dummy.to.y = _targetValue;
			tp_dummy.duration = addSlotSec;
			tp_dummy.ResetToBeginning();
            tp_dummy.Play();
            _isInTransition = true;

            if (tp_dummy.to.y > tp_dummy.from.y)
            {
                startFeverModeBtnEff();
            }
        }
    }

	private void startFeverMode()
	{
		Debug.Log( "FeverMode: startFeverMode" );
        FeverModeSystemController.GetInstance().feverMode();


		// Drains the bar from 1 to 0 over feverModeSec, the same delay
		// FeverModeSystemController.feverMode uses before finishing.
		_targetValue = 0;
        tp_dummy.from.y = 1;
        tp_dummy.to.y = 0;
		tp_dummy.duration = GameController.GetInstance().feverModeSec;
		tp_dummy.ResetToBeginning();
        tp_dummy.Play();
		_isInTransition = true;

        endFeverModeBtnScale();
        startFeverModeBtnShake();
	}

	public void startFeverModeBtnEff()
	{
        for (int i = 0; i < ps_feverBtnEff.Length; i++)
        {
            // A rate of 20 turns the button particles on; endFeverModeBtnEff sets it to 0 to turn
            // them off.
            ps_feverBtnEff[i].emissionRate = 20;
        }

        startFeverModeBtnShake();
	}

    public void endFeverModeBtnEff()
    {
        for (int i = 0; i < ps_feverBtnEff.Length; i++)
        {
            ps_feverBtnEff[i].emissionRate = 0;
        }

        endFeverModeBtnShake();
    }

    public void startFeverModeBtnShake()
    {
        tp_feverBtnShakeEff.enabled = true;
        tp_feverBtnShakeEff.Play();
    }

    public void endFeverModeBtnShake()
    {
        tp_feverBtnShakeEff.enabled = false;
        // Disabling stops the shake, and resetting returns the button to the tween's start pose.
        tp_feverBtnShakeEff.ResetToBeginning();
    }

    public void startFeverModeBtnScale()
    {
        ts_feverModeBtn.enabled = true;
        ts_feverModeBtn.Play();

        startFeverModeBtnEff();
    }

    public void endFeverModeBtnScale()
    {
        ts_feverModeBtn.enabled = false;
        // Scale is restored by hand because disabling the tween would leave it mid-pulse.
        ts_feverModeBtn.transform.localScale = new Vector3(1, 1, 1);
    }

	public void startFeverModeEff()
	{
		feverModeEff.SetActive( true );
	}

    private void Update()
    {
        // Set every frame: the enabled colour shows while the button shakes or a rewarded ad is
        // ready.
        uis_feverModeFrontLayer.color = (tp_feverBtnShakeEff.enabled || _hasAd) ? c_enable : c_disable;
    }

	public void finishFeverModeEff()
	{
		Debug.Log( "FeverMode: End Fever Mode Eff" );
		feverModeEff.SetActive( false );
	}

    [ContextMenu("Erase Tutorial")]
	public void EraseTutorial()
	{

		// Context-menu helper that deletes the flag, so clicks are blocked again until the next
		// empty generation.
		PlayerPrefs.DeleteKey ( "ShowVideoTutorial" );
	}
}
