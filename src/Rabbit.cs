/*
 * Drives one of up to four rabbit characters found under Character/Camera/View, filling in the
 * hooks of its Penguin base. Init finds the rabbit's slot by matching its object name.
 * SetSpriteStudio loads the body, legs and shadow sprite roots and the food expectation.
 * InitGeneralTarget sets no to 30 plus a chick number, and Admission turns no back into that
 * number to spread start positions. Each FixedUpdate runs the handler for the current state,
 * places the rabbit using the shared z-order table, and may force a stay or a quick walk when the
 * rabbit is crowded. The animation overrides pick frame ranges from one sprite animation named by
 * colour and direction.
 */
using UnityEngine;

public class Rabbit : Penguin
{
    /// <summary>
    /// The integer value of a colour is built into animation names as
    /// run_&lt;colour&gt;_&lt;direction&gt;. Admission only ever picks GRAY or YELLOW, so NONE and
    /// MAX just bound the range.
    /// </summary>
    public enum eCOLOR
    {
        NONE,
        GRAY,
        YELLOW,
        MAX,
    };
    
    /// <summary>
    /// This is the number of Rabbit_N objects searched for and the size of _chicks. With slots 0 to
    /// 3 from Init, no ends up between 30 and 33.
    /// </summary>
    public const int RABBIT_MAX = 4;
    
    /// <summary>
    /// Admission sets this and every SetBody* override reads it to choose the animation name. Until
    /// Admission runs it holds NONE, which is 0.
    /// </summary>
    private eCOLOR _color;
    
    //------------------------------------------
    // private methods
    //------------------------------------------
    
    protected override int Init()
    {
        // Init returns this rabbit's slot index: where its own name sits among Rabbit_1 to
        // Rabbit_4, or 0 if no match is found. The loop breaks on the match, so _chicks is filled
        // only up to that slot and later entries stay null.
        _chicks = new Chick[RABBIT_MAX];
        GameObject character;
        // Every rabbit except Rabbit_1 takes Rabbit_1's Chick as its leader. Rabbit_1 leaves
        // _leader unchanged.
        if(gameObject.name != "Rabbit_1"){
            character = GameObject.Find("Character/Camera/View/Rabbit_1");
            if(character != null){
                _leader = character.GetComponent<Chick>();
            }
        }
        int slot = 0;
        for(int i = 0; i < RABBIT_MAX; i++){
            // Example: a rabbit named Rabbit_3 stores Rabbit_1 and Rabbit_2 first, then matches at
            // i = 2 and returns slot 2.
            character = GameObject.Find("Character/Camera/View/Rabbit_"+(i+1));
            if(character != null){
                _chicks[i] = character.GetComponent<Chick>();
                if(character.name == gameObject.name){
                    slot = i;
                    break;
                }
            }
        }
        _collider = transform.FindChild("collider").gameObject.GetComponent<CircleCollider2D>();
        // The starting radius is kept so that Admission can restore it each time the rabbit
        // enters.
        _default_collider_radius = _collider.radius;
        return slot;
    }
    
