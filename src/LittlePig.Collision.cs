/*
 * Tracks what a piglet is touching and reacts to those contacts, along with arrival, departure and
 * sprite-part visibility around feeding. OnPigTriggerEnter2D and OnPigTriggerExit2D sort each
 * trigger by layer, or by the names of the collider and its parent. They either add and remove
 * entries in per-kind ArrayLists, or set and clear flags such as _core_collision, _flat_collision,
 * _parent_collision and the _collision_pos bits. Admission parks the piglet at a hole slot and
 * hands it to the hole. FixAdmission then rebuilds every contact flag by polling IsTouching
 * against the parent pig's colliders and all ten siblings. Exit and FixExit do the reverse: hide
 * shadows, hand off to the hole, then clear flags and lists and deactivate.
 */
using System.Collections;
using UnityEngine;
using ExEventNamespace;
using Library_SpriteStudio;


/********************************************
 LittlePig
 ********************************************/
public partial class LittlePig : Pig
{
	/// <summary>
	/// Feeding progress of this piglet. MAX and IGNORE are listed after the real states.
	/// </summary>
	public enum eFEED_STATE
	{
		NONE	= 0,	// ﾉｰ
		GOTO_BOOBS,		// ｵｯﾊﾟｲへ向かう
		START_FEED,		// 給餌開始
		FEEDING,		// 給餌中
		PUSHED,			// おしあいっこ中
		MAX,IGNORE
	}

	/// <summary>
	/// Bits 12 to 15 hold a group tag and the low bits the step within it; Tag() compares (value
	/// &amp; 0xf000) with a tag. Example: CREEPING is 0x1002, and 0x1002 &amp; 0xf000 = 0x1000 =
	/// TAG_GETON. GETOFF is TAG_GETON | 3, so its low bits equal GETON's and CREEPING's combined.
	/// </summary>
	public enum eFEED_GO_BOOBS_STATE
	{
		TAG_GETON				= (1 << 12),
		TAG_DIVE				= (1 << 13),
		
		NONE					= 0,
		GETON					= TAG_GETON | (1 << 0),
		CREEPING				= TAG_GETON | (1 << 1),
		GETOFF					= TAG_GETON | 3,
		
		DIVE					= TAG_DIVE  | (1 << 0)
	}
	
	/// <summary>
	/// Same tag-in-high-bits layout as eFEED_GO_BOOBS_STATE; ROLLING is 1 and carries no tag, so
	/// masking it with 0xf000 gives 0.
	/// </summary>
	public enum eROLLING_STATE
	{
		TAG_CLOUCHY						= (1 << 12),
		TAG_ROLLING_LONGER				= (1 << 13),
		
		NONE							= 0,
		ROLLING							= 1,
		ROLLING_LONGER_START			= TAG_ROLLING_LONGER | (1 << 0),
		ROLLING_LONGER					= TAG_ROLLING_LONGER | (1 << 1),
		ROLLING_LONGER_END				= TAG_ROLLING_LONGER | (1 << 2),
		
		CLOUCHY_START					= TAG_CLOUCHY | (1 << 0),
		CLOUCHY_END						= TAG_CLOUCHY | (1 << 1),IGNORE
	}
	
	private delegate void FuncA();
	public enum eENTER_STATE
	{
		NONE	= 0,
		ENTER,
		EXIT
	}
	private ZOrderManager _zorder = null;
	// 親ぶたアクセス用ポインタ
	protected ParentPig _parent_pig = null;
	
	public bool _flat_collision = false;	// 座面コリジョン
	public bool _avoid_parent = false;		// 親ぶた回避フラグ
	
	public Boobs.ePOS _feed_pos = Boobs.ePOS.NONE;
	public Boobs.eFEED_TYPE _feed_type = Boobs.eFEED_TYPE.A;
	
	public Effect _effect = null;
	
	public LittlePig.eFEED_STATE _feed_state = LittlePig.eFEED_STATE.NONE;
	public LittlePig.eFEED_GO_BOOBS_STATE _feed_go_boobs_state = LittlePig.eFEED_GO_BOOBS_STATE.NONE;
	
	public bool _climb = false;
	public PresentBox _enter_box = null;
	public Food _collision_food = null;
	
	private bool _on_walk_scratch = false;
	
	/// <summary>
	/// Layers counted as sibling-piglet colliders; the trigger handlers test the other collider's
	/// layer against it with Utils.ChkBitmap.
	/// </summary>
	private int _layerMask = 0;
	/// <summary>
	/// ChangeTab clears the ITEM layer bit while the master is getting on or grabbing, and sets it
	/// otherwise.
	/// </summary>
	private int _other_layerMask = 0;
	
	/// <summary>
	/// Hole slot used for the play-area Z setting and the spawn position; it starts as this
	/// piglet's no but is replaced with a random slot on the first birth.
	/// </summary>
	private int _admission_no = 0;
	
	// 空の食器をアクセスしようとした時に配列が定まらずNullReferenceになるので初期化して対処(Arrayではなく伸縮可能なArrayListを使用)
	// あたっている対象と方向
	private ArrayList _collision_gt_list		= new ArrayList();
	/// <summary>
	/// ArrayList keeps duplicates and Remove drops only the first match, so every Add on enter must
	/// be paired with one Remove on exit or stale entries remain.
	/// </summary>
	private ArrayList _collision_friends_list	= new ArrayList();
	private ArrayList _collision_hole_list		= new ArrayList();
	
