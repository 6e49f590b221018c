/*
 * Drives a little pig's per-frame look and movement: sitting, scratching and look-in clips,
 * collider placement, random oinks, struggling while staying, and avoidance between siblings that
 * touch. Every animation setter applies one clip with the same arguments to _sprite,
 * _upper_sprite, _shadow and _upper_shadow, so the four layers stay in step. Avoid walks the
 * flagged collision slots and calls AvoidIndividual for each running sibling. AvoidIndividual
 * branches on this pig's state and the other's, and does one of three things: it nudges
 * localPosition, starts a new state (roll, sleep, stay, turn, dash, get-on, play), or pushes the
 * other pig. A false return from AvoidIndividual ends the loop for the rest of that Avoid call.
 */
using UnityEngine;
using System;

/// <summary>
/// リトルピッグ
/// </summary>
public partial class LittlePig : Pig
{
	////////////////////////////////////////////
	//初期化/////////////////////////////////////
	////////////////////////////////////////////

	#region "初期化"

	#endregion

	/////////////////////////////////////
	//アニメーションセット///////////////////
	/////////////////////////////////////

	#region "座りアニメーションセット"
	protected override void SetSittingStartAnimation ()
	{
		// Start, change and end of sitting run at 0.9 fps, while the sitting loop below runs at 1.
		float fps = 0.9f;
		
		//アニメーションセット
		SetSittingStart(_sprite, _direction, _face_dir, fps);
		SetSittingStart(_upper_sprite, _direction, _face_dir, fps);
		SetSittingStart(_shadow, _direction, _face_dir, fps);
		SetSittingStart(_upper_shadow, _direction, _face_dir, fps);
	}

	protected override void SetSittingAnimation ()
	{
		// SetSitting alone takes a frame argument, fixed at 1 here.
		float fps = 1;
		int frame = 1;
		
		//アニメーションセット
		SetSitting(_sprite, _direction, _face_dir, fps, frame);
		SetSitting(_upper_sprite, _direction, _face_dir, fps, frame);
		SetSitting(_shadow, _direction, _face_dir, fps, frame);
		SetSitting(_upper_shadow, _direction, _face_dir, fps, frame);
	}

	/// <summary>
	/// Face directions come from the arguments rather than _face_dir, and _face_dir is not updated
	/// here.
	/// </summary>
	protected override void SetSittingChgAnimation (PigAnimation.eFACE_DIR from, PigAnimation.eFACE_DIR to)
	{
		float fps = 0.9f;
		
		//アニメーションセット
		SetSittingChg(_sprite, _direction, from, to, fps);
		SetSittingChg(_upper_sprite, _direction, from, to, fps);
		SetSittingChg(_shadow, _direction, from, to, fps);
		SetSittingChg(_upper_shadow, _direction, from, to, fps);
	}

	protected override void SetSittingEndAnimation ()
	{
		float fps = 0.9f;
		
		//アニメーションセット
		SetSittingEnd(_sprite, _direction, _face_dir, fps);
		SetSittingEnd(_upper_sprite, _direction, _face_dir, fps);
		SetSittingEnd(_shadow, _direction, _face_dir, fps);
		SetSittingEnd(_upper_shadow, _direction, _face_dir, fps);
	}
	#endregion
	
	#region "掻くアニメーションセット"
	protected override void SetScratchAnimation (ExObject.eSIDE legs)
	{
		// When d.IsMaster(DATA_ID, DataStatus.LPIG_SCRATCH) is false, the method logs and returns,
		// so no layer changes clip.
		if ( ! d.IsMaster( DATA_ID, DataStatus.LPIG_SCRATCH ) ){
			Log(""); return;
		}

		float fps = 0.9f;
		
		//アニメーションセット
		SetScratch(_sprite, _direction, legs, fps);
		SetScratch(_upper_sprite, _direction, legs, fps);
		SetScratch(_shadow, _direction, legs, fps);
		SetScratch(_upper_shadow, _direction, legs, fps);
	}
	#endregion

	#region "座り見つめるアニメーションセット"
	/// <summary>
	/// These look-in setters are not overrides. Start and end take no face direction, and the loop
	/// uses _face_dir.
	/// </summary>
	protected void SetLookinStartAnimation ()
	{
		float fps = 1.0f;
		
		//アニメーションセット
		SetLookinStart(_sprite, _direction, fps);
		SetLookinStart(_upper_sprite, _direction, fps);
		SetLookinStart(_shadow, _direction, fps);
		SetLookinStart(_upper_shadow, _direction, fps);
	}
	
