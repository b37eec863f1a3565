/// <summary>
/// A TweenPosition that can move in world space.
/// </summary>
public class TweenPositionVariant : TweenPosition
{
	public bool worldSpace;

	protected override void sample( float f )
	{
		if( worldSpace )
		{
			transform.position = from * (1f - f) + to * f;
		}else{
			base.sample( f );
		}
	}
}