	private ArrayList _collision_status_list	= new ArrayList();
	private ArrayList _collision_setting_list	= new ArrayList();
	private ArrayList _collision_box_list		= new ArrayList();
	
	private ArrayList _collision_meal_list		= new ArrayList();
	private ArrayList _collision_collection_list= new ArrayList();
	
	/// <summary>
	/// Requests a hunger feeling only when a parent exists, the piglet is neither sleeping nor
	/// feeding, and no feeling is showing. The stomach value picks the call: above 60 nothing; 31
	/// to 60 gives SetFeeling(2,1000); 11 to 30 gives (2,500); 10 or less gives (1,50). Example:
	/// stomach 25 takes the (2,500) branch and returns true.
	/// </summary>
	private bool SetFeelingMilk()
	{
		bool ret = false;
		// 親にいなければ
		if (_parent_pig != null && _state != eSTATE.SLEEP && _state != eSTATE.FEED)
		{
			int stomach = d.stomach[(int)Data.eSON.PIG];
			if(!_feelings._visible)
			{
				// The last else-if is true whenever it is reached, since the earlier tests cover
				// every value above 10.
				if(stomach > 60)			  { }
				else if(stomach > 30)		{ SetFeeling( 2, 1000 );	ret = true;	}
				else if(stomach > 10)		{ SetFeeling( 2, 500 );		ret = true; }
				else if(stomach <= 10)		{ SetFeeling( 1, 50 );		ret = true;	}
			}
		}
		
		return ret;
	}
	
	private void SetFeelingHeart(int time, int probability )
	{
		// Random.Range with ints returns 0 to probability-1, so matching probability/2 is a
		// one-in-probability chance. Example: probability 10 fires only on 5, about 10%;
		// probability 1 gives Range(0,1) = 0 = 1/2 and always fires.
		if(!_feelings._visible && UnityEngine.Random.Range( 0, probability ) == probability / 2 ){
			_feelings.FeelingsHeart( _direction, time, 1.0f );
		}
	}
	
	/// <summary>
	/// Chooses which body parts are drawn on the lower sprite and which on the upper sprite. For
	/// the three downward-facing directions, the body goes up and the hip stays low. When
	/// horizontal inside a box, the shoulder moves up instead. Everything else uses the fore-body
	/// default.
	/// </summary>
	protected virtual void SetPartsHideLookin()
	{
		if(	_direction == eDIR.DIAGONAL_DOWNWARD ||
			_direction == eDIR.DOWNWARD_SIDE ||
			_direction == eDIR.DOWNWARD )
		{
			SetPartsActive( _sprite,		ePARTS.BODY,	false,	true );
			SetPartsActive( _sprite,		ePARTS.HIP,		true,	true );
			SetPartsActive( _upper_sprite,	ePARTS.BODY,	true,	true );
			SetPartsActive( _upper_sprite,	ePARTS.HIP,		false,	true );
			// Inside a present box the lower layer is pulled to z -100; otherwise it goes back to
			// 0. Each branch sets z explicitly so leaving the box undoes it.
			if(_enter_box != null) _lower.transform.localPosition = new Vector3( _lower.transform.localPosition.x, _lower.transform.localPosition.y, -100.0f );
			else				   _lower.transform.localPosition = new Vector3( _lower.transform.localPosition.x, _lower.transform.localPosition.y,    0.0f );
		}
		else if(_enter_box != null && _direction == eDIR.HORIZONTAL )
		{
			SetPartsActive( _sprite,		ePARTS.BODY,		true,	true );
			SetPartsActive( _sprite,		ePARTS.SHOULDER,	false,	true );
			SetPartsActive( _sprite,		ePARTS.HIP,			true,	true );
			SetPartsActive( _upper_sprite,	ePARTS.BODY,		false,	true );
			SetPartsActive( _upper_sprite,	ePARTS.SHOULDER,	true,	true );
			SetPartsActive( _upper_sprite,	ePARTS.HIP,			false,	true );
			_lower.transform.localPosition = new Vector3( _lower.transform.localPosition.x, _lower.transform.localPosition.y, -100.0f );
		}
		else
		{
			SetPartsHideForeBody();
			_lower.transform.localPosition = new Vector3( _lower.transform.localPosition.x, _lower.transform.localPosition.y, 0.0f );
		}
	}
	
