/*
 * Shows experience as "current/required" text and a slider fill. It draws immediately at Start and
 * snaps again on level-up. On each add-exp event it animates the bar, unless b_updateExpFromVFX
 * hands that job to callers of updateExpState.
 */
using UnityEngine;

public class ExpViewController : MonoBehaviour 
{
	public UILabel uiLabel_Exp;
	public UISlider uiSlider_Exp;
	public TweenSlider twn_slider;

	/// <summary>
	/// Set to true by ExpEffViewController when its flying effects drive the bar.
	/// </summary>
	public bool b_updateExpFromVFX = false;

	private void Awake()
	{
		addListener();
	}

	private void Start()
	{
		updateExpState( GameController.GetCurrentExp(), GameController.GetCurrentLvRequireExp(), true );
	}

	private void addListener()
	{
		GameController.OnLevelUp += onLevelup;
		GameController.OnAddExp += onAddExp;
	}

	private void removeListener()
	{
		GameController.OnLevelUp -= onLevelup;
		GameController.OnAddExp -= onAddExp;
	}

	private void OnDestroy()
	{
		removeListener();
	}

	private void onAddExp( int currentExp, int requireExp )
	{
        AudioSet.playSFX("addExp");

		if( !b_updateExpFromVFX )
		{
			updateExpState( currentExp, requireExp, false );
		}
	}

	private void onLevelup( int lv )
	{
        AudioSet.playSFX("levelUp");
		// Uses the default immediate mode, so the bar snaps to the new level's values instead of
		// tweening down from a nearly full bar.
		updateExpState( GameController.GetCurrentExp(), GameController.GetCurrentLvRequireExp() );
	}

	public void updateExpState( int currentExp, int requireExp, bool _immediate = true )
	{
		uiLabel_Exp.text = currentExp + "/" + requireExp;
		// Float division, so 30 of 120 gives 0.25 and the label reads 30/120.
		updateExpSlider( (float)currentExp/requireExp, _immediate );
	}

	private void updateExpSlider( float f, bool _immediate = true )
	{
		f = Mathf.Clamp01( f );
        // Without a tween component the value always snaps. Snapping also disables any tween, so a
        // running animation can't overwrite the new value.
        if (_immediate || twn_slider == null){
		uiSlider_Exp.value = f;
            if (twn_slider != null)
            {
                twn_slider.enabled = false;
            }
        }else{
            // The tween starts from the slider's present value, so an interrupted animation
            // continues from where it stopped.
            twn_slider.from = uiSlider_Exp.value;
            twn_slider.to = f;
            Utils.ResetAndPlay(twn_slider, true);
        }
	}
}
