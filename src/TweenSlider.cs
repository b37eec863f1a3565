/// <summary>
/// Tweens the value of the UISlider beside it.
/// </summary>
public class TweenSlider : UITweener
{
	public float from;
	public float to;

	protected override void sample( float f )
	{
		GetComponent<UISlider>().value = from * (1f - f) + to * f;
	}
}
