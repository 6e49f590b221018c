using UnityEngine;

/// <summary>
/// The field's play area: the spots creatures come in at, and its bounds.
/// </summary>
public class PlayArea : Module
{
	public Vector2 _size = new Vector2( 480.0f, 560.0f );	// around this object

	// Spot index (0-9) on an oval around the area's centre: the front (lower) half, or the back.
	public Vector3 GetPlayPos( int index, bool front )
	{
		float angle = ( front ? 198.0f : 18.0f ) + ( index % 10 ) * 16.0f;
		Vector3 c = transform.localPosition;
		return new Vector3( c.x + Mathf.Cos( angle*Mathf.Deg2Rad )*_size.x*0.4f, c.y + Mathf.Sin( angle*Mathf.Deg2Rad )*_size.y*0.4f, c.z );
	}

	// The hole at a pig's spot: in front while the pig passes (z 3750, between a pig coming in and one going out), then back.
	public void SetPosZForHole( int index, bool fix )
	{
		SetHole( GetPlayPos( index, true ), fix );
	}

	// The same at a friend's spot.
	public void SetFriendPosZForHole( int index, bool fix )
	{
		SetHole( GetPlayPos( index, false ), fix );
	}

	private void SetHole( Vector3 pos, bool fix )
	{
		_pm._hole.transform.localPosition = new Vector3( pos.x, pos.y, fix ? 5000.0f : 3750.0f );
	}

	// The area's corner nearest to pos.
	public Vector3 GetPlayAreaCorner( Vector3 pos )
	{
		Vector3 c = transform.localPosition;
		return new Vector3( c.x + ( ( pos.x < c.x ) ? -0.5f : 0.5f )*_size.x, c.y + ( ( pos.y < c.y ) ? -0.5f : 0.5f )*_size.y, c.z );
	}

	public bool IsFitPlayArea( Vector3 pos )
	{
		Vector3 c = transform.localPosition;
		return Mathf.Abs( pos.x - c.x ) <= _size.x*0.5f && Mathf.Abs( pos.y - c.y ) <= _size.y*0.5f;
	}
}
