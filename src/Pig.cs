using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pig of the field (the parent or a piglet): its state machine, moves, probes, parts and animations.
/// </summary>
public class Pig : GenericTarget
{
	// Cast to int and back (LittlePig.GetParentChaseParts).
	public enum ePARTS
	{
		BODY	= 0,
		HIP,
		SHOULDER,
		FOREFOOT_L,
		FOREFOOT_R,
		BACKFOOT_L,
		NOSE,
		FACE,
		FOOT_R,
		FOOT_L,
		TAIL_A,
		HEAD
	}

	public enum eHELP_KIT
	{
		HEART	= 0
	}

	// Bits 12 and up are group tags (LittlePig.Tag masks with 0xf000), low bits the state in its group.
	public enum eSUB_STATE
	{
		TAG_TRAKING		= (1 << 12),

		NONE			= 0,
		AVOID			= 1,
		EXCITING		= 2,
		TRACKING_FORCE	= TAG_TRAKING | (1 << 0),
		TRACKING_PARENT	= TAG_TRAKING | (1 << 1)
	}

	public enum eSLEEP
	{
		NONE	= 0,
		SLEEPING
	}

	// Bit flags of the parent's foot plates touched.
	public enum eCOLLISION
	{
		NONE		= 0,
		FOREFOOT_L	= (1 << 0),
		FOREFOOT_R	= (1 << 1),
		BACKFOOT_L	= (1 << 2),
		BACKFOOT_R	= (1 << 3)
	}

	public int RUN_FR = -1;
	public int STUP_FR = -1;

	public Utils.sMigration _enable_migration = new Utils.sMigration( eDIR.IGNORE, eSIDE.IGNORE );
	public Utils.sMigration _adjust_turn_migration = new Utils.sMigration( eDIR.IGNORE, eSIDE.IGNORE );
	public ForceTarget _force_target = new ForceTarget();

	public bool _backward = false;
	public bool _core_collision = false;
	public bool _is_first_sitting = true;
	public bool _adjust_feed_pose = false;
	public bool _turn_animation = false;
	public bool _from_front = false;
	public bool _from_back = false;

	public eSUB_STATE _sub_state = eSUB_STATE.NONE;
	public eSIDE _chk_collision_side = eSIDE.IGNORE;
	public Vector2 _target = Vector2.zero;
	public float _tracking_walk_speed = 1.0f;
	public float _angle = 0.0f;
	public float _walk_speed = 0.0f;

	public Pig _geton_obj = null;
	public Pig _playful_obj = null;
	public eSTAY _stay_state = eSTAY.NONE;
	public eSTATE _reserved_state = eSTATE.NONE;
	public eSTATE _prev_state = eSTATE.NONE;
	public eDIR _prev_direction = eDIR.HORIZONTAL;
	public eSIDE _prev_side = eSIDE.LEFT;
	public PigAnimation.eFACE_DIR _face_dir = PigAnimation.eFACE_DIR.FRONT;
	public PigAnimation.eFACE_DIR _to_face_dir = PigAnimation.eFACE_DIR.MAX;

	public int _debug_log_no = -1;
	public int _chase_pig = 11;		// 10 the parent, 11 none, else a sibling's index
	public int _play_count = 0;
	public int _sleep_countdown = 0;
	public int _boobs_time = 0;
	public int _go_boobs_count = 0;
	public int _collider_count = 0;
	public int _end_frame = 0;
	public int _start_frame = 0;
	public int _oink_counter = 0;
	public int _pushed_count = 0;

	public GameObject _AREA_LIMIT_L_TOP = null;
	public GameObject _AREA_LIMIT_R_BOTTOM = null;
	public bool[] _collider_list = new bool[10];	// touching piglet, by pig number

	public Script_SpriteStudio_Root _sprite = null;
	public Script_SpriteStudio_Root _upper_sprite = null;
	public Script_SpriteStudio_Root _upper_shadow = null;
	public Library_SpriteStudio.Control.ColorBlendOverwrite _cb_upper_body = null;
	public Library_SpriteStudio.Control.ColorBlendOverwrite _cb_body = null;
	public Library_SpriteStudio.Control.ColorBlendOverwrite _cb_upper_shadow = null;
	public GameObject _collider = null;
	public GameObject _lower = null;
	public AudioSource _audio_oink = null;
	public object _collider_obstacle = null;
	public eCOLLISION _collision_pos = eCOLLISION.NONE;
	public Vector3 _default_scale;
	public Vector3 _default_pos;
	public List<PigAnimation.eFACE_DIR> _stay_face = new List<PigAnimation.eFACE_DIR>{ PigAnimation.eFACE_DIR.FRONT };
	public List<PigAnimation.eFACE_DIR> _walk_face = new List<PigAnimation.eFACE_DIR>{ PigAnimation.eFACE_DIR.FRONT };
	public List<PigAnimation.eFACE_DIR> _run_face = new List<PigAnimation.eFACE_DIR>{ PigAnimation.eFACE_DIR.FRONT };
	public List<PigAnimation.eFACE_DIR> _sitting_face = new List<PigAnimation.eFACE_DIR>{ PigAnimation.eFACE_DIR.FRONT };

