using System.Collections.Generic;

/// <summary>
/// A named clip of UITweenerAnimation: the tweeners it plays together.
/// </summary>
[System.Serializable]
public class UITweenerAnimationClip
{
	public string name;
	public List<UITweener> tweeners;
}
