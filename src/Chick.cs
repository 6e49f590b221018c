using UnityEngine;
using System.Collections;

/// <summary>
/// A friend of the field (chick, duck, rabbit, penguin, bambi): it walks, eats and sleeps beside the pigs.
/// </summary>
public class Chick : GenericTarget
{
	public enum eFACE_TABLE
	{
		STAY	= 0,
		WALK,
		RUN
	}

	// (int)_face picks a sprite-sheet row (0-2).
	public enum eFACE
	{
		FRONT_R	= 0
	}

	// Frames awake before a sleep, asleep, and per stomach point.
	private const int AWAKE_TIME = 1500;
	private const int SLEEP_TIME = 500;
	private const int STOMACH_TIME = 500;

	public Chick[] _chicks = null;
	public Chick _leader = null;
	public CircleCollider2D _collider = null;
	public float _default_collider_radius = 0.0f;
	public float _move_speed = 1.0f;
	public int STUP_LV = -1;
	public int DIR_LV = -1;
	public int SLEEP_LV = 0;
	public int FOOD_LV = 0;
	public int _other_type_collider_friends_count = 0;
	public Script_SpriteStudio_Root _body = null;
	public Script_SpriteStudio_Root _legs = null;
	public bool _need_avoid_behavior = false;
	public bool _hide_set_force = false;
	public Data.eSON _gSON_TYPE = Data.eSON.CHICK;
	public Data.eFOOD_TYPE _expect_food = Data.eFOOD_TYPE.NONE;
	public ArrayList _collider_list = new ArrayList();	// the pigs touching this friend
	public Food _food = null;
	public ParentPig _parent_pig = null;
	public eFACE _face = eFACE.FRONT_R;
	public GameObject _area_limit_r_btm = null;

	private int[] _face_table = new int[3];	// faces open by table: rows 0 to n-1
	private Vector2 _target = Vector2.zero;
	private int _count = 0;	// frames left of a stay or a sleep
	private int _awake_count = 0;
	private int _stomach_count = 0;

	private void Start()
	{
		Transform view = transform.parent;
		_parent_pig = _pm._parent_pig;
		_play_area = view.GetComponentInChildren<PlayArea>();
		_zorder = view.GetComponentInChildren<ZOrderManager>();
		_area_limit_r_btm = view.FindChild( "AREA_LIMIT_R_BOTTOM" ).gameObject;
		int chick_no = Init();
		SetSpriteStudio( chick_no );
		InitGeneralTarget( chick_no );
	}

