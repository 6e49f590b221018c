/// <summary>
/// The game's opening state.
/// </summary>
public class GameData
{
	public enum eOPENING
	{
		NORMAL	= 0,
		TITLE		// the opening still to be shown
	}
}
