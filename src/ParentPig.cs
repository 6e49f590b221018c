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
		FINISH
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

	public static bool Tag( eFEED tag, eFEED val )
	{
		return (int)tag == ( (int)val & 0xf000 );
	}

	public void ChangeTab( PigManager.eTAB tab )
	{
		SetShadowColor( tab );
	}

	public bool IsTouching( Collider2D col )
	{
		return false;	// TODO J5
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
