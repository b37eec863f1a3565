using UnityEngine;

/// <summary>
/// Routes game button clicks to their controllers.
/// </summary>
public class GameViewController : MonoBehaviour 
{
	public void clickGameBtn( GameBtnType type )
	{
		if( type == GameBtnType.FeverMode )
		{
			FeverModeViewController.GetInstance().clickedFeverModeBtn();
		}
	}
}