	// The levels of the standing and sitting faces by face row (UP, FRONT, DOWN), for the parent and a piglet (DATA_ID); -1 none.
	private static readonly int[,] _gST_FACE_TO_LV = { { DataStatus.PIG_STANDUP_UP, DataStatus.PIG_STANDUP_FR, DataStatus.PIG_STANDUP_DW }, { DataStatus.LPIG_STANDUP_UP, DataStatus.LPIG_STANDUP_FR, DataStatus.LPIG_STANDUP_DW } };
	private static readonly int[,] _gSIT_FACE_TO_LV = { { DataStatus.PIG_SITTING_UP, DataStatus.PIG_SITTING_FR, -1 }, { DataStatus.LPIG_SITTING_UP, DataStatus.LPIG_SITTING_FR, -1 } };

	// The parts' offsets from the body of a piglet-sized pig: along its heading, and up (by ePARTS).
	private static readonly Vector2[] _gPARTS = {
		new Vector2( 0, 0 ), new Vector2( -12, 0 ), new Vector2( 9, 3 ), new Vector2( 10, -9 ), new Vector2( 12, -11 ), new Vector2( -10, -9 ),
		new Vector2( 22, 2 ), new Vector2( 17, 6 ), new Vector2( 8, -12 ), new Vector2( -8, -12 ), new Vector2( -20, 4 ), new Vector2( 15, 8 )
	};

	#region "set-up and step"
	private void Awake()
	{
		Init();
	}

	// Its sprites, collider, cry, feelings and the field's parts it looks up.
	protected virtual void Init()
	{
		Transform view = transform.parent;
		_sprite = Utils.GetChildSpriteStudioRoot( gameObject, "lower/pig" );
		_shadow = Utils.GetChildSpriteStudioRoot( gameObject, "lower/pig_shadow" );
		_upper_sprite = Utils.GetChildSpriteStudioRoot( gameObject, "upper/pig" );
		_upper_shadow = Utils.GetChildSpriteStudioRoot( gameObject, "upper/pig_shadow" );
		_cb_body = _sprite.DataGetColorBlendOverwrite();
		_cb_shadow = _shadow.DataGetColorBlendOverwrite();
		_cb_upper_body = _upper_sprite.DataGetColorBlendOverwrite();
		_cb_upper_shadow = _upper_shadow.DataGetColorBlendOverwrite();
		_lower = transform.FindChild( "lower" ).gameObject;
		_collider = transform.FindChild( "collider" ).gameObject;
		_audio_oink = GetComponent<AudioSource>();
		_feelings = GetComponent<Feelings>();
		_feelings.Init( transform.FindChild( "upper/pig/face" ).gameObject );
		_play_area = view.GetComponentInChildren<PlayArea>();
		_zorder = view.GetComponentInChildren<ZOrderManager>();
		_AREA_LIMIT_L_TOP = view.FindChild( "AREA_LIMIT_L_TOP" ).gameObject;
		_AREA_LIMIT_R_BOTTOM = view.FindChild( "AREA_LIMIT_R_BOTTOM" ).gameObject;
		_default_pos = transform.localPosition;
		_default_scale = transform.localScale;
	}

	// The faces the tree opens (the save is read by now).
	protected virtual void Start()
	{
		CreateStayFacePattern();
		CreateWalkFacePattern();
		CreateRunFacePattern();
		CreateSittingFacePattern();
	}

	// The state's step each fixed frame while running: its collider, then the end of its animation or of its walk.
	protected virtual void FixedUpdate()
	{
		if( !running ) return;
		switch( _state )
		{
			case eSTATE.STAY:	SetStayCollider();	OnStay();	break;
			case eSTATE.SLEEP:	SetSleepCollider();	OnStay();	break;
			case eSTATE.TURN:	SetTurnCollider();	OnTurn();	break;
			case eSTATE.WALK:
			case eSTATE.DASH:	SetWalkCollider();	OnMove();	break;
			case eSTATE.RUN:	SetRunCollider();	OnMove();	break;
		}
	}

	// A pass of the stay (or sleep) animation is over: _play_count goes down (a new face at times), then the next behaviour.
	private void OnStay()
	{
		if( _sprite.AnimationCheckPlay() ) return;
		if( --_play_count > 0 )
		{
			if( _state == eSTATE.SLEEP )
			{
				SetSleepAnimation();
				return;
			}
			_stay_state = eSTAY.NORMAL;
			StartStay( ( Random.Range( 0, 3 ) == 0 ) ? _stay_face[ Random.Range( 0, _stay_face.Count ) ] : _face_dir );
			return;
		}
		if( _state == eSTATE.SLEEP ) FinishedSleep();
		SetNextBehavior();
	}

	// The turn is over: on in the new direction as it moved before (toward the force target, else straight on).
	private void OnTurn()
	{
		if( _sprite.AnimationCheckPlay() ) return;
		_end_frame = 0;
		_state = _prev_state;
		if( _force_target.pos != Vector2.zero ) ContinueGotoScreen();
		else WalkStraight();
	}

