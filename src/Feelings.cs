using UnityEngine;

/// <summary>
/// The feeling bubble over a creature's head.
/// </summary>
public class Feelings : Module
{
	public bool _visible = false;

	private Script_SpriteStudio_Root _sprite = null;	// the bubble, on the face
	private int _time = 0;							// frames left

	public void Init( GameObject face )
	{
		GameObject bubble = new GameObject( "feelings" );
		bubble.transform.SetParent( face.transform, false );
		_sprite = bubble.AddComponent<Script_SpriteStudio_Root>();
		_sprite.HideSetForce( 0, true, true );
	}

	public void FeelingsHeart( ExObject.eDIR dir, int time, float scale )
	{
		Feeling( 1, dir, time, scale );
	}

	// Shows feeling kind (1 the heart, 2 a wish) for time frames, drawn for the direction.
	public void Feeling( int kind, ExObject.eDIR dir, int time, float scale )
	{
		_visible = true;
		_time = time;
		_sprite.transform.localScale = new Vector3( scale, scale, 1.0f );
		_sprite.HideSetForce( 0, false, true );
		Utils.AnimationPlay( _sprite, Utils.AnimationNo( _sprite, "feeling_" + kind + "_" + dir ), 0, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NORMAL, null, 0, null, 0 );
	}

	private void FixedUpdate()
	{
		if( _visible && --_time <= 0 )
		{
			_visible = false;
			_sprite.HideSetForce( 0, true, true );
		}
	}
}