    protected override void SetSpriteStudio(int chick_no)
    {
        // Registers the rabbit data ID together with its direction, stand-up, walk, sleep and food
        // levels, passing -1 in the argument between walk and sleep.
        SetDataID(DataStatus.ID_RABBIT, DataStatus.RBBT_DIR, DataStatus.RBBT_STANDUP, DataStatus.RBBT_WALK, -1, DataStatus.RBBT_SLEEP, DataStatus.RBBT_FOOD);
        
        //Init 摂食メーターの設定
        SLEEP_LV  = DataStatus.RBBT_SLEEP;
        FOOD_LV  = DataStatus.RBBT_FOOD;
        
        // Body, legs and shadow are separate sprite roots. The animation overrides drive body and
        // legs with the same frame range and drive the shadow on its own.
        _body   = Utils.GetChildSpriteStudioRoot(gameObject, "body/rabbit");
        _legs   = Utils.GetChildSpriteStudioRoot(gameObject, "legs/rabbit");
        _shadow = Utils.GetChildSpriteStudioRoot(gameObject, "rabbit_shadow");
        
        _feelings = GetComponent<Feelings>();
        _feelings.Init(transform.FindChild("body/rabbit/body/shoulder/face").gameObject);
        
        _need_avoid_behavior = true;
        HOLE_SIZE = 0.35f;
        
        // Moves the shadow to local z 1000 while keeping its x and y.
        _shadow.gameObject.transform.localPosition = new Vector3(
            _shadow.gameObject.transform.localPosition.x,
            _shadow.gameObject.transform.localPosition.y,
            1000.0f);
        
        _cb_shadow = _shadow.DataGetColorBlendOverwrite();
        ChangeTab(PigManager.eTAB.MODE_1);
        CreateFaceTable(Chick.eFACE_TABLE.STAY);
        CreateFaceTable(Chick.eFACE_TABLE.WALK);
        HideSetForce(true);
        
        _gSON_TYPE = Data.eSON.RABBIT;
        _expect_food = Data.eFOOD_TYPE.NONE;
        
        // A food type is expected only while this species' stomach count is zero. Otherwise
        // _expect_food stays NONE, which FixedUpdate treats as having no wanted food when it
        // decides whether to stay.
        if(d.stomach[(int)_gSON_TYPE] == 0){
            _expect_food = ExpectFood();
        }
    }
    
    protected override void InitGeneralTarget(int chick_no)
    {
        // no indexes the shared z-order table read in FixedUpdate. Admission recovers chick_no as
        // no - 30; for example, chick_no 2 gives no 32.
        no = 30 + chick_no;
    }
    
