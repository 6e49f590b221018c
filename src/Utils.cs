using UnityEngine;

/// <summary>
/// Shared helpers: logs, colours, angles and walking directions, the view's space, and sprites.
/// </summary>
/// <remarks>
/// Angles are degrees 0..360: 0 = right, counter-clockwise, y up. A little pig walks in 7
/// directions, 30 degrees apart; on the RIGHT side UPWARD 90, NORMAL 60, HORIZONTAL_UPWARD 30,
/// HORIZONTAL 0, DIAGONAL_DOWNWARD -30, DOWNWARD_SIDE -60, DOWNWARD -90, and the LEFT side is
/// their mirror (180 - angle). UPWARD and DOWNWARD point neither way, so both sides share them.
/// </remarks>
public static class Utils
{
	// What a force target is for.
	public enum ePURPOSE
	{
		NONE	= 0,
		PLAY_AREA,
		LITTLE_PIG,
		PARENT
	}

	// A walking direction and the side it faces.
	public struct sMigration
	{
		public ExObject.eDIR dir;
		public ExObject.eSIDE side;

		public sMigration( ExObject.eDIR dir, ExObject.eSIDE side )
		{
			this.dir = dir;
			this.side = side;
		}
	}

	// Width of one walking direction's sector.
	private const float SECTOR = 30.0f;

	// Right-side directions from DOWNWARD (-90) to UPWARD (+90), one per sector.
	private static readonly ExObject.eDIR[] _gRIGHT_DIRS = new ExObject.eDIR[] {
		ExObject.eDIR.DOWNWARD,
		ExObject.eDIR.DOWNWARD_SIDE,
		ExObject.eDIR.DIAGONAL_DOWNWARD,
		ExObject.eDIR.HORIZONTAL,
		ExObject.eDIR.HORIZONTAL_UPWARD,
		ExObject.eDIR.NORMAL,
		ExObject.eDIR.UPWARD
	};

	#region "log, colour, min"
	public static void Log( string str )
	{
		Debug.Log( str );
	}

	// r, g, b on 0-255, a on 0-1.
	public static Color Color( float r, float g, float b, float a )
	{
		return new UnityEngine.Color( r/255.0f, g/255.0f, b/255.0f, a );
	}

	// Index of the smallest value (the first one on a tie); -1 when empty.
	public static int Min( float[] values )
	{
		int min = -1;
		for( int i=0; i<values.Length; i++ )
		{
			if( min < 0 || values[i] < values[min] )
			{
				min = i;
			}
		}
		return min;
	}

	// Whether bit number `bit` (a layer) is set in mask.
	public static bool ChkBitmap( int bit, int mask )
	{
		return ( mask & (1 << bit) ) != 0;
	}
	#endregion

	#region "angles"
	// Keeps an angle in 0..360.
	private static float Normalize( float angle )
	{
		angle %= 360.0f;
		if( angle < 0.0f )
		{
			angle += 360.0f;
		}
		return angle;
	}

	// Degrees of the vector from -> to.
	public static float GetAngle( Vector2 from, Vector2 to )
	{
		Vector2 v = to - from;
		return Normalize( Mathf.Atan2( v.y, v.x ) * Mathf.Rad2Deg );
	}

	// The point distance away from pos along angle.
	public static Vector2 GetPosFromDistanceAndAngle( Vector2 pos, float distance, float angle )
	{
		float rad = angle * Mathf.Deg2Rad;
		return new Vector2( pos.x + Mathf.Cos(rad)*distance, pos.y + Mathf.Sin(rad)*distance );
	}

	// The reverse angle.
	public static float GetTurnAngle( float angle )
	{
		return Normalize( angle + 180.0f );
	}

	// A one-unit step for self straight away from target (zero when they coincide).
	public static Vector2 GetAvoidPosFromTarget( Vector2 target, Vector2 self )
	{
		return ( self - target ).normalized;
	}
	#endregion

	#region "walking directions"
	// The direction whose sector holds angle; LEFT when it points left (between 90 and 270).
	public static sMigration GetMigration( float angle )
	{
		angle = Normalize( angle );
		bool left = ( 90.0f < angle && angle < 270.0f );
		// Fold onto the right side, -90..90.
		float r = left ? 180.0f - angle : ( angle > 180.0f ? angle - 360.0f : angle );
		int index = (int)System.Math.Floor( r/SECTOR + 0.5f ) + 3;
		return new sMigration( _gRIGHT_DIRS[index], left ? ExObject.eSIDE.LEFT : ExObject.eSIDE.RIGHT );
	}

	// The central angle of dir on side. Directions a little pig does not walk in give the side's horizontal.
	public static float GetStandardAngle( ExObject.eDIR dir, ExObject.eSIDE side )
	{
		int index = System.Array.IndexOf( _gRIGHT_DIRS, dir );
		float r = ( index < 0 ) ? 0.0f : ( index - 3 ) * SECTOR;
		if( side == ExObject.eSIDE.LEFT )
		{
			r = 180.0f - r;
		}
		return Normalize( r );
	}

