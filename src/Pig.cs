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

	#region "log"
	protected void Log2( string str )
	{
		// TODO J5
	}

	protected void _log_2( string str )
	{
		// TODO J5
	}
	#endregion

	#region "state"
	public void InitState( bool walk, bool quickly )
	{
		// TODO J5
	}

	public void Running()
	{
		// TODO J5
	}

	public void HiberToStandup()
	{
		// TODO J5
	}

	protected virtual void SetNextBehavior()
	{
		// TODO J5
	}

	protected void DoBehavior( eSTATE state )
	{
		// TODO J5
	}

	public void StartStay( PigAnimation.eFACE_DIR face )
	{
		// TODO J5
	}

	public void StartTurn( Utils.sMigration migration )
	{
		// TODO J5
	}

	public void StartMoving()
	{
		// TODO J5
	}

	public void StartDash()
	{
		// TODO J5
	}

	public void StartSleep()
	{
		// TODO J5
	}

	protected virtual void FinishedSleep()
	{
		// TODO J5
	}

	public void StartFeed()
	{
		// TODO J5
	}

	protected virtual void ContinueGotoScreen()
	{
		// TODO J5
	}

	protected virtual float SetWalkSpeed()
	{
		return 0.0f;	// TODO J5
	}

	protected virtual float SetRunSpeed()
	{
		return 0.0f;	// TODO J5
	}

	public virtual bool IsFitScreen()
	{
		return false;	// TODO J5
	}

	protected virtual Vector2 GetFitScreenTarget()
	{
		return default;	// TODO J5
	}

	protected virtual bool IsPossibleToSitting( PigAnimation.eFACE_DIR now )
	{
		return false;	// TODO J5
	}

	protected void SetFeeling( int feeling, int time )
	{
		// TODO J5
	}
	#endregion

	#region "tree"
	protected bool IsMasterRolling()
	{
		return false;	// TODO J5
	}

	protected bool IsMasterGeton()
	{
		return false;	// TODO J5
	}

	protected bool IsMasterGrab()
	{
		return false;	// TODO J5
	}

	public void CreateStayFacePattern()
	{
		// TODO J5
	}

	public void CreateWalkFacePattern()
	{
		// TODO J5
	}

	public void CreateRunFacePattern()
	{
		// TODO J5
	}

	public void CreateSittingFacePattern()
	{
		// TODO J5
	}
	#endregion

	#region "path and probes"
	protected virtual bool ChkEnableMigration( eDIR dir, eSIDE side, float parent_ray_distance )
	{
		return false;	// TODO J5
	}

	protected bool ChkCollision( float ray_dis, float parent_ray_dis, Utils.sMigration migration, Color ray_color )
	{
		return false;	// TODO J5
	}

	protected bool ChkCollisionParent( Vector3 start_pos, float dis, float angle, Color ray_color )
	{
		return false;	// TODO J5
	}

	protected float GetParentRayDis( Vector3 pos )
	{
		return 0.0f;	// TODO J5
	}

	protected bool ChkTargetDeltaAngle( Vector2 target, int max, int min )
	{
		return false;	// TODO J5
	}

	protected float TargetDistance( float dis )
	{
		return 0.0f;	// TODO J5
	}

	protected float TargetWorldDistance( float dis )
	{
		return 0.0f;	// TODO J5
	}

	protected void MoveTowardsForParts( ePARTS parts, float speed )
	{
		// TODO J5
	}

	protected Vector2 SetAngleCorrect( float x, float y )
	{
		return default;	// TODO J5
	}

	protected void DoAvoidParent()
	{
		// TODO J5
	}
	#endregion

	#region "parts"
	public Vector3 PartsPos( ePARTS parts )
	{
		return default;	// TODO J5
	}

	public Vector3 PartsWorldPos( ePARTS parts )
	{
		return default;	// TODO J5
	}

	public virtual float FrontZ()
	{
		return 0.0f;	// TODO J5
	}

	public virtual float BackZ()
	{
		return 0.0f;	// TODO J5
	}
	#endregion

	#region "piglets together"
	protected void InitGetonObj()
	{
		// TODO J5
	}

	protected void InitPlayfulObj()
	{
		// TODO J5
	}

	protected void DoPassiveGetOn( LittlePig other )
	{
		// TODO J5
	}

	protected void PassiveGetOn( LittlePig other )
	{
		// TODO J5
	}

	protected void StartGetOn( LittlePig other )
	{
		// TODO J5
	}

	protected void StartGetOnOtherFeed( LittlePig other )
	{
		// TODO J5
	}

	protected bool StartPlayfulGrab( LittlePig other )
	{
		return false;	// TODO J5
	}

	protected void StartPlayfulEachOther( LittlePig other )
	{
		// TODO J5
	}

	protected bool IsRollingForward( float angle )
	{
		return false;	// TODO J5
	}

	protected void StartRollingForward()
	{
		// TODO J5
	}

	protected void StartRolling( eSIDE side, float angle )
	{
		// TODO J5
	}

	protected eSIDE GetPushedTo( float angle )
	{
		return default;	// TODO J5
	}
	#endregion

	#region "animation"
	public int GetFrameNow( Script_SpriteStudio_Root sprite )
	{
		return 0;	// TODO J5
	}

	protected void SetDashAnimation( eDIR dir, PigAnimation.eFACE_DIR face )
	{
		// TODO J5
	}

	protected void SetGetOffAnimation()
	{
		// TODO J5
	}

	protected void SetRollingSlide1Animation( eSIDE side )
	{
		// TODO J5
	}

	protected void SetRollingSlide2Animation( eSIDE side )
	{
		// TODO J5
	}

	protected void SetFeedChgAnimation( float fps, Boobs.eFEED_TYPE type )
	{
		// TODO J5
	}

	protected void ChgFeedAnimation()
	{
		// TODO J5
	}

	protected virtual void SetSittingStartAnimation()
	{
		// TODO J5
	}

	protected virtual void SetSittingAnimation()
	{
		// TODO J5
	}

	protected virtual void SetSittingChgAnimation( PigAnimation.eFACE_DIR from, PigAnimation.eFACE_DIR to )
	{
		// TODO J5
	}

	protected virtual void SetSittingEndAnimation()
	{
		// TODO J5
	}

	protected virtual void SetScratchAnimation( eSIDE legs )
	{
		// TODO J5
	}

	protected void SetSittingStart( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps )
	{
		// TODO J5
	}

	protected void SetSitting( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps, int frame )
	{
		// TODO J5
	}

	protected void SetSittingChg( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR from, PigAnimation.eFACE_DIR to, float fps )
	{
		// TODO J5
	}

	protected void SetSittingEnd( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps )
	{
		// TODO J5
	}

	protected void SetScratch( Script_SpriteStudio_Root sprite, eDIR dir, eSIDE legs, float fps )
	{
		// TODO J5
	}

	protected void SetLookinStart( Script_SpriteStudio_Root sprite, eDIR dir, float fps )
	{
		// TODO J5
	}

	protected void SetLookin( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR face, float fps )
	{
		// TODO J5
	}

	protected void SetLookinChg( Script_SpriteStudio_Root sprite, eDIR dir, PigAnimation.eFACE_DIR from, PigAnimation.eFACE_DIR to, float fps )
	{
		// TODO J5
	}

	protected void SetLookinEnd( Script_SpriteStudio_Root sprite, eDIR dir, float fps )
	{
		// TODO J5
	}

	protected void SetPartsActive( Script_SpriteStudio_Root sprite, ePARTS parts, bool active, bool force )
	{
		// TODO J5
	}

	protected void SetPartsVisibleAll()
	{
		// TODO J5
	}

	protected void SetPartsHideForeBody()
	{
		// TODO J5
	}

	protected void SetPartsHideDefault()
	{
		// TODO J5
	}

	protected void SetShadowColor( PigManager.eTAB tab )
	{
		// TODO J5
	}
	#endregion

	#region "colliders"
	protected virtual void SetTurnCollider()
	{
		// TODO J5
	}

	protected virtual void SetWalkCollider()
	{
		// TODO J5
	}

	protected virtual void SetRunCollider()
	{
		// TODO J5
	}

	protected virtual void SetStayCollider()
	{
		// TODO J5
	}

	protected virtual void SetSleepCollider()
	{
		// TODO J5
	}

	public virtual void OnPigTriggerEnter2D( Collider2D other )
	{
		// TODO J5
	}

	public virtual void OnPigTriggerStay2D( Collider2D other )
	{
		// TODO J5
	}

	public virtual void OnPigTriggerExit2D( Collider2D other )
	{
		// TODO J5
	}
	#endregion

	#region "hole"
	public virtual void Exit( Hole hole )
	{
		// TODO J5
	}

	public virtual void FixExit()
	{
		// TODO J5
	}
	#endregion

	#region "oink"
	public void PlayOink( int min, int max, int count = 1 )
	{
		// TODO J5
	}

	protected void FadeoutOink()
	{
		// TODO J5
	}
	#endregion
}
