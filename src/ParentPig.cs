using System.Collections;
using UnityEngine;

/// <summary>
/// The parent pig: her feeding and sleep states, her body colliders and the piglets around her.
/// </summary>
public class ParentPig : Pig
{
	// Bits 12 and up are group tags (Tag masks with 0xf000), low bits the state in its group.
	public enum eFEED
	{
		TAG_TROUBLE	= (1 << 12),

		NONE		= 0,
		START,
		FEEDING,
		PRE_FINISH,
		FINISH,
		TROUBLE		= TAG_TROUBLE | (1 << 0)	// the milk is gone, a piglet still at her teats
	}

	public eFEED _feed_state = eFEED.NONE;
	public eSLEEP _sleep_state = eSLEEP.NONE;
	public Boobs _boobs = null;
	public ArrayList _little_pig = new ArrayList();		// the piglets, by pig number

	public Collider2D _core_collider = null;
	public Collider2D _flat_collider = null;
	public Collider2D _collider_forefoot_L = null;
	public Collider2D _collider_forefoot_R = null;
	public Collider2D _collider_backfoot_L = null;
	public Collider2D _collider_backfoot_R = null;
	public GameObject _L_collider = null;
	public GameObject _R_collider = null;

	// The side she cannot turn to, and the piglets on her left and right plates.
	public eSIDE _impossible_to_turn = eSIDE.IGNORE;
	public ArrayList _L_collider_list = new ArrayList();
	public ArrayList _R_collider_list = new ArrayList();

	public Food _food = null;		// the food she goes to eat
	private int _milk_count = 0;	// frames to the piglets' next sip

	// Her ids in the tree, her teats and colliders; she lies (HIBER) till she stands up. She is number 10 in the z order.
	protected override void Init()
	{
		no = 10;
		DATA_ID = Data.ID_PIG;
		STUP_FR = Data.PIG_STANDUP_FR;
		WALK_FR = Data.PIG_WALK_FR;
		RUN_FR = Data.PIG_RUN_FR;
		base.Init();
		_boobs = GetComponent<Boobs>();
		_core_collider = transform.FindChild( "core" ).GetComponent<Collider2D>();
		_flat_collider = transform.FindChild( "flat" ).GetComponent<Collider2D>();
		_L_collider = transform.FindChild( "collider_L" ).gameObject;
		_R_collider = transform.FindChild( "collider_R" ).gameObject;
		_collider_forefoot_L = transform.FindChild( "ForeFoot_L_Top/collider" ).GetComponent<Collider2D>();
		_collider_forefoot_R = transform.FindChild( "ForeFoot_R_Top/collider" ).GetComponent<Collider2D>();
		_collider_backfoot_L = transform.FindChild( "BackFoot_L_Top/collider" ).GetComponent<Collider2D>();
		_collider_backfoot_R = transform.FindChild( "BackFoot_R_Top/collider" ).GetComponent<Collider2D>();
		_state = eSTATE.HIBER;
		SetSleepAnimation();
	}

	// With a save where she has stood up, she stands at once.
	protected override void Start()
	{
		base.Start();
		HiberToStandup();
	}