	// At _target: on toward the force target, or there (its chase is over) the next behaviour.
	private void OnMove()
	{
		if( (Vector2)transform.localPosition != _target ) return;
		if( _force_target.pos != Vector2.zero && _force_target.Distance( transform.localPosition ) > 10.0f )
		{
			ContinueGotoScreen();
			return;
		}
		_force_target.Ignore();
		_sub_state = eSUB_STATE.NONE;
		_chase_pig = 11;
		SetNextBehavior();
	}

	// A walk of 50 to 150 along its heading with a face the tree opens, or a stay when the way is blocked.
	private void WalkStraight()
	{
		_angle = Utils.GetStandardAngle( _direction, _side );
		_target = Utils.GetPosFromDistanceAndAngle( transform.localPosition, Random.Range( 50, 150 ), _angle );
		float dis = Vector2.Distance( transform.position, Utils.InverseToWorldPosition( _target ) );
		_face_dir = _walk_face[ Random.Range( 0, _walk_face.Count ) ];
		if( ChkCollision( dis, dis, new Utils.sMigration( _direction, _side ), Color.white ) ) StartStay( _face_dir );
		else StartMoving();
	}

	// The engine's trigger messages go to the pig's handlers.
	private void OnTriggerEnter2D( Collider2D other )
	{
		OnPigTriggerEnter2D( other );
	}

	private void OnTriggerStay2D( Collider2D other )
	{
		OnPigTriggerStay2D( other );
	}

	private void OnTriggerExit2D( Collider2D other )
	{
		OnPigTriggerExit2D( other );
	}
	#endregion

	#region "log"
	protected void Log2( string str )
	{
		Log( name + " " + str );
	}

	protected void _log_2( string str )
	{
		if( no == _debug_log_no ) Log2( str );
	}
	#endregion

	#region "state"
	// Afresh and standing: facing a random way when it can walk (else across, left), nothing to go to.
	public void InitState( bool walk, bool quickly )
	{
		Utils.sMigration m = walk ? Utils.GetMigration( Random.Range( 0, 12 )*30.0f ) : new Utils.sMigration( eDIR.HORIZONTAL, eSIDE.LEFT );
		_direction = m.dir;
		_side = m.side;
		_state = eSTATE.STAY;
		_stay_state = eSTAY.NONE;
		_sub_state = eSUB_STATE.NONE;
		_reserved_state = eSTATE.NONE;
		_force_target.Ignore();
		_chase_pig = 11;
		_face_dir = PigAnimation.eFACE_DIR.FRONT;
		_target = transform.localPosition;
		_play_count = quickly ? 1 : Random.Range( 2, 6 );
	}

	// In the field, running.
	public void Running()
	{
		gameObject.SetActive( true );
		running = true;
	}

	// From lying (HIBER) it stands up, once the tree opens standing; facing a new way when it can walk.
	public void HiberToStandup()
	{
		if( _state != eSTATE.HIBER || !d.IsMaster( DATA_ID, STUP_FR, 0 ) ) return;
		running = true;
		InitState( d.IsMaster( DATA_ID, WALK_FR, 0 ), false );
		Utils.TurnTo( _side, transform );
		StartStay( _face_dir );
	}

	// A reserved state, else on toward the force target (back onto the screen first), else by chance as the tree allows: sleep, a walk or run, a stay.
	protected virtual void SetNextBehavior()
	{
		_stay_state = eSTAY.NONE;
		if( _reserved_state != eSTATE.NONE )
		{
			eSTATE state = _reserved_state;
			_reserved_state = eSTATE.NONE;
			DoBehavior( state );
			return;
		}
		bool walk = d.IsMaster( DATA_ID, WALK_FR, 0 );
		if( walk && _force_target.pos == Vector2.zero && !IsFitScreen() ) _force_target.Set( GetFitScreenTarget(), Utils.ePURPOSE.PLAY_AREA );
		if( walk && _force_target.pos != Vector2.zero )
		{
			ContinueGotoScreen();
			return;
		}
		_sub_state = eSUB_STATE.NONE;
		if( _sleep_countdown > 0 ) _sleep_countdown--;
		int r = Random.Range( 0, 10 );
		if( r == 0 && _sleep_countdown == 0 && d.IsMaster( DATA_ID, 12, 0 ) ) DoBehavior( eSTATE.SLEEP );	// 12: the sleep level of both
		else if( walk && r < 7 ) DoBehavior( ( r < 3 && d.IsMaster( DATA_ID, RUN_FR, 0 ) ) ? eSTATE.RUN : eSTATE.WALK );
		else DoBehavior( eSTATE.STAY );
	}

	// Starts state; a walk, run or dash goes toward the force target, else straight on or, half the time, turning first.
	protected void DoBehavior( eSTATE state )
	{
		if( state == eSTATE.STAY ) StartStay( _face_dir );
		else if( state == eSTATE.SLEEP ) StartSleep();
		else
		{
			_state = state;
			if( _force_target.pos != Vector2.zero ) ContinueGotoScreen();
			else if( Random.Range( 0, 2 ) == 0 ) WalkStraight();
			else StartTurn( Utils.GetNextSideMigration( new Utils.sMigration( _direction, _side ), (eSIDE)Random.Range( 0, 2 ) ) );
		}
	}

