// The example host: does Unity's part. It loads the scene, runs frames and passes typed commands on.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scene.Load();
		// The first frame runs every Awake and then every Start of the loaded scene, so the
		// commands below find the controllers ready.
		Engine.Run( Time.deltaTime );

		string line;
		while( ( line = System.Console.ReadLine() ) != null )
		{
			// Split on single spaces: a doubled space leaves an empty token, so "wait  2" has
			// three parts and falls through to the help text.
			string[] a = line.Trim().Split( ' ' );
			float sec;
			int n;
			if( a[0] == "wait" && a.Length == 2 && float.TryParse( a[1], out sec ) ) Engine.Run( sec );
			else if( a[0] == "tap" && a.Length == 2 && int.TryParse( a[1], out n ) ) tap( n );
			else if( line == "click" ) click();
			else if( line == "offline" ) Application.internetReachability = NetworkReachability.NotReachable;
			else if( line == "online" ) Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			else if( line == "state" ) System.Console.WriteLine( state() );
			else System.Console.WriteLine( "commands: wait SEC, tap N, click, offline, online, state" );
		}
	}

	public static T find<T>() where T : Object
	{
		// Takes the first match; with none, the empty array's index throws
		// IndexOutOfRangeException.
		return (T)Object.FindObjectsOfType( typeof(T) )[0];
	}

	// A tap is delivered as NGUI does, by an OnClick message, and handled within a frame.
	public static void tap( int n )
	{
		Object[] creatures = Object.FindObjectsOfType( typeof(CreaturesResponseController) );
		// An index outside the list skips the tap, but the frame below still runs.
		if( n >= 0 && n < creatures.Length )
		{
			((Component)creatures[n]).gameObject.SendMessage( "OnClick" );
		}
		Engine.Run( Time.deltaTime );
	}

	public static void click()
	{
		// SendMessage reaches every component on the fever button's GameObject, GameBtn among
		// them.
		FeverModeViewController.GetInstance().gameObject.SendMessage( "OnClick" );
		Engine.Run( Time.deltaTime );
	}

	static string state()
	{
		ExpViewController ev = find<ExpViewController>();
		FeverModeViewController fv = FeverModeViewController.GetInstance();
		// Reads the widgets rather than PlayerData, so exp is what the label shows; lit compares
		// the front layer's color with c_enable.
		return $"exp {ev.uiLabel_Exp.text} bar {ev.uiSlider_Exp.value:0.00} gauge {fv.uis_feverMode.fillAmount:0.00}"
			+ $" slots {GameData.GetInstance().currentPlayerData.savedFeverModeSlot} fever {FeverModeSystemController.GetInstance().isInFeverMode()}"
			+ $" creatures {Object.FindObjectsOfType( typeof(CreaturesResponseController) ).Length} tutorial {fv.go_tutorial.activeSelf}"
			+ $" blocked {fv.go_blockedTutorial.activeSelf} notice {GameController.GetInstance().go_failNotice.activeSelf}"
			+ $" lit {fv.uis_feverModeFrontLayer.color.Equals( fv.c_enable )}";
	}
}
