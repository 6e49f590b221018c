using UnityEngine;

/// <summary>
/// A food put on the field.
/// </summary>
public class Food : ExObject
{
	public enum eFOOD_STATE
	{
		NORMAL	= 0,
		EATEN
	}

	public Data.eFOOD_TYPE _type = Data.eFOOD_TYPE.NONE;
	public eFOOD_STATE _food_state = eFOOD_STATE.NORMAL;
	public int _amount = 300;	// three bites of 100

	// Its sprite shows its type's frame.
	private void Start()
	{
		Script_SpriteStudio_Root sprite = GetComponent<Script_SpriteStudio_Root>();
		Utils.AnimationPlay( sprite, Utils.AnimationNo( sprite, "food" ), 1, 0, 1.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, null, (int)_type, "_start", (int)_type );
	}

	// A bite of amount; gone once nothing is left.
	public void Eating( object eater, int amount )
	{
		_amount -= amount;
		if( _amount <= 0 )
		{
			_food_state = eFOOD_STATE.EATEN;
			Destroy( gameObject );
		}
	}
}
