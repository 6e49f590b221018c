using UnityEngine;

/// <summary>
/// The field's play area: the spots creatures come in at, and its bounds.
/// </summary>
public class PlayArea : Module
{
	public Vector3 GetPlayPos( int index, bool front )
	{
		return default;	// TODO J5
	}

	public void SetPosZForHole( int index, bool fix )
	{
		// TODO J5
	}

	public void SetFriendPosZForHole( int index, bool fix )
	{
		// TODO J5
	}

	public Vector3 GetPlayAreaCorner( Vector3 pos )
	{
		return default;	// TODO J5
	}

	public bool IsFitPlayArea( Vector3 pos )
	{
		return false;	// TODO J5
	}
}
