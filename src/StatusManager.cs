using UnityEngine;
using System.Collections;

/// <summary>
/// The status tab: the friendship tree's buttons and the walk over a mastered node's unlocks.
/// </summary>
public class StatusManager : TabManager
{
	private int _id = DataStatus.ID_PIG;	// the character shown
	private int _lv = 0;					// its level shown
	private ArrayList _unlock = new ArrayList();	// the mastered node's unlocks still to walk

	private void Start()
	{
		gameObject.SetActive( false );
	}

	public override void Appear()
	{
		base.Appear();
		ShowNodes();
	}

	// A character button's no is its id, a level's its level, a node's its index.
	public override void TouchButton( ExObject ex, Vector2 position )
	{
		// A walk held by a handler goes on: the held entry has run.
		if( _unlock.Count > 0 ){ UnlockRemove( (DataStatus.sUNLOCK)_unlock[0] ); UnlockCallback(); return; }
		StatusButton sb = ex as StatusButton;
		if( sb == null ){ return; }
		if( sb._type == Table.eBUTTON.CHARACTER )
		{
			_id = sb.no;
			_lv = Mathf.Clamp( d.character[_id].level-1, 0, d.character[_id].node.Length-1 );
		}
		else if( sb._type == Table.eBUTTON.LEVEL ){ _lv = sb.no; }
		else if( sb._type == Table.eBUTTON.NODE )
		{
			DataStatus.sNODE_DATA n = d.character[_id].node[_lv].data[sb.no];
			if( n.state != DataStatus.eSTATE.ENABLED || n.need_point > d.happy ){ return; }
			_unlock = d.Master( _id, _lv, sb.no );
			UnlockCallback();
		}
		ShowNodes();
	}

	// The level buttons of the character shown and the node buttons of the level shown, with its nodes' states.
	private void ShowNodes()
	{
		DataStatus.sNODE_DATA[] data = d.character[_id].node[_lv].data;
		foreach( Transform child in transform )
		{
			StatusButton sb = child.GetComponent<StatusButton>();
			if( sb != null && sb._type == Table.eBUTTON.NODE ){ child.gameObject.SetActive( sb.no < data.Length ); }
			else if( sb != null && sb._type == Table.eBUTTON.LEVEL ){ child.gameObject.SetActive( sb.no < d.character[_id].node.Length ); }
		}
		string states = "";
		foreach( DataStatus.sNODE_DATA n in data ){ states += " " + n.state; }
		Log( "status " + _id + "_" + _lv + ":" + states );
	}

	public void UnlockRemove( DataStatus.sUNLOCK unlock )
	{
		_unlock.Remove( unlock );
	}

	// Runs the next pending unlock: a callback removes itself and goes on (or holds the walk); the others are told.
	public void UnlockCallback()
	{
		if( _unlock.Count == 0 ){ return; }
		DataStatus.sUNLOCK u = (DataStatus.sUNLOCK)_unlock[0];
		if( u.callback != null ){ Log( "unlock " + u.callback.Method.Name ); u.callback( _pm, u ); return; }
		Log( "unlock " + u.type + " " + u.id + "_" + u.lv + "_" + u.node );
		UnlockRemove( u );
		UnlockCallback();
	}
}
