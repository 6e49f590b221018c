using UnityEngine;

/// <summary>
/// Base of the game's scripts: the save data, the game's manager and a log line.
/// </summary>
public class Module : MonoBehaviour
{
	public Data d = null;
	public PigManager _pm = null;

	public void Log( object msg )
	{
		Debug.Log( msg );
	}
}
