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

	public static readonly Color COLOR_STATUS_SHADOW = Utils.Color( 235.0f, 190.0f, 200.0f, 1.0f );		// pink
	public static readonly Color COLOR_COLLECTION_SHADOW = Utils.Color( 190.0f, 220.0f, 180.0f, 1.0f );	// green
	public static readonly Color COLOR_SETTING_SHADOW = Utils.Color( 200.0f, 200.0f, 200.0f, 1.0f );	// grey
	public static readonly Color COLOR_MEAL_TABLE = Utils.Color( 255.0f, 250.0f, 235.0f, 1.0f );		// cream
	public static readonly Color COLOR_MEAL_TABLE_SIDE = Utils.Color( 225.0f, 200.0f, 160.0f, 1.0f );	// brown
	public static readonly Color COLOR_MEAL_SHADOW = Utils.Color( 235.0f, 215.0f, 185.0f, 1.0f );		// beige

	public eBUTTON _type = eBUTTON.NONE;
	public eTABLE_STATE _table_state = eTABLE_STATE.NONE;
	public int COLLIDER_Y_OFFSET = 0;
	public Script_SpriteStudio_Root[] _sprite = null;
	public Vector2[] LOOKIN_POS = new Vector2[6];

	public override bool IsButton()
	{
		return true;
	}

	protected const float HEIGHT = 10.0f;		// a raised surface stands this far over its rest, a sunk one as far under

	protected TabManager _tm = null;
	protected int[] _frames = null;				// the legs of the animation playing (null: none), frames each
	private float[] _heights = null;			// the surface's height at each leg's end
	private eTABLE_STATE _end_state = eTABLE_STATE.NONE;
	private int _leg = 0;
	private int _count = 0;
	protected float _h = 0.0f;				// the surface's height over its rest
	private float _h0 = 0.0f;					// at the leg's start
	private float _rest_y = 0.0f;
	private Color _surface_color;
	private bool _initial = false;

	// The TabManager told when an animation ends.
	public void SetNotification( TabManager tm )
	{
		_tm = tm;
	}

	// Rises over n1 frames, dips half way over n2 and rises again over n3; raised from the start.
	public void Convex( Color bg, Color surface, Color side, Color shadow, int n1, int n2, int n3 )
	{
		_table_state = eTABLE_STATE.CONVEX;
		Paint( bg, surface, side, shadow );
		Play( eTABLE_STATE.CONVEX, new float[]{ HEIGHT, HEIGHT * 0.5f, HEIGHT }, new int[]{ n1, n2, n3 } );
		OnPreConvex();
	}

	// Waits n1 frames, then sinks over n2; sunk once it is down.
	public void Concave( Color bg, Color surface, Color side, Color shadow, int n1, int n2 )
	{
		Paint( bg, surface, side, shadow );
		Play( eTABLE_STATE.CONCAVE, new float[]{ _h, -HEIGHT }, new int[]{ n1, n2 } );
	}

	// The side's colour: a frame of its sprite.
	public void SetButtonAnimation( eSIDE_COLOR color )
	{
		Utils.AnimationPlay( _sprite[1], Utils.AnimationNo( _sprite[1], "side" ), 1, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, (int)color, "_start", (int)color );
	}

	// Goes back flat over frames; gone from the start, hidden at the end.
	public void Exit( int frames )
	{
		_table_state = eTABLE_STATE.NONE;
		Play( eTABLE_STATE.NONE, new float[]{ 0.0f }, new int[]{ frames } );
	}

	// The surface starts in the bg colour and takes its own after the first leg.
	private void Paint( Color bg, Color surface, Color side, Color shadow )
	{
		_surface_color = surface;
		Color[] c = { bg, side, shadow };
		for( int i = 0; i < _sprite.Length; i++ )
		{
			_sprite[i].HideSetForce( 0, false, true );
			_sprite[i].DataGetColorBlendOverwrite().SetOverall( Library_SpriteStudio.KindColorOperation.MUL, ref c[i] );
		}
	}

	private void Play( eTABLE_STATE end, float[] heights, int[] frames )
	{
		_end_state = end;
		_heights = heights;
		_frames = frames;
		_leg = 0;
		_count = 0;
		_h0 = _h;
	}

	private void Start()
	{
		_start();
	}

	// The surface, side and shadow sprites.
	protected void _start()
	{
		_sprite = new Script_SpriteStudio_Root[]{ Utils.GetChildSpriteStudioRoot( gameObject, "surface" ), Utils.GetChildSpriteStudioRoot( gameObject, "side" ), Utils.GetChildSpriteStudioRoot( gameObject, "shadow" ) };
		_rest_y = _sprite[0].transform.localPosition.y;
		_zorder = Utils.ViewObj().GetComponentInChildren<ZOrderManager>();
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		box.offset = new Vector2( box.offset.x, COLLIDER_Y_OFFSET );
	}

	// Flat, still, hidden and behind the field.
	protected virtual void Init()
	{
		_table_state = eTABLE_STATE.NONE;
		_end_state = eTABLE_STATE.NONE;
		_frames = null;
		_h = 0.0f;
		MoveSurface();
		this.transform.localPosition = new Vector3( this.transform.localPosition.x, this.transform.localPosition.y, 4000.0f );
		for( int i = 0; i < _sprite.Length; i++ ){ _sprite[i].HideSetForce( 0, true, true ); }
	}

	private void MoveSurface()
	{
		Vector3 p = _sprite[0].transform.localPosition;
		_sprite[0].transform.localPosition = new Vector3( p.x, _rest_y + _h, p.z );
	}

	// One frame of the animation; at its end the TabManager gets a notice.
	protected void FixedUpdate()
	{
		// The look is reset on the first fixed step, after Start has found it.
		if( !_initial )
		{
			Init();
			_initial = true;
		}
		if( _end_state != eTABLE_STATE.NONE )
		{
			SetZPosition( 0.0f );
		}
		if( _frames == null )
		{
			return;
		}
		_count++;
		int n = _frames[_leg];
		_h = ( _count >= n ) ? _heights[_leg] : _h0 + ( _heights[_leg] - _h0 ) * _count / n;
		MoveSurface();
		if( _count >= n )
		{
			if( _leg == 0 ){ _sprite[0].DataGetColorBlendOverwrite().SetOverall( Library_SpriteStudio.KindColorOperation.MUL, ref _surface_color ); }
			_leg++;
			_count = 0;
			_h0 = _h;
		}
		if( _end_state == eTABLE_STATE.NONE )
		{
			OnExit();
		}
		if( _leg == _frames.Length )
		{
			_frames = null;
			_table_state = _end_state;
			if( _end_state == eTABLE_STATE.NONE ){ Init(); }
			if( _tm != null ){ TabManager._gCOMPLETE_NOTIFY++; }
			OnEnd();
		}
	}

	// At the end of an animation.
	protected virtual void OnEnd()
	{
	}

	// A button stands at z no, in front of the field.
	protected virtual void SetZPosition( float z_offset )
	{
		this.transform.localPosition = new Vector3( this.transform.localPosition.x, this.transform.localPosition.y, this.no + z_offset );
	}

	// Before it rises: back to its depth.
	protected virtual void OnPreConvex()
	{
		SetZPosition( 0.0f );
	}

	// Each frame of the way back: a flat table casts no shadow.
	protected virtual void OnExit()
	{
		if( DiffSurface() < 2.0f )
		{
			_sprite[2].HideSetForce( 0, true, true );
		}
	}

	// How far the surface is from its rest.
	protected float DiffSurface()
	{
		return Mathf.Abs( _h );
	}
}
