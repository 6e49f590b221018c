/// <summary>
/// The food tab's manager: counts the notices of the meal table and its food buttons.
/// </summary>
public class FoodManager : TabManager
{
	public void InitNotifyValue( int count )
	{
		// TODO J6
	}
}
