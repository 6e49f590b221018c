using UnityEngine;

/// <summary>
/// A food on the meal table: scrolls in a ring with its neighbours and can be placed on the pedestal.
/// </summary>
public class FoodButton : ExObject
{
	public enum eFOOD_STATE
	{
		NORMAL	= 0,
		LOCK			// until Data enables its food
	}

	public Data.eFOOD_TYPE _type = Data.eFOOD_TYPE.NONE;
	public BoxCollider2D _box_collider = null;
	public eFOOD_STATE _food_state = eFOOD_STATE.NORMAL;

	private FoodButton _prev = null;
	private FoodButton _next = null;
	private Vector3 _home;					// its place in the row
	private float _space = 0.0f;			// from one food to the next
	private int _delay = 0;					// frames till it shows
	private Script_SpriteStudio_Root _icon = null;

	// prev and next are null at the ends of the list.
	public void Init( FoodManager fm, FoodButton prev, FoodButton next )
	{
		_prev = prev;
		_next = next;
		_home = transform.localPosition;
		_space = ( next != null ) ? next.transform.localPosition.x - _home.x : _home.x - prev.transform.localPosition.x;
		_box_collider = GetComponent<BoxCollider2D>();
		_icon = Utils.GetChildSpriteStudioRoot( gameObject, "icon" );
		_food_state = ( fm.d.food[(int)_type] == Data.ON ) ? eFOOD_STATE.NORMAL : eFOOD_STATE.LOCK;
		Invisible();
	}

	// Moves to the end of the ring, after tail.
	public void SwapTail( FoodButton tail )
	{
		_next._prev = null;
		tail._next = this;
		_prev = tail;
		_next = null;
		transform.localPosition = new Vector3( tail.transform.localPosition.x + _space, transform.localPosition.y, transform.localPosition.z );
	}

	// Moves to the head of the ring, before top.
	public void SwapTop( FoodButton top )
	{
		_prev._next = null;
		top._prev = this;
		_next = top;
		_prev = null;
		transform.localPosition = new Vector3( top.transform.localPosition.x - _space, transform.localPosition.y, transform.localPosition.z );
	}

	// Back to its place in the row.
	public void SetDefault()
	{
		transform.localPosition = _home;
	}

	// Shows after delay frames: its type's frame, with the lock while locked.
	public void Visible( int delay )
	{
		_delay = delay;
		Utils.AnimationPlay( _icon, Utils.AnimationNo( _icon, "food" ), 1, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, (int)_type, "_start", (int)_type );
		_icon.HideSetForce( _icon.IDGetParts( "lock" ), _food_state != eFOOD_STATE.LOCK, false );
	}

	// Hidden and out of reach of taps.
	public void Invisible()
	{
		_delay = 0;
		_box_collider.enabled = false;
		_icon.HideSetForce( 0, true, true );
	}

	public void Scroll( float distance )
	{
		transform.localPosition = new Vector3( transform.localPosition.x + distance, transform.localPosition.y, transform.localPosition.z );
	}

	// The row settles on its places.
	public void StopScroll()
	{
		float x = _home.x + (float)System.Math.Round( ( transform.localPosition.x - _home.x ) / _space ) * _space;
		transform.localPosition = new Vector3( x, transform.localPosition.y, transform.localPosition.z );
	}

	public void Unlock()
	{
		_food_state = eFOOD_STATE.NORMAL;
		_icon.HideSetForce( _icon.IDGetParts( "lock" ), true, false );
	}

	private void FixedUpdate()
	{
		if( _delay > 0 && --_delay == 0 )
		{
			_box_collider.enabled = true;
			_icon.HideSetForce( 0, false, false );
		}
	}
}
