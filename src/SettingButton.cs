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

	public void SetTextID( int on_id, int off_id )
	{
		// TODO J8
	}

	public void SetText()
	{
		// TODO J8
	}

	// The receivers of CallbackButtonOn/Off and of the push callbacks (or null).
	public void SetButtonOnCallback( SettingManager onoff, SettingManager push )
	{
		// TODO J8
	}

	public void On()
	{
		// TODO J8
	}

	public void Off()
	{
		// TODO J8
	}

	public void Pause()
	{
		// TODO J8
	}
}
