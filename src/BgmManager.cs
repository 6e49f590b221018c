using UnityEngine;

/// <summary>
/// The background music.
/// </summary>
public class BgmManager : Module
{
	public void PlayBGM1()
	{
		AudioSource audio = GetComponent<AudioSource>();
		audio.clip = "bgm1";
		if( d.volume == Data.ON ){ audio.Play(); }
	}
}