	// The friends without a class of their own step here (Rabbit steps in its own).
	private void FixedUpdate()
	{
		if( !_hide_set_force ){ _hide_set_force = true; gameObject.SetActive( false ); return; }
		if( !running ){ return; }
		if( _state == eSTATE.STAY ){ OnStay(); }
		else if( _state == eSTATE.WALK ){ OnWalk(); }
		else if( _state == eSTATE.TURN ){ OnTurn(); }
		else if( _state == eSTATE.SLEEP ){ OnSleep(); }
		else if( _state == eSTATE.EATING ){ OnEating(); }
		SetXYPosition();
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, _zorder._z_pos[no] );
		ChkSleep();
		OperStomach();
	}

	private void OnTriggerEnter2D( Collider2D other )
	{
		Collision( other, true );
	}

	private void OnTriggerExit2D( Collider2D other )
	{
		Collision( other, false );
	}

	// The piglets touching it, and how many friends of other kinds.
	private void Collision( Collider2D other, bool enter )
	{
		Transform parent = other.transform.parent;
		LittlePig pig = ( parent != null ) ? parent.GetComponent<LittlePig>() : null;
		if( pig != null && other.gameObject == pig._collider )
		{
			if( enter ){ _collider_list.Add( pig ); }else{ _collider_list.Remove( pig ); }
		}
		GenericCollider col = other.GetComponent<GenericCollider>();
		if( col != null && col._gt is Chick && !IsFamily( (Chick)col._gt ) )
		{
			_other_type_collider_friends_count += enter ? 1 : -1;
		}
	}

	public override bool IsRabbit()
	{
		return _gSON_TYPE == Data.eSON.RABBIT;
	}

	public static bool IsColliderChickOrDuck( Collider2D other )
	{
		GenericCollider col = other.GetComponent<GenericCollider>();
		Chick chick = ( col != null ) ? col._gt as Chick : null;
		return chick != null && ( chick._gSON_TYPE == Data.eSON.CHICK || chick._gSON_TYPE == Data.eSON.DUCK );
	}

	// Opens one more face (row) of the table, up to three.
	public void CreateFaceTable( eFACE_TABLE t )
	{
		_face_table[(int)t] = Mathf.Min( _face_table[(int)t] + 1, 3 );
	}

	// Lies until it may stand; then goes to the food it expects, follows its leader, or walks, turns or stays.
	public void SetNextBehavior()
	{
		if( !IsMaster( STUP_LV ) ){ _state = eSTATE.HIBER; SetSleepAnimation(); return; }
		Vector2 pos = transform.localPosition;
		Food food = FindFood();
		if( food != null )
		{
			_food = food;
			if( Vector2.Distance( pos, food.transform.localPosition ) < 10.0f ){ _state = eSTATE.EATING; SetEatingAnimation(); }
			else{ StartWalk( food.transform.localPosition ); }
			return;
		}
		int next = Random.Range( 0, 3 );
		Vector2 to = ( _leader != null ) ? FollowPos() : Utils.GetPosFromDistanceAndAngle( pos, Random.Range( 30.0f, 100.0f ), Random.Range( 0.0f, 360.0f ) );
		if( IsMaster( WALK_FR ) && ( ( _leader != null ) ? Vector2.Distance( pos, to ) > 20.0f : next == 0 ) )
		{
			StartWalk( ( _leader != null || _play_area.IsFitPlayArea( to ) ) ? to : (Vector2)_play_area.transform.localPosition );
		}
		else if( next == 1 && IsMaster( DIR_LV ) ){ StartTurn( ( _leader != null ) ? (Vector2)_leader.transform.localPosition : to ); }
		else{ StartStay(); }
	}

	// The shadow's tint by tab, as the balloon's (other tabs keep it).
	public void ChangeTab( PigManager.eTAB tab )
	{
		Color color = Color.white;
		Library_SpriteStudio.KindColorOperation op = Library_SpriteStudio.KindColorOperation.MUL;
		if( tab == PigManager.eTAB.MAIN || tab == PigManager.eTAB.MODE_3 ){ op = Library_SpriteStudio.KindColorOperation.NON; }
		else if( tab == PigManager.eTAB.MODE_2 ){ color = Table.COLOR_STATUS_SHADOW; }
		else if( tab == PigManager.eTAB.MODE_4 ){ color = Table.COLOR_COLLECTION_SHADOW; }
		else if( tab == PigManager.eTAB.MODE_5 ){ color = Table.COLOR_SETTING_SHADOW; }
		else{ return; }
		_cb_shadow.SetOverall( op, ref color );
	}

	// At its spot, lying; through the hole it waits at z 3000 with no shadow.
	public override void Admission( Hole hole, bool quickly )
	{
		HideSetForce( false );
		InitDir();
		SetSleepAnimation();
		Utils.TurnTo( _side, transform );
		hole._force_visible = true;
		_play_area.SetFriendPosZForHole( PlayPosIndex(), false );
		transform.localPosition = GetPlayPos( true );
		if( !quickly ){ transform.localPosition += new Vector3( 0.0f, 0.0f, 3000.0f ); _shadow.HideSetForce( 0, true, true ); }
		base.Admission( hole, quickly );
	}

	// Out of the hole: its shadow back, and it runs (standing up if it may).
	public override void FixAdmission()
	{
		_shadow.HideSetForce( 0, false, true );
		ChangeTab( _pm._tab );
		_play_area.SetFriendPosZForHole( PlayPosIndex(), true );
		_awake_count = 0;
		base.FixAdmission();
		SetNextBehavior();
	}

	public override void SetSleepAnimation()
	{
		SetBodySleepAnimation( _body, 1.0f );
		if( _legs != null ){ SetBodySleepAnimation( _legs, 1.0f ); }
		SetShadowStayAnimation( 1.0f );
	}

	// Its kind's friends (the first leads), its collider; returns its slot.
	protected virtual int Init()
	{
		string kind = name.Remove( name.IndexOf( '_' ) + 1 );
		ArrayList chicks = new ArrayList();
		foreach( Transform t in transform.parent ){ if( t.name.StartsWith( kind ) ){ chicks.Add( t.GetComponent<Chick>() ); } }
		_chicks = (Chick[])chicks.ToArray( typeof( Chick ) );
		if( _chicks[0] != this ){ _leader = _chicks[0]; }
		_gSON_TYPE = (Data.eSON)System.Enum.Parse( typeof( Data.eSON ), kind.TrimEnd( '_' ), true );
		_collider = transform.FindChild( "collider" ).gameObject.GetComponent<CircleCollider2D>();
		_default_collider_radius = _collider.radius;
		return System.Array.IndexOf( _chicks, this );
	}

	// The tree by kind: the first chick and duck are the mothers (a food node), the rest their young (the next id); a butterfly only comes.
	protected virtual void SetSpriteStudio( int chick_no )
	{
		int id = new int[]{ 0, DataStatus.ID_BUTTERFLY, DataStatus.ID_CHICKEN, DataStatus.ID_DUCK, DataStatus.ID_RABBIT, DataStatus.ID_PENGUIN, DataStatus.ID_BAMBI }[(int)_gSON_TYPE];
		bool young = chick_no > 0 && ( id == DataStatus.ID_CHICKEN || id == DataStatus.ID_DUCK );
		if( id == DataStatus.ID_BUTTERFLY ){ SetDataID( id, -1, -1, -1, -1, -1, -1 ); }
		else{ SetDataID( young ? id + 1 : id, 2, 1, 3, 4, 5, young ? -1 : ( id < DataStatus.ID_PENGUIN ? 6 : 7 ) ); }
		_body = Utils.GetChildSpriteStudioRoot( gameObject, "body" );
		_shadow = Utils.GetChildSpriteStudioRoot( gameObject, "shadow" );
		_cb_shadow = _shadow.DataGetColorBlendOverwrite();
		_feelings = GetComponent<Feelings>();
		_feelings.Init( _body.gameObject );
		CreateFaceTable( eFACE_TABLE.STAY );
		CreateFaceTable( eFACE_TABLE.WALK );
		HideSetForce( true );
		_expect_food = ( d.stomach[(int)_gSON_TYPE] == 0 ) ? ExpectFood() : Data.eFOOD_TYPE.NONE;
	}

	// z-order index: 34 and up, seven a kind (the rabbits take 30-33).
	protected virtual void InitGeneralTarget( int chick_no )
	{
		no = 34 + 7 * ( (int)_gSON_TYPE - (int)Data.eSON.BUTTERFLY ) + chick_no;
	}

	// Only a friend that avoids (_need_avoid_behavior: the rabbits, which override these) is pushed.
	protected virtual void CollisionParentPig()
	{
	}

	protected virtual void CollisionLittlePig()
	{
	}

	// Units a step.
	protected virtual float GetSpeed()
	{
		return 1.0f;
	}

	protected virtual bool IsFamily( Chick other )
	{
		return other._gSON_TYPE == _gSON_TYPE;
	}

	protected virtual void _eatingFood()
	{
		_food.Eating( this, 100 );
	}

	protected virtual int OperStomachLimit()
	{
		return 40;
	}

	// The penguins eat fish, the others bait.
	protected virtual Data.eFOOD_TYPE ExpectFood()
	{
		return ( _gSON_TYPE == Data.eSON.PENGUIN ) ? Data.eFOOD_TYPE.FISH : Data.eFOOD_TYPE.BAIT;
	}

	protected virtual void SetWalkAnimation()
	{
		SetBodyWalkAnimation( _body, _move_speed );
		SetShadowStayAnimation( _move_speed );
	}

	protected virtual void SetTurnAnimation( eDIR prev, eFACE face )
	{
		SetBodyTurnAnimation( _body, prev, face, 0.8f * _move_speed );
		SetShadowTurnAnimation( prev, face, 0.8f * _move_speed );
	}

	protected virtual void SetEatingAnimation()
	{
		SetBodyEatingAnimation( _body, 2.0f );
		SetShadowStayAnimation( 2.0f );
	}

	// Sheets "run_<direction+1>", 7 frames a row: stay rows 0-2 and walk rows 3-5 by face, turn 6 (7 to FRONT_R), sleep 8, eating 9.
	protected virtual void SetBodyStayAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		PlayRow( sprite, _direction, (int)_face, 1, speed );
	}

	protected virtual void SetBodyWalkAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		PlayRow( sprite, _direction, 3 + (int)_face, 1, speed );
	}

	protected virtual void SetBodyTurnAnimation( Script_SpriteStudio_Root sprite, eDIR prev, eFACE face, float speed )
	{
		PlayRow( sprite, prev, ( face == eFACE.FRONT_R ) ? 7 : 6, 1, speed );
	}

	protected virtual void SetBodySleepAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		PlayRow( sprite, _direction, 8, 1, speed );
	}

	protected virtual void SetBodyEatingAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		PlayRow( sprite, _direction, 9, 10, speed );
	}

	private void PlayRow( Script_SpriteStudio_Root sprite, eDIR dir, int row, int times, float speed )
	{
		Utils.AnimationPlay( sprite, Utils.AnimationNo( sprite, "run_"+((int)dir+1) ), times, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, 7 * row, "_start", 7 * row + 5 );
	}

	// The friend's id and the tree indexes of its abilities (-1: none); it has no voice here (se).
	protected void SetDataID( int id, int dir, int standup, int walk, int se, int sleep, int food )
	{
		DATA_ID = id;
		DIR_LV = dir;
		STUP_LV = standup;
		WALK_FR = walk;
		SLEEP_LV = sleep;
		FOOD_LV = food;
	}

	private bool IsMaster( int lv )
	{
		return lv >= 0 && d.IsMaster( DATA_ID, lv, 0 );
	}

	// The body and its shadow (the legs keep their own parts).
	protected void HideSetForce( bool hide )
	{
		_body.HideSetForce( 0, hide, true );
		_shadow.HideSetForce( 0, hide, true );
	}

	protected void OnStay()
	{
		if( --_count <= 0 ){ SetNextBehavior(); }
	}

	protected void OnWalk()
	{
		if( Vector2.Distance( transform.localPosition, _target ) < 2.0f ){ SetNextBehavior(); }	// a push may keep it a unit off
		else if( !_body.AnimationCheckPlay() ){ SetWalkAnimation(); }
	}

	protected void OnTurn()
	{
		if( !_body.AnimationCheckPlay() ){ Utils.TurnTo( _side, transform ); StartStay(); }
	}

	protected void OnSleep()
	{
		if( --_count <= 0 ){ _awake_count = 0; SetNextBehavior(); }
	}

	// Bite after bite while the food lasts and the stomach is not full; then a heart.
	protected void OnEating()
	{
		if( _body.AnimationCheckPlay() ){ return; }
		_eatingFood();
		if( _food._food_state == Food.eFOOD_STATE.NORMAL && d.stomach[(int)_gSON_TYPE] < OperStomachLimit() ){ SetEatingAnimation(); return; }
		_expect_food = Data.eFOOD_TYPE.NONE;
		d.Save();
		_feelings.FeelingsHeart( _direction, 100, 1.0f );
		SetNextBehavior();
	}

	// Walks toward its target (a follower's target keeps behind its leader), and is pushed by what it touches.
	protected void SetXYPosition()
	{
		if( _state == eSTATE.WALK )
		{
			if( _leader != null && _expect_food == Data.eFOOD_TYPE.NONE ){ _target = FollowPos(); }
			transform.localPosition = Vector2.MoveTowards( transform.localPosition, _target, GetSpeed() );
		}
		_parent_collision = _parent_pig.IsTouching( _collider );
		if( _need_avoid_behavior && _parent_collision ){ CollisionParentPig(); }
		if( _need_avoid_behavior && _collider_list.Count > 0 ){ CollisionLittlePig(); }
	}

	// Beside its leader on its own side, 25 units a slot.
	private Vector2 FollowPos()
	{
		Vector2 leader = _leader.transform.localPosition;
		return leader + new Vector2( ( ( transform.localPosition.x < leader.x ) ? -25.0f : 25.0f ) * PlayPosIndex(), 0.0f );
	}

	// A food of the kind it expects lying in the field, if it may eat.
	private Food FindFood()
	{
		if( _expect_food == Data.eFOOD_TYPE.NONE || !IsMaster( FOOD_LV ) ){ return null; }
		foreach( Transform t in transform.parent )
		{
			Food food = t.GetComponent<Food>();
			if( food != null && t.gameObject.activeSelf && food._type == _expect_food && food._food_state == Food.eFOOD_STATE.NORMAL ){ return food; }
		}
		return null;
	}

	private void StartWalk( Vector2 to )
	{
		_target = to;
		_state = eSTATE.WALK;
		Utils.sMigration m = Utils.GetMigration( Utils.GetAngle( transform.localPosition, to ) );
		_direction = m.dir;
		_side = m.side;
		Utils.TurnTo( _side, transform );
		_face = (eFACE)Random.Range( 0, _face_table[(int)eFACE_TABLE.WALK] );
		SetWalkAnimation();
	}

	// Turns toward a point (the side flips when the turn ends); already facing it, it stays.
	private void StartTurn( Vector2 to )
	{
		Utils.sMigration m = Utils.GetMigration( Utils.GetAngle( transform.localPosition, to ) );
		if( m.dir == _direction && m.side == _side ){ StartStay(); return; }
		eDIR prev = _direction;
		_direction = m.dir;
		_side = m.side;
		_state = eSTATE.TURN;
		SetTurnAnimation( prev, _face );
	}

	protected void StartStay()
	{
		_state = eSTATE.STAY;
		_face = (eFACE)Random.Range( 0, _face_table[(int)eFACE_TABLE.STAY] );
		_count = Random.Range( 50, 150 );
		SetBodyStayAnimation( _body, 1.0f );
		if( _legs != null ){ SetBodyStayAnimation( _legs, 1.0f ); }
		SetShadowStayAnimation( 1.0f );
	}

	// The walk played twice as fast, in place.
	protected void SetWalkQuicklyAnimation()
	{
		float speed = _move_speed;
		_move_speed = 2.0f;
		SetWalkAnimation();
		_move_speed = speed;
	}

	// Lies down after a while awake, or when its leader does.
	protected void ChkSleep()
	{
		if( _state == eSTATE.SLEEP || _state == eSTATE.HIBER || _state == eSTATE.EATING || !IsMaster( SLEEP_LV ) ){ return; }
		if( ++_awake_count < AWAKE_TIME && ( _leader == null || _leader._state != eSTATE.SLEEP ) ){ return; }
		_state = eSTATE.SLEEP;
		_count = SLEEP_TIME;
		SetSleepAnimation();
	}

	// Eating fills the kind's stomach up to its limit; otherwise it goes down a point a while; empty, it expects its food.
	protected void OperStomach()
	{
		int son = (int)_gSON_TYPE;
		if( _state == eSTATE.EATING ){ d.stomach[son] = Mathf.Min( d.stomach[son] + 1, OperStomachLimit() ); }
		else if( d.stomach[son] > 0 && ++_stomach_count >= STOMACH_TIME ){ _stomach_count = 0; d.DecreaseStomach( _gSON_TYPE ); d.Save(); }
		if( d.stomach[son] == 0 ){ _expect_food = ExpectFood(); }
		else if( _state != eSTATE.EATING ){ _expect_food = Data.eFOOD_TYPE.NONE; }
	}

	// A piglet that is not running, or rides one that already pushes, does not push.
	protected bool ChkNotCollision( Pig pig, ArrayList list )
	{
		return !pig.running || ( pig._geton_obj != null && list.Contains( pig._geton_obj ) );
	}

	// Sideways, to a side drawn at random.
	protected void InitDir()
	{
		_direction = eDIR.HORIZONTAL;
		_side = (eSIDE)Random.Range( 0, 2 );
	}

	// Its spot in the back half of the play area (where the hole opens for a friend).
	protected Vector3 GetPlayPos( bool force )
	{
		return _play_area.GetPlayPos( PlayPosIndex(), false );
	}

	// Its slot among its kind.
	protected int PlayPosIndex()
	{
		return System.Array.IndexOf( _chicks, this );
	}

	// One frame of the shadow sheet "run": 100 + direction (a shadow has no face).
	protected void SetShadowStayAnimation( float speed )
	{
		SetShadowTurnAnimation( _direction, _face, speed );
	}

	protected void SetShadowTurnAnimation( eDIR prev, eFACE face, float speed )
	{
		int frame = 100 + (int)prev;
		Utils.AnimationPlay( _shadow, Utils.AnimationNo( _shadow, "run" ), 1, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, frame, "_start", frame );
	}
}
