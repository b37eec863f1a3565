/// <summary>
/// The player's saved progress.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public int savedFeverModeSlot;
	public int lv = 1;
	public int exp;
}
