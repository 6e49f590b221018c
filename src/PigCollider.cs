using UnityEngine;

/// <summary>
/// Shapes a piglet's collider for each pose.
/// </summary>
public static class PigCollider
{
	public static void SetLittlePigTurn( ExObject.eDIR prev_dir, ExObject.eSIDE prev_side, ExObject.eDIR dir, ExObject.eSIDE side, Transform collider, int frame, int length )
	{
		// TODO J5
	}

	public static void SetLittlePigWalk( ExObject.eDIR dir, Transform collider )
	{
		// TODO J5
	}

	public static void SetLittlePigStay( ExObject.eDIR dir, Transform collider )
	{
		// TODO J5
	}

	public static void SetLittlePigFeedNormal( ExObject.eDIR dir, Transform collider, Boobs.ePOS pos )
	{
		// TODO J5
	}

	public static void SetLittlePigFeedType( ExObject.eDIR parent_dir, ExObject.eDIR dir, Transform collider, Boobs.eFEED_TYPE type, Boobs.ePOS pos )
	{
		// TODO J5
	}
}
