/// <summary>
/// The download button that comes up under the Alpaca button.
/// </summary>
public class DlButton : Table
{
	public void Appear()
	{
		// TODO J8
	}

	public void Exit()
	{
		// TODO J8
	}

	public void Push( SettingManager sm )
	{
		// TODO J8
	}
}
