// Stand-in for the NGUI UI kit: widgets hold what a renderer would draw, and tweeners move their
// values each frame.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

/// <summary>
/// Values here are stored as given, unlike NGUI, where UISlider's value and UISprite's fillAmount
/// are clamped to 0 to 1.
/// </summary>
public class UISlider : MonoBehaviour { public float value; }

public class UISprite : MonoBehaviour
{
	public float fillAmount;
	public Color color;
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, PingPong }

	public float duration = 1;
	public Style style;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor, direction = 1;

	public void Play(bool forward = true)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0 : 1;
		sample(factor);
	}

	/// <summary>Sets the tweened value at factor 0 (from) to 1 (to).</summary>
	protected abstract void sample(float factor);

	void Update()
	{
		factor += direction * Time.deltaTime / duration;
		bool end = factor >= 1 || factor <= 0;
		if (end && style == Style.PingPong)
		{
			factor = factor > 1 ? 2 - factor : -factor;
			direction = -direction;
		}
		sample(Mathf.Clamp01(factor));
		if (end && style == Style.Once)
		{
			enabled = false;
			if (eventReceiver != null) eventReceiver.SendMessage(callWhenFinished);
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void sample(float f) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from, to;
	protected override void sample(float f) { transform.localScale = from * (1f - f) + to * f; }
}
