using UnityEngine;

/// <summary>
/// Holds the game's tuning, adds exp and raises the level when the level's need is reached.
/// </summary>
public class GameController : MonoBehaviour 
{
	public static System.Action<int> OnLevelUp;
	public static System.Action<int, int> OnAddExp;

	public float feverModeSec;
	public float feverModeGenSec;
	public float normalModeGenSec;
	public int slotToFeverMode;

	// Exp each level needs; the last entry holds for every level past the end.
	public int[] lvRequireExp;

	public GameObject go_failNotice;

	private static GameController _Instance;

	void Awake()
	{
		_Instance = this;
	}

	public static GameController GetInstance()
	{
		return _Instance;
	}

	public static int GetCurrentExp()
	{
		return GameData.GetInstance().currentPlayerData.exp;
	}

	public static int GetCurrentLvRequireExp()
	{
		int[] l = _Instance.lvRequireExp;
		return l[Mathf.Min( GameData.GetInstance().currentPlayerData.lv, l.Length ) - 1];
	}

	public void addExp( int i )
	{
		PlayerData data = GameData.GetInstance().currentPlayerData;
		int lv = data.lv;

		data.exp += i;
		while( data.exp >= GetCurrentLvRequireExp() )
		{
			data.exp -= GetCurrentLvRequireExp();
			data.lv++;
		}
		GameData.GetInstance().savePlayerData();

		if( OnAddExp != null )
		{
			OnAddExp.Invoke( data.exp, GetCurrentLvRequireExp() );
		}

		if( data.lv > lv && OnLevelUp != null )
		{
			OnLevelUp.Invoke( data.lv );
		}
	}

	public void showInterstitialFailNotice()
	{
		go_failNotice.SetActive( true );
		CancelInvoke( "hideInterstitialFailNotice" );
		Invoke( "hideInterstitialFailNotice", 2 );
	}

	private void hideInterstitialFailNotice()
	{
		go_failNotice.SetActive( false );
	}
}
