using UnityEngine;
using System.Collections;

/// <summary>
/// The game's manager: the tabs, the parent pig and the friends, the tabs' managers and the audio.
/// </summary>
public class PigManager : Module
{
	// MODE_2 status, MODE_3 food, MODE_4 collection, MODE_5 setting.
	public enum eTAB
	{
		MAIN	= 0,
		MODE_1,
		MODE_2,
		MODE_3,
		MODE_4,
		MODE_5
	}

	public enum ePIG_EVENT
	{
		NONE	= 0,
		STATUS
	}

	public eTAB _tab = eTAB.MAIN;
	public ePIG_EVENT _event = ePIG_EVENT.NONE;
	public ParentPig _parent_pig = null;
	public BgmManager _bgm = null;
	public StatusManager _status = null;
	public ArrayList _chick = new ArrayList();
	public ArrayList _duck = new ArrayList();
	public ArrayList _rabbit = new ArrayList();
	public ArrayList _penguin = new ArrayList();
	public ArrayList _bambi = new ArrayList();
	public MealTable _food = null;
	public CollectionManager _collection = null;

	public Balloon _balloon = null;
	public Hole _hole = null;
	public AddPointText _add_point_text = null;
	public SettingManager _setting = null;

	private TabManager[] _tab_manager = new TabManager[(int)eTAB.MODE_5+1];
	private GameObject[] _icon = new GameObject[(int)eTAB.MODE_5+1];

	private void Start()
	{
		d = GameObject.Find( "Manager" ).GetComponent<Data>();
		Transform view = transform.FindChild( "Camera/View" );
		_parent_pig = view.FindChild( "ParentPig" ).GetComponent<ParentPig>();
		SortedList little_pig = new SortedList();
		// The view's children: the creatures by kind, the tabs and the field's parts; each gets the data and this manager.
		foreach( Transform child in view )
		{
			foreach( Module m in child.GetComponents<Module>() ){ m.d = d; m._pm = this; }
			LittlePig lp = child.GetComponent<LittlePig>();
			if( lp != null ){ little_pig.Add( lp.no, lp ); }
			if( child.name.StartsWith( "Chick_" ) ){ _chick.Add( child.GetComponent<Chick>() ); }
			else if( child.name.StartsWith( "Duck_" ) ){ _duck.Add( child.GetComponent<Chick>() ); }
			else if( child.name.StartsWith( "Rabbit_" ) ){ _rabbit.Add( child.GetComponent<Chick>() ); }
			else if( child.name.StartsWith( "Penguin_" ) ){ _penguin.Add( child.GetComponent<Chick>() ); }
			else if( child.name.StartsWith( "Bambi_" ) ){ _bambi.Add( child.GetComponent<Chick>() ); }
		}
		_parent_pig._little_pig = new ArrayList( little_pig.Values );
		_food = view.GetComponentInChildren<MealTable>();
		_status = view.GetComponentInChildren<StatusManager>();
		_collection = view.GetComponentInChildren<CollectionManager>();
		_setting = view.GetComponentInChildren<SettingManager>();
		_bgm = view.GetComponentInChildren<BgmManager>();
		_balloon = view.GetComponentInChildren<Balloon>();
		_hole = view.GetComponentInChildren<Hole>();
		_add_point_text = view.GetComponentInChildren<AddPointText>();
		_tab_manager[(int)eTAB.MODE_2] = _status;
		_tab_manager[(int)eTAB.MODE_3] = _food.GetComponent<FoodManager>();
		_tab_manager[(int)eTAB.MODE_4] = _collection;
		_tab_manager[(int)eTAB.MODE_5] = _setting;
		Transform ui = view.FindChild( "UI" );
		for( eTAB t = eTAB.MAIN; t <= eTAB.MODE_5; t++ ){ _icon[(int)t] = ui.FindChild( "Icon_" + t ).gameObject; }
	}

	private void Update()
	{
		if( !Input.GetMouseButtonDown( 0 ) ){ return; }
		Vector2 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
		GameObject obj = Utils.GetObject( pos, -1 );
		if( obj == null ){ return; }
		int icon = System.Array.IndexOf( _icon, obj );
		if( icon >= 0 ){ ChangeTab( (eTAB)icon ); return; }
		ExObject ex = obj.GetComponent<ExObject>();
		if( ex == null && obj.transform.parent != null ){ ex = obj.transform.parent.GetComponent<ExObject>(); }
		if( ex != null && _tab_manager[(int)_tab] != null ){ _tab_manager[(int)_tab].TouchButton( ex, pos ); }
	}

	// The old tab leaves, the new one appears, and every creature is told.
	public void ChangeTab( eTAB tab )
	{
		if( tab == _tab ){ return; }
		if( _tab_manager[(int)_tab] != null ){ _tab_manager[(int)_tab].Exit(); }
		_tab = tab;
		_event = ( tab == eTAB.MODE_2 ) ? ePIG_EVENT.STATUS : ePIG_EVENT.NONE;
		if( _tab_manager[(int)tab] != null ){ _tab_manager[(int)tab].Appear(); }
		_parent_pig.ChangeTab( tab );
		foreach( LittlePig lp in _parent_pig._little_pig ){ lp.ChangeTab( tab ); }
		foreach( ArrayList friends in new ArrayList[]{ _chick, _duck, _rabbit, _penguin, _bambi } )
		{
			foreach( Chick c in friends ){ c.ChangeTab( tab ); }
		}
	}

	public void Skipped()
	{
		// TODO J9
	}

	public void FirstAppearIcon( eTAB tab )
	{
		if( !_icon[(int)tab].activeSelf ){ _icon[(int)tab].SetActive( true ); }
	}

	public void AdmissionLittlePig( int no )
	{
		// TODO J4
	}

	public void AdmissionButterfly( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberChicken()
	{
		// TODO J4
	}

	public void AdmissionHiberChick( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberDuck()
	{
		// TODO J4
	}

	public void AdmissionHiberDuckChick( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberRabbit( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberPenguin( int no )
	{
		// TODO J4
	}

	public void AdmissionHiberBambi( int no )
	{
		// TODO J4
	}

	// The current tab's background colour.
	public Color GetBgColor()
	{
		return default(Color);	// TODO J6
	}

	public bool IsRunningFriend()
	{
		return false;	// TODO J6
	}

	public void AudioRestart()
	{
		// TODO J8
	}

	public void AudioStop()
	{
		// TODO J8
	}
}
