using UnityEngine;

/// <summary>
/// The food tab's manager: counts the notices of the meal table and its food buttons.
/// </summary>
public class FoodManager : TabManager
{
	private const float DRAG = 10.0f;		// how far a press moves sideways before it scrolls

	private MealTable _table = null;
	private bool _touching = false;
	private bool _scroll = false;
	private Vector2 _down;					// where the press went down (world)
	private Vector2 _last;					// and where it was last frame (view)
	private FoodButton _drag = null;		// the placed food, pressed
	private Vector3 _drag_home;

	private void Start()
	{
		_table = GetComponent<MealTable>();
		// A save in which the parent's food was mastered shows the tab at once.
		if( d.food[(int)Data.eFOOD_TYPE.GRASS] == Data.ON ){ _pm.FirstAppearIcon( PigManager.eTAB.MODE_3 ); }
	}

	public void InitNotifyValue( int count )
	{
		_gCOMPLETE_INIT_COUNT = count;
		_gCOMPLETE_NOTIFY = 0;
	}

	public override void Appear()
	{
		_table.Appear();
	}

	public override void Exit()
	{
		_table.Exit();
	}

	// A press: followed in Update till it is let go.
	public override void TouchButton( ExObject ex, Vector2 position )
	{
		_touching = true;
		_scroll = false;
		_down = position;
		_last = Utils.InverseToLocalPosition( position );
		_drag = ( ex == _table._current_food ) ? _table._current_food : null;
		if( _drag != null ){ _drag_home = _drag.transform.localPosition; }
	}

	// The placed food follows the finger and is given if let go off the table; a sideways drag scrolls; else a tap.
	private void Update()
	{
		if( !_touching ){ return; }
		Vector2 pos = Utils.InverseToLocalPosition( Camera.main.ScreenToWorldPoint( Input.mousePosition ) );
		if( Input.GetMouseButton( 0 ) )
		{
			if( _drag != null ){ _drag.transform.localPosition = new Vector3( pos.x - transform.localPosition.x, pos.y - transform.localPosition.y, _drag_home.z ); }
			else if( _scroll || Mathf.Abs( pos.x - Utils.InverseToLocalPosition( _down ).x ) > DRAG ){ _scroll = true; _table.Scroll( pos.x - _last.x ); }
			_last = pos;
			return;
		}
		_touching = false;
		if( _scroll ){ _table.StopScroll(); return; }
		if( _drag == null ){ _table.TouchButton( null, _down ); return; }
		_drag.transform.localPosition = _drag_home;
		if( !_table.IsValidSetFood( pos ) )
		{
			Food food = ( (GameObject)Instantiate( Resources.Load( "prefab/Food" ) ) ).GetComponent<Food>();
			food._type = _drag._type;
			food.transform.parent = transform.parent;
			food.transform.localPosition = new Vector3( pos.x, pos.y, 0.0f );
			Log( "food " + food._type );
		}
	}
}