	protected void SetLookinAnimation ()
	{
		float fps = 1.0f;
		
		//アニメーションセット
		SetLookin(_sprite, _direction, _face_dir, fps);
		SetLookin(_upper_sprite, _direction, _face_dir, fps);
		SetLookin(_shadow, _direction, _face_dir, fps);
		SetLookin(_upper_shadow, _direction, _face_dir, fps);
	}
	
	/// <summary>
	/// The change runs from the current _face_dir to `to`, but _face_dir itself is left unchanged.
	/// </summary>
	protected void SetLookinChgAnimation (PigAnimation.eFACE_DIR to)
	{
		float fps = 1.0f;
		
		//アニメーションセット
		SetLookinChg(_sprite, _direction, _face_dir, to, fps);
		SetLookinChg(_upper_sprite, _direction, _face_dir, to, fps);
		SetLookinChg(_shadow, _direction, _face_dir, to, fps);
		SetLookinChg(_upper_shadow, _direction, _face_dir, to, fps);
	}
	
	protected void SetLookinEndAnimation ()
	{
		float fps = 1.0f;
		
		//アニメーションセット
		SetLookinEnd(_sprite, _direction, fps);
		SetLookinEnd(_upper_sprite, _direction, fps);
		SetLookinEnd(_shadow, _direction, fps);
		SetLookinEnd(_upper_shadow, _direction, fps);
	}
	#endregion
	
	#region "当たり判定セット"
	protected override void SetTurnCollider(){
		// Only acts when _end_frame is positive. It passes the current frame of _sprite and the
		// clip span, e.g. start 2 and end 10 give 8, along with the previous and current direction
		// and side.
		if ( _end_frame > 0 ) {
			int frame = GetFrameNow( _sprite );
			PigCollider.SetLittlePigTurn( _prev_direction , _prev_side , _direction , _side , _collider.transform , frame , _end_frame - _start_frame );
		}
	}
	
	protected override void SetWalkCollider ()
	{
		PigCollider.SetLittlePigWalk( _direction, _collider.transform );
	}
	
	protected override void SetRunCollider ()
	{
		// Running reuses the walking placement, so run and walk share one collider pose.
		PigCollider.SetLittlePigWalk( _direction, _collider.transform );
	}

	protected override void SetStayCollider()
	{
		PigCollider.SetLittlePigStay( _direction, _collider.transform );
	}
	
	protected override void SetSleepCollider()
	{
	}
	
	private void SetFeedCollider()
	{
		// Normal feeding places the collider from this pig's direction alone. Every other feed
		// type also passes the parent pig's direction and the feed type.
		if(_feed_type == Boobs.eFEED_TYPE.NORMAL)
		{
			PigCollider.SetLittlePigFeedNormal( _direction, _collider.transform, _feed_pos );
		}
		else
		{
			PigCollider.SetLittlePigFeedType( _parent_pig._direction, _direction, _collider.transform, _feed_type, _feed_pos );
		}
	}
	#endregion
	
	////////////////////////////////////////////
	//Update/////////////////////////////////////
	////////////////////////////////////////////

	
	#region "鳴く"
	private void DoOink()
	{
		// Only pigs with no at most 4 oink, and only while d.opening is NORMAL and the pig is not
		// asleep.
		if(no > 4) return;
		if(d.opening != GameData.eOPENING.NORMAL) return;
		if(_state == eSTATE.SLEEP) return;
		
		// The counter rises once per call. On the 50th call it rolls a 1-in-10 chance (Range(0,10)
		// yields 0–9) and resets to 0 whether or not a sound played. When it plays, pitch lands
		// between 0.8 and 1.0.
		_oink_counter++;
		if(_oink_counter >= 50)
		{
			if(UnityEngine.Random.Range(0, 10) == 1 )
			{
				//鳴き声のピッチをランダムで設定
				_audio_oink.pitch = 1f - UnityEngine.Random.Range(0f, 0.2f);
				
				//鳴き声
				PlayOink(1, 4);
			}
			_oink_counter = 0;
		}
	}
	#endregion
	
