// The start: does the engine's part only. It builds the scene that the scripts look up by name and
// type (blank placeholder sprites), runs the frame loop with input from a file, and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main( string[] args )
	{
		int frames = 600, seed = 1;
		string input = null, prefs = Path.Combine( Path.GetTempPath(), "pig_prefs.txt" );
		Screen.width = 1080; Screen.height = 1920;
		for( int i = 0; i + 1 < args.Length; i += 2 )
		{
			if( args[i] == "--frames" ){ frames = int.Parse( args[i+1] ); }
			else if( args[i] == "--screen" ){ string[] wh = args[i+1].Split( 'x' ); Screen.width = int.Parse( wh[0] ); Screen.height = int.Parse( wh[1] ); }
			else if( args[i] == "--input" ){ input = args[i+1]; }
			else if( args[i] == "--prefs" ){ prefs = args[i+1]; }
			else if( args[i] == "--seed" ){ seed = int.Parse( args[i+1] ); }
		}
		Debug.Sink = line => Console.WriteLine( Time.frameCount + " " + line );
		UnityEngine.Random.InitState( seed );
		PlayerPrefs.Load( prefs );
		Build();
		Run( frames, input == null ? new string[0] : File.ReadAllLines( input ), Show );
		Show();
		return Engine.Errors.Count == 0 ? 0 : 1;
	}

	// Runs the frames, feeding the input lines "FRAME tap PATH", "FRAME down|move|up X Y", "FRAME screen W H", "FRAME show".
	public static void Run( int frames, string[] lines, Action show )
	{
		Vector3 mouse = Vector3.zero;
		bool pressed = false;
		int release = -1;
		for( int f = 0; f < frames; f++ )
		{
			if( f == release ){ pressed = false; }
			foreach( string line in lines )
			{
				string[] w = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
				if( w.Length < 2 || w[0] != f.ToString() ){ continue; }
				if( w[1] == "tap" ){ mouse = Camera.main.WorldToScreenPoint( GameObject.Find( w[2] ).transform.position ); pressed = true; release = f + 1; }
				else if( w[1] == "screen" ){ Screen.width = int.Parse( w[2] ); Screen.height = int.Parse( w[3] ); }
				else if( w[1] == "show" ){ show?.Invoke(); }
				else{ mouse = new Vector3( float.Parse( w[2] ), float.Parse( w[3] ), 0 ); pressed = w[1] != "up"; }
			}
			Input.Feed( mouse, pressed );
			Engine.Step();
		}
	}

	// Every active object that shows something, with its world position and its game component's state.
	public static void Show()
	{
		foreach( GameObject go in Engine.AllObjects() )
		{
			if( !go.activeInHierarchy ){ continue; }
			string shown = "";
			TextMesh text = go.GetComponent<TextMesh>();
			if( text != null ){ shown += " text \"" + text.text + "\" " + text.color; }
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			if( sr != null ){ shown += " sprite " + sr.color; }
			Script_SpriteStudio_Root root = go.GetComponent<Script_SpriteStudio_Root>();
			if( root != null ){ shown += " " + root.Describe(); }
			foreach( AudioSource a in go.GetComponents<AudioSource>() ){ if( a.isPlaying ){ shown += " sound playing"; } }
			foreach( Module m in go.GetComponents<Module>() )
			{
				foreach( string name in new[]{ "_state", "_table_state", "running" } )
				{
					FieldInfo fi = m.GetType().GetField( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
					if( fi != null ){ shown += " " + name + "=" + fi.GetValue( m ); }
				}
			}
			if( shown != "" || go.GetComponent<MonoBehaviour>() != null ){ Console.WriteLine( Time.frameCount + " screen " + FullName( go.transform ) + " @" + go.transform.position + shown ); }
		}
	}

	static string FullName( Transform t )
	{
		return t.parent == null ? t.name : FullName( t.parent ) + "/" + t.name;
	}

	public static GameObject Obj( Transform parent, string name, float x = 0, float y = 0 )
	{
		GameObject go = new GameObject( name );
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3( x, y, 0 );
		return go;
	}

	// The object at path under parent, made where missing.
	public static Transform Chain( Transform parent, string path )
	{
		foreach( string name in path.Split( '/', StringSplitOptions.RemoveEmptyEntries ) )
		{
			Transform t = parent.FindChild( name );
			parent = t != null ? t : Obj( parent, name ).transform;
		}
		return parent;
	}

	// A blank placeholder sprite root at path under parent.
	public static Script_SpriteStudio_Root Sprite( Transform parent, string path )
	{
		return Chain( parent, path ).gameObject.AddComponent<Script_SpriteStudio_Root>();
	}

	public static T Box<T>( GameObject go, float w, float h ) where T : Component, new()
	{
		go.AddComponent<BoxCollider2D>().size = new Vector2( w, h );
		return go.AddComponent<T>();
	}

	public static void Circle( GameObject go, float r )
	{
		go.AddComponent<CircleCollider2D>().radius = r;
	}

	// A friend: its collider (layer FRIEND, pointing back at it), feelings, shadow (sheet "run" of 121 frames) and the
	// sprites at paths with their sheets "<sheet><direction 1-9>" of 70 frames (placeholder art).
	public static T Friend<T>( Transform view, string name, string shadow, string[] sheets, params string[] paths ) where T : Chick, new()
	{
		GameObject go = Obj( view, name );
		GameObject col = Obj( go.transform, "collider" );
		Circle( col, 15 );
		col.layer = LayerMask.NameToLayer( "FRIEND" );
		Sprite( go.transform, shadow ).SetAnimationLength( "run", 121 );
		foreach( string path in paths )
		{
			Script_SpriteStudio_Root sprite = Sprite( go.transform, path );
			foreach( string sheet in sheets ){ for( int dir = 1; dir <= 9; dir++ ){ sprite.SetAnimationLength( sheet + dir, 70 ); } }
		}
		go.AddComponent<Feelings>();
		T friend = go.AddComponent<T>();
		col.AddComponent<GenericCollider>()._gt = friend;
		return friend;
	}

	// Status buttons of a type, no 0 to count-1, nine a row from y down.
	public static void StatusButtons( Transform status, string name, Table.eBUTTON type, int count, float y )
	{
		for( int n = 0; n < count; n++ )
		{
			StatusButton sb = Box<StatusButton>( Obj( status, name + n, -220 + 55 * ( n % 9 ), y - 50 * ( n / 9 ) ), 50, 40 );
			sb._type = type;
			sb.no = n;
		}
	}

	// A table's look: its surface, side and shadow sprites.
	public static void Look( Transform table )
	{
		foreach( string part in new[]{ "surface", "side", "shadow" } ){ Sprite( table, part ); }
	}

	// A pig: its cry, feelings, the sprites of its lower and upper body with their shadows (the face under the upper one),
	// and its collider of a piglet's size.
	public static GameObject PigObj( Transform view, string name, float x, float y )
	{
		GameObject go = Obj( view, name, x, y );
		go.AddComponent<AudioSource>();
		go.AddComponent<Feelings>();
		foreach( string s in new[]{ "lower/pig", "lower/pig_shadow", "upper/pig", "upper/pig_shadow" } ){ Sprite( go.transform, s ); }
		Chain( go.transform, "upper/pig/face" );
		Obj( go.transform, "collider" ).AddComponent<BoxCollider2D>().size = new Vector2( 34, 14 );
		return go;
	}

	// The scene: only what the scripts look up by name or type.
	public static void Build()
	{
		Engine.Reset();
		Data data = new GameObject( "Manager" ).AddComponent<Data>();
		GameObject character = new GameObject( "Character" );
		Transform camera = Obj( character.transform, "Camera" ).transform;
		camera.localScale = new Vector3( 0.01f, 0.01f, 1 );	// the view's units are a hundredth of the camera's
		Transform view = Obj( camera, "View" ).transform;
		Transform ui = Obj( view, "UI" ).transform;
		for( PigManager.eTAB t = PigManager.eTAB.MAIN; t <= PigManager.eTAB.MODE_5; t++ )
		{
			GameObject icon = Obj( ui, "Icon_" + t, -250 + 100 * (int)t, 0 );
			icon.AddComponent<BoxCollider2D>().size = new Vector2( 90, 90 );
			icon.layer = LayerMask.NameToLayer( "UI" );
			icon.SetActive( t != PigManager.eTAB.MODE_3 && t != PigManager.eTAB.MODE_4 );
		}
		Obj( view, "AREA_LIMIT_L_TOP" ).AddComponent<AreaLimit>();
		Obj( view, "AREA_LIMIT_R_BOTTOM" ).AddComponent<AreaLimit>();
		GameObject hole = Obj( view, "Hole", -200, -150 );
		Sprite( hole.transform, "hole" );
		hole.AddComponent<Hole>();
		Obj( view, "PlayArea", 0, 100 ).AddComponent<PlayArea>();
		Obj( view, "ZOrder" ).AddComponent<ZOrderManager>();

		// The parent: a pig three times a piglet's size; her body's core and back (flat), the plates at her sides and under her feet.
		GameObject parent = PigObj( view, "ParentPig", 0, 50 );
		parent.transform.localScale = new Vector3( 3, 3, 1 );
		parent.transform.FindChild( "collider" ).GetComponent<BoxCollider2D>().size = new Vector2( 40, 20 );
		float[,] box = { { 0, -2, 30, 12 }, { 0, 8, 26, 6 }, { -26, 0, 10, 18 }, { 26, 0, 10, 18 }, { -12, -9, 6, 6 }, { -9, -11, 6, 6 }, { 11, -9, 6, 6 }, { 14, -11, 6, 6 } };
		string[] names = { "core", "flat", "collider_L", "collider_R", "ForeFoot_L_Top/collider", "ForeFoot_R_Top/collider", "BackFoot_L_Top/collider", "BackFoot_R_Top/collider" };
		for( int n = 0; n < names.Length; n++ )
		{
			Transform t = Chain( parent.transform, names[n] );
			( n < 4 ? t : t.parent ).localPosition = new Vector3( box[n, 0], box[n, 1], 0 );
			t.gameObject.AddComponent<BoxCollider2D>().size = new Vector2( box[n, 2], box[n, 3] );
		}
		parent.AddComponent<Boobs>();
		parent.AddComponent<EventParentPig>();
		for( int n = 0; n < 10; n++ )
		{
			GameObject lp = PigObj( view, "LittlePig_" + n, 0, 0 );
			lp.transform.FindChild( "collider" ).gameObject.layer = LayerMask.NameToLayer( "LITTLE_PIG" );
			lp.AddComponent<EventLittlePig>().no = n;
		}
		for( int n = 1; n <= Rabbit.RABBIT_MAX; n++ )
		{
			Rabbit rb = Friend<Rabbit>( view, "Rabbit_" + n, "rabbit_shadow", new[]{ "run_1_", "run_2_" }, "body/rabbit", "legs/rabbit" );
			Chain( rb.transform, "body/rabbit/body/shoulder/face" );
		}

		// The friends of kinds without a class of their own are Chick objects, the penguins Penguin: as many as the tree admits.
		foreach( (string kind, int count) f in new[]{ ( "Chick_", 6 ), ( "Duck_", 6 ), ( "Butterfly_", 5 ), ( "Bambi_", 3 ) } )
		{
			for( int n = 0; n < f.count; n++ ){ Friend<Chick>( view, f.kind + n, "shadow", new[]{ "run_" }, "body" ); }
		}
		for( int n = 0; n < 7; n++ ){ Friend<Penguin>( view, "Penguin_" + n, "shadow", new[]{ "run_" }, "body" ); }

		GameObject balloon = Obj( view, "Balloon" );
		balloon.transform.localPosition = new Vector3( 0, 0, -1000 );	// flies in front of the field
		Sprite( balloon.transform, "balloon" );
		Sprite( Obj( balloon.transform, "balloon_shadow" ).transform, "" );
		Sprite( Obj( balloon.transform, "balloon_shadow" ).transform, "" );
		Circle( balloon, 30 );
		balloon.AddComponent<AudioSource>();
		balloon.AddComponent<Balloon>();

		GameObject meal = Obj( view, "MealTable", 0, -200 );
		for( int n = 0; n < 7; n++ ){ Sprite( Box<FoodButton>( Obj( meal.transform, "food", -300 + 100 * n, 0 ), 50, 50 ).transform, "icon" ); }	// wider than a 16:9 screen, so it scrolls
		GameObject line = Obj( meal.transform, "Line" );
		float[,] lines = { { 0, 80 }, { 0, -80 }, { -250, 0 }, { 250, 0 } };	// T, B, L, R
		for( int n = 0; n < 4; n++ ){ Sprite( Obj( line.transform, "status_label", lines[n, 0], lines[n, 1] ).transform, "" ); }
		Look( Box<TableMini>( Obj( meal.transform, "Pedestal", 0, 40 ), 60, 20 ).transform );
		Look( meal.transform );
		Sprite( meal.transform, "food_text" );
		meal.AddComponent<FoodManager>();
		Box<MealTable>( meal, 500, 160 );

		GameObject setting = Obj( view, "Setting", 0, -200 );
		string[] buttons = { "Volume", "Review", "Recommend", "Alpaca", "LangEn", "LangJa", "LangKo", "LangCn" };
		for( int n = 0; n < buttons.Length; n++ ){ Look( Box<SettingButton>( Obj( setting.transform, buttons[n], -210 + 60 * n, 0 ), 50, 40 ).transform ); }
		Look( Box<DlButton>( Obj( setting.transform, "DL", 0, 60 ), 50, 30 ).transform );
		for( int n = 0; n < 4; n++ ){ Sprite( Obj( setting.transform, "setting_text" ).transform, "" ); }
		setting.AddComponent<AudioSource>();
		setting.AddComponent<AudioSource>();
		setting.AddComponent<SettingManager>();

		// The status tab: a button for each character, for each level of the character with the most levels and for each node
		// of the level with the most nodes. The panel lies over the field: its buttons rest at z 4000 and nothing raises them.
		GameObject status = Obj( view, "Status", 0, 300 );
		status.transform.localPosition += new Vector3( 0, 0, -6000 );
		int levels = 0, nodes = 0;
		foreach( DataStatus.sCHARACTER c in data.character )
		{
			levels = Mathf.Max( levels, c.node.Length );
			foreach( DataStatus.sNODE lv in c.node ){ nodes = Mathf.Max( nodes, lv.data.Length ); }
		}
		StatusButtons( status.transform, "Character_", Table.eBUTTON.CHARACTER, DataStatus.ID_MAX, 130 );
		StatusButtons( status.transform, "Level_", Table.eBUTTON.LEVEL, levels, 20 );
		StatusButtons( status.transform, "Node_", Table.eBUTTON.NODE, nodes, -100 );
		foreach( Transform b in status.transform ){ Look( b ); }
		status.AddComponent<StatusManager>();
		// The collection tab: its pedestals, tables on the ITEM layer.
		GameObject collection = Obj( view, "Collection", 0, 200 );
		for( int n = 0; n < 4; n++ )
		{
			GameObject pedestal = Obj( collection.transform, "Pedestal_" + n, -150 + 100 * n, 0 );
			pedestal.layer = LayerMask.NameToLayer( "ITEM" );
			Look( Box<Table>( pedestal, 60, 20 ).transform );
		}
		collection.AddComponent<CollectionManager>();
		GameObject bgm = Obj( view, "BGM" );
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<BgmManager>();
		GameObject text = Obj( view, "AddPointText" );
		text.AddComponent<TextMesh>();
		text.AddComponent<AddPointText>();
		character.AddComponent<PigManager>();

		GameObject skip = new GameObject( "Skip" );
		skip.SetActive( false );
		skip.layer = LayerMask.NameToLayer( "UI" );
		skip.AddComponent<SpriteRenderer>();
		Box<Skip>( skip, 120, 60 );
		Resources.Register( "prefab/Skip", skip );
		GameObject effect = new GameObject( "Effect" );
		effect.SetActive( false );
		Sprite( effect.transform, "" );
		effect.AddComponent<Effect>();
		Resources.Register( "prefab/Effect", effect );
		GameObject food = new GameObject( "Food" );
		food.SetActive( false );
		food.layer = LayerMask.NameToLayer( "FOOD" );
		Sprite( food.transform, "" );
		Circle( food, 15 );
		food.AddComponent<Food>();
		Resources.Register( "prefab/Food", food );
	}
}
