using UnityEngine;

/// <summary>
/// A piglet of the scene, as its siblings see it.
/// </summary>
public class EventLittlePig : LittlePig
{
	public LittlePig.eROLLING_STATE _rolling_state = LittlePig.eROLLING_STATE.NONE;
}
