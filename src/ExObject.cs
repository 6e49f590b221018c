using UnityEngine;

/// <summary>
/// An object of the game field: its number, whether it runs, and the shared direction and state names.
/// </summary>
public class ExObject : Module
{
	// DataStatus.DirToID indexes its table by direction, so the first seven keep that order (3 has no GUI id).
	public enum eDIR
	{
		DIAGONAL_UPWARD	= 0,
		UPWARD,
		HORIZONTAL,
		NORMAL,
		DIAGONAL_DOWNWARD,
		HORIZONTAL_UPWARD,
		DOWNWARD_SIDE,
		UPWARD_SIDE,
		DOWNWARD,
		IGNORE
	}

	// A side is drawn as 0 or 1.
	public enum eSIDE
	{
		LEFT	= 0,
		RIGHT,
		IGNORE
	}

	public enum eSTATE
	{
		NONE	= 0,
		STAY,
		WALK,
		RUN,
		DASH,
		TURN,
		SLEEP,
		FEED,
		ROLLING,
		HIBER,
		EATING
	}

	// Bits 12 and up are group tags (Tag masks with 0xf000), low bits the state in its group.
	public enum eSTAY
	{
		TAG_GETON		= (1 << 12),
		TAG_SITTING		= (1 << 13),
		TAG_LOOKIN		= (1 << 14),
		TAG_GRAB		= (1 << 15),

		NONE			= 0,
		NORMAL			= 1,
		STRUGGLE		= 2,
		PLAYFUL_TURN	= 3,
		GET_OFF			= 4,
		GET_ON			= TAG_GETON | (1 << 0),
		CREEPING		= TAG_GETON | (1 << 1),
		SITTING			= TAG_SITTING | (1 << 0),
		LOOKIN			= TAG_LOOKIN | (1 << 0),
		GRAB			= TAG_GRAB | (1 << 0)
	}

	public int no = 0;
	public bool running = false;
	public ZOrderManager _zorder = null;

	public static bool Tag( eSTAY tag, eSTAY val )
	{
		return (int)tag == ( (int)val & 0xf000 );
	}

	public virtual bool IsButton()
	{
		return false;
	}
}
