/*
 * Builds currentPlayerData in Awake from PlayerPrefs: a missing level key gives 1, and missing
 * slot and exp keys give 0. savePlayerData writes all three back and saves. Other scripts reach it
 * through GetInstance once Awake has run.
 */
using UnityEngine;

/// <summary>
/// Loads the player's data from PlayerPrefs and saves it back.
/// </summary>
public class GameData : MonoBehaviour 
{
	public PlayerData currentPlayerData;

	private static GameData _Instance;

	void Awake()
	{
		_Instance = this;

		currentPlayerData = new PlayerData();
		currentPlayerData.savedFeverModeSlot = PlayerPrefs.GetInt( "savedFeverModeSlot" );
		currentPlayerData.lv = PlayerPrefs.GetInt( "lv", 1 );
		currentPlayerData.exp = PlayerPrefs.GetInt( "exp" );
	}

	public static GameData GetInstance()
	{
		return _Instance;
	}

	public void savePlayerData()
	{
		PlayerPrefs.SetInt( "savedFeverModeSlot", currentPlayerData.savedFeverModeSlot );
		PlayerPrefs.SetInt( "lv", currentPlayerData.lv );
		PlayerPrefs.SetInt( "exp", currentPlayerData.exp );
		PlayerPrefs.Save();
	}
}
