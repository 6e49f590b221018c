using UnityEngine;
using Library_SpriteStudio;

/// <summary>
/// The bubble effect over a piglet ("prefab/Effect").
/// </summary>
public class Effect : Module
{
	private LittlePig _pig = null;
	private Script_SpriteStudio_Root _sprite = null;
	private float _delay = 0.0f;
	private float _speed = 0.0f;
	private float _blend = 0.0f;
	private int _elapse_time = 0;

	// Stands over target at z layer; after delay (s) the bubbles play and the pig whitens by speed a frame, and elapse_time frames later it ends.
	public void BecomeBubble( Transform target, float delay, LittlePig pig, float speed, int layer, int elapse_time )
	{
		_pig = pig;
		_delay = delay;
		_speed = speed;
		_elapse_time = elapse_time;
		_sprite = GetComponent<Script_SpriteStudio_Root>();
		transform.parent = target.parent;
		transform.localPosition = new Vector3( target.localPosition.x, target.localPosition.y, layer );
	}

	private void Update()
	{
		if( _pig == null ){ return; }
		if( _delay > 0.0f ){ _delay -= Time.deltaTime; return; }
		if( _blend == 0.0f ){ _sprite.AnimationPlay( _sprite.IndexGetAnimation( "bubble" ), 0, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NORMAL, null, 0, null, 0 ); }
		_blend = Mathf.Min( 1.0f, _blend + _speed );
		Color c = new Color( 1.0f, 1.0f, 1.0f, _blend );
		_pig._cb_upper_body.SetOverall( KindColorOperation.MIX, ref c );
		_pig._cb_body.SetOverall( KindColorOperation.MIX, ref c );
		_pig._cb_upper_shadow.SetOverall( KindColorOperation.MIX, ref c );
		_pig._cb_shadow.SetOverall( KindColorOperation.MIX, ref c );
		if( --_elapse_time <= 0 ){ ForceEnd(); }
	}

	// The pig is gone and the effect removed.
	public void ForceEnd()
	{
		LittlePig pig = _pig;
		_pig = null;
		pig.EndBubble();
		Destroy( gameObject );
	}
}
