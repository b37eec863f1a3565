// The game's one scene laid out in code, as Unity's scene file would hold it: each component on its
// own GameObject with the fields the editor sets. Awake and Start run on the first frame.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Only builds objects; their Awake and Start wait for the next frame, so callers run a frame
	/// before using any controller.
	/// </summary>
	public static void Load()
	{
		GameController gc = add<GameController>( "GameController" );
		// Level 1 needs 5 exp and level 2 needs 10; level 3 and every higher level need 20, since
		// GetCurrentLvRequireExp clamps the level to the array's length.
		gc.lvRequireExp = new[] { 5, 10, 20 };
		// Three saved slots fill the gauge, so one slot shows as a fill of 1/3.
		gc.slotToFeverMode = 3;
		gc.feverModeSec = 10;
		// Creatures come every 0.5 s in fever mode and every 3 s otherwise; CreatureGenerator
		// starts at the normal rate in Start.
		gc.feverModeGenSec = 0.5f;
		gc.normalModeGenSec = 3;
		gc.go_failNotice = hidden( "FailNotice" );

		add<GameData>( "GameData" );
		add<AdMediationController>( "AdMediationController" );

		AudioSet audio = add<AudioSet>( "AudioSet" );
		audio.as_bgm = audio.gameObject.AddComponent<AudioSource>();
		audio.as_sfx = audio.gameObject.AddComponent<AudioSource>();
		audio.l_clip = new List<AudioClip>();
		// getClip matches these names exactly, so PlayBgm and PlayFeverBgm need "bgm" and
		// "feverBgm" to be present.
		foreach( string n in new[] { "addExp", "levelUp", "bgm", "feverBgm" } )
		{
			audio.l_clip.Add( new AudioClip { name = n } );
		}

		CreatureGenerator cg = add<CreatureGenerator>( "CreatureGenerator" );
		// A 600 by 400 box centered on the origin and flat in z, so Random.Range gives z = 0 for
		// every creature.
		cg.v_areaMin = new Vector3( -300, -200, 0 );
		cg.v_areaMax = new Vector3( 300, 200, 0 );

		add<GobleCreatureController>( "GobleCreature" ).go_feverLook = hidden( "FeverLook" );
		add<FeverModeSystemController>( "FeverModeSystem" );

		ExpViewController ev = add<ExpViewController>( "ExpBar" );
		ev.uiLabel_Exp = ev.gameObject.AddComponent<UILabel>();
		ev.uiSlider_Exp = ev.gameObject.AddComponent<UISlider>();
		ev.twn_slider = tween<TweenSlider>( ev.gameObject, 0.25f );

		ExpEffViewController ee = add<ExpEffViewController>( "ExpEff" );
		ee.expViewController = ev;
		ee.t_slot = new GameObject( "Slots" ).transform;
		for( int i=0; i<3; i++ )
		{
			GameObject slot = hidden( "Slot" );
			slot.transform.parent = ee.t_slot;
			slot.AddComponent<ExpEff>().expEffViewController = ee;
			tween<TweenPosition>( slot, 0.5f );
		}
		// Runs only after every slot has been parented under t_slot and given its ExpEff.
		ee.getRef();
		ee.v_offsetStart = new Vector3( 0, 20, 0 );
		ee.v_offsetEnd = new Vector3( 0, 80, 0 );
		ee.trans_vfx_end = ev.transform;
		// The effects fly towards the exp bar, which sits 300 units up.
		ev.transform.localPosition = new Vector3( 0, 300, 0 );
		ee.pool_vfx = new List<UITweenerAnimation>();
		for( int i=0; i<3; i++ )
		{
			GameObject vfx = hidden( "Vfx" );
			UITweenerAnimation anim = vfx.AddComponent<UITweenerAnimation>();
			// Each pooled vfx has one clip with a single 0.5 s tweener, so its getLength is 0.5.
			UITweenerAnimationClip clip = new UITweenerAnimationClip { name = "Play", tweeners = new List<UITweener>() };
			clip.tweeners.Add( tween<TweenPositionVariant>( vfx, 0.5f ) );
			anim.clips = new List<UITweenerAnimationClip> { clip };
			ee.pool_vfx.Add( anim );
		}

		FeverModeViewController fv = add<FeverModeViewController>( "FeverModeBtn" );
		fv.uis_feverMode = fv.gameObject.AddComponent<UISprite>();
		fv.uis_feverModeFrontLayer = add<UISprite>( "FrontLayer" );
		// PingPong between scale 1 and 1.1, taking half a second each way.
		fv.ts_feverModeBtn = tween<TweenScale>( fv.gameObject, 0.5f, UITweener.Style.PingPong );
		fv.ts_feverModeBtn.from = Vector3.one;
		fv.ts_feverModeBtn.to = new Vector3( 1.1f, 1.1f, 1 );
		// The dummy only keeps time: once played, it finishes after 1 s and sends finishTweening
		// to the button's GameObject.
		fv.tp_dummy = tween<TweenPosition>( new GameObject( "Dummy" ), 1 );
		fv.tp_dummy.eventReceiver = fv.gameObject;
		fv.tp_dummy.callWhenFinished = "finishTweening";
		// Shakes between x = -5 and x = 5, taking 0.125 s each way.
		fv.tp_feverBtnShakeEff = tween<TweenPosition>( new GameObject( "Shake" ), 0.125f, UITweener.Style.PingPong );
		fv.tp_feverBtnShakeEff.from = new Vector3( -5, 0, 0 );
		fv.tp_feverBtnShakeEff.to = new Vector3( 5, 0, 0 );
		fv.c_enable = new Color( 1, 1, 1, 1 );
		fv.c_disable = new Color( 0.5f, 0.5f, 0.5f, 1 );
		fv.go_tutorial = hidden( "VideoTutorial" );
		fv.go_blockedTutorial = hidden( "BlockedTutorial" );
		fv.feverModeEff = hidden( "FeverModeEff" );
		fv.ps_feverBtnEff = new[] { add<ParticleSystem>( "FeverBtnEff" ) };

		// GameViewController.clickGameBtn routes the FeverMode type to
		// FeverModeViewController.clickedFeverModeBtn.
		GameBtn btn = fv.gameObject.AddComponent<GameBtn>();
		btn.gameBtnType = GameBtnType.FeverMode;
		btn.gameViewController = add<GameViewController>( "GameView" );
	}

	static T add<T>( string name ) where T : Component, new()
	{
		return new GameObject( name ).AddComponent<T>();
	}

	/// <summary>
	/// Inactive from the start; the stub engine still gives it Awake and Start, but no Update.
	/// </summary>
	static GameObject hidden( string name )
	{
		GameObject go = new GameObject( name );
		go.SetActive( false );
		return go;
	}

	// A tweener that waits to be played, as NGUI's are when unticked in the editor.
	static T tween<T>( GameObject go, float duration, UITweener.Style style = UITweener.Style.Once ) where T : UITweener, new()
	{
		T t = go.AddComponent<T>();
		t.duration = duration;
		t.style = style;
		// Disabled so it gets no Update until Play enables it, which ResetAndPlay does.
		t.enabled = false;
		return t;
	}
}