	// Stands with face; a new stay lasts _play_count passes of its animation.
	public void StartStay( PigAnimation.eFACE_DIR face )
	{
		if( _state != eSTATE.STAY )
		{
			_state = eSTATE.STAY;
			_stay_state = eSTAY.NONE;
			_play_count = Random.Range( 2, 6 );
		}
		_face_dir = face;
		_target = transform.localPosition;
		PlayAnimationAll( "stay_" + _direction + "_" + face, 1, 1.0f );
	}

	// Turns to migration (its animation from the old heading to the new one), then moves on as it moved (a walk from a stop).
	public void StartTurn( Utils.sMigration migration )
	{
		if( _state != eSTATE.TURN ) _prev_state = ( _state == eSTATE.RUN || _state == eSTATE.DASH ) ? _state : eSTATE.WALK;
		_prev_direction = _direction;
		_prev_side = _side;
		_direction = migration.dir;
		_side = migration.side;
		_state = eSTATE.TURN;
		_stay_state = eSTAY.NONE;
		_start_frame = 0;
		PlayAnimationAll( "turn_" + _prev_direction + "_" + _prev_side + "_" + _direction + "_" + _side, 1, 1.0f );
		_end_frame = _sprite.AnimationLength( _sprite.AnimationNo ) - 1;
		Utils.TurnTo( _side, transform );
	}

	// On toward _target: from a stop a walk (or run, dash) with a face the tree opens; a move under way goes on.
	public void StartMoving()
	{
		_stay_state = eSTAY.NONE;
		if( _state == eSTATE.DASH )
		{
			if( !_sprite.AnimationCheckPlay() ) StartDash();
			return;
		}
		if( ( _state == eSTATE.WALK || _state == eSTATE.RUN ) && _sprite.AnimationCheckPlay() ) return;
		if( _state != eSTATE.RUN ) _state = eSTATE.WALK;
		List<PigAnimation.eFACE_DIR> faces = ( _state == eSTATE.RUN ) ? _run_face : _walk_face;
		if( !faces.Contains( _face_dir ) ) _face_dir = faces[ Random.Range( 0, faces.Count ) ];
		_walk_speed = ( _state == eSTATE.RUN ) ? SetRunSpeed() : SetWalkSpeed();
		PlayAnimationAll( ( ( _state == eSTATE.RUN ) ? "run_" : "walk_" ) + _direction + "_" + _face_dir, 0, 1.0f );
	}

	public void StartDash()
	{
		_state = eSTATE.DASH;
		_walk_speed = 25.0f;
		SetDashAnimation( _direction, _face_dir );
	}

	// Sleeps 10 to 39 passes of its sleep animation.
	public void StartSleep()
	{
		_state = eSTATE.SLEEP;
		_stay_state = eSTAY.NONE;
		_play_count = Random.Range( 10, 40 );
		_target = transform.localPosition;
		SetSleepAnimation();
	}

	public override void SetSleepAnimation()
	{
		PlayAnimationAll( "sleep_" + _direction, 1, 0.5f );
	}

	// The next sleep after 10 to 19 behaviours.
	protected virtual void FinishedSleep()
	{
		_sleep_countdown = Random.Range( 10, 20 );
	}

	// At the teat (piglets): turned to feed there with the nose on it, the feed starts.
	public void StartFeed()
	{
		LittlePig lp = (LittlePig)this;
		Boobs boobs = _pm._parent_pig._boobs;
		Boobs.sFeedMotion motion = boobs.GetFeedMotion( _direction, _side, lp._feed_pos );
		_direction = motion.dir;
		_side = motion.side;
		Utils.TurnTo( _side, transform );
		transform.localPosition += (Vector3)( boobs.GetBoobsCorrectPosition( lp._feed_pos ) - (Vector2)PartsPos( ePARTS.NOSE ) );
		_state = eSTATE.FEED;
		lp._feed_state = LittlePig.eFEED_STATE.START_FEED;
		lp._feed_go_boobs_state = LittlePig.eFEED_GO_BOOBS_STATE.NONE;
		lp._feed_type = Boobs.eFEED_TYPE.NORMAL;
		_stay_state = eSTAY.NONE;
		_turn_animation = false;
		_force_target.Ignore();
		_target = transform.localPosition;
		InitGetonObj();
		InitPlayfulObj();
		PlayAnimationAll( "feed_start_" + _direction, 1, 1.0f );
	}

	// Straight to the force target when heading for it, else a turn toward it.
	protected virtual void ContinueGotoScreen()
	{
		Utils.sMigration m = _force_target.GetMigration( transform.localPosition );
		if( m.dir != _direction || m.side != _side )
		{
			StartTurn( Utils.GetNextToTarget( _direction, _side, m ) );
			return;
		}
		_angle = Utils.GetAngle( transform.localPosition, _force_target.pos );
		_target = _force_target.pos;
		StartMoving();
	}

	protected virtual float SetWalkSpeed()
	{
		return Random.Range( 3, 6 );
	}

	protected virtual float SetRunSpeed()
	{
		return 10.0f;
	}

	// The body (70 to each side, 40 up) within the screen's limits.
	public virtual bool IsFitScreen()
	{
		Vector3 p = transform.localPosition;
		Vector3 lt = _AREA_LIMIT_L_TOP.transform.localPosition;
		Vector3 rb = _AREA_LIMIT_R_BOTTOM.transform.localPosition;
		return lt.x + 70 < p.x && p.x < rb.x - 70 && p.y < lt.y - 40 && rb.y < p.y;
	}

