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
	public ArrayList _butterfly = new ArrayList();
	public MealTable _food = null;
	public CollectionManager _collection = null;

	public Balloon _balloon = null;
	public Hole _hole = null;
	public AddPointText _add_point_text = null;

	private TabManager[] _tab_manager = new TabManager[(int)eTAB.MODE_5+1];
	private GameObject[] _icon = new GameObject[(int)eTAB.MODE_5+1];
	private float _happy_time = 0.0f;	// s since the last happiness pay
	private bool _admitted = false;	// the friends of the save brought back
	private float _balloon_time = 0.0f;	// s of play on the field before the next balloon
	private Skip _skip = null;
	private float _opening_time = 0.0f;	// s; the piglets nurse 5 s, then turn into bubbles for 100 frames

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
			else if( child.name.StartsWith( "Butterfly_" ) ){ _butterfly.Add( child.GetComponent<Chick>() ); }
		}
		_parent_pig._little_pig = new ArrayList( little_pig.Values );
		_food = view.GetComponentInChildren<MealTable>();
		_status = view.GetComponentInChildren<StatusManager>();
		_collection = view.GetComponentInChildren<CollectionManager>();
		_bgm = view.GetComponentInChildren<BgmManager>();
		if( d.IsMaster( DataStatus.ID_PIG, DataStatus.PIG_SE, 0 ) ){ _bgm.PlayBGM1(); }
		_balloon = view.GetComponentInChildren<Balloon>();
		_balloon_time = Random.Range( 30.0f, 60.0f );
		_hole = view.GetComponentInChildren<Hole>();
		_add_point_text = view.GetComponentInChildren<AddPointText>();
		_add_point_text.Init( _parent_pig.gameObject );
		_tab_manager[(int)eTAB.MODE_2] = _status;
		_tab_manager[(int)eTAB.MODE_3] = _food.GetComponent<FoodManager>();
		_tab_manager[(int)eTAB.MODE_4] = _collection;
		_tab_manager[(int)eTAB.MODE_5] = view.GetComponentInChildren<SettingManager>();
		Transform ui = view.FindChild( "UI" );
		for( eTAB t = eTAB.MAIN; t <= eTAB.MODE_5; t++ ){ _icon[(int)t] = ui.FindChild( "Icon_" + t ).gameObject; }
		// The save's piglets come in through the hole.
		for( int i = 0; i < d.born[(int)Data.eSON.PIG]; i++ ){ AdmissionLittlePig( i ); }
		if( d.opening == GameData.eOPENING.NORMAL ){ return; }
		// The opening: the piglets nurse at the parent's teats, with the skip button up.
		foreach( LittlePig lp in _parent_pig._little_pig ){ lp.OpeningFeed(); }
		_skip = Skip.Instance();
		_skip.StartSkip( this );
	}

	private void Update()
	{
		// The save's friends come back through the hole, once their first step has hidden them.
		if( !_admitted )
		{
			_admitted = true;
			for( int i = 0; i < d.born[(int)Data.eSON.RABBIT]; i++ ){ AdmissionHiberRabbit( i ); }
			Readmission( Data.eSON.BUTTERFLY, null, DataStatus.MasterButterflyAdmission );
			Readmission( Data.eSON.CHICK, DataStatus.MasterChickenAdmission, DataStatus.MasterChickAdmission );
			Readmission( Data.eSON.DUCK, DataStatus.MasterDuckAdmission, DataStatus.MasterDuckChickAdmission );
			Readmission( Data.eSON.PENGUIN, null, DataStatus.MasterPenguinAdmission );
			Readmission( Data.eSON.BAMBI, null, DataStatus.MasterBambiAdmission );
		}
		if( d.opening != GameData.eOPENING.NORMAL ){ Opening(); }
		if( !_balloon.running && !IsOverField( _tab ) && ( _balloon_time -= Time.deltaTime ) <= 0.0f ){ _balloon_time = Random.Range( 30.0f, 60.0f ); _balloon.Appear(); }
		Happy();
		if( !Input.GetMouseButtonDown( 0 ) ){ return; }
		Vector2 pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
		GameObject obj = Utils.GetObject( pos, -1 );
		if( obj == null ){ return; }
		int icon = System.Array.IndexOf( _icon, obj );
		if( icon >= 0 ){ ChangeTab( (eTAB)icon ); return; }
		if( obj == _balloon.gameObject ){ _balloon.BoxSound(); _balloon.Exit(); return; }
		ExObject ex = obj.GetComponent<ExObject>();
		if( ex == null && obj.transform.parent != null ){ ex = obj.transform.parent.GetComponent<ExObject>(); }
		if( ex != null && _tab_manager[(int)_tab] != null ){ _tab_manager[(int)_tab].TouchButton( ex, pos ); }
	}

	// The status, collection and setting tabs open over the field.
	private bool IsOverField( eTAB tab )
	{
		return tab == eTAB.MODE_2 || tab == eTAB.MODE_4 || tab == eTAB.MODE_5;
	}

	// Every 10 s of play the mastered nodes pay their happiness, saved and shown over the parent.
	private void Happy()
	{
		_happy_time += Time.deltaTime;
		if( _happy_time < 10.0f ){ return; }
		_happy_time -= 10.0f;
		int happy = d.HappyByElapse( 10 );
		if( happy == 0 ){ return; }
		d.happy += happy;
		d.Save();
		_add_point_text.Plus( _parent_pig.transform.localPosition, happy, 2.0f, 1.0f, Utils.Color( 255, 110, 150, 1.0f ) );
	}

	// Slots 0 to born-1 of a kind, each as its admission handler brings it: the parent bird's (if any) slot 0, then the
	// young's ids from 0.
	private void Readmission( Data.eSON son, DataStatus.sUNLOCK.Callback parent, DataStatus.sUNLOCK.Callback young )
	{
		int first = ( parent != null ) ? 1 : 0;
		if( parent != null && d.born[(int)son] > 0 ){ parent( this, new DataStatus.sUNLOCK( parent ) ); }
		for( int i = first; i < d.born[(int)son]; i++ ){ young( this, new DataStatus.sUNLOCK( i - first, young ) ); }
	}

	// The old tab leaves, the new one appears, and every creature is told.
	public void ChangeTab( eTAB tab )
	{
		if( tab == _tab ){ return; }
		if( _tab_manager[(int)_tab] != null ){ _tab_manager[(int)_tab].Exit(); }
		_tab = tab;
		_event = ( tab == eTAB.MODE_2 ) ? ePIG_EVENT.STATUS : ePIG_EVENT.NONE;
		// The balloon holds while a tab covers the field and goes on when the field comes back.
		if( _balloon._state == Balloon.eSTATE.NORMAL && IsOverField( tab ) ){ _balloon.Pause(); }
		else if( _balloon._state == Balloon.eSTATE.PAUSE && !IsOverField( tab ) ){ _balloon.Restart(); }
		if( _balloon.running ){ _balloon.SetShadowColor( tab ); }
		if( _tab_manager[(int)tab] != null ){ _tab_manager[(int)tab].Appear(); }
		_parent_pig.ChangeTab( tab );
		foreach( LittlePig lp in _parent_pig._little_pig ){ lp.ChangeTab( tab ); }
		foreach( ArrayList friends in new ArrayList[]{ _chick, _duck, _rabbit, _penguin, _bambi, _butterfly } )
		{
			foreach( Chick c in friends ){ c.ChangeTab( tab ); }
		}
	}

	// The piglets still in the opening turn into bubbles after a while; when the last is gone the opening ends.
	private void Opening()
	{
		_opening_time += Time.deltaTime;
		bool end = true;
		foreach( LittlePig lp in _parent_pig._little_pig )
		{
			if( !lp.gameObject.activeSelf ){ continue; }
			end = false;
			if( _opening_time >= 5.0f && lp._effect == null ){ lp.BecomeBubble( lp.transform, 100 ); }
		}
		if( end ){ Skipped(); }
	}

	// The opening ends: its piglets are gone, it is saved as seen and the skip button removed.
	public void Skipped()
	{
		foreach( LittlePig lp in _parent_pig._little_pig ){ lp.EndTitle(); lp.EndBubble(); }
		d.opening = GameData.eOPENING.NORMAL;
		d.Save();
		Destroy( _skip.gameObject );
		_skip = null;
	}

	public void FirstAppearIcon( eTAB tab )
	{
		_icon[(int)tab].SetActive( true );
	}

	// The friend comes in through the hole; slot 0 of _chick and _duck is the parent bird, its chicks follow.
	private void Admission( ArrayList list, int no )
	{
		( list[no] as GenericTarget ).Admission( _hole, false );
	}

	public void AdmissionLittlePig( int no )
	{
		Admission( _parent_pig._little_pig, no );
	}

	public void AdmissionButterfly( int no )
	{
		Admission( _butterfly, no );
	}

	public void AdmissionHiberChicken()
	{
		Admission( _chick, 0 );
	}

	public void AdmissionHiberChick( int no )
	{
		Admission( _chick, no+1 );
	}

	public void AdmissionHiberDuck()
	{
		Admission( _duck, 0 );
	}

	public void AdmissionHiberDuckChick( int no )
	{
		Admission( _duck, no+1 );
	}

	public void AdmissionHiberRabbit( int no )
	{
		Admission( _rabbit, no );
	}

	public void AdmissionHiberPenguin( int no )
	{
		Admission( _penguin, no );
	}

	public void AdmissionHiberBambi( int no )
	{
		Admission( _bambi, no );
	}

	// The tabs' background colours, by eTAB.
	private static readonly Color[] _gBG_COLOR = { Utils.Color( 170.0f, 210.0f, 120.0f, 1.0f ), Utils.Color( 170.0f, 210.0f, 120.0f, 1.0f ), Utils.Color( 250.0f, 220.0f, 225.0f, 1.0f ), Utils.Color( 250.0f, 235.0f, 200.0f, 1.0f ), Utils.Color( 215.0f, 235.0f, 205.0f, 1.0f ), Utils.Color( 225.0f, 225.0f, 225.0f, 1.0f ) };

	// The current tab's background colour.
	public Color GetBgColor()
	{
		return _gBG_COLOR[(int)_tab];
	}

	// Some friend is in the field and running.
	public bool IsRunningFriend()
	{
		foreach( ArrayList friends in new ArrayList[]{ _chick, _duck, _rabbit, _penguin, _bambi, _butterfly } )
		{
			foreach( Chick c in friends ){ if( c.gameObject.activeSelf && c.running ){ return true; } }
		}
		return false;
	}

	// The music that AudioStop stopped plays again.
	public void AudioRestart()
	{
		AudioSource audio = _bgm.GetComponent<AudioSource>();
		if( audio.clip != null ){ audio.Play(); }
	}

	public void AudioStop()
	{
		_bgm.GetComponent<AudioSource>().Stop();
	}
}
