using UnityEngine;

/// <summary>
/// The download button that comes up under the Alpaca button.
/// </summary>
public class DlButton : Table
{
	private void Start()
	{
		_type = eBUTTON.SETTING;
		_start();
	}

	public void Appear()
	{
		Convex( _tm._pm.GetBgColor(), Color.white, COLOR_SETTING_SHADOW, COLOR_SETTING_SHADOW, 10, 5, 5 );
	}

	public void Exit()
	{
		Exit( 20 );
	}

	// A press bounces it and sends the push.
	public void Push( SettingManager sm )
	{
		Convex( Color.white, Color.white, COLOR_SETTING_SHADOW, COLOR_SETTING_SHADOW, 0, 5, 5 );
		sm.CallbackButtonPush();
	}
}