	protected virtual Vector2 GetFitScreenTarget()
	{
		return AreaLimit._screen_center;
	}

	// Only a piglet sits.
	protected virtual bool IsPossibleToSitting( PigAnimation.eFACE_DIR now )
	{
		return false;
	}

	// Feeling 1 (the heart) or 2 (a wish) over its head for time frames.
	protected void SetFeeling( int feeling, int time )
	{
		_feelings.Feeling( feeling, _direction, time, 1.0f );
	}
	#endregion

	#region "tree"
	protected bool IsMasterRolling()
	{
		return d.IsMaster( DATA_ID, DataStatus.LPIG_PLAYFUL, DataStatus.LPIG_DATA_ROLLING );
	}

	protected bool IsMasterGeton()
	{
		return d.IsMaster( DATA_ID, DataStatus.LPIG_PLAYFUL, DataStatus.LPIG_DATA_GETON );
	}

	protected bool IsMasterGrab()
	{
		return d.IsMaster( DATA_ID, DataStatus.LPIG_PLAYFUL, DataStatus.LPIG_DATA_GRAB );
	}

	// FRONT, and each face whose node (centre 0, L 1, R 2) is mastered at the level lv gives for its row (UP 0, FRONT 1, DOWN 2; -1 none).
	private List<PigAnimation.eFACE_DIR> CreateFacePattern( System.Func<int, int> lv )
	{
		List<PigAnimation.eFACE_DIR> faces = new List<PigAnimation.eFACE_DIR>();
		for( PigAnimation.eFACE_DIR f = PigAnimation.eFACE_DIR.UP_L; f < PigAnimation.eFACE_DIR.MAX; f++ )
		{
			int l = lv( ( (int)f - 1 )/3 );
			int node = d.FaceToID( f );
			if( f == PigAnimation.eFACE_DIR.FRONT || ( l >= 0 && node < d.character[DATA_ID].node[l].data.Length && d.IsMaster( DATA_ID, l, node ) ) ) faces.Add( f );
		}
		return faces;
	}

	public void CreateStayFacePattern()
	{
		_stay_face = CreateFacePattern( row => _gST_FACE_TO_LV[ DATA_ID, row ] );
	}

	public void CreateWalkFacePattern()
	{
		_walk_face = CreateFacePattern( row => d.WkFaceToLv( DATA_ID, (PigAnimation.eFACE_DIR)( row*3 + 2 ) ) );
	}

	public void CreateRunFacePattern()
	{
		_run_face = CreateFacePattern( row => ( row < 2 ) ? d.RnFaceToLv( DATA_ID, (PigAnimation.eFACE_DIR)( row*3 + 2 ) ) : -1 );
	}

	public void CreateSittingFacePattern()
	{
		_sitting_face = CreateFacePattern( row => _gSIT_FACE_TO_LV[ DATA_ID, row ] );
	}
	#endregion

	#region "path and probes"
	// Only a piglet searches for an open way.
	protected virtual bool ChkEnableMigration( eDIR dir, eSIDE side, float parent_ray_distance )
	{
		return false;
	}

	// Whether the way along migration is blocked: ray_dis (world) ahead is off the screen, or the parent is within parent_ray_dis.
	protected bool ChkCollision( float ray_dis, float parent_ray_dis, Utils.sMigration migration, Color ray_color )
	{
		float angle = Utils.GetStandardAngle( migration.dir, migration.side );
		Vector2 end = Utils.InverseToLocalPosition( Utils.GetPosFromDistanceAndAngle( transform.position, ray_dis, angle ) );
		Vector3 lt = _AREA_LIMIT_L_TOP.transform.localPosition;
		Vector3 rb = _AREA_LIMIT_R_BOTTOM.transform.localPosition;
		return end.x < lt.x || rb.x < end.x || lt.y < end.y || end.y < rb.y || ChkCollisionParent( transform.position, parent_ray_dis, angle, ray_color );
	}

	// Whether the ray from start_pos (world), dis long at angle, meets the parent's core (tried every 0.05).
	protected bool ChkCollisionParent( Vector3 start_pos, float dis, float angle, Color ray_color )
	{
		ParentPig parent = _pm._parent_pig;
		if( parent == this ) return false;
		for( float t = 0.05f; t < dis + 0.05f; t += 0.05f )
		{
			if( parent._core_collider.OverlapPoint( Utils.GetPosFromDistanceAndAngle( start_pos, Mathf.Min( t, dis ), angle ) ) ) return true;
		}
		return false;
	}

	// A probe from pos (world) long enough to reach past the parent: to her centre and half her length more.
	protected float GetParentRayDis( Vector3 pos )
	{
		return Vector2.Distance( pos, _pm._parent_pig.transform.position ) + 0.7f;
	}

	// Whether target (local) lies between min and max degrees off the heading.
	protected bool ChkTargetDeltaAngle( Vector2 target, int max, int min )
	{
		float delta = Mathf.DeltaAngle( Utils.GetStandardAngle( _direction, _side ), Utils.GetAngle( transform.localPosition, target ) );
		return min <= delta && delta <= max;
	}

