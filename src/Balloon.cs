/*
 * Runs a balloon with two shadows that flies across the screen, driven by a small state machine.
 * Start finds the PigManager, the balloon sprite and the shadow children, and shrinks the collider
 * to zero; the first Update then hides and deactivates the object. Appear picks a side and height
 * from the AreaLimit statics, plays the run animation forward and enters NORMAL. In NORMAL, Update
 * moves the balloon across in a vertical zigzag until it reaches the far x and calls Exit. Pause
 * and Exit play the animation backward and zero the collider; Pause then just stops (Restart
 * resumes), while Exit resets and deactivates.
 */
using UnityEngine;
using Library_SpriteStudio;

public class Balloon : Module
{
	private const int UPPER = 0;
	private const int LOWER = 1;

	public enum eSTATE
	{
		NONE = -1,
		NORMAL,
		PAUSE,
		EXIT,
	}

	public eSTATE _state = eSTATE.NONE;

	public bool running = false;

	private PigManager _pm;
	private Script_SpriteStudio_Root _sprite_balloon;
	/// <summary>
	/// Index UPPER (0) and LOWER (1) are filled in the order the matching children are found in
	/// Start.
	/// </summary>
	private Script_SpriteStudio_Root[] _sprite_shadow = new Script_SpriteStudio_Root[2];
	private Library_SpriteStudio.Control.ColorBlendOverwrite[] _cb_shadow = new Library_SpriteStudio.Control.ColorBlendOverwrite[2];
	private CircleCollider2D _collider;
	
	private Vector2 _target;
	private Vector2 _y_target;

	private float _default_collider_radius;
	private Vector3 _default_pos;
	private bool _initial = false;


	private void Start()
	{
		_pm = GameObject.Find( "Character" ).GetComponent<PigManager>();
		_sprite_balloon = Utils.GetChildSpriteStudioRoot( gameObject, "balloon" );
		
		// GetComponentInChildren returns this object's own Transform first, so the foreach walks
		// its direct children.
		Transform tr = gameObject.GetComponentInChildren<Transform>();
		int count = 0;
		foreach( Transform obj in tr )
		{
			if( obj.gameObject.name == "balloon_shadow" )
			{
				_sprite_shadow[count] =  Library_SpriteStudio.Utility.Parts.RootGetChild( obj.gameObject );
				_cb_shadow[count] = _sprite_shadow[count].DataGetColorBlendOverwrite();
				++count;
			}
		}
		_sprite_shadow[UPPER].transform.localPosition = new Vector3( _sprite_shadow[UPPER].transform.localPosition.x, _sprite_shadow[UPPER].transform.localPosition.y, 0.0f );
		_sprite_shadow[LOWER].transform.localPosition = new Vector3( _sprite_shadow[LOWER].transform.localPosition.x, _sprite_shadow[LOWER].transform.localPosition.y, 5000.0f );

		_collider = gameObject.GetComponent<CircleCollider2D>();
		
		_default_pos = transform.localPosition;
		
		_default_collider_radius = _collider.radius;
		// The collider stays at radius zero until Appear restores it, so the balloon cannot be hit
		// before it appears.
		_collider.radius = 0.0f;
	}
	
	private void HideSetForce( bool hide )
	{
		_sprite_balloon.HideSetForce( _sprite_balloon.IDGetParts( "parts" ), hide, true );
		_sprite_shadow[UPPER].HideSetForce( _sprite_shadow[UPPER].IDGetParts( "shadow" ), hide, true );
		_sprite_shadow[LOWER].HideSetForce( _sprite_shadow[LOWER].IDGetParts( "shadow" ), hide, true );
	}

	private void Init()
	{
		transform.localPosition = _default_pos;
		HideSetForce( true );
		gameObject.SetActive( false );
	}

	private void Update()
	{
		// On the first frame, Init resets the position, hides the parts and deactivates the
		// object, so Update stops until Appear reactivates it.
		if( !_initial )
		{
			Init();
			_initial = true;
		}

		if( running )
		{	       
			if( _state == eSTATE.NORMAL )
			{			
				// The balloon moves toward _target at 8 units/s, then is pulled toward _y_target's
				// height at 5 units/s, which makes the wave.
				Vector2 pos = Vector2.MoveTowards( transform.localPosition, _target, 8f*Time.deltaTime );
				Vector2 new_target = new Vector2( pos.x, _y_target.y );
				pos = Vector2.MoveTowards( pos, new_target, 5f*Time.deltaTime );

				transform.localPosition = new Vector3( pos.x, pos.y, transform.localPosition.z );
			
				// The exact comparison works because MoveTowards lands exactly on the target x
				// once it is within one step. When the balloon is within 1 unit of the wave
				// height, that height flips to 3 units on the other side of the path.
				if( transform.localPosition.x == _target.x ){ Exit(); }
				else if( 1.0f >= Mathf.Abs( _y_target.y-transform.localPosition.y ) ){ _y_target.y = _y_target.y>_target.y?_target.y-3.0f:_target.y+3.0f; }
			}
			else if( _state == eSTATE.PAUSE )
			{
				// A paused balloon stays active where it is, so Restart can resume from the same
				// spot.
				if( !_sprite_balloon.AnimationCheckPlay() )
				{
					running = false;
				}
			}
			else if( _state == eSTATE.EXIT )
			{
				if( !_sprite_balloon.AnimationCheckPlay() )
				{
					Init();
					_state = eSTATE.NONE;
					running = false;
					gameObject.SetActive( false );
				}
			}
		}
	}

