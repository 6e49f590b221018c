using UnityEngine;

/// <summary>
/// A button of the settings panel: pressed (on) or raised (off).
/// </summary>
public class SettingButton : Table
{
	// SettingManager.Start casts its index (0-7) to this.
	public enum eSETTING_TYPE
	{
		VOLUME	= 0,
		REVIEW,
		RECOMMEND,
		LANG_EN,
		LANG_JA,
		LANG_KO,
		LANG_CN,
		ALPACA
	}

	public eSETTING_TYPE _setting_type = eSETTING_TYPE.VOLUME;

	private int _on_id = 0;
	private int _off_id = 0;
	private SettingManager _onoff = null;
	private SettingManager _push = null;

	private void Start()
	{
		_type = eBUTTON.SETTING;
		_start();
	}

	public void SetTextID( int on_id, int off_id )
	{
		_on_id = on_id;
		_off_id = off_id;
	}

	// The label is the surface's frame of its text id.
	public void SetText()
	{
		int id = ( _table_state == eTABLE_STATE.CONCAVE ) ? _on_id : _off_id;
		Utils.AnimationPlay( _sprite[0], Utils.AnimationNo( _sprite[0], "text" ), 1, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, id, "_start", id );
	}

	// The receivers of CallbackButtonOn/Off and of the push callbacks (or null).
	public void SetButtonOnCallback( SettingManager onoff, SettingManager push )
	{
		_onoff = onoff;
		_push = push;
	}

	public void On()
	{
		Concave( _tm._pm.GetBgColor(), Color.white, COLOR_SETTING_SHADOW, COLOR_SETTING_SHADOW, 0, 10 );
		SetButtonAnimation( eSIDE_COLOR.DARK_WHITE );
	}

	public void Off()
	{
		Convex( _tm._pm.GetBgColor(), Color.white, COLOR_SETTING_SHADOW, COLOR_SETTING_SHADOW, 10, 5, 5 );
		SetButtonAnimation( eSIDE_COLOR.DARK_WHITE );
	}

	// Stops where it is, so its end calls back nothing.
	public void Pause()
	{
		_frames = null;
		_push.CallbackButtonPause();
	}

	protected override void OnEnd()
	{
		SetText();
		if( _onoff != null && _table_state == eTABLE_STATE.CONCAVE ){ _onoff.CallbackButtonOn( this ); }
		else if( _onoff != null && _table_state == eTABLE_STATE.CONVEX ){ _onoff.CallbackButtonOff( this ); }
	}
}
