using UnityEngine;

/// <summary>
/// Where a pig is made to go, and the teat if it is one. pos zero means none.
/// </summary>
public class ForceTarget
{
	public Vector2 pos = Vector2.zero;
	public Boobs.ePOS boobs = Boobs.ePOS.IGNORE;

	public void Set( Vector2 p, Boobs.ePOS b )
	{
		pos = p;
		boobs = b;
	}

	public void Set( Vector2 p, Utils.ePURPOSE purpose )
	{
		Set( p, Boobs.ePOS.IGNORE );
	}

	public void Ignore()
	{
		Set( Vector2.zero, Boobs.ePOS.IGNORE );
	}

	public float Distance( Vector2 from )
	{
		return Vector2.Distance( pos, from );
	}

	// The heading from from toward the target.
	public Utils.sMigration GetMigration( Vector2 from )
	{
		return Utils.GetMigration( Utils.GetAngle( from, pos ) );
	}
}
