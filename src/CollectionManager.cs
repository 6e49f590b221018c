using UnityEngine;
using System.Collections;

/// <summary>
/// The collection tab.
/// </summary>
public class CollectionManager : TabManager
{
	private ArrayList _pedestal = new ArrayList();	// the pedestals (its child tables)
	private LittlePig[] _holder = null;				// the piglet going to each pedestal

	private void Start()
	{
		foreach( Transform child in transform )
		{
			Table t = child.GetComponent<Table>();
			if( t != null ){ t._type = Table.eBUTTON.COLLECTION; _pedestal.Add( t ); }
		}
		_holder = new LittlePig[_pedestal.Count];
		if( d.IsValidCollection() ) _pm.FirstAppearIcon( PigManager.eTAB.MODE_4 );
	}

	// Shown only in its tab (hidden once its pedestals have started and set their look).
	private void Update()
	{
		if( _pm._tab != PigManager.eTAB.MODE_4 ) gameObject.SetActive( false );
	}

	// The pedestals rise.
	public override void Appear()
	{
		base.Appear();
		foreach( Table t in _pedestal ){ t.Convex( _pm.GetBgColor(), Color.white, Table.COLOR_COLLECTION_SHADOW, Table.COLOR_COLLECTION_SHADOW, 20, 10, 20 ); }
	}

	// The pedestals are free again.
	public override void Exit()
	{
		System.Array.Clear( _holder, 0, _holder.Length );
		base.Exit();
	}

	// Where the piglet goes to stand on a pedestal: the one it goes to, else a free one (zero when none).
	public Vector2 ValidPedestalPos( LittlePig lp )
	{
		int i = System.Array.IndexOf( _holder, lp );
		if( i < 0 ) i = System.Array.IndexOf( _holder, null );
		if( i < 0 ) return Vector2.zero;
		_holder[i] = lp;
		return Utils.InverseToLocalPosition( ((Table)_pedestal[i]).transform.position );
	}
}
