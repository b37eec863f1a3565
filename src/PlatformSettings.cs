/// <summary>
/// Platform flags; created on first use, so it is ready in any Awake.
/// </summary>
public class PlatformSettings
{
	public bool isDebug = false;

	private static PlatformSettings _Instance;

	public static PlatformSettings GetInstance()
	{
		if( _Instance == null )
		{
			_Instance = new PlatformSettings();
		}
		return _Instance;
	}
}
