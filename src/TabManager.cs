using UnityEngine;

/// <summary>
/// A tab's panel: shown by Appear, hidden by Exit, told of taps; counts its buttons' notices.
/// </summary>
public class TabManager : Module
{
	public static int _gCOMPLETE_NOTIFY = 0;		// notices received
	public static int _gCOMLETE_INIT_COUNT = 0;		// notices awaited

	protected AudioSource _audio_b_concave = null;	// press
	protected AudioSource _audio_b_convex = null;	// release

	public virtual void Appear()
	{
		// TODO J8
	}

	public virtual void Exit()
	{
		// TODO J8
	}

	public virtual void TouchButton( ExObject ex, Vector2 position )
	{
		// TODO J8
	}

	protected void AudioButtonConcave()
	{
		// TODO J8
	}

	protected void AudioButtonConvex()
	{
		// TODO J8
	}
}