	// dis (local units), but not past the force target.
	protected float TargetDistance( float dis )
	{
		return ( _force_target.pos == Vector2.zero ) ? dis : Mathf.Min( dis, _force_target.Distance( transform.localPosition ) );
	}

	// The same in world units.
	protected float TargetWorldDistance( float dis )
	{
		return ( _force_target.pos == Vector2.zero ) ? dis : Mathf.Min( dis, Vector2.Distance( transform.position, Utils.InverseToWorldPosition( _force_target.pos ) ) );
	}

	// The pig moves so that parts goes toward the force target by speed.
	protected void MoveTowardsForParts( ePARTS parts, float speed )
	{
		Vector2 from = PartsPos( parts );
		transform.localPosition += (Vector3)( Vector2.MoveTowards( from, _force_target.pos, speed*_tracking_walk_speed ) - from );
	}

	// The step (x, y) turned onto the nearest walking direction, its length kept.
	protected Vector2 SetAngleCorrect( float x, float y )
	{
		Vector2 step = new Vector2( x, y );
		Utils.sMigration m = Utils.GetMigration( Utils.GetAngle( Vector2.zero, step ) );
		return Utils.GetPosFromDistanceAndAngle( Vector2.zero, step.magnitude, Utils.GetStandardAngle( m.dir, m.side ) );
	}

	// Into the parent's body: the piglet turns or walks straight away from her.
	protected void DoAvoidParent()
	{
		((LittlePig)this)._avoid_parent = true;
		_sub_state = eSUB_STATE.AVOID;
		_angle = Utils.GetAngle( _pm._parent_pig.transform.localPosition, transform.localPosition );
		Utils.sMigration m = Utils.GetMigration( _angle );
		if( m.dir != _direction || m.side != _side ){ StartTurn( Utils.GetNextToTarget( _direction, _side, m ) ); return; }
		_target = Utils.GetPosFromDistanceAndAngle( transform.localPosition, TargetDistance( 0.5f ), _angle );
		StartMoving();
	}
	#endregion

	#region "parts"
	// Each part at its offset turned to the heading (direction and side; seen slanting, half as deep), scaled with the pig.
	public Vector3 PartsPos( ePARTS parts )
	{
		float rad = Utils.GetStandardAngle( _direction, _side )*Mathf.Deg2Rad;
		Vector2 o = _gPARTS[(int)parts]*Mathf.Abs( transform.localScale.y );
		Vector3 p = transform.localPosition;
		return new Vector3( p.x + Mathf.Cos( rad )*o.x, p.y + Mathf.Sin( rad )*o.x*0.5f + o.y, p.z );
	}

	public Vector3 PartsWorldPos( ePARTS parts )
	{
		return Utils.InverseToWorldPosition( PartsPos( parts ) );
	}

	public virtual float FrontZ()
	{
		return transform.position.z - 1.0f;
	}

	public virtual float BackZ()
	{
		return transform.position.z + 1.0f;
	}
	#endregion

	#region "piglets together"
	// Ends a get-on: both pigs let go, a climber gets off.
	protected void InitGetonObj()
	{
		Pig other = _geton_obj;
		_geton_obj = null;
		if( other == null || other._geton_obj != this ) return;
		other._geton_obj = null;
		if( Tag( eSTAY.TAG_GETON, other._stay_state ) ){ other._stay_state = eSTAY.GET_OFF; other.SetGetOffAnimation(); }
	}

	protected void InitPlayfulObj()
	{
		if( _playful_obj != null && _playful_obj._playful_obj == this ) _playful_obj._playful_obj = null;
		_playful_obj = null;
	}

	// The pig climbed on stays under the climber.
	protected void DoPassiveGetOn( LittlePig other )
	{
		StartStay( _face_dir );
	}

	// Climbed on by other (when it does get on).
	protected void PassiveGetOn( LittlePig other )
	{
		if( other._geton_obj != this ) return;
		InitPlayfulObj();
		_geton_obj = other;
		StartStay( _face_dir );
	}

	// Climbs on a sibling (tree: get on); the stay goes on to the get-off.
	protected void StartGetOn( LittlePig other )
	{
		if( IsMasterGeton() ) GetOn( other );
	}

	// Climbs on a feeding sibling to creep over it to the teat.
	protected void StartGetOnOtherFeed( LittlePig other )
	{
		InitGetonObj();
		GetOn( other );
		((LittlePig)this)._feed_go_boobs_state = LittlePig.eFEED_GO_BOOBS_STATE.GETON;
	}

	private void GetOn( LittlePig other )
	{
		InitPlayfulObj();
		StartStay( _face_dir );
		_geton_obj = other;
		_stay_state = eSTAY.GET_ON;
		PlayAnimationAll( "geton_" + _direction, 1, 1.0f );
	}

	// On the parent's back (tree: grab), the two hold on to each other; false when it cannot.
	protected bool StartPlayfulGrab( LittlePig other )
	{
		if( !((LittlePig)this)._climb || !IsMasterGrab() ) return false;
		InitGetonObj();
		StartStay( _face_dir );
		_playful_obj = other;
		other._playful_obj = this;
		_stay_state = eSTAY.GRAB;
		PlayAnimationAll( "grab_" + _direction, 1, 1.0f );
		return true;
	}

