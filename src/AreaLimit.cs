/*
 * Places this object at a screen corner and keeps layout scaled to the window. On Awake, and
 * whenever the screen size differs from the one last stored, it rescales the Manager for the
 * aspect ratio, moves and scales the camera view, places the UI, and then moves itself to its
 * corner. The corner's local coordinates are written to static fields that other classes read;
 * Balloon uses them for its spawn range. Set stores the current size, so the refresh runs once per
 * resize.
 */
using UnityEngine;

public class AreaLimit : MonoBehaviour
{
	public enum eTYPE
	{
		IGNORE,
		LEFT_TOP,
		RIGHT_BOTTOM,
	}

	eTYPE _type;

	public static float _screen_left = 0.0f;
	public static float _screen_right = 0.0f;
	public static float _screen_top = 0.0f;
	public static float _screen_bottom = 0.0f;

	public static Vector2 _screen_center = new Vector2( 0.0f, 0.0f );
	
	public Vector2 _offset;
	public int _screen_width;
	public int _screen_height;

	private Transform _manager;
	private Transform _ui;

	private void Awake()
	{
		_manager = GameObject.Find( "Manager" ).transform;
		_ui = GameObject.Find( "View/UI" ).transform;

		// Any other object name becomes RIGHT_BOTTOM; IGNORE is never assigned here.
		if( gameObject.name == "AREA_LIMIT_L_TOP" ){ _type = eTYPE.LEFT_TOP; }
		else{ _type = eTYPE.RIGHT_BOTTOM; }
		
		GameScale();
		FixView();
		UI();
		Set();
	}
	
	private void Update()
	{
		if( Screen.width != _screen_width || Screen.height != _screen_height )
		{
			GameScale();
			FixView();
			UI();
			Set();
		}
	}

	private void GameScale()
	{
		float game_w = 9.0f;
		float game_h = 16.0f;
		float game_ratio = game_h/game_w;
		float screen_h = Screen.height;
		float screen_w = Screen.width;
		// For a 9:16 design, 1080x1920 gives scale 1, while 1080x2160 gives 1.778/2 = 0.889, so
		// the Manager shrinks on taller screens.
		float scale = game_ratio / (screen_h/screen_w );
		_manager.localScale = new Vector3( 1.0f*scale, 1.0f*scale, 1.0f );
	}

	private void UI()
	{
		// The UI anchor sits at the horizontal center, 150/960 of the screen width up from the
		// bottom; on a 960-wide screen that is 150 px.
		float ui_y = (Screen.width)*(150.0f/960.0f);
		Vector2 pos = Camera.main.ScreenToWorldPoint( new Vector2( Screen.width*0.5f, ui_y ) );
		_ui.position = new Vector3( pos.x, pos.y, _ui.position.z );
	}

	private void Set()
	{
		_screen_width = Screen.width;
		_screen_height = Screen.height;

		if( _type == eTYPE.LEFT_TOP )
		{
			SetLeftTop();
			
			// Only the LEFT_TOP instance writes the shared center, taken at 60% of the screen
			// height and converted to local space.
			Vector2 screen_center = Camera.main.ScreenToWorldPoint ( new Vector2(Screen.width / 2, Screen.height * 0.6f ) );
			_screen_center = Utils.InverseToLocalPosition( screen_center );
		}
		else if( _type == eTYPE.RIGHT_BOTTOM )
		{
			SetRightBottom();
		}
		
		_offset = Camera.main.ScreenToWorldPoint( new Vector2( Screen.width/3, Screen.height/3 ) );
	}

	private void FixView()
	{
		GameObject view = GameObject.Find( "Character/Camera/View" );

		float ratio_16_9 = 16.0f/9.0f;
		// For 1080x2160, gap = |1.778 - 2| = 0.222, giving a y offset of 5.56 and a scale of 1 -
		// 0.14 = 0.86.
		float gap = Mathf.Abs(ratio_16_9-(float)Screen.height/(float)Screen.width);
		view.transform.localPosition = new Vector3 ( 0.0f, gap*25.0f, 0.0f );
		gap *= 0.63f;
		view.transform.localScale = new Vector3( 1.0f-gap, 1.0f-gap, 1.0f );
	}
	
	private void SetLeftTop()
	{
		float x = 0.0f;
		float y = 0.0f;
		
		Vector2 pos = (Vector2)  Camera.main.ScreenToWorldPoint( new Vector2( x, Screen.height-y ) );
		transform.position = new Vector3( pos.x, pos.y, transform.position.z );
		// These are read after the world position is set, so the statics hold coordinates in the
		// parent's space.
		_screen_left = transform.localPosition.x;
		_screen_top = transform.localPosition.y;
	}

	private void SetRightBottom()
	{
		float x = 0.0f;
		float y = 0.0f;
		
		// The bottom limit is a quarter of the screen height up from the bottom, not the bottom
		// edge itself.
		Vector2 pos = (Vector2)  Camera.main.ScreenToWorldPoint( new Vector2( (Screen.width-x), (Screen.height/4) + (y*2.0f) ) );
		transform.position = new Vector3( pos.x, pos.y, transform.position.z );
		_screen_right = transform.localPosition.x;
		_screen_bottom = transform.localPosition.y;
	}
}
