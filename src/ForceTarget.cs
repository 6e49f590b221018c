using UnityEngine;

/// <summary>
/// Where a pig is made to go, and the teat if it is one. pos zero means none.
/// </summary>
public class ForceTarget
{
	public Vector2 pos = Vector2.zero;
	public Boobs.ePOS boobs = Boobs.ePOS.IGNORE;
	public Utils.ePURPOSE purpose = Utils.ePURPOSE.NONE;

	public void Set( Vector2 p, Boobs.ePOS b )
	{
		pos = p;
		boobs = b;
		purpose = Utils.ePURPOSE.NONE;
	}

	public void Set( Vector2 p, Utils.ePURPOSE pur )
	{
		pos = p;
		boobs = Boobs.ePOS.IGNORE;
		purpose = pur;
	}

	public void Ignore()
	{
		pos = Vector2.zero;
		boobs = Boobs.ePOS.IGNORE;
		purpose = Utils.ePURPOSE.NONE;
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
