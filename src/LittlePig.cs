/*
 * Steers a piglet toward a forced target (its parent, a sibling, a feeding spot, a pedestal or the
 * play area) and manages the movement state that goes with it. Chase picks the target and writes
 * it to _force_target. It may also call ChkShortestPath, which probes detours and stores the
 * winning side in _chk_collision_side. ContinueGotoScreen then turns that target into a straight
 * move, a turn or a stay. When the direct line is blocked it relies on ChkEnableMigration to leave
 * a free migration in _enable_migration. _chase_pig holds the current pursuit: 10 is the parent,
 * 11 means pick something new, and any other value indexes _parent_pig._little_pig.
 */
using UnityEngine;
using DATA = data.MASTER_DATA;

public partial class LittlePig : Pig
{
	/// <summary>
	/// Finds a migration the piglet can move along, starting from the requested one, and leaves it
	/// in _enable_migration. ChkCollision returns true when the probe is blocked. The method
	/// returns true when a clear migration was found or probing was skipped. It returns false, with
	/// dir set to IGNORE, when every candidate is blocked.
	/// </summary>
	protected override bool ChkEnableMigration(
		ExObject.eDIR dir,
		ExObject.eSIDE side,
		float parent_ray_distance
	)
	{
		// Set before the early return, so callers that skip probing still read the requested
		// migration.
		_enable_migration = new Utils.sMigration(dir, side);

		_log_2( "[START] --- " + _enable_migration.dir + " " + _enable_migration.side);
		// Default probe start distance; when a force target exists it is replaced by the
		// TargetWorldDistance result for 0.2 instead.
		float ray_dis = 0.1f;
		if( _force_target.pos != Vector2.zero ) {
			ray_dis = TargetWorldDistance(0.2f);
		}

		// Backing up, or avoiding while in core collision, accepts the requested migration without
		// any probe.
		if(_backward || (_core_collision && _sub_state==eSUB_STATE.AVOID) ) {
			return true;
		}

		// Free-side branch, used when no side was chosen or when there is no force target and the
		// piglet is not feeding. The first probe uses the full parent distance. Later probes use
		// it capped at 0.5: 0.8 becomes 0.5, while 0.3 stays 0.3.
		if(_chk_collision_side==ExObject.eSIDE.IGNORE || (_force_target.pos==Vector2.zero && _feed_state!=eFEED_STATE.FEEDING) ){
			_log_2("- 0: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
			if( ChkCollision(ray_dis, parent_ray_distance, _enable_migration, Color.green) ) {
				var save = _enable_migration;
				float dis = (parent_ray_distance>0.5f) ? 0.5f : parent_ray_distance;
				_log_2("- 1: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
				if( ChkCollision(ray_dis, dis, _enable_migration, Color.yellow) ) {
					var cc = _chk_collision_side;
					if( cc==ExObject.eSIDE.IGNORE ) {
						// With no preferred side, Random.Range(0,2) yields 0 or 1, and the cast
						// turns that into one of the first two eSIDE values.
						cc = (ExObject.eSIDE)Random.Range(0,2);
					}
					var save_save = _enable_migration;
					// Each later probe steps one turn via GetNextSideMigration from a migration
					// saved at an earlier probe, so the candidates fan outward from the requested
					// one.
					_enable_migration = Utils.GetNextSideMigration( save, cc );
					_log_2("- 2: " + cc + " " + _enable_migration.dir + " " + _enable_migration.side);
					if( ChkCollision(ray_dis, dis, _enable_migration, Color.blue) ) {
						var save2 = _enable_migration;
						_enable_migration = Utils.GetNextSideMigration( save_save, cc );
						_log_2("- 3: " + cc + " " + _enable_migration.dir + " " + _enable_migration.side);
						if( ChkCollision(ray_dis, dis, _enable_migration, Color.white) ) {
							save_save = _enable_migration;
							_enable_migration = Utils.GetNextSideMigration( save2, cc );
							_log_2("- 4: " + cc + " " + _enable_migration.dir + " " + _enable_migration.side);
							if( ChkCollision(ray_dis, dis, _enable_migration, Color.cyan) ) {
								save2 = _enable_migration;
								_enable_migration = Utils.GetNextSideMigration( save_save, cc );
								_log_2("- 5: " + cc + " " + _enable_migration.dir + " " + _enable_migration.side);
								if( ChkCollision(ray_dis, dis, _enable_migration, Color.magenta) ) {
									save_save = _enable_migration;
									_enable_migration = Utils.GetNextSideMigration( save2, cc );
									_log_2("- 6: " + cc + " " + _enable_migration.dir + " " + _enable_migration.side);
									if( ChkCollision(ray_dis, dis, _enable_migration, Color.grey) ) {
										save2 = _enable_migration;
										_enable_migration = Utils.GetNextSideMigration( save_save, cc );
										_log_2("- 7: " + cc + " " + _enable_migration.dir + " " + _enable_migration.side);
										if( ChkCollision(ray_dis, dis, _enable_migration, new Color(0.1f,0.2f,0.4f)) ) {
											_enable_migration = Utils.GetNextSideMigration( save2, cc );
											_log_2("- 8: " + cc + " " + _enable_migration.dir + " " + _enable_migration.side);
											if( ChkCollision(ray_dis, dis, _enable_migration, new Color(0.4f,0.4f,0.1f)) ) {
												// Every candidate was blocked, so the piglet cannot
												// move this step.
												_enable_migration.dir = ExObject.eDIR.IGNORE;
												return false;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		//強制移動
		else {
			// Forced branch: a side from ChkShortestPath exists, so every step turns further
			// toward that same side. The distance is capped at 0.3, but the first turned probe
			// still uses the full parent distance.
			_log_2("- (force) 0: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
			if( ChkCollision(ray_dis, parent_ray_distance, _enable_migration, Color.green) ) {
				var save = _enable_migration;
				_enable_migration = Utils.GetNextSideMigration( save, _chk_collision_side );
				float dis = (parent_ray_distance>0.3f) ? 0.3f : parent_ray_distance;
				_log_2("- (force) 1: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
				if( ChkCollision(ray_dis, parent_ray_distance, _enable_migration, Color.yellow) ) {
					var save2 = _enable_migration;
					_enable_migration = Utils.GetNextSideMigration( save2, _chk_collision_side );
					_log_2("- (force) 2: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
					if( ChkCollision(ray_dis, dis, _enable_migration, Color.blue) ) {
						save2 = _enable_migration;
						_enable_migration = Utils.GetNextSideMigration( save2, _chk_collision_side );
						_log_2("- (force) 3: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
						if( ChkCollision(ray_dis, dis, _enable_migration, Color.white) ) {
							save2 = _enable_migration;
							_enable_migration = Utils.GetNextSideMigration( save2, _chk_collision_side );
							_log_2("-(force) 4: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
							if( ChkCollision(ray_dis, dis, _enable_migration, Color.cyan) ) {
								save2 = _enable_migration;
								_enable_migration = Utils.GetNextSideMigration( save2, _chk_collision_side );
								_log_2("- (force) 5: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
								if( ChkCollision(ray_dis, dis, _enable_migration, Color.cyan) ) {
									save2 = _enable_migration;
									_enable_migration = Utils.GetNextSideMigration( save2, _chk_collision_side );
									_log_2("- (force) 6: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
									if( ChkCollision(ray_dis, dis, _enable_migration, Color.cyan) ) {
										save2 = _enable_migration;
										_enable_migration = Utils.GetNextSideMigration( save2, _chk_collision_side );
										_log_2("- (force) 7: " + _chk_collision_side + " " + _enable_migration.dir + " " + _enable_migration.side);
										if( ChkCollision(ray_dis, dis, _enable_migration, Color.black) ) {
											_enable_migration.dir = ExObject.eDIR.IGNORE;
											return false;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// Reached when the requested or a turned migration was clear; _enable_migration holds the
		// first clear one.
		_log_2("[END] --- " + _enable_migration.dir + " " + _enable_migration.side);

		return true;
	}



	/// <summary>
	/// Advances one step toward _target, covering speed times _tracking_walk_speed per call. When
	/// the piglet is heading to the teat spot for its current _feed_pos, it moves by the nose part
	/// instead, so the nose lands on the spot.
	/// </summary>
	void MoveTowards(float speed)
	{
		if( _feed_state==eFEED_STATE.GOTO_BOOBS && _force_target.boobs!=Boobs.ePOS.IGNORE && _force_target.pos==_parent_pig._boobs.GetBoobsCorrectPosition(_feed_pos) ) {
			MoveTowardsForParts( ePARTS.NOSE, speed );
		}
		else {
			// Vector2.MoveTowards never overshoots _target. The cast back to Vector3 sets local z
			// to 0.
			transform.localPosition = (Vector3)Vector2.MoveTowards( transform.localPosition, _target, speed*_tracking_walk_speed );
		}


	}

	protected override void SetNextBehavior()
	{
		// If the piglet is standing on another piglet that is in a get-on stay, it takes the
		// passive get-on role instead of choosing a normal behavior. This does not happen while it
		// is feeding or sleeping.
		if( _geton_obj!=null && _geton_obj.IsLittlePig() ) {
			var little_pig = _geton_obj.gameObject.GetComponent<LittlePig>();
			if( _state!=ExObject.eSTATE.FEED && _state!=ExObject.eSTATE.SLEEP && Tag(ExObject.eSTAY.TAG_GETON, little_pig._stay_state) ) {
				DoPassiveGetOn(little_pig);
				return;
			}
		}
		base.SetNextBehavior();
	}

	/// <summary>
	/// A zero target stands for "no explicit point": a fresh _target is then placed TargetDistance
	/// of 5 to 9 away, along the angle to the force target. Otherwise only the facing angle is
	/// aimed at the given point and _target is left unchanged.
	/// </summary>
	void StartMovingToForceTarget( Vector2 target )
	{
		if( target == Vector2.zero ) {
			float dis = TargetDistance( Random.Range( 5, 10 ) );
			_angle = Utils.GetAngle( transform.localPosition, _force_target.pos );
			_target = Utils.GetPosFromDistanceAndAngle( transform.localPosition, dis, _angle );
		}
		else {
			_angle = Utils.GetAngle( transform.localPosition, target );
		}
		StartMoving();
	}

	/// <summary>
	/// Aims straight along the current heading. The point is the nose-fit teat position when the
	/// target is a teat and the heading already matches the migration toward it. Otherwise it is a
	/// point TargetDistance(dis) ahead.
	/// </summary>
	void _go_straight( float dis )
	{
		_angle = Utils.GetStandardAngle( _direction, _side );
		Utils.sMigration target_inverse_migration = _force_target.GetMigration( transform.localPosition );
		if( _force_target.boobs!=Boobs.ePOS.IGNORE && target_inverse_migration.dir==_direction && target_inverse_migration.side==_side ) {
			_target = GetBoobsTargetFitNose();
		}
		else {
			_target = Utils.GetPosFromDistanceAndAngle( transform.localPosition, TargetDistance(dis), _angle );
		}
		StartMovingToForceTarget( _target );
	}

	/// <summary>
	/// Logs only for the piglet whose no equals _debug_log_no, so one piglet can be traced among
	/// many.
	/// </summary>
	void _log_1(string str)
	{
		if( no==_debug_log_no ) {
			Log2(str);
		}
	}

	/// <summary>
	/// Chooses the next move toward _force_target. It probes the direct line first. If the line is
	/// clear and the piglet faces the target, it walks straight there. If the line is clear but the
	/// heading differs, it turns toward the target; far away it keeps a roughly right heading
	/// instead. If the line is blocked, it turns toward a free migration from ChkEnableMigration,
	/// or stays when none exists.
	/// </summary>
	protected override void ContinueGotoScreen()
	{
		// A state reserved elsewhere, such as DASH from DoChaseParent, wins once and is then
		// cleared.
		if( _reserved_state!=eSTATE.NONE ) {
			DoBehavior( _reserved_state );
			_reserved_state = eSTATE.NONE;
			return;
		}

		Utils.sMigration target_inverse_migration = _force_target.GetMigration( transform.localPosition );

		float dis = GetParentRayDis(transform.position);
		dis = TargetWorldDistance(dis);
		// Both distances are the same converted parent ray distance, so the probe covers the full
		// reach at once.
		bool r = ChkCollision( dis, dis, target_inverse_migration, Color.black );
		if( r==false ) {//Targetまで直線的に移動できる場合
			if( _direction==target_inverse_migration.dir && _side==target_inverse_migration.side ) {
				// Passes the whole remaining distance so the straight move ends at the target
				// itself.
				_go_straight( _force_target.Distance(transform.localPosition) );
				_log_1( "(1) " + _direction + " " + _side + " " + _target );
			}
			else {
				//ターゲット近くでは正確に向かう
				float target_dis = _force_target.Distance(transform.localPosition);
				// Beyond 100 local units, a heading within 30 degrees either way of the target is
				// kept as long as it is clear, which avoids frequent small turns.
				if( target_dis>100 ) {
					if( ChkTargetDeltaAngle(_force_target.pos, 30, -30) ) {
						if( ChkCollision( dis, dis, new Utils.sMigration( _direction, _side ), Color.black ) == false ) {
							_go_straight( TargetDistance( Random.Range( 5, 10 ) ) );
							_log_1( "(2) " + _direction + " " + _side + " " + _target );
						}
						else if( ChkEnableMigration( target_inverse_migration.dir, target_inverse_migration.side, dis ) == false ) {
							StartStay( _face_dir );
							_log_1( "(3) --- STAY" );
						}
						else {
							// The turn target comes from the target's migration and the free
							// migration. If the result equals the current heading, the piglet
							// simply walks on.
							var m = Utils.GetNextToTarget( target_inverse_migration.dir, target_inverse_migration.side, _enable_migration );
							if( m.dir==_direction && m.side==_side ) {
								_go_straight( TargetDistance( Random.Range( 5, 10 ) ) );
								_log_1( "(4) ---  Elligal " + _direction + " " + _side + " " + _target );
							}
							else {
								StartTurn( m );
								_log_1( "(5) --- [StartTurn] to " + m.dir + " " + m.side );
							}
							_log_1( "(6) --- " + _direction + " " + _side + " " + _target );
						}
					}
					else {
						// Heading is more than 30 degrees off, so the piglet turns toward the
						// target's migration instead of walking.
						var m = Utils.GetNextToTarget( _direction, _side, target_inverse_migration );
						_log_1("(x1) --- " + target_inverse_migration.dir +" " + target_inverse_migration.side + " " +m.dir +" " + m.side);
						if( m.dir==_direction && m.side==_side ) {
							_go_straight(Random.Range(5,10));
							_log_1( "(7) " + _direction + " " + _side + " " + _target );
						}
						else {
							StartTurn( m );
							_log_1( "(8) --- [StartTurn] to " + m.dir + " " + m.side );
						}
					}
				}
				else {
					// Near the target (100 units or less), the piglet always turns toward the
					// exact migration to the target before moving.
					var m = Utils.GetNextToTarget( _direction, _side, target_inverse_migration );
					_log_1("(x2) --- " + target_inverse_migration.dir +" " + target_inverse_migration.side + " " +m.dir +" " + m.side);
					if( m.dir==_direction && m.side==_side ) {
						_go_straight(Random.Range(5,10));
						_log_1( "(9) " + _direction + " " + _side + " " + _target );
					}
					else {
						StartTurn( m );
						_log_1( "(10) --- [StartTurn] to " + m.dir + " " + m.side );
					}
				}
			}
		}
		else {
			// Already facing the target but the line is blocked, so only a detour from
			// ChkEnableMigration can help.
			if( _direction==target_inverse_migration.dir && _side==target_inverse_migration.side ) {
				if( ChkEnableMigration( target_inverse_migration.dir, target_inverse_migration.side, dis ) == false ) {
					StartStay(_face_dir);
					_log_1( "(11) --- STAY" );
				}
				else {
					var m = Utils.GetNextToTarget( target_inverse_migration.dir, target_inverse_migration.side, _enable_migration );
					if( m.dir==_direction && m.side==_side ) {
						_go_straight(Random.Range(5,10));
						_log_1( "(12) " + _direction + " " + _side + " " + _target );
					}
					else {
						StartTurn( m );
						_log_1( "(13) --- [StartTurn] to " + m.dir + " " + m.side );
					}
				}
			}
			else {
				float target_dis = _force_target.Distance(transform.localPosition);
				// Far and roughly on course, the current heading is tried first, before any detour
				// is searched.
				if( target_dis>100 && ChkTargetDeltaAngle(_force_target.pos, 30, -30) ) {
					if( ChkCollision(dis, dis, new Utils.sMigration(_direction,_side), Color.black) == false ) {
						_go_straight(Random.Range(5,10));
						_log_1( "(14)" + _direction + " " + _side + " " + _target );
					}
					else if( ChkEnableMigration( target_inverse_migration.dir, target_inverse_migration.side, dis ) == false ) {
						StartStay( _face_dir );
						_log_1( "(15) --- STAY" );
					}
					else {
						var m = Utils.GetNextToTarget( _direction, _side, _enable_migration );
						if( m.dir==_direction && m.side==_side ) {
							_go_straight(Random.Range(5,10));
							_log_1( "(16) " + _direction + " " + _side + " " + _target );
						}
						else {
							StartTurn( m );
							_log_1( "(17) --- [StartTurn] to " + m.dir + " " + m.side + " " + _enable_migration.dir + " " +  _enable_migration.side);
						}
					}
				}
				else {
					if( ChkEnableMigration( target_inverse_migration.dir, target_inverse_migration.side, dis ) == false ) {
						StartStay(_face_dir);
						_log_1( "(18) --- STAY" );
					}
					else {
						_log_1("(x3) --- " + _enable_migration.dir +" " + _enable_migration.side);
						var m = Utils.GetNextToTarget( _direction, _side, _enable_migration );
						if( m.dir==_direction && m.side==_side ) {
							_go_straight(Random.Range(5,10));
							_log_1( "(19) " + _direction + " " + _side + " " + _target );
						}
						else {
							StartTurn( m );
							_log_1( "(20) --- [StartTurn] to " + m.dir + " " + m.side );
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Switches pursuit to the parent. The target is the parent's part nearest the screen center,
	/// or the screen center itself when the parent is off screen. Beyond 200 units, and only when
	/// the master data flag allows running, the piglet speeds up in a way that fits its state.
	/// Walking or running dashes now; staying reserves a dash and caps _play_count at 3; turning
	/// sets the previous state to DASH with walk speed 25.
	/// </summary>
	public void DoChaseParent()
	{
		_chase_pig = 10;
		_sub_state = eSUB_STATE.TRACKING_PARENT;
		Vector2 pos = AreaLimit._screen_center;
		if( _parent_pig.IsFitScreen() ) {
			int parts = GetParentChaseParts();
			pos = _parent_pig.PartsPos((Pig.ePARTS)parts);
		}

		_force_target.Set( pos, Utils.ePURPOSE.PARENT );
		if( 200.0f < Vector2.Distance( pos, transform.localPosition ) ) {
			if( _state == eSTATE.WALK || _state == eSTATE.RUN ) {
				if( DATA.IsMaster(DATA_ID, RUN_FR, 0) ) {
					StartDash();
				}
			}
			else if( _state==eSTATE.STAY && DATA.IsMaster(DATA_ID, RUN_FR, 0) ) {
				_reserved_state = eSTATE.DASH;
				_play_count = (_play_count>3)?3:_play_count;
			}
			else if( _state==eSTATE.TURN && DATA.IsMaster(DATA_ID, RUN_FR, 0) ) {
				_prev_state = eSTATE.DASH;
				_walk_speed = 25;
			}
		}
	}
	/// <summary>
	/// Blocked-path probe used by the detour search; by default it tests against the parent via
	/// ChkCollisionParent, and subclasses can override it.
	/// </summary>
	protected virtual bool ChkCollisionForSearchPath( Vector3 start_pos, float dis, float angle, Color ray_color )
	{
		return ChkCollisionParent( start_pos, dis, angle, ray_color );
	}
	/// <summary>
	/// Gives the ray length for the detour search, with 0 meaning no search. It is 0 when there is
	/// no force target, when a tracked force target lies inside the parent's core collider, or when
	/// the parent is chased and is within 50 local units. Otherwise it is the world distance to the
	/// target minus 0.01, so a distance of 1.5 gives 1.49 and the ray stops just short of the
	/// target point.
	/// </summary>
	float _get_shortest_path_ray_dis( Vector2 position )
	{
		float dis = 0.0f;
		if( _force_target.pos==Vector2.zero ) {
			//nop
		} else if( _sub_state==eSUB_STATE.TRACKING_FORCE && Utils.ColliderContains( _parent_pig._core_collider.GetComponent<Collider2D>(), Utils.InverseToWorldPosition(_force_target.pos) ) ) {
			//nop
		} else if( _chase_pig==10 && _force_target.Distance(Utils.InverseToLocalPosition(position))<50 ) {
			//nop
		}
		else {
			dis = Vector2.Distance(position, Utils.InverseToWorldPosition(_force_target.pos)) - 0.01f;
		}

		return dis;
	}
	/// <summary>
	/// Tries up to 5 headings, starting at angle and turning one migration step toward side after
	/// each blocked probe. The first clear one yields a point dis along that migration's standard
	/// angle. Vector2.zero is returned when all 5 are blocked, and callers treat that as a dead
	/// route.
	/// </summary>
	Vector2 _chk_shortest_path( ExObject.eSIDE side, Vector2 start_pos, float angle, float dis )
	{
		Vector2 pos= Vector2.zero;
		Utils.sMigration migration = Utils.GetMigration(angle);
		for( int step=0; step<5; step++ ) {
			bool r = ChkCollisionForSearchPath( start_pos, dis, angle, Utils.Color(213,132,224,0.5f) );
			if( r==false ) {
				pos = Utils.GetPosFromDistanceAndAngle( start_pos, dis, Utils.GetStandardAngle( migration.dir, migration.side ) );
				break;
			}
			migration = Utils.GetNextSideMigration( migration, side );
			angle = Utils.GetStandardAngle( migration.dir, migration.side );
		}
		return pos;
	}
	/// <summary>
	/// Empty body: calls still build their message strings but print nothing.
	/// </summary>
	void _log_3( string str )
	{
	}
	/// <summary>
	/// Returns which side, LEFT or RIGHT, first reaches an open line to the force target through
	/// 0.4-unit detour hops. It returns IGNORE when the direct line is clear, when the search
	/// distance is 0, or when no route succeeds within 10 rounds. Each round extends the left route
	/// before the right, so in a round where both would succeed, LEFT wins.
	/// </summary>
	protected ExObject.eSIDE ChkShortestPath()
	{
		ExObject.eSIDE side = ExObject.eSIDE.IGNORE;
		var color = Utils.Color(213,132,224,0.5f);

		Vector2 start_pos = transform.position;
		float dis = _get_shortest_path_ray_dis(start_pos);

		if( 0<dis ) {
			float angle = Utils.GetAngle( start_pos, Utils.InverseToWorldPosition(_force_target.pos) );

			//左右移動で、ターゲットまでの直線移動可能かどうか
			_log_3( "[START] " + Utils.InverseToLocalPosition(start_pos) + " " + dis + " " + angle + " " + angle);
			bool r = ChkCollisionForSearchPath( start_pos, dis, angle, color );
			if( r==true ) {
				_log_3( "[First Chk<NON>] " );
				Vector2 left_route = start_pos;
				Vector2 right_route = start_pos;
				for( int round=0; round<10; round++ ) {
					//左方向
					if( left_route != Vector2.zero ) {
						_log_3( "[L route Chk] " + Utils.InverseToLocalPosition(left_route) );
						angle = Utils.GetAngle( left_route, Utils.InverseToWorldPosition(_force_target.pos) );
						left_route = _chk_shortest_path( ExObject.eSIDE.LEFT, left_route, angle, 0.4f);
						if( left_route != Vector2.zero ) {
							dis = _get_shortest_path_ray_dis(left_route);
							angle = Utils.GetAngle( left_route, Utils.InverseToWorldPosition(_force_target.pos) );
							_log_3( "[L route Chk <OK>] " + Utils.InverseToLocalPosition(left_route) + " [target Chk] " + dis + " " + angle);
							bool blocked = ChkCollisionForSearchPath( left_route, dis, angle, color );
							if( blocked==false ) {//移動可能（親の可動範囲内）
								_log_3( "[L route TARGET Chk <OK!!!>] " );
								side = ExObject.eSIDE.LEFT;
								break;
							}
						}
					}

					if( right_route != Vector2.zero ) {
						_log_3( "[R route Chk] " + Utils.InverseToLocalPosition(right_route) );
						angle = Utils.GetAngle( right_route, Utils.InverseToWorldPosition(_force_target.pos) );
						right_route = _chk_shortest_path( ExObject.eSIDE.RIGHT, right_route, angle, 0.4f);
						if( right_route != Vector2.zero ) {
							dis = _get_shortest_path_ray_dis(right_route);
							angle = Utils.GetAngle( right_route, Utils.InverseToWorldPosition(_force_target.pos) );
							_log_3( "[R route Chk <OK>] " + Utils.InverseToLocalPosition(right_route) + " [target Chk] " + dis + " " + angle);
							bool blocked = ChkCollisionForSearchPath( right_route, dis, angle, color );
							if( blocked==false ) {//移動可能（親の可動範囲内）
								_log_3( "[R route TARGET Chk <OK!!!>] " );
								side = ExObject.eSIDE.RIGHT;
								break;
							}
						}
					}
					// Both routes dead ends the search early with IGNORE.
					if( right_route==Vector2.zero && left_route==Vector2.zero ) {
						break;
					}
				}
			}
		}
		_log_3( "[END] " + side );
		return side;
	}

	/// <summary>
	/// Returns the parent part closest to the screen center, chosen from both feet, tail, hip and
	/// head. Distances are truncated to whole numbers before comparison, and Utils.Min's result is
	/// used as the index into parts.
	/// </summary>
	int GetParentChaseParts()
	{
		Vector2 center = AreaLimit._screen_center;
		int[] parts = {
			(int)Pig.ePARTS.FOOT_R,
			(int)Pig.ePARTS.TAIL_A,
			(int)Pig.ePARTS.HIP,
			(int)Pig.ePARTS.HEAD,
			(int)Pig.ePARTS.FOOT_L
		};
		float[] dis = {
			(int)Vector2.Distance( center, _parent_pig.PartsPos((Pig.ePARTS)parts[0] )),
			(int)Vector2.Distance( center, _parent_pig.PartsPos((Pig.ePARTS)parts[1] )),
			(int)Vector2.Distance( center, _parent_pig.PartsPos((Pig.ePARTS)parts[2] )),
			(int)Vector2.Distance( center, _parent_pig.PartsPos((Pig.ePARTS)parts[3] )),
			(int)Vector2.Distance( center, _parent_pig.PartsPos((Pig.ePARTS)parts[4] ))
		};
		int min = Utils.Min(dis);
		return parts[min];
	}

	/// <summary>
	/// Picks or refreshes the piglet's pursuit target, with checks made in order: feeding, then the
	/// MODE_4 pedestal, then leaving the play area, then free chasing of the parent or a sibling.
	/// Nothing is chased while the piglet itself is feeding.
	/// </summary>
	protected virtual void Chase()
	{
		if( _state == ExObject.eSTATE.FEED ) {
			return;
		}
		if( _climb ) {
			// A climbing piglet stops climbing when the parent begins feeding and does nothing
			// else this call.
			if( _parent_pig._state==eSTATE.FEED && _parent_pig._feed_state==ParentPig.eFEED.FEEDING) {
				Log("ParentPig is FEEDING. climb OFF.");
				_climb = false;
				return;
			}
		}
		else {
			if( _parent_pig._state==eSTATE.FEED && _parent_pig._feed_state==ParentPig.eFEED.FEEDING) {
				// While the parent feeds, piglets going to a teat or idle never reach the later
				// chase logic. The teat is re-chosen on every third qualifying call, counted in
				// _go_boobs_count.
				if( _feed_state==eFEED_STATE.GOTO_BOOBS || _feed_state==eFEED_STATE.NONE ) {
					if( _boobs_time==0 && _adjust_feed_pose==false ) {
						_go_boobs_count++;
						if(3==_go_boobs_count) {
							_go_boobs_count = 0;
							// True when no teat had been targeted yet, which forces a path search
							// for the first choice.
							bool first = _force_target.boobs==Boobs.ePOS.IGNORE;

							_feed_pos = _parent_pig._boobs.GetNearBoobs( no, PartsWorldPos(Pig.ePARTS.NOSE), _force_target.boobs );
							_force_target.Set( _parent_pig._boobs.GetBoobsPosition(_feed_pos,this), _feed_pos );

							_chase_pig=11;
							_feed_state = eFEED_STATE.GOTO_BOOBS;
							_sub_state = eSUB_STATE.EXCITING;

							if(_state==eSTATE.WALK || _state==eSTATE.RUN){
								StartDash();
							}

							// Besides the first choice, the detour side is recomputed with a 1 in
							// 20 chance, and the move is restarted at once if the piglet is
							// moving.
							if(first || (Random.Range(0,20)==0)){
								_chk_collision_side = ChkShortestPath();
								if(IsMove()) {
									ContinueGotoScreen();
								}
							}

							SetFeeling( 1, (int)Pig.eHELP_KIT.HEART );
						}
					}
					return;
				}
			}

			// On the MODE_4 tab the piglet heads for a pedestal from the collection, and
			// Vector2.zero means none is available. It reuses the GOTO_BOOBS feed state with
			// purpose NONE.
			if( _pm._tab==PigManager.eTAB.MODE_4 ) {
				Vector2 pedestal = _pm._collection.ValidPedestalPos( this );
				if( pedestal != Vector2.zero ) {
					_force_target.Set( pedestal, Utils.ePURPOSE.NONE );
					_chase_pig=11;
					_feed_state = eFEED_STATE.GOTO_BOOBS;
					_sub_state = eSUB_STATE.EXCITING;
					if(_state==eSTATE.WALK || _state==eSTATE.RUN){
						StartDash();
					}
				}
			}
			else if( _play_area.IsFitPlayArea( transform.localPosition )==false ) {
				_chase_pig=11;
				_force_target.Set( _play_area.transform.localPosition, Utils.ePURPOSE.PLAY_AREA );
				if(_sub_state!=eSUB_STATE.TRACKING_FORCE || Random.Range(0,10)==1){
					_chk_collision_side = ChkShortestPath();
				}
				_sub_state = eSUB_STATE.TRACKING_FORCE;
				if( _state == eSTATE.WALK || _state == eSTATE.RUN ) {
					if( DATA.IsMaster( DATA_ID, RUN_FR, 0 ) ) {
						StartDash();
					}
				}
				else if( _state==eSTATE.STAY && _stay_state==ExObject.eSTAY.NONE) {
					// A plain stay is shortened by capping _play_count at 1.
					_play_count = (_play_count>1)?1:_play_count;
				}
			}
			else if( _sub_state!=eSUB_STATE.TRACKING_FORCE ) {
				// Free chasing happens only when not already tracking, not avoiding the parent, on
				// screen and not in core collision.
				if( Tag(eSUB_STATE.TAG_TRAKING, _sub_state)==false && _avoid_parent==false ) {
					if( IsFitScreen() && _core_collision==false) {
						//親に興味を持つ
						if( _chase_pig == 11 ) {
							if( _state!=eSTATE.SLEEP) {
								// rand runs from 0 to 39. Pig number 0 always tries to chase the
								// parent, and other pigs do so with a 1 in 40 chance. Chasing a
								// sibling is another 1 in 40 chance, and picking itself is
								// skipped.
								int rand = Random.Range(0,40);
								if( no==0 || rand==9 ) {
									if(_parent_collision==false) {
										if( _parent_pig._state==eSTATE.STAY || _parent_pig._state==eSTATE.WALK || _parent_pig._state==eSTATE.RUN || _parent_pig._state==eSTATE.SLEEP ) {
											DoChaseParent();
										}
									}
								}
								else if( rand==5 && _parent_pig._little_pig.Count>0 ) {
									int who = Random.Range(0, _parent_pig._little_pig.Count );
									LittlePig pig = (LittlePig)_parent_pig._little_pig[who];
									if( _parent_pig._little_pig[who]!=null && pig.no!=no ){
										_force_target.Set( pig.transform.localPosition, Utils.ePURPOSE.LITTLE_PIG );
										// The sibling's list index becomes _chase_pig, so later
										// calls can look it up again.
										_chase_pig = who;
									}
								}
							}
						}
						//追跡（親）
						else if( _chase_pig == 10 ) {
							DoChaseParent();
						}
						//追跡（子）
						else if( _chase_pig != 10 ) {
							// A sibling chase ends with a 1 in 20 chance each call, which returns
							// to choosing with 11.
							if( UnityEngine.Random.Range(0,20)==3 ) {
								_chase_pig = 11;
							}
							else {
								LittlePig pig = (LittlePig)_parent_pig._little_pig[_chase_pig];
								// The stored target is refreshed only when the sibling has moved
								// more than 200 units from it. _target is reset to the current
								// position so the next move is planned afresh.
								if( _force_target.Distance(pig.transform.localPosition)>200 ) {
									_force_target.Set( pig.transform.localPosition, Utils.ePURPOSE.LITTLE_PIG );
									_target = transform.localPosition;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A short countdown of 5 applies when the parent is sleeping with _play_count above 20, so the
	/// piglet follows soon. Otherwise 9999 effectively keeps it from counting down soon.
	/// </summary>
	protected override void FinishedSleep() {
		if( _parent_pig._sleep_state==eSLEEP.SLEEPING && _parent_pig._play_count>20 ) {
			_sleep_countdown = 5;
		}
		else {
			_sleep_countdown = 9999;
		}
	}

	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so walk speed is a whole number
	/// from 5 to 9.
	/// </summary>
	protected override float SetWalkSpeed()
	{
		return UnityEngine.Random.Range(5,10);
	}

	protected override float SetRunSpeed()
	{
		return 15f;
	}

	/// <summary>
	/// Checks the position against the area limits widened by 50 on every side, and by a further 60
	/// at the bottom. Example: with the left limit at x = -400, the piglet is off screen only below
	/// x = -450. With the bottom at y = -300, it is off only below y = -410.
	/// </summary>
	public override bool IsFitScreen()
	{
		bool r = true;

		int margin = -50;
		if( transform.localPosition.x < (_AREA_LIMIT_L_TOP.transform.localPosition.x+margin) ) {
			r = false;
		}
		if( transform.localPosition.x > (_AREA_LIMIT_R_BOTTOM.transform.localPosition.x-margin) ) {
			r = false;
		}
		if( transform.localPosition.y > (_AREA_LIMIT_L_TOP.transform.localPosition.y-margin) ) {
			r = false;
		}
		if( transform.localPosition.y < ((_AREA_LIMIT_R_BOTTOM.transform.localPosition.y-60)+margin) ) {
			r = false;
		}

		return r;
	}

	protected override Vector2 GetFitScreenTarget()
	{
		// The float Random.Range includes both ends; points are inset 50 from the left, right and
		// top limits and 30 from the bottom.
		float x = Random.Range( _AREA_LIMIT_L_TOP.transform.localPosition.x+50, _AREA_LIMIT_R_BOTTOM.transform.localPosition.x-50 );
		float y = Random.Range( _AREA_LIMIT_R_BOTTOM.transform.localPosition.y+30, _AREA_LIMIT_L_TOP.transform.localPosition.y-50 );
		return new Vector2( x, y );
	}

	/// <summary>
	/// The first eligible call always allows sitting and clears _is_first_sitting; later calls
	/// allow it with a 1 in 10 chance. A call is eligible while walking or in a plain, struggling
	/// or sitting-tagged stay.
	/// </summary>
	protected override bool IsPossibleToSitting(PigAnimation.eFACE_DIR now)
	{
		bool r = false;
		if( _state == eSTATE.WALK || (_state == eSTATE.STAY && (_stay_state==eSTAY.NONE || _stay_state == eSTAY.STRUGGLE || Tag(eSTAY.TAG_SITTING, _stay_state))) ) {
			if( _is_first_sitting || Random.Range( 0, 10 )==0) {
				r = true;
				_is_first_sitting = false;
			}
		}
		return r;
	}

	/// <summary>
	/// Scratching needs the LPIG_SCRATCH master data flag and a front or up face; no random chance
	/// is involved.
	/// </summary>
	protected bool IsPossibleToScratch(PigAnimation.eFACE_DIR now)
	{
		bool r = false;
		if( DATA.IsMaster(DATA_ID, DataStatus.LPIG_SCRATCH, 0) ) {
			if (now==PigAnimation.eFACE_DIR.FRONT || now==PigAnimation.eFACE_DIR.UP){
				r = true;
			}
		}
		return r;
	}
}
