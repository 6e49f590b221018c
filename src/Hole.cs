using System.Collections;
using UnityEngine;

/// <summary>
/// The hole creatures come in and leave through: it plays, then each creature in it is through.
/// </summary>
public class Hole : ExObject
{
	public enum eHOLE_STATE
	{
		NONE	= 0,
		ADMISSION,
		EXIT
	}

	public eHOLE_STATE _state = eHOLE_STATE.NONE;
	public bool _force_visible = false;		// the hole is shown while it plays

	private Script_SpriteStudio_Root _sprite = null;
	private ArrayList _admission = new ArrayList();	// the creatures coming in
	private ArrayList _exit = new ArrayList();		// the pigs going out

	private void Awake()
	{
		_sprite = Library_SpriteStudio.Utility.Parts.RootGetChild( gameObject );
		_sprite.HideSetForce( 0, true, true );
	}

	// gt comes in: the hole plays, then gt.FixAdmission().
	public void Admission( GenericTarget gt )
	{
		_admission.Add( gt );
		Play( eHOLE_STATE.ADMISSION, "admission" );
	}

	// gt goes out: the hole plays, then gt.FixExit().
	public void Exit( GenericTarget gt )
	{
		_exit.Add( gt );
		Play( eHOLE_STATE.EXIT, "exit" );
	}

	private void Play( eHOLE_STATE state, string name )
	{
		_state = state;
		_sprite.HideSetForce( 0, !_force_visible, true );
		Utils.AnimationPlay( _sprite, Utils.AnimationNo( _sprite, name ), 1, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NORMAL, null, 0, null, 0 );
	}

	// Once it has played, every creature in it is through (one that comes back in waits for the next play).
	private void FixedUpdate()
	{
		if( _state == eHOLE_STATE.NONE || _sprite.AnimationCheckPlay() ) return;
		_state = eHOLE_STATE.NONE;
		_force_visible = false;
		_sprite.HideSetForce( 0, true, true );
		ArrayList admission = new ArrayList( _admission );
		ArrayList exit = new ArrayList( _exit );
		_admission.Clear();
		_exit.Clear();
		foreach( GenericTarget gt in admission ) gt.FixAdmission();
		foreach( Pig pig in exit ) pig.FixExit();
	}
}
