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

	public int[] _taken = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };	// the piglet at each teat, -1 free

	// Where the nose goes: five teats along her belly, the bottom row a little further out toward its front.
	public Vector2 GetBoobsCorrectPosition( ePOS pos )
	{
		ParentPig pp = GetComponent<ParentPig>();
		float front = Utils.GetParentBoobsFrontAngle( pp );
		float rad = front * Mathf.Deg2Rad;
		int row = (int)pos / 5;
		Vector2 line = Utils.GetPosFromDistanceAndAngle( pp.transform.localPosition, 60*Mathf.Abs(Mathf.Cos(rad)) + 30*Mathf.Abs(Mathf.Sin(rad)) + 14*row, front );
		return Utils.GetPosFromDistanceAndAngle( line, ((int)pos%5 - 2)*24 + 12*row, front + 90 );
	}

	// Where the piglet heads for: the teat itself from in front of it, else a point 50 out in front first.
	public Vector2 GetBoobsPosition( ePOS pos, LittlePig pig )
	{
		Vector2 teat = GetBoobsCorrectPosition( pos );
		float front = Utils.GetParentBoobsFrontAngle( GetComponent<ParentPig>() );
		if( Mathf.Abs( Mathf.DeltaAngle( front, Utils.GetAngle( teat, pig.transform.localPosition ) ) ) < 45 ) return teat;
		return Utils.GetPosFromDistanceAndAngle( teat, 50, front );
	}

	// The teat piglet no keeps (now, when it holds it), else the free one nearest its nose (world), taken for it; NONE when all are taken.
	public ePOS GetNearBoobs( int no, Vector2 nose, ePOS now )
	{
		if( now < ePOS.MAX && _taken[(int)now] == no ) return now;
		Vector2 local = Utils.InverseToLocalPosition( nose );
		ePOS near = ePOS.NONE;
		for( ePOS p = ePOS.TOP_LL; p < ePOS.MAX; p++ )
		{
			if( _taken[(int)p] == no ) ReleaseBoobs( p );
			if( _taken[(int)p] < 0 && ( near == ePOS.NONE || Vector2.Distance( local, GetBoobsCorrectPosition(p) ) < Vector2.Distance( local, GetBoobsCorrectPosition(near) ) ) ) near = p;
		}
		if( near != ePOS.NONE ) _taken[(int)near] = no;
		return near;
	}

	// The teats have no sway of their own here.
	public void StopSwayBoobs( ePOS pos )
	{
	}

	public void ReleaseBoobs( ePOS pos )
	{
		if( pos < ePOS.MAX ) _taken[(int)pos] = -1;
	}

	// A piglet feeds facing the teats' front; straight up or down it keeps the side it faced.
	public sFeedMotion GetFeedMotion( ExObject.eDIR dir, ExObject.eSIDE side, ePOS pos )
	{
		Utils.sMigration m = Utils.GetMigration( Utils.GetTurnAngle( Utils.GetParentBoobsFrontAngle( GetComponent<ParentPig>() ) ) );
		sFeedMotion motion;
		motion.dir = m.dir;
		motion.side = ( m.dir == ExObject.eDIR.UPWARD || m.dir == ExObject.eDIR.DOWNWARD ) ? side : m.side;
		return motion;
	}
}
