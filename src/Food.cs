using UnityEngine;

/// <summary>
/// A food put on the field.
/// </summary>
public class Food : ExObject
{
	public enum eFOOD_STATE
	{
		NORMAL	= 0
	}

	public eFOOD_STATE _food_state = eFOOD_STATE.NORMAL;

	public void Eating( object eater, int amount )
	{
		// TODO J6
	}
}
