using UnityEngine;

/// <summary>
/// A food on the meal table: scrolls in a ring with its neighbours and can be placed on the pedestal.
/// </summary>
public class FoodButton : ExObject
{
	public enum eFOOD_STATE
	{
		NORMAL	= 0
	}

	public Data.eFOOD_TYPE _type = Data.eFOOD_TYPE.NONE;
	public BoxCollider2D _box_collider = null;
	public eFOOD_STATE _food_state = eFOOD_STATE.NORMAL;

	// prev and next are null at the ends of the list.
	public void Init( FoodManager fm, FoodButton prev, FoodButton next )
	{
		// TODO J6
	}

	// Moves to the end of the ring, after tail.
	public void SwapTail( FoodButton tail )
	{
		// TODO J6
	}

	// Moves to the head of the ring, before top.
	public void SwapTop( FoodButton top )
	{
		// TODO J6
	}

	public void SetDefault()
	{
		// TODO J6
	}

	public void Visible( int delay )
	{
		// TODO J6
	}

	public void Invisible()
	{
		// TODO J6
	}

	public void Scroll( float distance )
	{
		// TODO J6
	}

	public void StopScroll()
	{
		// TODO J6
	}

	public void Unlock()
	{
		// TODO J6
	}
}