	// Her step: the nursing, her sleep and turning side for the piglets, the walk toward _target, her z.
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		if( !running ) return;
		DoNursing();
		_sleep_state = ( _state == eSTATE.SLEEP ) ? eSLEEP.SLEEPING : eSLEEP.NONE;
		_impossible_to_turn = ( _state == eSTATE.TURN ) ? _side : eSIDE.IGNORE;
		if( _state == eSTATE.WALK || _state == eSTATE.RUN || _state == eSTATE.DASH )
		{
			transform.localPosition = Vector2.MoveTowards( transform.localPosition, _target, _walk_speed*0.15f );
		}
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, _zorder._z_pos[no] );
	}

	// A grass given in the field draws her while her milk is not full; at it she eats; the milk full, she lies down to nurse at her next stay.
	private void DoNursing()
	{
		if( _state == eSTATE.FEED ){ OnFeed(); return; }
		if( _state == eSTATE.EATING ){ OnEating(); return; }
		if( d.milk >= 100 && _state == eSTATE.STAY ) StartNursing();
		if( d.milk >= 100 || ( _state != eSTATE.STAY && _state != eSTATE.WALK && _state != eSTATE.RUN ) ) return;
		if( _food == null || _food._food_state != Food.eFOOD_STATE.NORMAL || !_food.gameObject.activeInHierarchy ) _food = transform.parent.GetComponentInChildren<Food>();
		if( _food == null || _food._type != Data.eFOOD_TYPE.GRASS ) return;
		Vector2 pos = Utils.InverseToLocalPosition( _food.transform.position );
		if( Vector2.Distance( PartsPos( ePARTS.NOSE ), pos ) < 30 )
		{
			_state = eSTATE.EATING;
			_force_target.Ignore();
			_target = transform.localPosition;
			PlayAnimationAll( "eating_" + _direction, 1, 1.0f );
		}
		else if( _force_target.pos != pos )
		{
			_force_target.Set( pos, Utils.ePURPOSE.NONE );
			if( _state == eSTATE.STAY ) ContinueGotoScreen();
		}
	}

	// Each bite (100) of the grass fills her milk by 10, till the grass or her room for milk is gone.
	private void OnEating()
	{
		if( _sprite.AnimationCheckPlay() ) return;
		_food.Eating( this, 100 );
		d.milk = Mathf.Min( 100, d.milk + 10 );
		if( d.milk >= 100 || _food._food_state != Food.eFOOD_STATE.NORMAL || !_food.gameObject.activeInHierarchy ) StartStay( _face_dir );
		else PlayAnimationAll( "eating_" + _direction, 1, 1.0f );
	}

	private void StartNursing()
	{
		_food = null;
		_state = eSTATE.FEED;
		_feed_state = eFEED.START;
		_milk_count = 0;
		PlayAnimationAll( "feed_start_" + _direction, 1, 1.0f );
		d.Save();
	}

	// Lain down she nurses: each piglet feeding sips 1 of her milk into the piglets' stomach every 25 frames; the milk gone
	// she waits till none holds a teat (TROUBLE while one does), stands up, and is sleepier.
	private void OnFeed()
	{
		if( _feed_state == eFEED.FEEDING )
		{
			int n = 0;
			foreach( LittlePig lp in _little_pig ){ if( lp._state == eSTATE.FEED && lp._feed_state == LittlePig.eFEED_STATE.FEEDING ) n++; }
			if( n > 0 && ++_milk_count >= 25 )
			{
				_milk_count = 0;
				d.milk = Mathf.Max( 0, d.milk - n );
				d.stomach[(int)Data.eSON.PIG] = Mathf.Min( 100, d.stomach[(int)Data.eSON.PIG] + n );
			}
			if( d.milk > 0 ) return;
			_feed_state = eFEED.PRE_FINISH;
			PlayAnimationAll( "feed_pre_finish_" + _direction, 1, 1.0f );
			d.Save();
			return;
		}
		if( _sprite.AnimationCheckPlay() ) return;
		if( _feed_state == eFEED.START )
		{
			_feed_state = eFEED.FEEDING;
			PlayAnimationAll( "feeding_" + _direction, 0, 1.0f );
		}
		else if( _feed_state == eFEED.FINISH )
		{
			_feed_state = eFEED.NONE;
			d.Sleepy();
			d.Save();
			StartStay( _face_dir );
		}
		else
		{
			bool held = false;
			foreach( LittlePig lp in _little_pig ){ held |= ( lp._state == eSTATE.FEED ); }
			_feed_state = held ? eFEED.TROUBLE : eFEED.FINISH;
			PlayAnimationAll( ( held ? "feed_trouble_" : "feed_finish_" ) + _direction, 1, 1.0f );
		}
	}

	public static bool Tag( eFEED tag, eFEED val )
	{
		return (int)tag == ( (int)val & 0xf000 );
	}

	public void ChangeTab( PigManager.eTAB tab )
	{
		SetShadowColor( tab );
	}

	// Whether col touches her body.
	public bool IsTouching( Collider2D col )
	{
		return _collider.GetComponent<Collider2D>().IsTouching( col );
	}

	public void AddColliderList( eSIDE side, LittlePig pig )
	{
		ArrayList list = ( side == eSIDE.LEFT ) ? _L_collider_list : _R_collider_list;
		if(!list.Contains( pig )) list.Add( pig );
	}

	public void RemoveColliderList( eSIDE side, LittlePig pig )
	{
		ArrayList list = ( side == eSIDE.LEFT ) ? _L_collider_list : _R_collider_list;
		list.Remove( pig );
	}
}