	// Turns to the sibling and plays with it.
	protected void StartPlayfulEachOther( LittlePig other )
	{
		InitGetonObj();
		Utils.sMigration m = Utils.GetMigration( Utils.GetAngle( transform.localPosition, other.transform.localPosition ) );
		_direction = m.dir;
		_side = m.side;
		Utils.TurnTo( _side, transform );
		StartStay( _face_dir );
		_playful_obj = other;
		other._playful_obj = this;
		_stay_state = eSTAY.PLAYFUL_TURN;
		PlayAnimationAll( "playful_" + _direction, 1, 1.0f );
	}

	// A push along the pig's heading (within 30 degrees) rolls it forward.
	protected bool IsRollingForward( float angle )
	{
		return Mathf.Abs( Mathf.DeltaAngle( Utils.GetStandardAngle( _direction, _side ), angle ) ) <= 30;
	}

	protected void StartRollingForward()
	{
		StartRolling( eSIDE.IGNORE, Utils.GetStandardAngle( _direction, _side ) );
		((EventLittlePig)this)._rolling_state = LittlePig.eROLLING_STATE.ROLLING_LONGER_START;
		PlayAnimationAll( "rolling_longer_start_" + _direction, 1, 1.0f );
	}

	// Rolls over to side along angle (the pig's step rolls it on); a feeding piglet leaves its teat.
	protected void StartRolling( eSIDE side, float angle )
	{
		InitGetonObj();
		InitPlayfulObj();
		_prev_state = _state;
		_state = eSTATE.ROLLING;
		_stay_state = eSTAY.NONE;
		_angle = angle;
		_turn_animation = false;
		((LittlePig)this)._feed_state = LittlePig.eFEED_STATE.NONE;
		_force_target.Ignore();
		SetPartsVisibleAll();
		((EventLittlePig)this)._rolling_state = LittlePig.eROLLING_STATE.ROLLING;
		PlayAnimationAll( "rolling_" + side + "_" + _direction, 1, 1.0f );
	}

	// The side a push along angle shoves the pig to (LEFT counter-clockwise of its heading); IGNORE from ahead or behind.
	protected eSIDE GetPushedTo( float angle )
	{
		float delta = Mathf.DeltaAngle( Utils.GetStandardAngle( _direction, _side ), angle );
		if( 30 < delta && delta < 150 ) return eSIDE.LEFT;
		if( -150 < delta && delta < -30 ) return eSIDE.RIGHT;
		return eSIDE.IGNORE;
	}
	#endregion

	#region "animation"
	public int GetFrameNow( Script_SpriteStudio_Root sprite )
	{
		return sprite.FrameNow;
	}

	// Plays animation name once or times over from frame at fps (blank placeholder art).
	protected void PlayAnimation( Script_SpriteStudio_Root sprite, string name, int times, int frame, float fps )
	{
		Utils.AnimationPlay( sprite, Utils.AnimationNo( sprite, name ), times, frame, fps, Script_SpriteStudio_Root.PlayStyle.NORMAL, null, 0, null, 0 );
	}

	// The same on the body, the upper body and their shadows.
	protected void PlayAnimationAll( string name, int times, float fps )
	{
		foreach( Script_SpriteStudio_Root sprite in new Script_SpriteStudio_Root[]{ _sprite, _upper_sprite, _shadow, _upper_shadow } ) PlayAnimation( sprite, name, times, 0, fps );
	}

	protected void SetDashAnimation( eDIR dir, PigAnimation.eFACE_DIR face )
	{
		PlayAnimationAll( "dash_" + dir + "_" + face, 1, 1.0f );
	}

	protected void SetGetOffAnimation()
	{
		PlayAnimationAll( "getoff_" + _direction, 1, 1.0f );
	}

	protected void SetRollingSlide1Animation( eSIDE side )
	{
		PlayAnimationAll( "rolling_slide1_" + side + "_" + _direction, 1, 1.0f );
	}

	protected void SetRollingSlide2Animation( eSIDE side )
	{
		PlayAnimationAll( "rolling_slide2_" + side + "_" + _direction, 1, 1.0f );
	}

	protected void SetFeedChgAnimation( float fps, Boobs.eFEED_TYPE type )
	{
		PlayAnimationAll( "feed_chg_" + type + "_" + _direction, 1, fps );
	}

	protected void ChgFeedAnimation()
	{
		PlayAnimationAll( "feed_" + ((LittlePig)this)._feed_type + "_" + _direction, 1, 1.0f );
	}

	// A piglet plays these on each of its sprites.
	protected virtual void SetSittingStartAnimation()
	{
	}

	protected virtual void SetSittingAnimation()
	{
	}

	protected virtual void SetSittingChgAnimation( PigAnimation.eFACE_DIR from, PigAnimation.eFACE_DIR to )
	{
	}

	protected virtual void SetSittingEndAnimation()
	{
	}

	protected virtual void SetScratchAnimation( eSIDE legs )
	{
	}

	protected void SetSittingStart( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps )
	{
		PlayAnimation( sprite, "sitting_start_" + dir + "_" + face, 1, 0, fps );
	}

