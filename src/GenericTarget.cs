using UnityEngine;

/// <summary>
/// A creature of the field (a pig or a friend): its state, direction, tree gate and the hole it comes through.
/// </summary>
public class GenericTarget : ExObject
{
	public eSTATE _state = eSTATE.NONE;
	public eDIR _direction = eDIR.HORIZONTAL;
	public eSIDE _side = eSIDE.LEFT;

	public int DATA_ID = -1;
	public int WALK_FR = -1;
	public float HOLE_SIZE = 0.5f;

	public Hole _hole = null;
	public PlayArea _play_area = null;
	public bool _parent_collision = false;
	public Feelings _feelings = null;

	public Script_SpriteStudio_Root _shadow = null;
	public Library_SpriteStudio.Control.ColorBlendOverwrite _cb_shadow = null;

	public virtual bool IsRabbit()
	{
		return false;
	}

	public virtual bool IsLittlePig()
	{
		return false;
	}

	// Each kind plays its own.
	public virtual void SetSleepAnimation()
	{
	}

	// Into the field: at once, or through the hole, which calls FixAdmission.
	public virtual void Admission( Hole hole, bool quickly )
	{
		gameObject.SetActive( true );
		_hole = hole;
		if( quickly ) FixAdmission();
		else hole.Admission( this );
	}

	public virtual void FixAdmission()
	{
		running = true;
	}
}
