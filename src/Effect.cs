using UnityEngine;

/// <summary>
/// The bubble effect over a piglet ("prefab/Effect").
/// </summary>
public class Effect : Module
{
	public void BecomeBubble( Transform target, float delay, LittlePig pig, float speed, int layer, int elapse_time )
	{
		// TODO J9
	}

	public void ForceEnd()
	{
		// TODO J9
	}
}
