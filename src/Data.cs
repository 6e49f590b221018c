/// <summary>
/// The save data: the friendship tree (DataStatus), the settings, the season and the friends' stomachs.
/// </summary>
public class Data : DataStatus
{
	public const int ON = 1;
	public const int OFF = 0;

	// The season unlocks' ids (0-3); NONE until the first one.
	public enum eSEASON
	{
		SPRING	= 0,
		SUMMER,
		AUTUMN,
		WINTER,
		NONE
	}

	// Indexes stomach[] and born[].
	public enum eSON
	{
		PIG		= 0,
		BUTTERFLY,
		CHICK,
		DUCK,
		RABBIT,
		PENGUIN,
		BAMBI
	}

	// The meal table's seven foods, in its order.
	public enum eFOOD_TYPE
	{
		NONE	= 0,
		GRAPE,
		ORANGE,
		BAIT,
		GRASS,
		STRAWBERRY,
		FISH,
		APPLE
	}

	// Indexes the store's language codes and the caption parts.
	public enum eLANG
	{
		EN	= 0,
		JA,
		KO,
		CN
	}

	public int volume = ON;
	public int review = OFF;
	public int recommend = ON;
	public int milk = 0;
	public int sleepiness = 0;
	public eLANG lang = eLANG.EN;
	public eSEASON season = eSEASON.NONE;
	public int[] stomach = new int[7];
	public int[] born = new int[7];
	public GameData.eOPENING opening = GameData.eOPENING.NORMAL;

	public void SetVolume( int onoff )
	{
		volume = onoff;
	}

	public void SetReview( int onoff )
	{
		review = onoff;
	}

	public void SetRecommend( int onoff )
	{
		recommend = onoff;
	}

	public void SetLang( eLANG l )
	{
		lang = l;
	}

	public void Save()
	{
		// TODO J4
	}

	public bool IsMaster( int id, int lv )
	{
		return IsMaster( id, lv, 0 );
	}

	public bool IsMaster( int id, int lv, int node )
	{
		return false;	// TODO J4
	}

	public void StartSleepy()
	{
		// TODO J4
	}

	public void Sleepy()
	{
		// TODO J4
	}

	public void NotSleepy()
	{
		// TODO J4
	}

	public void UpdateBorn( eSON son )
	{
		// TODO J4
	}

	public void DecreaseStomach( eSON son )
	{
		// TODO J4
	}

	public void EnableFood( eFOOD_TYPE food )
	{
		// TODO J4
	}

	public void SetSeason( eSEASON s )
	{
		// TODO J4
	}

	public bool IsValidCollection()
	{
		return false;	// TODO J4
	}
}
