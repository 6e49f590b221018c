using UnityEngine;

/// <summary>
/// A raised or sunk button of a tab (meal table, setting, status, collection buttons).
/// </summary>
public class Table : ExObject
{
	public enum eBUTTON
	{
		NONE	= 0,
		MEAL,
		COLLECTION,
		SETTING,
		CHARACTER,
		LEVEL,
		NODE
	}

	public enum eTABLE_STATE
	{
		NONE	= 0,
		CONVEX,
		CONCAVE
	}

	public enum eSIDE_COLOR
	{
		DARK_WHITE	= 0
	}

	public static readonly Color COLOR_STATUS_SHADOW = Color.white;		// TODO J3
	public static readonly Color COLOR_COLLECTION_SHADOW = Color.white;	// TODO J3
	public static readonly Color COLOR_SETTING_SHADOW = Color.white;	// TODO J3
	public static readonly Color COLOR_MEAL_TABLE = Color.white;		// TODO J6
	public static readonly Color COLOR_MEAL_TABLE_SIDE = Color.white;	// TODO J6
	public static readonly Color COLOR_MEAL_SHADOW = Color.white;		// TODO J6

	public eBUTTON _type = eBUTTON.NONE;
	public eTABLE_STATE _table_state = eTABLE_STATE.NONE;
	public int COLLIDER_Y_OFFSET = 0;
	public Script_SpriteStudio_Root[] _sprite = null;
	public Vector2[] LOOKIN_POS = new Vector2[6];	// where a piglet looks in from, per direction

	public override bool IsButton()
	{
		return true;
	}

	// The TabManager told when an animation ends.
	public void SetNotification( TabManager tm )
	{
		// TODO J8
	}

	public void Convex( Color bg, Color surface, Color side, Color shadow, int n1, int n2, int n3 )
	{
		// TODO J8
	}

	public void Concave( Color bg, Color surface, Color side, Color shadow, int n1, int n2 )
	{
		// TODO J8
	}

	public void SetButtonAnimation( eSIDE_COLOR color )
	{
		// TODO J8
	}

	public void Exit( int frames )
	{
		// TODO J8
	}

	protected void _start()
	{
		// TODO J8
	}

	protected virtual void Init()
	{
		// TODO J8
	}

	protected void FixedUpdate()
	{
		// TODO J8
	}

	protected virtual void SetZPosition( float z_offset )
	{
		// TODO J8
	}

	protected virtual void OnPreConvex()
	{
		// TODO J8
	}

	protected virtual void OnExit()
	{
		// TODO J8
	}

	protected float DiffSurface()
	{
		return 0.0f;	// TODO J8
	}
}