	#region "留まってるときにやることをまとめた"
	protected virtual void DoStayStruggle(Transform other_t)
	{
		// Struggling starts only from a NORMAL stay, when the pig is not climbing, not turning and
		// has no pending turn adjustment.
		if(_climb)	return;
		if(_stay_state == eSTAY.PLAYFUL_TURN)	return;
		if(_state == eSTATE.TURN)	return;
		if(_stay_state != eSTAY.NORMAL)	return;
		if(_adjust_turn_migration.dir != eDIR.IGNORE)	return;
		
		// STRUGGLE is set before any branch is chosen. If no branch fires, the pig still stays in
		// STRUGGLE, and the NORMAL guard above then blocks re-entry.
		_stay_state = eSTAY.STRUGGLE;

		//モチベーション
		int motivation = UnityEngine.Random.Range(0, 5);
		
		// Motivation is 0–4. A value of 3 with a ridden object and rolling allowed gives the first
		// slide. A value of 3 without a ridden object falls through to the dash check.
		if(_geton_obj != null && motivation == 3 && IsMasterRolling())
		{
			//立って周囲ピッグの押し出し
			Utils.TurnTo(_side, transform);
			SetRollingSlide1Animation(eSIDE.IGNORE);
			
			InitGetonObj();
			InitPlayfulObj();
		}
		else if(motivation == 2 && IsMasterRolling())
		{
			InitGetonObj();
			InitPlayfulObj();
			
			// The angle from the other pig to this one decides the response. It rolls forward 1
			// time in 5; otherwise it uses the push side, rolling 1 time in 20 (==10) and
			// otherwise playing the second slide toward that side.
			float angle = Utils.GetAngle( other_t.localPosition, transform.localPosition );
			if(IsRollingForward(angle) && UnityEngine.Random.Range(0, 5) == 1)
			{
				StartRollingForward();
				
				InitGetonObj();
				InitPlayfulObj();
			}
			else
			{
				eSIDE push_side = GetPushedTo( angle );
				if(UnityEngine.Random.Range(0, 20) == 10)
				{
					StartRolling( push_side, angle );
				}
				else
				{
					//立って周囲ピッグの押し出し
					Utils.TurnTo(_side, transform);
					SetRollingSlide2Animation(push_side);
				}
			}
		}
		//ダッシュ
		else if(d.IsMaster(DATA_ID, RUN_FR))
		{
			InitGetonObj();
			InitPlayfulObj();
			
			Utils.TurnTo(_side, transform);
			SetDashAnimation( _direction, _face_dir );
		}
	}