	protected void SetSitting( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps, int frame )
	{
		PlayAnimation( sprite, "sitting_" + dir + "_" + face, 1, frame, fps );
	}

	protected void SetSittingChg( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR from, PigAnimation.eFACE_DIR to, float fps )
	{
		PlayAnimation( sprite, "sitting_chg_" + dir + "_" + from + "_" + to, 1, 0, fps );
	}

	protected void SetSittingEnd( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps )
	{
		PlayAnimation( sprite, "sitting_end_" + dir + "_" + face, 1, 0, fps );
	}

	protected void SetScratch( Script_SpriteStudio_Root sprite, eDIR dir, eSIDE legs, float fps )
	{
		PlayAnimation( sprite, "scratch_" + dir + "_" + legs, 1, 0, fps );
	}

	protected void SetLookinStart( Script_SpriteStudio_Root sprite, eDIR dir, float fps )
	{
		PlayAnimation( sprite, "lookin_start_" + dir, 1, 0, fps );
	}

	protected void SetLookin( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps )
	{
		PlayAnimation( sprite, "lookin_" + dir + "_" + face, 1, 0, fps );
	}

	protected void SetLookinChg( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR from, PigAnimation.eFACE_DIR to, float fps )
	{
		PlayAnimation( sprite, "lookin_chg_" + dir + "_" + from + "_" + to, 1, 0, fps );
	}

	protected void SetLookinEnd( Script_SpriteStudio_Root sprite, eDIR dir, float fps )
	{
		PlayAnimation( sprite, "lookin_end_" + dir, 1, 0, fps );
	}

	protected void SetPartsActive( Script_SpriteStudio_Root sprite, ePARTS parts, bool active, bool force )
	{
		sprite.HideSetForce( sprite.IDGetParts( parts.ToString().ToLower() ), !active, force );
	}

	// Both the body and the upper body show every part.
	protected void SetPartsVisibleAll()
	{
		_sprite.HideSetForce( 0, false, true );
		_upper_sprite.HideSetForce( 0, false, true );
	}

	// The fore body (shoulder and face) hidden behind what the pig looks into.
	protected void SetPartsHideForeBody()
	{
		SetPartsHideDefault();
		SetPartsActive( _sprite, ePARTS.SHOULDER, false, true );
		SetPartsActive( _sprite, ePARTS.FACE, false, true );
	}

	// The body shows every part, the upper body none.
	protected void SetPartsHideDefault()
	{
		_sprite.HideSetForce( 0, false, true );
		_upper_sprite.HideSetForce( 0, true, true );
	}

	// The shadows' tint by tab, as the balloon's: plain on MAIN and MODE_3, the panel's shadow colour on MODE_2/4/5.
	protected void SetShadowColor( PigManager.eTAB tab )
	{
		Color upper = Color.white;
		Color lower = Color.white;
		Library_SpriteStudio.KindColorOperation op = Library_SpriteStudio.KindColorOperation.NON;
		if( tab == PigManager.eTAB.MODE_2 || tab == PigManager.eTAB.MODE_4 || tab == PigManager.eTAB.MODE_5 )
		{
			op = Library_SpriteStudio.KindColorOperation.MUL;
			upper = Utils.Color( 255.0f, 10.0f, 10.0f, 1.0f );
			lower = ( tab == PigManager.eTAB.MODE_2 ) ? Table.COLOR_STATUS_SHADOW : ( tab == PigManager.eTAB.MODE_4 ) ? Table.COLOR_COLLECTION_SHADOW : Table.COLOR_SETTING_SHADOW;
		}
		else if( tab != PigManager.eTAB.MAIN && tab != PigManager.eTAB.MODE_3 ) return;
		_cb_upper_shadow.SetOverall( op, ref upper );
		_cb_shadow.SetOverall( op, ref lower );
	}
	#endregion

	#region "colliders"
	// The parent keeps her colliders' shapes; a piglet shapes its own.
	protected virtual void SetTurnCollider()
	{
	}

	protected virtual void SetWalkCollider()
	{
	}

	protected virtual void SetRunCollider()
	{
	}

	protected virtual void SetStayCollider()
	{
	}

	protected virtual void SetSleepCollider()
	{
	}

	// The parent keeps no book of what touches her; a piglet does.
	public virtual void OnPigTriggerEnter2D( Collider2D other )
	{
	}

	public virtual void OnPigTriggerStay2D( Collider2D other )
	{
	}

	public virtual void OnPigTriggerExit2D( Collider2D other )
	{
	}
	#endregion

	#region "hole"
	// Only a piglet leaves through the hole.
	public virtual void Exit( Hole hole )
	{
	}

	public virtual void FixExit()
	{
	}
	#endregion

	#region "oink"
	// Cries one of the oinks min to max-1, count times over (nothing while the volume is off).
	public void PlayOink( int min, int max, int count = 1 )
	{
		if( d.volume == Data.OFF ) return;
		_audio_oink.clip = "oink_" + Random.Range( min, max ) + "_" + count;
		_audio_oink.volume = 1.0f;
		_audio_oink.Play();
	}

	protected void FadeoutOink()
	{
		_audio_oink.volume = 0.0f;
		_audio_oink.Stop();
	}
	#endregion
}
