using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sorts the field's objects by height and gives each its z.
/// </summary>
public class ZOrderManager : Module
{
	// z by object number: pigs 0-9 (the parent 10), friends 30 and up, the meal table 74.
	public float[] _z_pos = new float[75];

	private List<ExObject> _list = new List<ExObject>();	// the field's active creatures and the meal table, highest first

	public void SortList()
	{
		_list.Clear();
		foreach( Transform child in transform.parent )
		{
			ExObject ex = child.GetComponent<ExObject>();
			if( child.gameObject.activeSelf && ( ex is GenericTarget || ex is MealTable ) ) _list.Add( ex );
		}
		_list.Sort( ( a, b ) => b.transform.localPosition.y.CompareTo( a.transform.localPosition.y ) );
	}

	// The highest is farthest back: z 50 per place, the lowest at 50 (all before the hole's 3000 and up).
	public void DecideZOrder()
	{
		for( int i = 0; i < _list.Count; i++ )
		{
			_z_pos[ _list[i].no ] = 50.0f * ( _list.Count - i );
		}
	}

	private void FixedUpdate()
	{
		SortList();
		DecideZOrder();
	}
}