    private void FixedUpdate()
    {
        // While _hide_set_force is false, this tick hides and then unhides the four foot parts of
        // the body and hides the legs' body part. It then deactivates the object and returns
        // without running any state logic. The flag is set first, so this happens only once until
        // the flag is cleared again.
        if(!_hide_set_force){
            _hide_set_force = true;
            _body.HideSetForce(_body.IDGetParts("forefoot_L"), true, false);
            _body.HideSetForce(_body.IDGetParts("forefoot_R"), true, false);
            _body.HideSetForce(_body.IDGetParts("backfoot_L"), true, false);
            _body.HideSetForce(_body.IDGetParts("backfoot_R"), true, false);
            _legs.HideSetForce(_legs.IDGetParts("body"), true, true);
            
            _body.HideSetForce(_body.IDGetParts("forefoot_L"), false, true);
            _body.HideSetForce(_body.IDGetParts("forefoot_R"), false, true);
            _body.HideSetForce(_body.IDGetParts("backfoot_L"), false, true);
            _body.HideSetForce(_body.IDGetParts("backfoot_R"), false, true);
            
            gameObject.SetActive(false);
            return;
        }
        
        // At most one state handler runs per tick. A state not listed here runs no handler, but
        // the rabbit is still positioned below.
        if(running){
            if(_state == ExObject.eSTATE.STAY){
                OnStay();
            }else if(_state == ExObject.eSTATE.WALK){
                OnWalk();
            }else if(_state == ExObject.eSTATE.TURN){
                OnTurn();
            }else if(_state == ExObject.eSTATE.SLEEP){
                OnSleep();
            }else if(_state == ExObject.eSTATE.EATING){
                OnEating();
            }
            
            SetXYPosition();
            // Z comes from the shared z-order table, so _zorder._z_pos must hold index no (30 and
            // up).
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, _zorder._z_pos[no]);
            
            // Crowd handling applies only once node 0 of the walk level is mastered, and never
            // while turning, eating or sleeping.
            if(d.IsMaster(DATA_ID, WALK_FR, 0)){
                if(_state != ExObject.eSTATE.TURN && _state != ExObject.eSTATE.EATING && _state != ExObject.eSTATE.SLEEP){
                    bool stay = false;
                    if(_pm._event != PigManager.ePIG_EVENT.STATUS && _state != ExObject.eSTATE.STAY){
                        // A moving rabbit outside the status event stops to stay when it touches
                        // more than one collider of either kind and has no usable food. Unusable
                        // means no food object, food not in the NORMAL state, or no expected food
                        // type.
                        if(_collider_list.Count > 1 || _other_type_collider_friends_count > 1){
                            if(_food == null || _food._food_state != Food.eFOOD_STATE.NORMAL || _expect_food == Data.eFOOD_TYPE.NONE){
                                StartStay();
                                stay = true;
                            }
                        }
                    }
                    // Otherwise, when the rabbit touches the parent pig or any collider, the quick
                    // walk starts only if the body has no animation playing, so a clip already
                    // running is not restarted every tick.
                    if(!stay && (_parent_collision || (_state != ExObject.eSTATE.SLEEP && _collider_list.Count > 0))){
                        if(!_body.AnimationCheckPlay()){
                            SetWalkQuicklyAnimation();
                        }
                    }
                }
            }
            // The sleep and stomach checks run on every running tick, whatever the state.
            ChkSleep();
            OperStomach();
        }
    }
    
    protected override void CollisionParentPig()
    {
        // While the parent pig sleeps, or feeds in a phase other than START or FINISH, the rabbit
        // steers toward a point 20 units away at the avoid angle, moving at most 60 units per
        // second. In every other case it is pushed 1 unit straight away from the parent on each
        // call.
        if(_parent_pig._state == ExObject.eSTATE.SLEEP || 
            (_parent_pig._state == ExObject.eSTATE.FEED && 
            _parent_pig._feed_state != ParentPig.eFEED.START && 
            _parent_pig._feed_state != ParentPig.eFEED.FINISH)){
            
            int angle = Utils.GetParentSleepAvoidAngle(_parent_pig, transform.position);
            Vector2 to_pos = Utils.GetPosFromDistanceAndAngle(transform.localPosition, 20.0f, angle);
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, to_pos, 60.0f * Time.deltaTime);   
        }else{
            Vector2 vec = _parent_pig.gameObject.transform.localPosition - transform.localPosition;
            transform.localPosition = new Vector3(
                transform.localPosition.x - vec.normalized.x * 1.0f,
                transform.localPosition.y - vec.normalized.y * 1.0f,
                transform.localPosition.z);
        }
    }
    
    protected override void CollisionLittlePig()
    {
        // Each listed collider that ChkNotCollision does not exclude is cast to Pig and pushes the
        // rabbit 1 unit directly away from it. Two overlaps can therefore move it up to 2 units in
        // one call.
        for(int i = 0; i < _collider_list.Count; i++){
            Pig pig = (Pig)_collider_list[i];
            if(!ChkNotCollision(pig, _collider_list)){
                Vector2 vec = pig.gameObject.transform.localPosition - transform.localPosition;
                transform.localPosition = new Vector3(
                    transform.localPosition.x - vec.normalized.x * 1.0f,
                    transform.localPosition.y - vec.normalized.y * 1.0f,
                    transform.localPosition.z);
            }
        }
    }
    
    protected override float GetSpeed()
    {
        // This is the float overload, so the result is any value from 1.0 to 1.5 rather than a
        // whole number.
        return (Random.Range(1.0f, 1.5f));
    }
    
    
    //------------------------------------------
    // overwrite public methods
    //------------------------------------------
    
    public override void Admission(Hole hole, bool quickly)
    {
        // Reactivates the object, which FixedUpdate may have deactivated, restores the collider
        // radius saved in Init, and starts from the sleep pose before the colour is chosen.
        gameObject.SetActive(true);
        HideSetForce(false);
        _hole = hole;
        InitDir();
        _collider.radius = _default_collider_radius;
        
        SetSleepAnimation();
        Utils.TurnTo(_side, transform);
        
        // Yellow is the default. Once the colour level's node 0 is mastered, gray or yellow is
        // picked at random, since MAX is excluded from the range.
        _color = eCOLOR.YELLOW;
        if(d.IsMaster(DATA_ID, DataStatus.RBBT_COLOR, 0)){
            _color = (eCOLOR)Random.Range((int)eCOLOR.GRAY, (int)eCOLOR.MAX);
        }
        
        Vector3 admission_pos;
        
        // In MODE_2 the rabbit starts at its play position and the hole is forced visible. In any
        // other tab it lines up near the play area corner instead.
        if(_pm._tab == PigManager.eTAB.MODE_2){
            admission_pos = GetPlayPos(true);
            _hole._force_visible = true;
            _play_area.SetFriendPosZForHole(PlayPosIndex(), false);
        }else{
            _hole._force_visible = false;
            // Rabbits are spread 15 units apart by slot using an x offset of -15 + 15 * chick_no,
            // so slot 0 sits 15 left of the corner x and slot 3 sits 30 right of it.
            int chick_no = no - 30;
            admission_pos = _play_area.GetPlayAreaCorner(transform.localPosition);
            admission_pos.x = admission_pos.x -15.0f + 15 * chick_no;
            // Keeps the start at least 30 units above the bottom limit. When it is too low, y
            // becomes that limit plus an integer from 30 to 49, since the integer range excludes
            // 50.
            if(admission_pos.y < _area_limit_r_btm.transform.localPosition.y + 30.0f){
                admission_pos.y = _area_limit_r_btm.transform.localPosition.y + Random.Range(30, 50);
            }
        }
        
        // With quickly, the rabbit is placed at once and admission is finished. Otherwise it is
        // sent to z 3000 with its shadow hidden, the hole runs the entry, and the sleep animation
        // is set again after the hole call.
        if(quickly){
            transform.localPosition = admission_pos;
            FixAdmission();
        }else{
            transform.localPosition = new Vector3(admission_pos.x, admission_pos.y, 3000.0f);
            _shadow.HideSetForce(0, true, true);
            hole.Admission(this);
            SetSleepAnimation();
        }
    }
    
    protected override bool IsFamily(Chick other)
    {
        // Only another rabbit counts as family.
        if(other.IsRabbit()){
            return (true);
        }
        return (false);
    }
    
    protected override void _eatingFood()
    {
        _food.Eating(null, 100);
    }
    
    protected override int OperStomachLimit()
    {
        // The limit grows with this species' born count at 40 per birth: 3 born gives 120, and 0
        // born gives 0.
        return 40 * d.born[(int)_gSON_TYPE];
    }
    
    protected override Data.eFOOD_TYPE ExpectFood()
    {
        // Rabbits always expect bait. SetSpriteStudio calls this only when the stomach count is
        // zero.
        return Data.eFOOD_TYPE.BAIT;
    }
    
    
    //------------------------------------------
    // overwrite private methods
    //------------------------------------------
    
    protected override void SetWalkAnimation()
    {
        // The shadow plays at a fixed speed of 1.0 while body and legs scale with _move_speed. The
        // legs are optional and skipped when null.
        SetBodyWalkAnimation(_body, 1.0f * _move_speed);
        SetShadowWalkAnimation(1.0f);
        if(_legs != null){
            SetBodyWalkAnimation(_legs, 1.0f * _move_speed);
        }
    }
    
    protected override void SetTurnAnimation(ExObject.eDIR prev, Chick.eFACE face)
    {
        // Turns play at 0.8 of the move speed, and the shadow is scaled the same way as body and
        // legs.
        SetBodyTurnAnimation(_body, prev, face, 0.8f * _move_speed);
        SetShadowTurnAnimation(prev, face, 0.8f * _move_speed);
        if(_legs != null){
            SetBodyTurnAnimation(_legs, prev, face, 0.8f * _move_speed);
        }
    }
    
    protected override void SetEatingAnimation()
    {
        // Eating uses a fixed speed of 2.0 and reuses the shadow's stay animation.
        SetBodyEatingAnimation(_body, 2.0f);
        SetShadowStayAnimation(2.0f);
        if(_legs != null){
            SetBodyEatingAnimation(_legs, 2.0f);
        }
    }
    
    protected override void SetBodyStayAnimation(Script_SpriteStudio_Root sprite, float speed)
    {
        // Each animation is laid out in blocks of 7 frames, and stay plays the first 6 frames of
        // block _face. For example, face 1 gives frames 7 to 12. The name uses colour and
        // direction + 1, so GRAY with direction 0 gives run_1_1.
        int animation_num = Utils.AnimationNo(sprite, "run_"+(int)_color+"_"+((int)_direction+1));
        const int frame_max = 7;
        int start = frame_max * (int)_face;
        int end = start + frame_max - 2;
        Utils.AnimationPlay(sprite, animation_num, 1, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, start, "_start", end);
    }
    
    protected override void SetBodyWalkAnimation(Script_SpriteStudio_Root sprite, float speed)
    {
        int animation_num = Utils.AnimationNo(sprite, "run_"+(int)_color+"_"+((int)_direction+1));
        const int frame_max = 7;
        // Walk blocks begin after three stay blocks: face 0 plays frames 21 to 26, and face 2
        // plays 35 to 40.
        int start = 3*frame_max + frame_max * (int)_face;
        int end = start + frame_max - 2;
        Utils.AnimationPlay(sprite, animation_num, 1, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, start, "_start", end);
    }
    
    protected override void SetBodyTurnAnimation(Script_SpriteStudio_Root sprite, ExObject.eDIR prev, Chick.eFACE face, float speed)
    {
        // Turns use the previous direction's animation and block 6 (frames 42 to 47), or block 7
        // (frames 49 to 54) when the new face is FRONT_R.
        int animation_num = Utils.AnimationNo(sprite, "run_"+(int)_color+"_"+((int)prev+1));
        const int frame_max = 7;
        int start = 6*frame_max;
        if(face == Chick.eFACE.FRONT_R){
            start = 7*frame_max;
        }
        int end = start + frame_max - 2;
        Utils.AnimationPlay(sprite, animation_num, 1, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, start, "_start", end);
    }
    
    protected override void SetBodySleepAnimation(Script_SpriteStudio_Root sprite, float speed)
    {
        int animation_num = Utils.AnimationNo(sprite, "run_"+(int)_color+"_"+((int)_direction+1));
        const int frame_max = 7;
        // Sleep plays frames 56 to 62, seven frames where the other blocks play six.
        int start = 8*frame_max;
        int end = start + 6;
        Utils.AnimationPlay(sprite, animation_num, 1, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, start, "_start", end);
    }
    
    protected override void SetBodyEatingAnimation(Script_SpriteStudio_Root sprite, float speed)
    {
        int animation_num = Utils.AnimationNo(sprite, "run_"+(int)_color+"_"+((int)_direction+1));
        // Eating uses the fixed frames 63 to 67 and requests 10 plays instead of 1.
        const int start = 63;
        const int end = 67;
        Utils.AnimationPlay(sprite, animation_num, 10, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, start, "_start", end);
    }
    
    private void SetShadowWalkAnimation(float speed)
    {
        int animation_num = Utils.AnimationNo(_shadow, "run");
        const int times = 1;
        // The shadow walk holds a single frame, 112 plus the direction index, so start and end are
        // the same.
        int start = 112+(int)_direction;
        int end = start;
        Utils.AnimationPlay(_shadow, animation_num, times, 0, speed, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, start, "_start", end);
    }
    
    
}
