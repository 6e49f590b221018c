using UnityEngine;

/// <summary>
/// The hole creatures come in and leave through.
/// </summary>
public class Hole : ExObject
{
	public enum eHOLE_STATE
	{
		NONE	= 0
	}

	public eHOLE_STATE _state = eHOLE_STATE.NONE;
	public bool _force_visible = false;

	public void Admission( GenericTarget gt )
	{
		// TODO J5
	}

	public void Exit( GenericTarget gt )
	{
		// TODO J5
	}
}
