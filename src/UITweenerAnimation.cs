using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays named clips of NGUI tweeners.
/// </summary>
public class UITweenerAnimation : MonoBehaviour 
{
	public List<UITweenerAnimationClip> clips;

	public void play( string clipName )
	{
		foreach( UITweener t in getClip( clipName ).tweeners )
		{
			Utils.ResetAndPlay( t, true );
		}
	}

	// The clip lasts as long as its longest tweener.
	public float getLength( string clipName )
	{
		float length = 0;
		foreach( UITweener t in getClip( clipName ).tweeners )
		{
			length = Mathf.Max( length, t.duration );
		}
		return length;
	}

	private UITweenerAnimationClip getClip( string clipName )
	{
		return clips.Find( c => c.name == clipName );
	}
}
