using UnityEngine;

/// <summary>
/// The feeling bubble over a creature's head.
/// </summary>
public class Feelings : Module
{
	public bool _visible = false;

	public void Init( GameObject face )
	{
		// TODO J5
	}

	public void FeelingsHeart( ExObject.eDIR dir, int time, float scale )
	{
		// TODO J5
	}
}
