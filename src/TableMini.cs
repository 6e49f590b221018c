using UnityEngine;

/// <summary>
/// A small table: the pedestal under the food on the meal table.
/// </summary>
public class TableMini : Table
{
	private float _last = 0.0f;		// the surface's height over the table, when last asked

	// How far the surface has moved vertically since the last call, seen from the given transform. A food on it
	// sinks no lower than the table.
	public Vector2 GetDiff( Transform t )
	{
		float y = Mathf.Max( _h, 0.0f );
		Vector2 diff = new Vector2( 0.0f, ( y - _last ) * transform.lossyScale.y / t.lossyScale.y );
		_last = y;
		return diff;
	}

	// Its depth is the meal table's to set.
	protected override void SetZPosition( float z_offset )
	{
	}

	// A food set on it rises from the table.
	protected override void OnPreConvex()
	{
		_last = Mathf.Max( _h, 0.0f );
	}
}
