/// <summary>
/// A pig's face directions.
/// </summary>
public class PigAnimation
{
	// A 3x3 grid, 1-9 row by row: rows UP, FRONT, DOWN ((f-1)/3), columns L, centre, R ((f-1)%3). MAX is "none".
	public enum eFACE_DIR
	{
		UP_L	= 1,
		UP,
		UP_R,
		FRONT_L,
		FRONT,
		FRONT_R,
		DOWN_L,
		DOWN,
		DOWN_R,
		MAX
	}
}