	protected virtual void DoStayStruggleStable(Transform other_t)
	{
		// This deterministic variant checks RUN_FR first, clears get-on and playful links before
		// entering STRUGGLE, and always dashes.
		if(d.IsMaster(DATA_ID, RUN_FR) == false) return;

		if(_climb)	return;
		if(_stay_state == eSTAY.PLAYFUL_TURN)	return;
		if(_state == eSTATE.TURN)	return;
		if(_stay_state != eSTAY.NORMAL)	return;
		if(_adjust_turn_migration.dir != eDIR.IGNORE)	return;

		InitGetonObj();
		InitPlayfulObj();
		_stay_state = eSTAY.STRUGGLE;

		//ダッシュ
		Utils.TurnTo(_side, transform);
		SetDashAnimation( _direction, _face_dir );
	}
	#endregion

	
	#region "Avoid Collider"
	protected virtual void Avoid()
	{
		// Returns with no work when the parent has no little pigs or no collisions were counted.
		if( _parent_pig._little_pig.Count == 0 ) return;
		if( _collider_count == 0 ) return;

		// Slot i of _collider_list is read as sibling i of the parent's _little_pig list. Only
		// flagged slots whose sibling is running are handled.
		for(int i=0; i<10; ++i)
		{
			EventLittlePig other = null;
			
			if( _collider_list[i] == false ) continue;
			
			//自分の親ピッグに返すWithEvent
			other = (EventLittlePig) _parent_pig._little_pig[i];
			
			//動いている
			if( other.running == false ) continue;

			// A false result stops the scan, so later colliding siblings wait for the next call.
			if(AvoidIndividual(other, i) == false)
			{
				return;
			}
		}
	}
	protected virtual bool AvoidIndividual( EventLittlePig other, int index)
	{
		// Reset to 11 on every call, and set to 11 again before each stop further down.
		_chase_pig = 11;
		////////////////////////////////////////////////////////
		//親裸族の関係無いピッグ
		////////////////////////////////////////////////////////
		
		////////////////////////////////////////////////////////
		//授乳中
		if( _state == eSTATE.FEED)
		{
			// While this pig is FEEDING and the other is rolling, its reaction depends on whether
			// the other came from feeding.
			if( other._rolling_state != eROLLING_STATE.IGNORE && _feed_state == eFEED_STATE.FEEDING )
			{
				//押し合って乳首探さなくて良くなったらCheckじゃない方から移動する
				////////////////////////////////////////////////////////
				//　授乳ころころ中
				if( other._prev_state == eSTATE.FEED)
				{
					// Before rolling, the pig stops the sway and releases its _feed_pos on the
					// parent's _boobs, then clears _feed_pos so that spot is free for another pig.
					if( IsRollingForward( other._angle ) )
					{
						if(_feed_pos != Boobs.ePOS.IGNORE)
						{
							_parent_pig._boobs.StopSwayBoobs(_feed_pos);
							_parent_pig._boobs.ReleaseBoobs(_feed_pos);
							_feed_pos = Boobs.ePOS.IGNORE;
						}
						
						StartRollingForward();
					}
					else
					{
						eSIDE push_side = GetPushedTo( other._angle );
						
						// No push side means no roll, and the feed position is kept.
						if( push_side != eSIDE.IGNORE )
						{
							if(_feed_pos != Boobs.ePOS.IGNORE)
							{
								_parent_pig._boobs.StopSwayBoobs(_feed_pos);
								_parent_pig._boobs.ReleaseBoobs(_feed_pos);
								_feed_pos = Boobs.ePOS.IGNORE;
							}
							
							StartRolling( push_side, other._angle );
						}
					}
				}
				////////////////////////////////////////////////////////
				//　授乳ぎゅうぎゅう中
				else
				{
					// A non-rolling shove counts a push and plays the feed change. While
					// _turn_animation is true, further pushes are ignored.
					eSIDE pushed_to = GetPushedTo( other._angle );
					if( pushed_to != eSIDE.IGNORE && _turn_animation == false)
					{
						_pushed_count++;
						PushedOnFeeding(pushed_to);
					}
				}
			}
			else if( _feed_state == eFEED_STATE.START_FEED && other._state == eSTATE.FEED && other._feed_state == eFEED_STATE.FEEDING && other._turn_animation == false)
			{
				// A pig that is only starting to feed pushes a sibling that is already feeding,
				// using the side taken from Utils.GetTurnAngle of its own _angle.
				eSIDE pushed_to = GetPushedTo( Utils.GetTurnAngle( _angle) );
				other.PushedOnFeeding(pushed_to);
			}
		}
		else
		{
			////////////////////////////////////////////////////////
			//親裸族
			if(Tag(eSTAY.TAG_LOOKIN,_stay_state)) return false;
			
			//眠る
			if( _state == eSTATE.SLEEP && _climb ){}
			//掴まる
			else if( _climb && Tag(eSTAY.TAG_GRAB,_stay_state))
			{
				//相手が以外は動かない
				if( other._climb && Tag(eSTAY.TAG_GRAB,other._stay_state))
				{
					// Both grabbing: move 0.3 of the step away from the other pig plus a full step
					// away from the parent.
					Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition ) * 0.3f;
					pos += Utils.GetAvoidPosFromTarget( _parent_pig.transform.localPosition, transform.localPosition );
					transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
				}
			}
			//自分だけ掴まった
			else if( _climb && Tag(eSTAY.TAG_GRAB,_stay_state) == false)
			{
				// Climbing without a grab tag: only the scaled 0.3 step away from the other pig.
				Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition ) * 0.3f;
				transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
			}
			//相手だけ掴まった
			else if( other._climb && Tag(eSTAY.TAG_GRAB,other._stay_state) )
			{
				Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition ) * 0.3f;
				if( _climb && Tag(eSTAY.TAG_GRAB,_stay_state) )
				{
					pos += Utils.GetAvoidPosFromTarget( _parent_pig.transform.localPosition, transform.localPosition );
				}
				transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
			}
			//ターン遊び中
			else if(_stay_state == eSTAY.PLAYFUL_TURN)
			{
				// The 0.3 factor keeps these nudges gentler than the full steps used further down.
				Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition ) * 0.3f;
				transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
			}
			//転がり中
			else if( _state == eSTATE.ROLLING )
			{
				//ころころ、ぐるぐる
				if( other._rolling_state != eROLLING_STATE.IGNORE )
				{
					// A rolling pig only gives way to another rolling pig; otherwise it holds its
					// path.
					Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition ) * 0.3f;
					transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
				}
			}
			else
			{
				//柵外押出
				if( other._state == eSTATE.STAY && 
				    other._stay_state == eSTAY.GET_OFF && 
				    other.GetFrameNow( other._sprite ) >= 8 &&
				    ( _state == eSTATE.STAY || IsMove() ) )
				{
					eSIDE pushed_to = GetPushedTo( Utils.GetStandardAngle( other._direction, other._side ) );
					if( pushed_to != eSIDE.IGNORE )
					{
						DoStayStruggle( other.transform );
					}
				}
				else if( this._playful_obj     != null && 
				         this._playful_obj._playful_obj == this )
				{
				}
				//回避を予約されてると回避しない
				else if( _reserved_state == eSTATE.SLEEP )
				{
				}
				else if( _state == eSTATE.SLEEP )
				{
				}
				else if( _geton_obj != null )
				{
				}
				//相手が授乳中
				else if( other._state == eSTATE.FEED)
				{
					//授乳に向かうリトルピックが張り付けない場合のランダムな移動フォース
					if( IsMove() || _state == eSTATE.STAY )
					{
						// Only a pig not yet heading to the boobs reacts, and only when neither
						// pig is riding.
						if( _feed_go_boobs_state == eFEED_GO_BOOBS_STATE.NONE &&
						    other._geton_obj == null &&
						    _geton_obj == null)
						{
							////////////////////////////////////////////////////////
							//バストに作る隙間を避ける移動フォース
							if(_force_target.boobs < Boobs.ePOS.MAX)
							{
								// Standing inside the feeding sibling's collider makes this pig
								// climb on it, and returning false ends the scan.
								if( other._collider.GetComponent<Collider2D>().OverlapPoint(transform.position) )
								{
									StartGetOnOtherFeed(other);
									return false;
								}
								
								ePARTS[] parts = new ePARTS[]{ ePARTS.BODY, ePARTS.NOSE, ePARTS.FACE };
								
								// For each of body, nose and face, getting on requires that part
								// to lie closer than 8 to the other's body.
								for(int i=0;i<parts.Length;++i)
								{
									if( Utils.ColliderContains( other._collider.GetComponent<Collider2D>(), transform.position ) )
									{
										if( IsPossibleToGetOn( other, ePARTS.BODY, parts[i], 8 ) )
										{
											StartGetOnOtherFeed(other);
											return false;
										}
									}
								}
							}
							else
							{
								//最終的には、最後のバストを目指して、壁貼りするように上げる
								if(_force_target.boobs != Boobs.ePOS.IGNORE && _feed_go_boobs_state != eFEED_GO_BOOBS_STATE.DIVE )
								{
									float boobs_front_angle = Utils.GetParentBoobsFrontAngle(_parent_pig);
									
									Utils.sMigration boobs_front_mg = Utils.GetMigration(Utils.GetTurnAngle(boobs_front_angle));
									Utils.sMigration force_target_mg = _force_target.GetMigration(transform.localPosition);
									
									//移動の方向が同じなら、ダッシュで移動しランディング
									if(boobs_front_mg.dir == force_target_mg.dir &&
									   boobs_front_mg.side == force_target_mg.side &&
									   boobs_front_mg.dir == _direction && boobs_front_mg.side == _side)
									{
										_state = eSTATE.DASH;
										_walk_speed = 25.0f;
										_face_dir = PigAnimation.eFACE_DIR.FRONT;
										SetGetOffAnimation();
										
										//目標を決定
										_target = GetBoobsTargetFitNose();
										
										//ダイブする
										_feed_go_boobs_state = eFEED_GO_BOOBS_STATE.DIVE;
									}
									//さもないと目的地にいく角度を変更する
									else
									{
										
										//こちらに移動しているリトルピッグが視界に入ったら、バストの下にベチャっとはりつく
										_target = Utils.GetPosFromDistanceAndAngle( _parent_pig._boobs.GetBoobsCorrectPosition(_feed_pos), 50, boobs_front_angle );
										
										//目標の角度
										float target_angle = Utils.GetAngle( transform.localPosition, _target );
										Utils.sMigration target_mg = Utils.GetMigration(target_angle);
										
										//移動方向が違うなら
										if(target_mg.dir != _direction || target_mg.side != _side )
										{
											target_mg = Utils.GetNextToTarget(_direction, _side, target_mg );
											StartTurn( target_mg );
											_reserved_state = eSTATE.DASH;
										}
									}
								}
							}
						}
					}
					
				}
				//授乳に向かっている途中
				else if( _feed_go_boobs_state != eFEED_GO_BOOBS_STATE.NONE )
				{
					// On the way to the boobs the pig does not give way; it only keeps DASH
					// reserved.
					_reserved_state = eSTATE.DASH;
				}
				//眠る
				else if( other._state == eSTATE.SLEEP && other._climb )
				{
					//相手が以外は動かない
					Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition );
					transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
				}
				else if( other._state == eSTATE.SLEEP ||
				         other._state == eSTATE.WALK ||
				         other._state == eSTATE.TURN ||
				         other._state == eSTATE.RUN ||
				         other._state == eSTATE.ROLLING ||
				         //遠くにいる対象は、ターンからステイに移る間に潜り込んでしまった場合無視
				         ( other._state == eSTATE.STAY && 
				           other._adjust_turn_migration.dir == eDIR.IGNORE && 
				           (other._stay_state == eSTAY.NORMAL || 
				            other._stay_state == eSTAY.STRUGGLE) ) )
				{
					//眠っている対象には自分にも眠る暇を与えない
					if( other._state == eSTATE.SLEEP && _sleep_countdown == 0)
					{
						//登っていたら休める時に休む
						if( _climb )
						{
							if( _parent_pig._flat_collider.OverlapPoint(transform.position) )
							{
								StartSleep();
								return false;
							}
						}
						else
						{
							//約1秒眠ろうとする
							if(UnityEngine.Random.Range(0, 10) == 1)
							{
								StartSleep();
								return false;
							}
						}
					}
					
					//ターン中は避けない
					if( _state == eSTATE.TURN || _stay_state == eSTAY.PLAYFUL_TURN ){}
					//作手の顔にぶつかったら、くっつく
					else
					{
						//横からの転がり寸止めが被る
						bool is_intersection = false;
						//対象のコリジョンに向かってきた場合も被る
						if( other._state == eSTATE.SLEEP || other._state == eSTATE.ROLLING )
						{
							is_intersection = true;
						}
						
						//交差
						is_intersection = is_intersection || Utils.IsInterSection( _direction, _side, other._direction, other._side );
						
						//転がり中以外
						if(is_intersection && other._geton_obj == null)
						{
							// Contact means this pig's nose, shoulder or body lies inside the
							// other's collider.
							if(Utils.ColliderContains( other._collider.GetComponent<Collider2D>(),PartsWorldPos(ePARTS.NOSE) ) ||
							   Utils.ColliderContains( other._collider.GetComponent<Collider2D>(),PartsWorldPos(ePARTS.SHOULDER) ) ||
							   Utils.ColliderContains( other._collider.GetComponent<Collider2D>(),PartsWorldPos(ePARTS.BODY) ) )
							{
								//掴まる、じゃれる
								if(_stay_state == eSTAY.NORMAL || _stay_state == eSTAY.STRUGGLE)
								{
									is_intersection = true;
									
									//判定
									if( !IsPossibleToGetOn( other, ePARTS.BODY, ePARTS.NOSE, 10 ) &&
									    !IsPossibleToGetOn( other, ePARTS.HIP, ePARTS.NOSE, 6 ) &&
									    !IsPossibleToGetOn( other, ePARTS.SHOULDER, ePARTS.NOSE, 6 ) )
									{
										is_intersection = false;
									}
									
									//にじり向かえる
									if( is_intersection)
									{
										// When StartPlayfulGrab returns false, the pig gets on
										// instead and the other is told through PassiveGetOn.
										if(false == StartPlayfulGrab( other ))
										{
											//つかまる
											StartGetOn( other );
											other.PassiveGetOn( this );
										}
									}
									else if( UnityEngine.Random.Range(0, 2) == 0)
									{
										if(false == StartPlayfulGrab( other ))
										{
											//じゃれるだけ
											StartPlayfulEachOther( other );
										}
									}
									
								}
								//掴まってる途中はも親裸族に返す
								//また掴まろうとするから
								//パーツが近い時は避けない場合がある
								return true;
							}
						}
					}
					
					//掴まりたいモチベを下げない
					if( _state != eSTATE.TURN && _stay_state != eSTAY.PLAYFUL_TURN &&
					    _sub_state != eSUB_STATE.AVOID &&
					    UnityEngine.Random.Range(0, 20) == 2 )
					{
						//妙な場所で留まらないように
						if(_force_target.pos == Vector2.zero)
						{
							StartStay(_face_dir);
						}
						else
						{
							//ランダムで避ける
							Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition );
							transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
							return false;
						}
					}
					else
					{
						// The common case is a full step away from the other pig every call.
						Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition );
						transform.localPosition = new Vector2( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
					}
				}
				//他(ピッグ同士が重ならない)
				else
				{
					//待機中は見つめる
					if(_core_collision == false && _reserved_state != eSTATE.SLEEP)
					{
						// This condition reduces to _state == STAY.
						if( _state == eSTATE.STAY || 
						   _state == eSTATE.STAY && other._state != eSTATE.STAY )
						{
							//つかまり系以外は済まないように
							if( !Tag(eSTAY.TAG_GRAB, other._stay_state) )
							{
								//自分の方が外側にいたらどかない
								float dis_width_self = Vector2.Distance( transform.localPosition, _parent_pig.transform.localPosition );
								float dis_width_other = Vector2.Distance( other.transform.localPosition, _parent_pig.transform.localPosition );
								// The pig moves aside only if it is farther from the parent than
								// the other, the other touches the core or parent, or it lacks
								// parent contact itself. It does not move aside for a sibling that
								// is GET_ON or CREEPING, but still struggles.
								if( dis_width_self > dis_width_other || other._core_collision || other._parent_collision || !_parent_collision)
								{
									if(other._stay_state != eSTAY.GET_ON &&
									   other._stay_state != eSTAY.CREEPING)
									{
										SetAvoidPos(other);
									}
									
									DoStayStruggle(other.transform);
								}
							}
							// A staying pig returns true here whether or not it moved.
							return true;
						}
					}
					
					if( IsMove() || _state == eSTATE.TURN )
					{
						//守備範囲内
						float dis = Vector2.Distance(transform.localPosition, other.transform.localPosition);
						if(dis < 100 || _state == eSTATE.TURN )
						{
							if(_state == eSTATE.TURN)
							{
								//おちる・細い
								float avoid_x = 0, avoid_y = 0;
								// While turning, a fixed 0.1 per axis is chosen by own direction
								// and added to the away step. For example, heading UPWARD at x 5
								// against x 3 adds +0.1 to x, and equal coordinates give −0.1.
								if( _direction == eDIR.UPWARD || _direction == eDIR.DOWNWARD )
								{
									avoid_x = transform.localPosition.x > other.transform.localPosition.x ? 0.1f : -0.1f;
								}
								else if( _direction == eDIR.NORMAL || 
								         _direction == eDIR.HORIZONTAL_UPWARD || 
								         _direction == eDIR.DIAGONAL_DOWNWARD || 
								         _direction == eDIR.DOWNWARD_SIDE )
								{
									avoid_x = transform.localPosition.x > other.transform.localPosition.x ? 0.1f : -0.1f;
									avoid_y = transform.localPosition.y > other.transform.localPosition.y ? 0.1f : -0.1f;
								}
								else if( _direction == eDIR.HORIZONTAL )
								{
									avoid_y = transform.localPosition.y > other.transform.localPosition.y ? 0.1f : -0.1f;
								}
								
								Vector2 pos = Utils.GetAvoidPosFromTarget( other.transform.localPosition, transform.localPosition );
								transform.localPosition = new Vector2( transform.localPosition.x + avoid_x + pos.x, transform.localPosition.y + avoid_y + pos.y );
							}
							//方向を決定したにも関わらず、移動できない場合
							//エラること絶対あります
							//方向エラーですね
							else if( !ChkEnableMigration( _direction, _side, TargetWorldDistance( 0.1f ) ) )
							{
								StartStay(_face_dir);
							}
							//べちゃっ、は避けない
							else if(_enable_migration.dir != _direction || _enable_migration.side != _side)
							{
								Utils.sMigration migration = Utils.GetNextToTarget( _direction, _side, _enable_migration );
								StartTurn( migration );
							}
						}
						else if( _state != eSTATE.TURN )
						{
							// Beyond distance 100, delta is the signed gap between the bearing to
							// the other and the bearing to the target. Bearings of 40 and 55 give
							// 15, which counts as nearly head-on.
							float other_angle = Utils.GetAngle( transform.localPosition, other.transform.localPosition );
							float target_angle = Utils.GetAngle( transform.localPosition, _target );
							
							float delta_angle = Mathf.DeltaAngle(other_angle, target_angle);
							
							//相手が真正面に近い方向から接近してきていたら
							if(-30 < delta_angle && delta_angle < 30)
							{
								// rand is 0–29. A roll of 0–5 stops the pig if the other touches
								// the parent. A walker whose roll of 0–5 fails that check falls
								// through to the 0–10 test, so a walker stops on 11 of 30 rolls.
								// Runners and dashers stop only on 28.
								int rand = UnityEngine.Random.Range(0, 30);
								if(_feed_state == eFEED_STATE.IGNORE && _sub_state != eSUB_STATE.AVOID && _to_face_dir == PigAnimation.eFACE_DIR.MAX)
								{
									//停止の可能性を高める
									if(rand <= 5 && other._parent_collision)
									{
										// Every stop clears the force target, pins _target to the
										// current position, stays and ends the scan.
										_chase_pig = 11;
										_force_target.Ignore();
										_target = transform.localPosition;
										StartStay(_face_dir);
										return false;
									}
									//歩行中は立ち止まる
									else if(rand <= 10 && _state == eSTATE.WALK)
									{
										_chase_pig = 11;
										_force_target.Ignore();
										_target = transform.localPosition;
										StartStay(_face_dir);
										return false;
									}
									//走行、ダッシュは立ち止まる
									else if(rand == 28)
									{
										if(_state == eSTATE.RUN || _state == eSTATE.DASH)
										{
											_chase_pig = 11;
											_force_target.Ignore();
											_target = transform.localPosition;
											StartStay(_face_dir);
											return false;
										}
									}
								}
							}
						}
					}
					//動いてないやつは強く避ける
					else if( _reserved_state != eSTATE.SLEEP &&
					         !Tag(eSUB_STATE.TAG_TRAKING,_sub_state) && 
					         _sub_state != eSUB_STATE.AVOID &&
					         !_parent_collision )
					{
						// A still pig that is idle enough just stays. Otherwise it moves aside by
						// the other's heading.
						if( _feed_state == eFEED_STATE.IGNORE && _state != eSTATE.TURN && _state != eSTATE.STAY && _to_face_dir == PigAnimation.eFACE_DIR.MAX)
						{
							_force_target.Ignore();
							_target = transform.localPosition;
							StartStay(_face_dir);
						}
						else
						{
							SetAvoidPos(other);
						}
					}
					//しゃがまない時の不毛な完全停止はやめて
					else if( _state != eSTATE.SLEEP && _reserved_state != eSTATE.SLEEP)
					{
						// As a last resort, 1 time in 10 when not feeding it stays. Otherwise it
						// steps away from the parent pig rather than from the sibling.
						if( _feed_state == eFEED_STATE.IGNORE && UnityEngine.Random.Range(0,10) == 1 )
						{
							_force_target.Ignore();
							_target = transform.localPosition;
							StartStay(_face_dir);
						}
						else
						{
							Vector3 pos = Utils.GetAvoidPosFromTarget( _parent_pig.transform.localPosition, transform.localPosition );
							transform.localPosition = new Vector3( transform.localPosition.x + pos.x, transform.localPosition.y + pos.y, transform.localPosition.z );
						}
					}
				}
			}
		}

		// Reaching here lets Avoid go on to the next sibling.
		return true;
	}
	#endregion
	
	#region "授乳中の移動から押される"
	public void PushedOnFeeding(eSIDE pushed_to)
	{
		// Shows all parts and sets _turn_animation before playing the feed change at fps 1 for the
		// current _feed_type. The side argument is not read.
		float fps = 1;

		SetPartsVisibleAll();
		_turn_animation = true;
		SetFeedChgAnimation(fps, _feed_type);
	}
	#endregion

	#region "回避"
	private Vector2 GetBoobsTargetFitNose()
	{
		//目的地のバストを目指す
		//ひとまず角度
		if(_force_target.pos == _parent_pig._boobs.GetBoobsCorrectPosition(_feed_pos))
		{
			float angle = Utils.GetAngle( PartsPos(ePARTS.NOSE), _force_target.pos );
			float distance = Vector2.Distance( PartsPos(ePARTS.NOSE), _force_target.pos );
			return Utils.GetPosFromDistanceAndAngle( transform.localPosition, distance, angle );
		}
		else
		{
			return _force_target.pos;
		}
	}
	private bool IsPossibleToGetOn( LittlePig other, ePARTS other_parts, ePARTS self_parts, float allow_dis )
	{
		bool possible = false;
		
		Vector2 other_pos = other.PartsPos( other_parts );
		Vector2 self_pos = PartsPos( self_parts );
		
		// Strictly less: a distance exactly equal to allow_dis gives false.
		if( allow_dis > Vector2.Distance(other_pos, self_pos) )
		{
			possible = true;
		}
		
		return possible;
	}
	#endregion
	
	#region "回避位置セット"
	private void SetAvoidPos(LittlePig other)
	{
		float avoid_x = 0, avoid_y = 0;
		// The side step depends on the other's heading. Vertical movers push 0.4 sideways; NORMAL
		// or DOWNWARD_SIDE push 0.3 in x and 0.2 in y; the two diagonals push 0.2 in each axis;
		// all others push 0.4 in y. An equal coordinate takes the negative sign.
		if( other._direction == eDIR.UPWARD || other._direction == eDIR.DOWNWARD )
		{
			avoid_x = transform.localPosition.x > other.transform.localPosition.x ? 0.4f : -0.4f;
		}
		else if( other._direction == eDIR.NORMAL || other._direction == eDIR.DOWNWARD_SIDE )
		{
			avoid_x = transform.localPosition.x > other.transform.localPosition.x ? 0.3f : -0.3f;
			avoid_y = transform.localPosition.y > other.transform.localPosition.y ? 0.2f : -0.2f;
		}
		else if( other._direction == eDIR.HORIZONTAL_UPWARD || other._direction == eDIR.DIAGONAL_DOWNWARD )
		{
			avoid_x = transform.localPosition.x > other.transform.localPosition.x ? 0.2f : -0.2f;
			avoid_y = transform.localPosition.y > other.transform.localPosition.y ? 0.2f : -0.2f;
		}
		else
		{
			avoid_y = transform.localPosition.y > other.transform.localPosition.y ? 0.4f : -0.4f;
		}
		// The offset goes through SetAngleCorrect before use. The two-argument Vector3 then sets z
		// to 0.
		Vector2 pos = SetAngleCorrect(avoid_x, avoid_y);

		transform.localPosition = new Vector3(transform.localPosition.x + pos.x, transform.localPosition.y + pos.y );
	}
	#endregion
}
