using UnityEngine;

/// <summary>
/// The collection tab.
/// </summary>
public class CollectionManager : TabManager
{
	// Where the piglet goes to stand on a pedestal.
	public Vector2 ValidPedestalPos( LittlePig lp )
	{
		return default(Vector2);	// TODO J5
	}
}