	public void Appear()
	{
		gameObject.SetActive( true );

		// The start and end are 100 units past the edges so the balloon enters and leaves off
		// screen.
		float y = Random.Range( AreaLimit._screen_bottom+100.0f, AreaLimit._screen_top-100.0f );
		float x = 0.0f;
		// The integer Random.Range excludes its maximum, so each side is picked half the time.
		if( Random.Range(0,2) == 0 ){ x = AreaLimit._screen_left-100.0f; _target = new Vector2( AreaLimit._screen_right+100.0f, y ); }
		else{ x = AreaLimit._screen_right+100.0f; _target = new Vector2( AreaLimit._screen_left-100.0f, y ); }

		transform.localPosition = new Vector3( x, y, transform.localPosition.z );
		// The first wave target is 1 unit above the path; at distance exactly 1 the first frame
		// flips it to path - 3, and later flips swing it to path + 3.
		_y_target = new Vector2( 0.0f, _target.y+1.0f );
		
		HideSetForce( false );
		SetAppearAnimation( _sprite_balloon );
		SetAppearAnimation( _sprite_shadow[UPPER] );
		SetAppearAnimation( _sprite_shadow[LOWER] );

		// The shadow tint follows the PigManager's current tab.
		SetShadowColor( _pm._tab );

		_collider.radius = _default_collider_radius;
		_state = eSTATE.NORMAL;
		running = true;
	}

	public void Restart()
	{
		SetAppearAnimation( _sprite_balloon );
		SetAppearAnimation( _sprite_shadow[UPPER] );
		SetAppearAnimation( _sprite_shadow[LOWER] );
		
		SetShadowColor( _pm._tab );
		
		_collider.radius = _default_collider_radius;
		_state = eSTATE.NORMAL;
		running = true;
	}

	public void Pause()
	{
		SetExitAnimation( _sprite_balloon );
		SetExitAnimation( _sprite_shadow[UPPER] );
		SetExitAnimation( _sprite_shadow[LOWER] );

		_collider.radius = 0.0f;
		_state = eSTATE.PAUSE;
	}
	
	public void Exit()
	{
		SetExitAnimation( _sprite_balloon );
		SetExitAnimation( _sprite_shadow[UPPER] );
		SetExitAnimation( _sprite_shadow[LOWER] );

		_collider.radius = 0.0f;
		_state = eSTATE.EXIT;
	}

	public void BoxSound()
	{
		if( _pm.d.volume == Data.ON )
		{
			// Only the first AudioSource is played, and only when volume is ON.
			AudioSource[] s = GetComponents<AudioSource>();
			s[0].Play ();
		}
	}

	public void SetShadowColor( PigManager.eTAB tab )
	{
		Color upper_color = Utils.Color( 255.0f, 10.0f, 10.0f, 1.0f );

		// MAIN and MODE_3 reset both shadows to white with no operation; MODE_2, 4 and 5 multiply
		// the upper shadow by a red tint and the lower by that tab's table color; other tabs keep
		// the previous blend.
		if( tab == PigManager.eTAB.MAIN || tab == PigManager.eTAB.MODE_3 )
		{
			 Color color = Color.white;
			_cb_shadow[UPPER].SetOverall( KindColorOperation.NON, ref color );
			_cb_shadow[LOWER].SetOverall( KindColorOperation.NON, ref color );
		}
		else if( tab == PigManager.eTAB.MODE_2 )
		{

			Color lower_color = Table.COLOR_STATUS_SHADOW;
			_cb_shadow[UPPER].SetOverall( KindColorOperation.MUL, ref upper_color );
			_cb_shadow[LOWER].SetOverall( KindColorOperation.MUL, ref lower_color );
		}
		else if( tab == PigManager.eTAB.MODE_4 )
		{			
			Color lower_color = Table.COLOR_COLLECTION_SHADOW;
			_cb_shadow[UPPER].SetOverall( KindColorOperation.MUL, ref upper_color );
			_cb_shadow[LOWER].SetOverall( KindColorOperation.MUL, ref lower_color );
		}
		else if( tab == PigManager.eTAB.MODE_5 )
		{
			Color lower_color = Table.COLOR_SETTING_SHADOW;
			_cb_shadow[UPPER].SetOverall( KindColorOperation.MUL, ref upper_color );
			_cb_shadow[LOWER].SetOverall( KindColorOperation.MUL, ref lower_color );
		}
	}

	private void SetAppearAnimation( Script_SpriteStudio_Root sprite )
	{
		int anime_no =  Utils.AnimationNo( sprite, "run" ); 
		Utils.AnimationPlay( sprite, anime_no, 1, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, 0, "_start", 5 );
	}

	private void SetExitAnimation( Script_SpriteStudio_Root sprite )
	{
		int anime_no =  Utils.AnimationNo( sprite, "run" ); 
		// The only difference from SetAppearAnimation is rate -1, which runs "run" backward;
		// Update waits for it to finish through AnimationCheckPlay.
		Utils.AnimationPlay( sprite, anime_no, 1, 0, -1.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, 0, "_start", 5 );	
	}
}