	/// <summary>
	/// Picks the part split while suckling from the parent's facing, the teat slot (_feed_pos) and
	/// _feed_type; it dereferences _parent_pig, so a parent must exist. A matched case starts from
	/// SetPartsHideDefault, then shows both forefeet on the upper sprite, plus BACKFOOT_L for some
	/// type A cases, and returns. Any combination not listed, for example parent HORIZONTAL with
	/// TOP_L, falls through to SetPartsVisibleAll.
	/// </summary>
	protected virtual void SetPartsHideFeed()
	{
		// 背面
		if(_parent_pig._direction == eDIR.DOWNWARD)
		{
			if( _feed_pos == Boobs.ePOS.NONE || _feed_pos == Boobs.ePOS.TOP_R )
			{
				SetPartsHideDefault();
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
				return;
			}
			else if( _feed_pos == Boobs.ePOS.TOP_L ||
					 _feed_pos == Boobs.ePOS.TOP_C )
			{
				if( _feed_type == Boobs.eFEED_TYPE.A )
				{
					SetPartsHideDefault();
					
					SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
					SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
					SetPartsActive( _upper_sprite, ePARTS.BACKFOOT_L, true, true );
					return;
				}
			}
		}
		// 右面
		else if(_parent_pig._direction == eDIR.HORIZONTAL)
		{
			if(_feed_pos == Boobs.ePOS.TOP_RR || _feed_pos == Boobs.ePOS.NONE)
			{
				SetPartsHideDefault();
				
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
				return;
			}
		}
		// 左面
		else if(_parent_pig._direction == eDIR.HORIZONTAL_UPWARD)
		{
			// Facing HORIZONTAL_UPWARD, TOP_C counts only for type B, while TOP_L counts for
			// either type.
			if( _feed_pos == Boobs.ePOS.TOP_RR || _feed_pos == Boobs.ePOS.NONE ||
				_feed_pos == Boobs.ePOS.TOP_L || (_feed_pos == Boobs.ePOS.TOP_C && _feed_type == Boobs.eFEED_TYPE.B) )
			{
				SetPartsHideDefault();
				
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
				return;
			}
		}
		// 正面
		else if(_parent_pig._direction == eDIR.UPWARD_SIDE)
		{
			if( _feed_pos == Boobs.ePOS.NONE || _feed_pos == Boobs.ePOS.TOP_R)
			{
				SetPartsHideDefault();
				
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
				return;
			}
			else if(_feed_pos == Boobs.ePOS.TOP_L && _feed_type == Boobs.eFEED_TYPE.A )
			{
				SetPartsHideDefault();
				
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
				SetPartsActive( _upper_sprite, ePARTS.BACKFOOT_L, true, true );
				return;
			}
		}
		else if(_parent_pig._direction == eDIR.UPWARD)
		{
			if(_feed_pos == Boobs.ePOS.NONE || _feed_pos == Boobs.ePOS.TOP_R)
			{
				SetPartsHideDefault();
				
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
				return;
			}
			else if(_feed_pos == Boobs.ePOS.TOP_C && _feed_type == Boobs.eFEED_TYPE.A )
			{
				SetPartsHideDefault();
				
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_L, true, true );
				SetPartsActive( _upper_sprite, ePARTS.FOREFOOT_R, true, true );
				SetPartsActive( _upper_sprite, ePARTS.BACKFOOT_L, true, true );
				return;
			}
		}
		
		
		SetPartsVisibleAll();
	}
	
	/// <summary>
	/// Movement is refused while an obstacle collider is set. It is also refused when the parent
	/// cannot turn toward a side and this piglet is in that side's collider list. The
	/// _on_walk_scratch test is an else branch, so it applies only when there is no parent or the
	/// parent has no turning restriction.
	/// </summary>
	protected virtual bool IsValidMove()
	{
		// 目標地点移動不可能
		if(_collider_obstacle != null) return false;
		
		// 親ぶたの移動時の判定
		if(_parent_pig != null && _parent_pig._impossible_to_turn != eSIDE.IGNORE)
		{
			// ぶたが来た方向と行き先は除外
			if(
					(_parent_pig._impossible_to_turn == eSIDE.LEFT  && _parent_pig._L_collider_list.Contains(this)) ||
					(_parent_pig._impossible_to_turn == eSIDE.RIGHT && _parent_pig._R_collider_list.Contains(this))
			)
				return false;
		}
		// ひっくり返った状態のスクラッチだったら
		else if(_on_walk_scratch == true) return false;
		
		// Reached when no rule above blocks the move, including a parent turning restriction that
		// this piglet is not listed on.
		return true;
	}
	
	public bool IsMove()
	{
		// DASH counts as moving only while not heading for the teats; a dash toward them reports
		// false.
		if(	_state == eSTATE.WALK ||
			_state == eSTATE.RUN || ( _state == eSTATE.DASH && _feed_go_boobs_state == LittlePig.eFEED_GO_BOOBS_STATE.NONE))
				return true;
				
		return false;
	}
	
	// コア同士の衝突チェック
	protected virtual bool ChkCoreCollision()
	{
		// 親ぶたが給餌中でなければ有効とする
		if(_parent_pig._state != eSTATE.FEED) return true;
		
		// Reached only while the parent is feeding. Core contact is then not treated as something
		// to avoid, so the enter handler skips the forced-target cancel and DoAvoidParent.
		return false;
	}
	
	/// <summary>
	/// Applied on a tab change and at the end of arrival. It updates the ITEM mask, cancels any
	/// forced target and stops the piglet where it stands. It also sets _play_count to 1 unless
	/// sleeping, then recolours the shadow for the tab.
	/// </summary>
	public void ChangeTab( PigManager.eTAB tab )
	{
		// マスター触りなどでは無効
		if(IsMasterGeton() || IsMasterGrab())
			_other_layerMask &= (~(1 << LayerMask.NameToLayer( "ITEM" )));
		else
			_other_layerMask |= (1 << LayerMask.NameToLayer( "ITEM" ));
		_force_target.Ignore();
		_target = transform.localPosition;
		
		// 睡眠中は塗り変えない
		if(_state != eSTATE.SLEEP) _play_count = 1;
		
		SetShadowColor( tab );
	}
	
	/// <summary>
	/// Places the piglet straight onto a teat. The teat slot is this piglet's no cast to
	/// Boobs.ePOS, so each piglet index maps to its own slot. Direction and side come from the
	/// parent's feed-motion table for that slot.
	/// </summary>
	public void OpeningFeed()
	{
		Running();
		
		_feed_pos = (Boobs.ePOS)no;
		Boobs.sFeedMotion motion = _parent_pig._boobs.GetFeedMotion( _direction, _side, _feed_pos );
		_direction	= motion.dir;
		_side		= motion.side;
		Utils.TurnTo( _side, transform );
		
		Vector2 correct = _parent_pig._boobs.GetBoobsCorrectPosition( _feed_pos );
		// The nose's z is dropped by the Vector2 cast. The body is shifted by the gap so the nose
		// lands on the teat. Example: correct (10,5) and nose (8,2) move the transform by (2,3),
		// with z kept.
		Vector2 distance = correct - (Vector2)PartsPos( ePARTS.NOSE );
		transform.localPosition = new Vector3( transform.localPosition.x + distance.x, transform.localPosition.y + distance.y, transform.localPosition.z );
		StartFeed();
		
		SetShadowColor( PigManager.eTAB.MODE_2 );
		
		// _feed_type is set to A before the feed animation is chosen, because ChgFeedAnimation
		// follows it.
		_feed_type	= Boobs.eFEED_TYPE.A;
		ChgFeedAnimation();
	}
	
	// あわあわ中
	public void BecomeBubble( Transform target, int elapse_time )
	{
		// A fresh Effect prefab is loaded and instantiated on each call; the reference kept in
		// _effect is what EndBubble later destroys.
		_effect = (Instantiate( Resources.Load( "prefab/Effect" ) ) as GameObject).GetComponent<Effect>();
		
		int layer = 300;
		_effect.BecomeBubble( target, 0.0f, this, 0.05f, layer, elapse_time );
		
		FadeoutOink();
	}
		
	// あわあわ終了
	public void EndBubble()
	{
		// Does nothing if the object is already inactive in the hierarchy. Otherwise it destroys
		// the bubble effect, puts all four colour blocks back to plain white, resets state, stops
		// running and deactivates the piglet.
		if(gameObject.activeInHierarchy)
		{
			if(_effect != null)
			{
				Destroy( _effect.gameObject );
				_effect = null;
			}
			
			// 初期カラーに戻す
			Color white = Color.white;
			_cb_upper_body.SetOverall(Library_SpriteStudio.KindColorOperation.NON,	ref white);
			_cb_body.SetOverall(KindColorOperation.NON,				ref white);
			_cb_upper_shadow.SetOverall(KindColorOperation.NON,		ref white);
			_cb_shadow.SetOverall(KindColorOperation.NON,			ref white);
			
			InitState( false, false );
			running = false;
			gameObject.SetActive( false );
		}
	}
	
	public void EndTitle()
	{
		// Only asks the effect to finish; _effect keeps its reference.
		if(_effect != null)
		{
			_effect.ForceEnd();
		}
	}
	
	// ヒナ到着処理開始
	public override void Admission( Hole hole, bool quickly )
	{
		// Arrival start: the piglet is activated in HIBER state with both shadows hidden, a sleep
		// animation and the stay collider. It is then handed to the hole. FixAdmission finishes
		// the arrival.
		Log(string.Empty);
		
		gameObject.SetActive( true );
		
		_hole = hole;
		HOLE_SIZE = 0.5f;
		// The first InitState argument comes from the master data flag WALK_FR for this DATA_ID.
		InitState( d.IsMaster( DATA_ID, WALK_FR, 0 ), false );
		Utils.TurnTo( _side, transform );
		_state = eSTATE.HIBER;
		
		_upper_shadow.HideSetForce( 0, true, true );
		_shadow.HideSetForce( 0, true, true );
		
		SetSleepAnimation();
		SetStayCollider();
		
		_admission_no = no;
		
		// 初回はランダムに出す
		if(hole._state == Hole.eHOLE_STATE.NONE && d.born[(int)Data.eSON.PIG] == 1)
		{
			// Int Range(0, 9) gives a slot from 0 to 8.
			_admission_no = UnityEngine.Random.Range( 0, 9 );
		}
		
		_play_area.SetPosZForHole( _admission_no, false );
		transform.localPosition = _play_area.GetPlayPos( _admission_no, true );
		
		// Z is forced to 3500 while in the hole; FixAdmission replaces it with the sorted Z order
		// value.
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, 3500.0f );
		
		_hole._force_visible = true;
		hole.Admission( this );
	}
	
	// ヒナ到着処理終了
	public override void FixAdmission()
	{
		//-- 影復活 --//
		_upper_shadow.HideSetForce( 0, false, true );
		// Instead of relying on trigger events, every contact state is recomputed here by polling
		// IsTouching with this piglet's BoxCollider2D. This covers the parent body, both side
		// boards, four foot plates, core, flat and all ten siblings.
		_shadow.HideSetForce( 0, false, true );
		
		// Reapplies the current tab so the ITEM mask and the stop-in-place target match the live
		// game.
		ChangeTab( _pm._tab );
		_play_area.SetPosZForHole( _admission_no, true );
		
		//-- コリジョン確認 --//
		BoxCollider2D my_col = _collider.GetComponent< BoxCollider2D >();
			
		// ボディ
		if(_parent_pig.IsTouching(my_col))
		{
			Log( "[COLLISION] : collider" );
			_parent_collision = true;
		}
		else
		{
			_parent_collision = false;
		}
		
		// 左板
		if(_parent_pig._L_collider.GetComponent< BoxCollider2D >().IsTouching( my_col ))
		{
			Log( "[COLLISION] : EnterColliderL" );
			// Using the Enter and Exit helpers keeps the parent's side lists and the
			// _from_front/_from_back flags consistent with what a trigger would have done.
			EnterColliderL();
		}
		else
		{
			ExitColliderL();
		}
		
		// 右末端
		if(_parent_pig._R_collider.GetComponent< BoxCollider2D >().IsTouching( my_col ))
		{
			Log( "[COLLISION] : EnterColliderR" );
			EnterColliderR();
		}
		else
		{
			ExitColliderR();
		}
		
		//-- プレートとの左右前足 --//
		if(_parent_pig._collider_forefoot_L.IsTouching( my_col ))
		{
			Log( "[COLLISION] : FOREFOOT_L" );
			
			// _collision_pos is a bit set, so each foot is OR-ed in or masked out on its own and
			// the other feet are left alone.
			_collision_pos |= eCOLLISION.FOREFOOT_L;
		}
		else
		{
			_collision_pos &= ~eCOLLISION.FOREFOOT_L;
		}
		
		if(_parent_pig._collider_forefoot_R.IsTouching( my_col ))
		{
			Log( "[COLLISION] : FOREFOOT_R" );
			
			_collision_pos |= eCOLLISION.FOREFOOT_R;
		}
		else
		{
			_collision_pos &= ~eCOLLISION.FOREFOOT_R;
		}
		
		//-- プレートとの左右後ろ足 --//
		if(_parent_pig._collider_backfoot_L.IsTouching( my_col ))
		{
			Log( "[COLLISION] : BACKFOOT_L" );
			
			_collision_pos |= eCOLLISION.BACKFOOT_L;
		}
		else
		{
			_collision_pos &= ~eCOLLISION.BACKFOOT_L;
		}
		
		if(_parent_pig._collider_backfoot_R.IsTouching( my_col ))
		{
			Log( "[COLLISION] : BACKFOOT_R" );
			
			_collision_pos |= eCOLLISION.BACKFOOT_R;
		}
		else
		{
			_collision_pos &= ~eCOLLISION.BACKFOOT_R;
		}
		
		//-- コアコリジョン --//
		if(_parent_pig._core_collider.IsTouching( my_col ))
		{
			_core_collision = true;
		}
		else
		{
			_core_collision = false;
		}
		
		//-- フラットコリジョン --//
		if(_parent_pig._flat_collider.IsTouching( my_col ))
		{
			_flat_collision = true;
		}
		else
		{
			_flat_collision = false;
		}		
		
		//-- ぶた同士 --//
		for(int i = 0; i < 10; i++)
		{
			// Each of the ten slots must hold a LittlePig with a collider. Both piglets'
			// _collider_list entries are written, so the pairing stays symmetric.
			LittlePig p		= (LittlePig)_parent_pig._little_pig[ i ];
			BoxCollider2D	col = p._collider.GetComponent< BoxCollider2D >();
			if(my_col.IsTouching( col ))
			{
				SetPigCollider( p.no, true );
				p.SetPigCollider( no, true );
			}
			else
			{
				SetPigCollider( p.no, false );
				p.SetPigCollider( no, false );
			}
		}
		
		// 起きてるならすぐ起きる
		if(d.IsMaster( DATA_ID, STUP_FR, 0 ))
		{
			// If the STUP_FR master flag is set, the piglet skips sleeping and stands up facing
			// front at once.
			_face_dir = PigAnimation.eFACE_DIR.FRONT;
			HiberToStandup();
		}
		
		Utils.TurnTo( _side, transform );
		
		running = true;
		
		// The Z order list is re-sorted before this piglet's _z_pos entry is read; that read value
		// replaces the 3500 set in Admission.
		_zorder.SortList();
		_zorder.DecideZOrder();
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, _zorder._z_pos[ no ] );
	}
	
	public override void Exit( Hole hole )
	{
		// Departure mirrors Admission: it frees the hole slot's Z, pushes z to 4000, stops
		// running, restores the scale and hides the shadows before the hole takes over.
		_hole = hole;
		
		_play_area.SetPosZForHole( _admission_no, false );
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, 4000.0f );
		
		running = false;
		transform.localScale = _default_scale;
		Utils.TurnTo( _side, transform );
		
		// 影消し
		_upper_shadow.HideSetForce( 0, true, true );
		_shadow.HideSetForce( 0, true, true );
				
		hole.Exit( this );
	}
	
	public override void FixExit()
	{
		// Departure end: contact flags and some lists are cleared. The TARGET, hole and meal lists
		// are not cleared here. The piglet then returns to its default position and is
		// deactivated.
		Log(string.Empty);

		_parent_collision = false;
		_core_collision = false;
	
		// クリア
		_collision_collection_list.Clear();
		
		_collision_friends_list.Clear();
		
		_collision_setting_list.Clear();
		_collision_status_list.Clear();
		_collision_box_list.Clear();
		
		transform.localPosition = _default_pos;
		_play_area.SetPosZForHole( _admission_no, true );
		
		gameObject.SetActive( false );
	}
	
	public override float FrontZ()
	{
		// One unit less than the upper sprite's world z, versus BackZ, which is one unit more than
		// the lower sprite's.
		return _upper_sprite.transform.position.z - 1.0f;
	}
	
	public override float BackZ()
	{
		return _sprite.transform.position.z + 1.0f;
	}
	
	// タグチェック
	public static bool Tag(eFEED_GO_BOOBS_STATE tag, eFEED_GO_BOOBS_STATE val )
	{
		// True when val's tag bits equal tag. Example: Tag(TAG_GETON, DIVE) compares 0x2001 &
		// 0xf000 = 0x2000 with 0x1000 and returns false; NONE masks to 0, which matches no tag.
		if( (int)tag == ( ( int )val & 0xf000 ) )
		{
			return true;
		}
		return false;	
	}
	
	public static bool Tag(eSUB_STATE tag, eSUB_STATE val )
	{
		if( (int)tag == ( ( int )val & 0xf000 ) )
		{
			return true;
		}
		return false;	
	}
	
	//子ぶた左板イベント:めくり
	private void EnterColliderL()
	{
		// Joins the parent's left list first. With no pig event running, _from_front is set only
		// when the parent is feeding (trouble, FEEDING or PRE_FINISH) or deeply sleeping;
		// otherwise both direction flags are cleared. During an event it is always set.
		_parent_pig.AddColliderList(eSIDE.LEFT, this);
		if(_pm._event == PigManager.ePIG_EVENT.NONE)
		{
			// 給餌中・睡眠中の判定
			if((_parent_pig._state == eSTATE.FEED && (ParentPig.Tag(ParentPig.eFEED.TAG_TROUBLE, _parent_pig._feed_state) ||
													  _parent_pig._feed_state == ParentPig.eFEED.FEEDING ||
													  _parent_pig._feed_state == ParentPig.eFEED.PRE_FINISH)) ||
				(_parent_pig._state == eSTATE.SLEEP && _parent_pig._sleep_state == eSLEEP.SLEEPING) )
			{
				_from_front = true;
			}
			else
			{
				_from_back 	= false;
				_from_front = false;
			}
		}
		else
		{
			_from_front = true;
		}
	}
	
	//子ぶた右板イベント:そっと置く
	private void EnterColliderR()
	{
		// Right-board contact marks the piglet as coming from behind and adds it to the parent's
		// right list.
		_parent_pig.AddColliderList(eSIDE.RIGHT, this);
		_from_back 	= true;
	}
	
	//子ぶた左板イベント:めくり
	private void ExitColliderL()
	{
		// With no event, _from_front is kept while the piglet still touches the core; during an
		// event it is always cleared.
		_parent_pig.RemoveColliderList(eSIDE.LEFT, this);
		if(_pm._event == PigManager.ePIG_EVENT.NONE)
		{
			// いつの間にかリストから除外されたらフラグを下ろす
			if(!_core_collision){
				_from_front = false; // 下に来てフロントにいない場合は向きを更新させない
			}
		}
		else
		{
			_from_front = false;
		}
	}
	
	//子ぶた右板イベント:そっと置く
	private void ExitColliderR()
	{
		_parent_pig.RemoveColliderList(eSIDE.RIGHT, this);
		_from_back 	= false;
	}
	
	public void SetPigCollider( int no, bool collision )
	{	
		// Indexed by the other piglet's no, so no must be a valid slot in _collider_list.
		_collider_list[ no ] = collision;
	}
	
	//===============================================================
	//
	//===============================================================
	public override void OnPigTriggerEnter2D( Collider2D other )
	{
		// 親が見つからない場合は処理無効(捨て駒予防)
		if(_parent_pig == null) return;
		
		// Every trigger collider must have a parent transform. The branches below are tested in
		// order and only the first match runs, so the layer tests take precedence over the name
		// tests further down.
		GameObject parent = other.transform.parent.gameObject;
		if(other.gameObject.layer == LayerMask.NameToLayer( "TARGET" ))
		{
			// 指は除外
			if(other.gameObject.name != "Finger")
			{
				// 卵は除外
				GenericTarget gt = other.GetComponent< GenericTarget >();
				// Each added GenericTarget is removed again by the matching exit branch, which
				// applies the same filter.
				if(gt != null && gt.no != 10)
					_collision_gt_list.Add( gt );
			}
		}
		else if(Chick.IsColliderChickOrDuck(other))
		{
			GenericCollider col = other.GetComponent< GenericCollider >();
			// Chick and duck colliders must carry a GenericCollider; their target object, not the
			// collider, is what gets stored.
			_collision_friends_list.Add( col._gt );
		}
		else if(other.gameObject.layer == LayerMask.NameToLayer( "FOOD" ))
		{
			// Only one food is remembered, so the latest one entered replaces any earlier one, and
			// leaving any food clears it.
			_collision_food = other.gameObject.GetComponent< Food >();
		}
		else if(other.gameObject.layer == LayerMask.NameToLayer( "FRIEND" ))
		{
			GenericCollider col = other.GetComponent< GenericCollider >();
			if(col != null && col._gt.IsRabbit())
				_collision_friends_list.Add( col._gt );
		}
		else if(other.gameObject.layer == LayerMask.NameToLayer( "ITEM" ))
		{
			ExObject obj = other.gameObject.GetComponent< ExObject >();
			
			PresentBox pb = other.gameObject.GetComponent< PresentBox >();
			if(pb != null)
			{
				// PresentBox is tested before the button check, so a box is never sorted as a
				// button.
				_collision_box_list.Add( obj.GetComponent< PresentBox >() );
			}
			else if(obj != null && obj.IsButton())
			{
				// ボタン
				Table	table	= other.gameObject.GetComponent< Table >();
				// The button's Table type decides the list; CHARACTER, LEVEL and NODE share the
				// status list and store the StatusButton component.
				if(table._type == Table.eBUTTON.MEAL)
				{
					_collision_meal_list.Add( table );
				}
				else if(table._type == Table.eBUTTON.COLLECTION)
				{
					_collision_collection_list.Add( table );
				}
				else if(table._type == Table.eBUTTON.SETTING)
				{
					_collision_setting_list.Add( table );
				}
				else if(table._type == Table.eBUTTON.CHARACTER ||
						table._type == Table.eBUTTON.LEVEL ||
						table._type == Table.eBUTTON.NODE)
				{
					_collision_status_list.Add( other.gameObject.GetComponent< StatusButton >() );
				}
			}
			else if(obj != null && obj.no == 72)
			{
				// An ExObject with no 72 is also filed as a present box.
				_collision_box_list.Add( obj.GetComponent< PresentBox >() );
			}
			else if(other.gameObject.name == "Hole")
			{
				Hole hole = other.GetComponent< Hole >();
				_collision_hole_list.Add( hole );
			}
		}
		// 土台への衝突
		else if(other.gameObject.name == "core")
		{
			// コアが既に衝突している場合はコリジョンにあたっていない方を優先したいので除外
			if(!_core_collision)
			{	
				// Only the first core contact runs this block, so staying on the core does not
				// reset the target again. The avoid flag is reset on each fresh contact.
				_core_collision = true; // あたり判定始めたとき
				
				// 回避フラグも戻す
				_avoid_parent = false;
				
				// When the parent is not feeding, any forced target is cancelled and avoidance
				// starts.
				if(ChkCoreCollision())
				{
					_force_target.Ignore();
					
					// 特定の条件まで回避を行う必要があるのでスルー有効まで処理
					DoAvoidParent();
				}
				
				// 撫で撫で中や権利の利用中だったらスルーしない
				if(_climb == false && _feed_state == eFEED_STATE.NONE && LittlePig.Tag(eFEED_GO_BOOBS_STATE.TAG_GETON, _feed_go_boobs_state) == false)
				{
					// 親ぶたあたり判定開始時点のものを目的地に設定
					_target = transform.localPosition;
				}
			}
		}
		// フラットへの衝突
		else if(other.gameObject.name == "flat")
		{
			_flat_collision = true;
		}
		// 子ぶた
		else if(Utils.ChkBitmap( other.gameObject.layer, _layerMask ) )
		{
			// The sibling is found through the collider's parent object. The pair flag is set and
			// _collider_count rises; the exit branch reverses both.
			LittlePig p = parent.GetComponent< LittlePig >();
			SetPigCollider( p.no, true );
			_collider_count++;
		}
		// 左板
		else if(other.gameObject.name == "collider_L")
		{
			EnterColliderL();
			
		}
		// 右板
		else if(other.gameObject.name == "collider_R")
		{
			EnterColliderR();
		}
		// 親豚
		else if(parent.name == "ParentPig" &&
				other.gameObject.name == "collider")
		{
			// ゲットオン中に来た場合はスルー対象にしない
			if(_parent_collision != true && _core_collision != true && ChkCoreCollision())
			{
				// The forced target is cancelled only on a first touch of the parent body, when
				// the core is also untouched and the parent is not feeding.
				_force_target.Ignore();
			}
			
			_parent_collision = true;
		}
		// プレートコライダー
		else if(parent.name == "ForeFoot_L_Top") // topとなっているが実際は子ブタのコライダーになる
		{
			// Foot-plate contacts are recognised by the parent object's name and set one
			// _collision_pos bit each.
			_collision_pos |= eCOLLISION.FOREFOOT_L;
		}
		else if(parent.name == "ForeFoot_R_Top")
		{
			_collision_pos |= eCOLLISION.FOREFOOT_R;			
		}
		else if(parent.name == "BackFoot_L_Top")
		{
			_collision_pos |= eCOLLISION.BACKFOOT_L;
		}
		else if(parent.name == "BackFoot_R_Top")
		{
			_collision_pos |= eCOLLISION.BACKFOOT_R;
		}
	}
	
	//===============================================================
	//
	//===============================================================
	public override void OnPigTriggerStay2D( Collider2D other )
	{
		
	}

	//===============================================================
	//
	//===============================================================
	public override void OnPigTriggerExit2D( Collider2D other )
	{
		// 親が見つからない場合は処理無効(捨て駒予防)
		if(_parent_pig == null) return;
		
		// Mirrors OnPigTriggerEnter2D branch for branch, so every list entry and flag it set is
		// undone here.
		GameObject parent = other.transform.parent.gameObject;
		
		if(other.gameObject.layer == LayerMask.NameToLayer( "TARGET" ))
		{
			// 指は除外
			if(other.gameObject.name != "Finger")
			{
				// 卵は除外
				GenericTarget gt = other.GetComponent< GenericTarget >();
				if(gt != null && gt.no != 10)
					_collision_gt_list.Remove( gt );
			}
		}
		else if(Chick.IsColliderChickOrDuck(other))
		{
			GenericCollider col = other.GetComponent< GenericCollider >();
			_collision_friends_list.Remove( col._gt );
		}
		else if(other.gameObject.layer == LayerMask.NameToLayer( "FOOD" ))
		{
			_collision_food = null;
		}
		else if(other.gameObject.layer == LayerMask.NameToLayer( "FRIEND" ))
		{
			GenericCollider col = other.GetComponent< GenericCollider >();
			if(col != null && col._gt.IsRabbit())
				_collision_friends_list.Remove( col._gt );
		}
		else if(other.gameObject.layer == LayerMask.NameToLayer( "ITEM" ))
		{
			ExObject obj = other.gameObject.GetComponent< ExObject >();
			
			PresentBox pb = other.gameObject.GetComponent< PresentBox >();
			if(pb != null)
			{
				_collision_box_list.Remove( obj.GetComponent< PresentBox >() );
			}
			else if(obj != null && obj.IsButton())
			{
				// ボタン
				Table	table	= other.gameObject.GetComponent< Table >();
				if(table._type == Table.eBUTTON.MEAL)
				{
					_collision_meal_list.Remove( table );
				}
				else if(table._type == Table.eBUTTON.COLLECTION)
				{
					_collision_collection_list.Remove( table );
				}
				else if(table._type == Table.eBUTTON.SETTING)
				{
					_collision_setting_list.Remove( table );
				}
				else if(table._type == Table.eBUTTON.CHARACTER ||
						table._type == Table.eBUTTON.LEVEL ||
						table._type == Table.eBUTTON.NODE)
				{
					_collision_status_list.Remove( other.gameObject.GetComponent< StatusButton >() );
				}
			}
			else if(obj != null && obj.no == 72)
			{
				_collision_box_list.Remove( obj.GetComponent< PresentBox >() );
			}
			else if(other.gameObject.name == "Hole")
			{
				Hole hole = other.GetComponent< Hole >();
				_collision_hole_list.Remove( hole );
			}
		}
		// 土台への衝突
		else if(other.gameObject.name == "core")
		{
			// Leaving the core clears _from_front unless the piglet is still in the parent's left
			// list, and always clears _backward.
			_core_collision = false;
			
			// いつの間にかリストから除外されたらフラグを下ろす
			if(!_parent_pig._L_collider_list.Contains( this ))
			{
				_from_front = false; // 下に来てフロントにいない場合は向きを更新させない
			}
			
			 _backward  = false;
		}
		// フラットへの衝突
		else if(other.gameObject.name == "flat")
		{
			_flat_collision = false;
		}
		// 子ぶた
		else if(Utils.ChkBitmap( other.gameObject.layer, _layerMask ) ){
			LittlePig p = parent.GetComponent< LittlePig >();
			
			SetPigCollider( p.no, false );
			// Paired with the increment on enter; an exit without a matching enter would take the
			// count below its true value.
			_collider_count--;
		}
		// 左板
		else if(other.gameObject.name == "collider_L")
		{
			// Same rules as ExitColliderL, inlined here.
			_parent_pig.RemoveColliderList(eSIDE.LEFT, this);
			if(_pm._event == PigManager.ePIG_EVENT.NONE)
			{
				// いつの間にかリストから除外されたらフラグを下ろす
				if(!_core_collision){
					_from_front = false; // 下に来てフロントにいない場合は向きを更新させない
				}
			}
			else
			{
				_from_front = false;
			}
		}
		// 右末端
		else if(other.gameObject.name == "collider_R")
		{
			_parent_pig.RemoveColliderList(eSIDE.RIGHT, this);
			_from_back 	= false;
		}
		// 親豚
		else if(parent.name == "ParentPig" &&
				other.gameObject.name == "collider")
		{
			// Leaving the parent body also ends the backward and avoid states.
			_parent_collision 	= false;
			_backward			= false;
			_avoid_parent		= false;
		}
		// プレートコライダー
		else if(parent.name == "ForeFoot_L_Top")  // topとなっているが実際は子ブタのコライダーになる
		{
			// Only this foot's bit is cleared; any other foot still touching keeps its bit.
			_collision_pos &= ~eCOLLISION.FOREFOOT_L;
		}
		else if(parent.name == "ForeFoot_R_Top")
		{
			_collision_pos &= ~eCOLLISION.FOREFOOT_R;			
		}
		else if(parent.name == "BackFoot_L_Top")
		{
			_collision_pos &= ~eCOLLISION.BACKFOOT_L;
		}
		else if(parent.name == "BackFoot_R_Top")
		{
			_collision_pos &= ~eCOLLISION.BACKFOOT_R;
		}
	}
}
