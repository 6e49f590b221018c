using UnityEngine;

/// <summary>
/// The parent pig's teats: where each is, which one a piglet takes, and how a piglet lies at it.
/// </summary>
public class Boobs : Module
{
	// A piglet's number 0-9 is its teat at the opening feed, so the ten teats come first.
	public enum ePOS
	{
		TOP_LL	= 0,
		TOP_L,
		TOP_C,
		TOP_R,
		TOP_RR,
		BOTTOM_LL,
		BOTTOM_L,
		BOTTOM_C,
		BOTTOM_R,
		BOTTOM_RR,
		MAX,
		NONE,
		IGNORE
	}

	public enum eFEED_TYPE
	{
		NORMAL	= 0,
		A,
		B
	}

	public struct sFeedMotion
	{
		public ExObject.eDIR dir;
		public ExObject.eSIDE side;
	}

	public Vector2 GetBoobsCorrectPosition( ePOS pos )
	{
		return default;	// TODO J5
	}

	public Vector2 GetBoobsPosition( ePOS pos, LittlePig pig )
	{
		return default;	// TODO J5
	}

	public ePOS GetNearBoobs( int no, Vector2 nose, ePOS now )
	{
		return default;	// TODO J5
	}

	public void StopSwayBoobs( ePOS pos )
	{
		// TODO J5
	}

	public void ReleaseBoobs( ePOS pos )
	{
		// TODO J5
	}

	public sFeedMotion GetFeedMotion( ExObject.eDIR dir, ExObject.eSIDE side, ePOS pos )
	{
		return default;	// TODO J5
	}
}
