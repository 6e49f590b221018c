using UnityEngine;

/// <summary>
/// Shapes a piglet's collider for each pose.
/// </summary>
public static class PigCollider
{
	// Width and height of the body's footprint by direction (eDIR order): long across, short seen from the front or back.
	private static readonly Vector2[] _gWALK = {
		new Vector2( 24, 18 ), new Vector2( 16, 26 ), new Vector2( 34, 14 ), new Vector2( 26, 18 ), new Vector2( 28, 16 ),
		new Vector2( 28, 16 ), new Vector2( 22, 20 ), new Vector2( 22, 20 ), new Vector2( 16, 26 ), new Vector2( 30, 16 )
	};

	private static void Set( Transform collider, Vector2 size )
	{
		collider.GetComponent<BoxCollider2D>().size = size;
	}

	// From the old direction's shape to the new one's as the turn goes on.
	public static void SetLittlePigTurn( ExObject.eDIR prev_dir, ExObject.eSIDE prev_side, ExObject.eDIR dir, ExObject.eSIDE side, Transform collider, int frame, int length )
	{
		float t = (float)frame / length;
		Set( collider, _gWALK[(int)prev_dir]*( 1.0f-t ) + _gWALK[(int)dir]*t );
	}

	public static void SetLittlePigWalk( ExObject.eDIR dir, Transform collider )
	{
		Set( collider, _gWALK[(int)dir] );
	}

	// Standing, the legs come in a little.
	public static void SetLittlePigStay( ExObject.eDIR dir, Transform collider )
	{
		Set( collider, _gWALK[(int)dir]*0.9f );
	}

	// Lying at a teat: the walking shape, stretched along the body.
	public static void SetLittlePigFeedNormal( ExObject.eDIR dir, Transform collider, Boobs.ePOS pos )
	{
		Set( collider, new Vector2( _gWALK[(int)dir].x*1.1f, _gWALK[(int)dir].y*0.9f ) );
	}

	// Climbed on the teats from the side (A) or the back (B): narrower, as seen along the parent.
	public static void SetLittlePigFeedType( ExObject.eDIR parent_dir, ExObject.eDIR dir, Transform collider, Boobs.eFEED_TYPE type, Boobs.ePOS pos )
	{
		Set( collider, _gWALK[(int)dir]*( ( type == Boobs.eFEED_TYPE.B ) ? 0.7f : 0.8f ) );
	}
}
