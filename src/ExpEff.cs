using UnityEngine;

/// <summary>
/// A floating exp effect from ExpEffViewController's slot pool; moves once, then hands itself back.
/// </summary>
public class ExpEff : MonoBehaviour 
{
	public ExpEffViewController expEffViewController;

	public void showExpEff( Vector3 start, Vector3 end )
	{
		TweenPosition tp = GetComponent<TweenPosition>();
		tp.from = start;
		tp.to = end;

		gameObject.SetActive( true );
		Utils.ResetAndPlay( tp, true );
		Invoke( "endExpEff", tp.duration );
	}

	private void endExpEff()
	{
		gameObject.SetActive( false );
		expEffViewController.endExp( this );
	}
}
