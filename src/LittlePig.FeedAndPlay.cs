using UnityEngine;
using DATA = data.MASTER_DATA;

/// <summary>
/// LittlePig's nursing and play steps: the teat reached, the feed, the roll, the climb and the stays that play.
/// </summary>
public partial class LittlePig : Pig
{
	private int _sitting_count = 0;		// sitting or look-in loops left

	// Each frame, before its state's update.
	private void DoFeedAndPlay()
	{
		// On the parent's flat back while she lies down (tree: jump).
		_climb = _flat_collision && ( _parent_pig._state == eSTATE.SLEEP || ( _parent_pig._state == eSTATE.FEED && _parent_pig._feed_state != ParentPig.eFEED.FEEDING ) ) && DATA.IsMaster( DATA_ID, DataStatus.LPIG_PLAYFUL, DataStatus.LPIG_DATA_JUMP );
		if( _stay_state == eSTAY.CREEPING )
		{
			Vector2 p = Vector2.MoveTowards( transform.localPosition, GetBoobsTargetFitNose(), 1.0f );
			transform.localPosition = new Vector3( p.x, p.y, transform.localPosition.z );
		}
		// The dive for the teat is no free move (IsMove), it goes on here.
		if( _state == eSTATE.DASH && _feed_go_boobs_state == eFEED_GO_BOOBS_STATE.DIVE ) MoveTowards( _walk_speed*0.15f );
		if( _state == eSTATE.FEED ) UpdateFeed();
		else if( _state == eSTATE.ROLLING ) UpdateRolling();
		else if( _feed_state != eFEED_STATE.NONE && _pm._tab != PigManager.eTAB.MODE_4 && _parent_pig._feed_state != ParentPig.eFEED.FEEDING ) LeaveBoobs();
		else if( _feed_state == eFEED_STATE.GOTO_BOOBS && _force_target.boobs < Boobs.ePOS.MAX && Vector2.Distance( PartsPos( ePARTS.NOSE ), _parent_pig._boobs.GetBoobsCorrectPosition( _feed_pos ) ) < 10 ) StartFeed();
		else if( _state == eSTATE.STAY && !_sprite.AnimationCheckPlay() ) DoStayAction();
	}

	// Lets go of the teat (or the way to it).
	private void LeaveBoobs()
	{
		_parent_pig._boobs.ReleaseBoobs( _feed_pos );
		_feed_pos = Boobs.ePOS.NONE;
		_feed_state = eFEED_STATE.NONE;
		_feed_go_boobs_state = eFEED_GO_BOOBS_STATE.NONE;
		_force_target.Ignore();
		_sub_state = eSUB_STATE.NONE;
		_turn_animation = false;
		SetPartsVisibleAll();
	}

	// Each ended animation plays the feed again (after a push's change, in the other pose); it leaves once she stops nursing.
	private void UpdateFeed()
	{
		if( _parent_pig._state == eSTATE.FEED && _parent_pig._feed_state != ParentPig.eFEED.START && _parent_pig._feed_state != ParentPig.eFEED.FEEDING )
		{
			LeaveBoobs();
			StartStay( _face_dir );
			return;
		}
		if( _sprite.AnimationCheckPlay() ) return;
		if( _turn_animation )
		{
			_turn_animation = false;
			_feed_type = ( _feed_type == Boobs.eFEED_TYPE.A ) ? Boobs.eFEED_TYPE.B : Boobs.eFEED_TYPE.A;
		}
		_feed_state = eFEED_STATE.FEEDING;
		ChgFeedAnimation();
		SetPartsHideFeed();
	}

	// A roll to the side slides on along _angle, the forward roll goes on in three parts; then it stays.
	private void UpdateRolling()
	{
		EventLittlePig self = (EventLittlePig)this;
		if( self._rolling_state == eROLLING_STATE.ROLLING )
		{
			Vector2 p = Utils.GetPosFromDistanceAndAngle( transform.localPosition, 1.0f, _angle );
			transform.localPosition = new Vector3( p.x, p.y, transform.localPosition.z );
		}
		if( _sprite.AnimationCheckPlay() ) return;
		if( self._rolling_state == eROLLING_STATE.ROLLING_LONGER_START )
		{
			self._rolling_state = eROLLING_STATE.ROLLING_LONGER;
			PlayAnimationAll( "rolling_longer_" + _direction, 2, 1.0f );
		}
		else if( self._rolling_state == eROLLING_STATE.ROLLING_LONGER )
		{
			self._rolling_state = eROLLING_STATE.ROLLING_LONGER_END;
			PlayAnimationAll( "rolling_longer_end_" + _direction, 1, 1.0f );
		}
		else
		{
			self._rolling_state = eROLLING_STATE.NONE;
			_prev_state = eSTATE.ROLLING;
			StartStay( _face_dir );
		}
	}

