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

	public virtual void SetSleepAnimation()
	{
		// TODO J5
	}

	public virtual void Admission( Hole hole, bool quickly )
	{
		// TODO J5
	}

	public virtual void FixAdmission()
	{
		// TODO J5
	}
}
