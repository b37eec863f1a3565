/*
 * Forwards a click on this object to gameViewController, passing its configured gameBtnType.
 */
using UnityEngine;

public class GameBtn : MonoBehaviour 
{
    public GameViewController gameViewController;
    public GameBtnType gameBtnType;

	private void OnClick()
	{
		onClicked();
	}

	private void onClicked()
	{
        gameViewController.clickGameBtn(gameBtnType);
	}

}
