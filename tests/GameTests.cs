/*
 * Drives the scene through the stub engine and checks exp and level-up, the effect pool, video
 * rewards, fever mode timing, the tutorial, saved progress and duplicates. Each test starts from a
 * cleared engine and cleared PlayerPrefs, then load seeds keys and runs the first frame. Frames
 * are 1/32 s long.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: the tests stay in one class, so xunit runs them one after another.
public class GameTests
{
	/// <summary>
	/// These calls wipe the objects, timers and keys a previous test left; Time.time is not reset,
	/// so all timings below are relative.
	/// </summary>
	public GameTests()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlatformSettings.GetInstance().isDebug = Debug.isDebugBuild = false;
	}

	static void load(int tutorial = 0, int slots = 0)
	{
		PlayerPrefs.SetInt("ShowVideoTutorial", tutorial);
		PlayerPrefs.SetInt("savedFeverModeSlot", slots);
		Scene.Load();
		Engine.Run(Time.deltaTime);
	}

	static UILabel label => Program.find<ExpViewController>().uiLabel_Exp;
	static FeverModeViewController view => FeverModeViewController.GetInstance();
	static int creatures => Object.FindObjectsOfType(typeof(CreaturesResponseController)).Length;
	static bool showingAd => AdMediationController.GetInstance().isFullScreenAdShowing();

	[Fact]
	public void ExpBarMovesWhenTheEffectLandsAndResetsAtLevelUp()
	{
		// The audio stub writes clip names to the console, so capturing it shows whether levelUp
		// played.
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		load();
		Assert.Equal("0/5", label.text);
		// One creature every 3 s after the first frame gives five by 15 s, enough for five taps.
		Engine.Run(15);
		Program.tap(0);
		Engine.Run(0.25f);
		Assert.Equal("0/5", label.text);
		Engine.Run(1);
		Assert.Equal("1/5", label.text);
		Assert.Equal(0.2f, Program.find<UISlider>().value, 4);
		// Four more taps bring exp to 5, which meets level 1's need of 5, so level 2 starts at 0
		// of 10.
		for (int i = 0; i < 4; i++) Program.tap(0);
		Assert.Equal("0/10", label.text);
		Assert.Equal(0, Program.find<UISlider>().value);
		Assert.Contains("Audio: levelUp", log.ToString());
	}

	[Fact]
	public void ExpEffectsReturnToThePoolAndStaleFlightsDieAtLevelUp()
	{
		load();
		Engine.Run(15);
		ExpEffViewController effects = Program.find<ExpEffViewController>();
		Program.tap(0);
		// One of the three slots is in flight; its 0.5 s tween and Invoke return it by 0.6 s.
		Assert.Equal(2, effects.ee_expSlot.Count);
		Engine.Run(0.6f);
		Assert.Equal(3, effects.ee_expSlot.Count);
		for (int i = 0; i < 4; i++) Program.tap(0);
		for (int i = 0; i < 32; i++)
		{
			Engine.Run(Time.deltaTime);
			Assert.Equal("0/10", label.text);
		}
	}

	[Fact]
	public void ClickShowsAVideoThatAddsASlotOrTheFailNoticeOffline()
	{
		load(1);
		// The stub ad loads in 1 s and closes 3 s after it shows, so by 4.5 s the reward has saved
		// one slot, a third of slotToFeverMode.
		Program.click();
		Assert.False(showingAd);
		Engine.Run(1);
		Assert.True(showingAd);
		Engine.Run(4.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("savedFeverModeSlot"));
		Assert.Equal(1 / 3f, view.uis_feverMode.fillAmount);
		AdMediationController.GetInstance().loadIncentivizedAd(0, true);
		Engine.Run(1);
		Program.click();
		Assert.True(showingAd);
		// Offline, the click shows the fail notice, which GameController's 2 s Invoke hides.
		Application.internetReachability = NetworkReachability.NotReachable;
		Program.click();
		GameObject notice = GameController.GetInstance().go_failNotice;
		Assert.True(notice.activeSelf);
		Engine.Run(2);
		Assert.False(notice.activeSelf);
	}

	[Fact]
	public void FullGaugeClickStartsFeverModeUntilFeverModeSec()
	{
		load(1, 3);
		GameObject duplicate = new GameObject("Duplicate");
		duplicate.AddComponent<FeverModeSystemController>();
		FeverModeViewController copy = duplicate.AddComponent<FeverModeViewController>();
		copy.uis_feverModeFrontLayer = view.uis_feverModeFrontLayer;
		copy.tp_feverBtnShakeEff = view.tp_feverBtnShakeEff;
		Engine.Run(1);
		AdMediationController.GetInstance().showIncentivizedAd();
		Program.click();
		Assert.False(FeverModeSystemController.GetInstance().isInFeverMode());
		Engine.Run(4.5f);
		int before = creatures;
		Program.click();
		// Five creatures arrive within 0.25 s, then one every 0.5 s feverModeGenSec, making seven
		// by 1.25 s.
		Engine.Run(0.25f);
		Assert.Equal(before + 5, creatures);
		Engine.Run(1);
		Assert.Equal(before + 7, creatures);
		Assert.True(GobleCreatureController.GetInstance().go_feverLook.activeSelf);
		Assert.True(view.feverModeEff.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("savedFeverModeSlot"));
		// This puts the click 10.25 s back, past feverModeSec of 10; the 2.5 s wait after it is
		// shorter than normalModeGenSec of 3.
		Engine.Run(9);
		Assert.False(FeverModeSystemController.GetInstance().isInFeverMode());
		Assert.False(GobleCreatureController.GetInstance().go_feverLook.activeSelf);
		Assert.False(view.feverModeEff.activeSelf);
		before = creatures;
		Engine.Run(2.5f);
		Assert.Equal(before, creatures);
	}

	[Fact]
	public void TutorialBlocksClicksUntilTheFieldFirstEmpties()
	{
		load();
		Program.click();
		Assert.True(view.go_blockedTutorial.activeSelf);
		Engine.Run(2);
		Assert.False(view.go_blockedTutorial.activeSelf);
		Assert.False(showingAd);
		Engine.Run(1);
		// The first creature comes 3 s after the first frame, so only one exists and this tap
		// empties the field.
		Program.tap(0);
		Assert.True(view.go_tutorial.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal(1, view.uis_feverMode.fillAmount);
		view.EraseTutorial();
		Program.click();
		Assert.True(view.go_blockedTutorial.activeSelf);
	}

	[Fact]
	public void ProgressIsThereAfterTheSceneIsLoadedAnew()
	{
		load();
		Engine.Run(18);
		// Six creatures by 18 s and six taps: 5 exp reach level 2 with 1 left over, so the label
		// reads 1/10 after the reload.
		for (int i = 0; i < 6; i++) Program.tap(0);
		// Clear drops every object but leaves PlayerPrefs, so the new GameData reads back what was
		// saved.
		Engine.Clear();
		Scene.Load();
		Engine.Run(Time.deltaTime);
		Assert.Equal("1/10", label.text);
		Assert.Equal(3, GameData.GetInstance().currentPlayerData.savedFeverModeSlot);
	}

	[Fact]
	public void DuplicateExpEffViewControllerDestroysItselfBeforeListening()
	{
		load();
		new GameObject("Duplicate").AddComponent<ExpEffViewController>();
		Engine.Run(3);
		Assert.Single(Object.FindObjectsOfType(typeof(ExpEffViewController)));
		Program.tap(0);
		Assert.Equal(2, Program.find<ExpEffViewController>().ee_expSlot.Count);
	}

	[Fact]
	public void DebugBuildResetsTheTutorialFlag()
	{
		PlatformSettings.GetInstance().isDebug = Debug.isDebugBuild = true;
		load(1);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowVideoTutorial"));
	}
}
