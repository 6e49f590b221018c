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

	public Chick[] _chicks = null;
	public Chick _leader = null;
	public CircleCollider2D _collider = null;
	public float _default_collider_radius = 0.0f;
	public float _move_speed = 1.0f;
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

	public static bool IsColliderChickOrDuck( Collider2D other )
	{
		return false;	// TODO J7
	}

	public void CreateFaceTable( eFACE_TABLE t )
	{
		// TODO J7
	}

	public void SetNextBehavior()
	{
		// TODO J7
	}

	public void ChangeTab( PigManager.eTAB tab )
	{
		// TODO J7
	}

	// Returns the friend's slot among its kind.
	protected virtual int Init()
	{
		return 0;	// TODO J7
	}

	protected virtual void SetSpriteStudio( int chick_no )
	{
		// TODO J7
	}

	protected virtual void InitGeneralTarget( int chick_no )
	{
		// TODO J7
	}

	protected virtual void CollisionParentPig()
	{
		// TODO J7
	}

	protected virtual void CollisionLittlePig()
	{
		// TODO J7
	}

	protected virtual float GetSpeed()
	{
		return 0.0f;	// TODO J7
	}

	protected virtual bool IsFamily( Chick other )
	{
		return false;	// TODO J7
	}

	protected virtual void _eatingFood()
	{
		// TODO J7
	}

	protected virtual int OperStomachLimit()
	{
		return 0;	// TODO J7
	}

	protected virtual Data.eFOOD_TYPE ExpectFood()
	{
		return Data.eFOOD_TYPE.NONE;	// TODO J7
	}

	protected virtual void SetWalkAnimation()
	{
		// TODO J7
	}

	protected virtual void SetTurnAnimation( eDIR prev, eFACE face )
	{
		// TODO J7
	}

	protected virtual void SetEatingAnimation()
	{
		// TODO J7
	}

	protected virtual void SetBodyStayAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		// TODO J7
	}

	protected virtual void SetBodyWalkAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		// TODO J7
	}

	protected virtual void SetBodyTurnAnimation( Script_SpriteStudio_Root sprite, eDIR prev, eFACE face, float speed )
	{
		// TODO J7
	}

	protected virtual void SetBodySleepAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		// TODO J7
	}

	protected virtual void SetBodyEatingAnimation( Script_SpriteStudio_Root sprite, float speed )
	{
		// TODO J7
	}

	// The friend's id and the tree indexes of its abilities (-1: none).
	protected void SetDataID( int id, int dir, int standup, int walk, int se, int sleep, int food )
	{
		// TODO J7
	}

	protected void HideSetForce( bool hide )
	{
		// TODO J7
	}

	protected void OnStay()
	{
		// TODO J7
	}

	protected void OnWalk()
	{
		// TODO J7
	}

	protected void OnTurn()
	{
		// TODO J7
	}

	protected void OnSleep()
	{
		// TODO J7
	}

	protected void OnEating()
	{
		// TODO J7
	}

	protected void SetXYPosition()
	{
		// TODO J7
	}

	protected void StartStay()
	{
		// TODO J7
	}

	protected void SetWalkQuicklyAnimation()
	{
		// TODO J7
	}

	protected void ChkSleep()
	{
		// TODO J7
	}

	protected void OperStomach()
	{
		// TODO J7
	}

	protected bool ChkNotCollision( Pig pig, ArrayList list )
	{
		return false;	// TODO J7
	}

	protected void InitDir()
	{
		// TODO J7
	}

	protected Vector3 GetPlayPos( bool force )
	{
		return default(Vector3);	// TODO J7
	}

	protected int PlayPosIndex()
	{
		return 0;	// TODO J7
	}

	protected void SetShadowStayAnimation( float speed )
	{
		// TODO J7
	}

	protected void SetShadowTurnAnimation( eDIR prev, eFACE face, float speed )
	{
		// TODO J7
	}
}
