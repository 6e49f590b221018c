using UnityEngine;

/// <summary>
/// A tab's panel: shown by Appear, hidden by Exit, told of taps; counts its buttons' notices.
/// </summary>
public class TabManager : Module
{
	public static int _gCOMPLETE_NOTIFY = 0;		// notices received
	public static int _gCOMPLETE_INIT_COUNT = 0;		// notices awaited

	protected AudioSource _audio_b_concave = null;	// press
	protected AudioSource _audio_b_convex = null;	// release

	public virtual void Appear()
	{
		gameObject.SetActive( true );
		_gCOMPLETE_INIT_COUNT = 0;
		_gCOMPLETE_NOTIFY = 0;
	}

	public virtual void Exit()
	{
		gameObject.SetActive( false );
	}

	// A panel without buttons lets taps go.
	public virtual void TouchButton( ExObject ex, Vector2 position )
	{
	}

	protected void AudioButtonConcave()
	{
		if( d.volume == Data.ON ){ _audio_b_concave.Play(); }
	}

	protected void AudioButtonConvex()
	{
		if( d.volume == Data.ON ){ _audio_b_convex.Play(); }
	}
}
