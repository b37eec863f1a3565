using DG.Tweening;

/// <summary>
/// Joins NGUI tweener animations into DOTween sequences.
/// </summary>
public static class DOTweenUtil
{
	// A tween that plays the clip and ends when the clip ends.
	public static Tween DOPlayTweenAnimation( UITweenerAnimation anim, string clipName )
	{
		return DOTween.Sequence()
			.AppendCallback( ()=>{
				anim.play( clipName );
			})
			.AppendInterval( anim.getLength( clipName ) );
	}
}