	// One sector on from migration: LEFT turns counter-clockwise, RIGHT clockwise. Reaching
	// UPWARD or DOWNWARD keeps the side the pig faced.
	public static sMigration GetNextSideMigration( sMigration migration, ExObject.eSIDE side )
	{
		if( migration.dir == ExObject.eDIR.IGNORE || side == ExObject.eSIDE.IGNORE )
		{
			return migration;
		}
		float angle = GetStandardAngle( migration.dir, migration.side );
		angle += ( side == ExObject.eSIDE.LEFT ) ? SECTOR : -SECTOR;
		sMigration next = GetMigration( angle );
		if( next.dir == ExObject.eDIR.UPWARD || next.dir == ExObject.eDIR.DOWNWARD )
		{
			next.side = ( migration.side == ExObject.eSIDE.LEFT ) ? ExObject.eSIDE.LEFT : ExObject.eSIDE.RIGHT;
		}
		return next;
	}

	// The next step of a turn from (dir, side) to target: one sector the shorter way round, or
	// target itself once it is within half a sector (a side flip at UPWARD/DOWNWARD included).
	public static sMigration GetNextToTarget( ExObject.eDIR dir, ExObject.eSIDE side, sMigration target )
	{
		if( target.dir == ExObject.eDIR.IGNORE )
		{
			return new sMigration( dir, side );
		}
		if( dir == ExObject.eDIR.IGNORE )
		{
			return target;
		}
		float delta = Mathf.DeltaAngle( GetStandardAngle( dir, side ), GetStandardAngle( target.dir, target.side ) );
		if( Mathf.Abs( delta ) <= SECTOR*0.5f )
		{
			return target;
		}
		return GetNextSideMigration( new sMigration( dir, side ), ( delta > 0.0f ) ? ExObject.eSIDE.LEFT : ExObject.eSIDE.RIGHT );
	}

	// Whether two headings cross: they are neither the same nor neighbouring directions.
	public static bool IsInterSection( ExObject.eDIR dir1, ExObject.eSIDE side1, ExObject.eDIR dir2, ExObject.eSIDE side2 )
	{
		if( dir1 == ExObject.eDIR.IGNORE || dir2 == ExObject.eDIR.IGNORE )
		{
			return false;
		}
		float delta = Mathf.DeltaAngle( GetStandardAngle( dir1, side1 ), GetStandardAngle( dir2, side2 ) );
		return Mathf.Abs( delta ) > SECTOR*1.5f;
	}

	// Faces the sprite to side: LEFT keeps localScale.x positive, RIGHT makes it negative.
	public static void TurnTo( ExObject.eSIDE side, Transform t )
	{
		if( side == ExObject.eSIDE.IGNORE )
		{
			return;
		}
		Vector3 s = t.localScale;
		float x = Mathf.Abs( s.x );
		t.localScale = new Vector3( ( side == ExObject.eSIDE.LEFT ) ? x : -x, s.y, s.z );
	}
	#endregion

	#region "face"
	// The face's column 0..2 (L, centre, R).
	public static int GetFaceDir( PigAnimation.eFACE_DIR face )
	{
		return ( (int)face - 1 ) % 3;
	}

	// The centre face of the face's row: UP, FRONT or DOWN.
	public static PigAnimation.eFACE_DIR GetFaceCenter( PigAnimation.eFACE_DIR face )
	{
		return (PigAnimation.eFACE_DIR)( ( (int)face - 1 ) / 3 * 3 + 2 );
	}
	#endregion

	#region "parent pig"
	// The angle the front of the parent's teats faces: square to her heading, her belly on her right (mirrored when she faces left).
	public static float GetParentBoobsFrontAngle( ParentPig parent )
	{
		float angle = GetStandardAngle( parent._direction, parent._side );
		return Normalize( ( parent._side == ExObject.eSIDE.LEFT ) ? angle + 90.0f : angle - 90.0f );
	}

	// The angle from the parent to pos (world), to step away from her.
	public static int GetParentSleepAvoidAngle( ParentPig parent, Vector3 pos )
	{
		return (int)GetAngle( parent.transform.position, pos );
	}
	#endregion

	#region "view space, colliders"
	public static GameObject ViewObj()
	{
		return GameObject.Find( "Character/Camera/View" );
	}

	// A world point in the view's local space.
	public static Vector2 InverseToLocalPosition( Vector3 world )
	{
		return ViewObj().transform.InverseTransformPoint( world );
	}

	// A point of the view's local space in world space.
	public static Vector3 InverseToWorldPosition( Vector3 local )
	{
		return ViewObj().transform.TransformPoint( local );
	}

	public static bool ColliderContains( Collider2D collider, Vector2 point )
	{
		return collider.OverlapPoint( point );
	}

	// The object of the first active collider at a world point, on a layer in layer_mask.
	public static GameObject GetObject( Vector2 world, int layer_mask )
	{
		Collider2D c = Physics2D.OverlapPoint( world, layer_mask );
		return ( c != null ) ? c.gameObject : null;
	}
	#endregion

	#region "sprite"
	public static Script_SpriteStudio_Root GetChildSpriteStudioRoot( GameObject obj, string name )
	{
		return Library_SpriteStudio.Utility.Parts.RootGetChild( obj.transform.FindChild( name ).gameObject );
	}

	public static int AnimationNo( Script_SpriteStudio_Root sprite, string name )
	{
		return sprite.IndexGetAnimation( name );
	}

	// (sprite, animation no, play count, start frame, speed (-1 = reverse), style, start label, start offset, end label, end offset)
	public static void AnimationPlay( Script_SpriteStudio_Root sprite, int no, int times, int frame_initial, float rate, Script_SpriteStudio_Root.PlayStyle style, string label_start, int offset_start, string label_end, int offset_end )
	{
		sprite.AnimationPlay( no, times, frame_initial, rate, style, label_start, offset_start, label_end, offset_end );
	}
	#endregion
}
