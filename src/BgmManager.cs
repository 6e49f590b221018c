/// <summary>
/// The background music.
/// </summary>
public class BgmManager : Module
{
	public void PlayBGM1()
	{
		// TODO J4
	}
}
