using UnityEngine;

/// <summary>
/// A small table: the pedestal under the food on the meal table.
/// </summary>
public class TableMini : Table
{
	// How far the surface has moved, seen from the given transform.
	public Vector2 GetDiff( Transform t )
	{
		return default(Vector2);	// TODO J6
	}
}
