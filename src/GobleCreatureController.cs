using UnityEngine;

/// <summary>
/// The player's creature; shows its fever look during fever mode.
/// </summary>
public class GobleCreatureController : MonoBehaviour 
{
	public GameObject go_feverLook;

	private static GobleCreatureController _Instance;

	void Awake()
	{
		_Instance = this;
	}

	public static GobleCreatureController GetInstance()
	{
		return _Instance;
	}

	public void updatePlayerFeverMode( bool b )
	{
		go_feverLook.SetActive( b );
	}
}