	// A stay's animation has ended: the get-on, play, sitting and look-in stays go on or end; an idle piglet may look in or sit.
	private void DoStayAction()
	{
		_on_walk_scratch = false;
		if( _stay_state == eSTAY.GET_ON && _feed_go_boobs_state == eFEED_GO_BOOBS_STATE.GETON )
		{
			_stay_state = eSTAY.CREEPING;
			_feed_go_boobs_state = eFEED_GO_BOOBS_STATE.CREEPING;
			PlayAnimationAll( "creeping_" + _direction, 2, 1.0f );
		}
		else if( Tag( eSTAY.TAG_GETON, _stay_state ) )
		{
			if( _feed_go_boobs_state == eFEED_GO_BOOBS_STATE.CREEPING ) _feed_go_boobs_state = eFEED_GO_BOOBS_STATE.GETOFF;
			InitGetonObj();
			_stay_state = eSTAY.GET_OFF;
			SetGetOffAnimation();
		}
		else if( _stay_state == eSTAY.GET_OFF && _feed_go_boobs_state == eFEED_GO_BOOBS_STATE.GETOFF )
		{
			// Off the feeding sibling it dives for the teat.
			_stay_state = eSTAY.NONE;
			_state = eSTATE.DASH;
			_walk_speed = 25.0f;
			_target = GetBoobsTargetFitNose();
			_feed_go_boobs_state = eFEED_GO_BOOBS_STATE.DIVE;
		}
		else if( _stay_state == eSTAY.GET_OFF || _stay_state == eSTAY.PLAYFUL_TURN || _stay_state == eSTAY.GRAB )
		{
			InitPlayfulObj();
			_stay_state = eSTAY.NORMAL;
		}
		else if( Tag( eSTAY.TAG_SITTING, _stay_state ) )
		{
			if( --_sitting_count <= 0 ){ SetSittingEndAnimation(); _stay_state = eSTAY.NORMAL; }
			else if( IsPossibleToScratch( _face_dir ) && Random.Range( 0, 3 ) == 0 ){ _on_walk_scratch = true; SetScratchAnimation( (eSIDE)Random.Range( 0, 2 ) ); }
			else if( _sitting_face.Contains( PigAnimation.eFACE_DIR.UP ) && Random.Range( 0, 3 ) == 0 )
			{
				PigAnimation.eFACE_DIR to = ( _face_dir == PigAnimation.eFACE_DIR.UP ) ? PigAnimation.eFACE_DIR.FRONT : PigAnimation.eFACE_DIR.UP;
				SetSittingChgAnimation( _face_dir, to );
				_face_dir = to;
			}
			else SetSittingAnimation();
		}
		else if( Tag( eSTAY.TAG_LOOKIN, _stay_state ) )
		{
			if( --_sitting_count <= 0 ){ SetLookinEndAnimation(); SetPartsVisibleAll(); _enter_box = null; _stay_state = eSTAY.NORMAL; }
			else if( Random.Range( 0, 3 ) == 0 )
			{
				PigAnimation.eFACE_DIR to = (PigAnimation.eFACE_DIR)Random.Range( (int)PigAnimation.eFACE_DIR.FRONT_L, (int)PigAnimation.eFACE_DIR.DOWN_L );
				SetLookinChgAnimation( to );
				_face_dir = to;
			}
			else SetLookinAnimation();
		}
		// Idle (tree: sitting): at a table of the tabs or a present box it may look in, else sit.
		else if( DATA.IsMaster( DATA_ID, DataStatus.LPIG_SITTING_FR, 0 ) )
		{
			if( _collision_meal_list.Count + _collision_collection_list.Count + _collision_setting_list.Count + _collision_status_list.Count + _collision_box_list.Count > 0 && Random.Range( 0, 2 ) == 0 )
			{
				_enter_box = ( _collision_box_list.Count > 0 ) ? (PresentBox)_collision_box_list[0] : null;
				_stay_state = eSTAY.LOOKIN;
				_sitting_count = Random.Range( 3, 8 );
				SetLookinStartAnimation();
				SetPartsHideLookin();
			}
			else if( IsPossibleToSitting( _face_dir ) )
			{
				_stay_state = eSTAY.SITTING;
				_sitting_count = Random.Range( 3, 8 );
				SetSittingStartAnimation();
			}
		}
	}
}
