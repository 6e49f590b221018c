/// <summary>
/// The status tab: the friendship tree's buttons and the walk over a mastered node's unlocks.
/// </summary>
public class StatusManager : TabManager
{
	public void UnlockRemove( DataStatus.sUNLOCK unlock )
	{
		// TODO J4
	}

	// Runs the next pending unlock.
	public void UnlockCallback()
	{
		// TODO J4
	}
}
