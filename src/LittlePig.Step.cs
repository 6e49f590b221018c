using UnityEngine;

/// <summary>
/// LittlePig: its set-up and its step.
/// </summary>
public partial class LittlePig : Pig
{
	// Its ids in the tree, its parent, the z order and the layers of its siblings and of what blocks it; it waits out of the field.
	protected override void Init()
	{
		DATA_ID = Data.ID_LITTLE_PIG;
		STUP_FR = Data.LPIG_STANDUP_FR;
		WALK_FR = Data.LPIG_WALK_FR;
		RUN_FR = Data.LPIG_RUN_FR;
		base.Init();
		_parent_pig = transform.parent.FindChild( "ParentPig" ).GetComponent<ParentPig>();
		_zorder = transform.parent.GetComponentInChildren<ZOrderManager>();
		_layerMask = 1 << LayerMask.NameToLayer( "LITTLE_PIG" );
		_other_layerMask = 1 << LayerMask.NameToLayer( "ITEM" );
		gameObject.SetActive( false );
	}

	public override bool IsLittlePig()
	{
		return true;
	}

	// While it runs and is up: its state's step, its chase, avoidance, oink and feelings, a struggle pressed on its parent,
	// and its move unless something blocks it (an item at its nose); its z by height.
	protected override void FixedUpdate()
	{
		if( !running || _state == eSTATE.HIBER ) return;
		DoFeedAndPlay();
		base.FixedUpdate();
		if( _state == eSTATE.FEED ) SetFeedCollider();
		Chase();
		Avoid();
		DoOink();
		if( !SetFeelingMilk() ) SetFeelingHeart( 100, 1000 );
		if( _parent_collision ) DoStayStruggleStable( _parent_pig.transform );
		_collider_obstacle = Utils.GetObject( PartsWorldPos( ePARTS.NOSE ), _other_layerMask );
		if( IsMove() )
		{
			if( IsValidMove() ) MoveTowards( _walk_speed*0.15f );
			else StartStay( _face_dir );
		}
		transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, _zorder._z_pos[ no ] );
	}
}
