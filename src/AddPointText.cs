/*
 * Shows a floating "+♥N" or "-♥N" label on a TextMesh, drifts it toward a target point for a set
 * time, then clears it. Init must be called first with an owner object, because Plus and Minus
 * read its y position. Each public method sets the text, passes timing, color and scale to Common,
 * and then places the label and its target. Update moves the label while running and, once the
 * time limit is reached, blanks it, puts its y back at the owner's y, and stops.
 */
using UnityEngine;

public class AddPointText : Module
{
	private bool running = false;

	private GameObject _owner;
	private float _limit_time;
	private float _elapse_time;
	private Vector2 _default_scale;
	private Vector3 _target;
	private TextMesh _text;


	private void Start()
	{
		// Common scales from this cached value, so repeated calls do not compound; a default of 1
		// with coef 1.5 always gives 1.5.
		_default_scale = transform.localScale;
		_text = GetComponent<TextMesh>();
		_text.text = string.Empty;
	}
	
	private void Update()
	{
		if( running )
		{
			// The label moves at most 0.05 world units per second and stops at the target, even if
			// time remains.
			transform.position = Vector3.MoveTowards( transform.position, _target, 0.05f*Time.deltaTime );
			
			_elapse_time += Time.deltaTime;
			if( _elapse_time >= _limit_time )
			{
				_text.text = string.Empty;
				// Putting y back at the owner's height readies the label for the next popup; this
				// is skipped if Init was never called.
				if( _owner != null )
				{
					transform.position = new Vector3(
					                                 transform.position.x,
					                                 _owner.transform.position.y,
					                                 transform.position.z);
				}
				_elapse_time = 0.0f;
				running = false;
			}
		}
	}
	
	public void Init( GameObject owner )
	{
		_owner = owner;
	}
	
	public void Plus( Vector2 pos, int happy, float limit_time, float coef, Color color, string msg )
	{
		_text.text = msg + "+♥" + happy.ToString();
		Common( limit_time, coef, color );
		
		// Starts at the owner's height and rises toward a point 0.1 units above it.
		transform.position = new Vector3( pos.x, _owner.transform.position.y, transform.position.z );
		_target = new Vector3( transform.position.x, _owner.transform.position.y+0.1f, transform.position.z );
	}
	
	public void Minus( Vector2 pos, int happy, float limit_time, float coef )
	{
		_text.text = "-♥" + happy.ToString();
		Common( limit_time, coef, Utils.Color( 151, 115, 115, 0.8f ) );
		
		transform.position = new Vector3( pos.x, _owner.transform.position.y, transform.position.z );
		_target = pos;
	}

	public void Plus (Vector2 pos, int happy, float limit_time, float coef, Color color)
	{
		_text.text = "+♥" + happy.ToString();
		Common( limit_time, coef, color );
		// The position is set in local space, while the target is a point 10 units higher passed
		// through Utils.InverseToWorldPosition.
		transform.localPosition = pos;
		Vector3 new_vec = Utils.InverseToWorldPosition( new Vector3(pos.x, pos.y+10.0f));
		_target = new Vector3( new_vec.x , new_vec.y, transform.position.z );
	}

	public void PlusWithMsg (Vector2 pos, int happy, float limit_time, float coef, Color color, string msg)
	{
		_text.text = msg + "+♥" + happy.ToString();
		Common( limit_time, coef, color );
		transform.localPosition = pos;
		Vector3 new_vec = Utils.InverseToWorldPosition( new Vector3(pos.x, pos.y+10.0f));
		_target = new Vector3( new_vec.x , new_vec.y, transform.position.z );
	}
	
	private void Common( float limit_time, float coef, Color color )
	{
		_limit_time = limit_time;
		// Resetting here means a new popup that arrives while one is running gets the full
		// limit_time.
		_elapse_time = 0;
		_text.color = color;
		transform.localScale = new Vector3( _default_scale.x * coef, _default_scale.y * coef, 1.0f );
		running = true;
	}
}
