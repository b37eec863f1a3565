/// <summary>
/// Kinds of game button; GameViewController.clickGameBtn handles only FeverMode.
/// </summary>
public enum GameBtnType
{
	FeverMode
}
