/*
 * Static calls reach whichever AudioSet ran Awake last: music puts a clip on as_bgm and restarts
 * it, and effects overlap through PlayOneShot on as_sfx. Clips are looked up in l_clip by name,
 * and a name with no match gives null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays music and sound effects by clip name.
/// </summary>
public class AudioSet : MonoBehaviour 
{
	public AudioSource as_bgm;
	public AudioSource as_sfx;
	public List<AudioClip> l_clip;

	private static AudioSet _Instance;

	void Awake()
	{
		_Instance = this;
	}

	public static void playSFX( string clipName )
	{
		_Instance.as_sfx.PlayOneShot( getClip( clipName ) );
	}

	public static void PlayBgm()
	{
		playBgm( "bgm" );
	}

	public static void PlayFeverBgm()
	{
		playBgm( "feverBgm" );
	}

	private static void playBgm( string clipName )
	{
		_Instance.as_bgm.clip = getClip( clipName );
		_Instance.as_bgm.Play();
	}

	private static AudioClip getClip( string clipName )
	{
		return _Instance.l_clip.Find( c => c.name == clipName );
	}
}
